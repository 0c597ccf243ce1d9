/*
 * Shared WPF helpers for DPI and dispatcher flushing.
 */
using System.Windows;
using System.Windows.Threading;

namespace Utility.Wpf {
  public static class Wpf {
    public const double Dpi = 96.0;
    /// <summary>
    /// An empty Background-priority invoke returns only after higher-priority queued work has run.
    /// </summary>
    public static void DoEvents() => Application.Current.Dispatcher.Invoke(
      DispatcherPriority.Background, new System.Threading.ThreadStart(() => { }));
  }
}
