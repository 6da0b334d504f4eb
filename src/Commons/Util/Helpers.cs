using System.Windows;
using System.Windows.Media;

namespace PellaRa.BridaRa.View.Commons.Util
{
    public static class Helpers
    {
        /// <summary>
        /// The first visual descendant of type T, depth first; null when there is none.
        /// </summary>
        public static T GetVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? GetVisualChild<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
