using System.Windows;
using System.Windows.Controls;

namespace SpinBox
{
   /// <summary>
   /// Interaction logic for SpinBox.xaml
   /// </summary>
   public partial class SpinBoxControl : UserControl
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="SpinBoxControl"/> class.
      /// </summary>
      public SpinBoxControl()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Identified the <see cref="Value"/> dependency property
      /// </summary>
      public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register("Value",
          typeof(int),
          typeof(SpinBoxControl),
          new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


      /// <summary>
      /// Gets/sets the value of the spinbox
      /// </summary>
      public int Value
      {
         get { return (int)GetValue(ValueProperty); }
         set
         {
            SetValue(ValueProperty, value);
         }
      }

      private void IncrementValue(object sender, RoutedEventArgs e)
      {
         // No upper bound. At int.MaxValue, unchecked arithmetic wraps to int.MinValue.
         Value++;
      }

      private void DecrementValue(object sender, RoutedEventArgs e)
      {
         // The buttons never go below 0. Typed text is checked separately by NumericValidator on
         // the binding.
         if(Value==0)
            return;
         Value--;
      }
   }
}
