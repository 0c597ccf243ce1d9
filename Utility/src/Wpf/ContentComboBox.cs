/*
 * A ComboBox that copies its newly selected item into a bindable Content property, which triggers
 * a redraw whenever it changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Utility.Wpf {
  public class ContentComboBox : ComboBox {
    public static readonly DependencyProperty ContentProperty =
      DependencyProperty.Register(nameof(Content), typeof(object), typeof(ContentComboBox),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
    public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    protected override void OnSelectionChanged(SelectionChangedEventArgs e) {
      // Only a single added item is copied; clearing the selection leaves Content unchanged.
      if (e.AddedItems.Count == 1) {
        Content = e.AddedItems[0];
      }
      base.OnSelectionChanged(e);
    }
  }
}
