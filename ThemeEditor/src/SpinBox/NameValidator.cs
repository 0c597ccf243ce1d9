using gd=System.Globalization;

namespace SpinBox
{
   /// <summary>
   /// Validator for text entry
   /// </summary>
   public class NameValidator:System.Windows.Controls.ValidationRule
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
         // int.TryParse here uses the current culture, not the cultureInfo argument. A null value
         // throws at ToString, and negative integers are accepted.
         if(!int.TryParse(value.ToString(), out i))
         {
            return new System.Windows.Controls.ValidationResult(false, "Enter an Integer");
         }
         return System.Windows.Controls.ValidationResult.ValidResult;
      }
   }
}
