using gd=System.Globalization;

namespace SpinBox
{
   /// <summary>
   /// Validator for numeric text entry
   /// </summary>
   public class NumericValidator:System.Windows.Controls.ValidationRule
   {
      /// <summary>
      /// Validates the specified value.
      /// </summary>
      /// <param name="value">The value.</param>
      /// <param name="cultureInfo">The culture info.</param>
      /// <returns></returns>
      public override System.Windows.Controls.ValidationResult Validate(object value, gd.CultureInfo cultureInfo)
      {
         int i;
         // A failed parse leaves i at 0, so only text that parses as a negative integer is
         // rejected. For example, "-3" fails but "abc" passes this rule.
         int.TryParse(value.ToString(), out i);
         if(i<0)
         {
            return new System.Windows.Controls.ValidationResult(false, "Enter a positive value");
         }
         return System.Windows.Controls.ValidationResult.ValidResult;
      }
   }
}
