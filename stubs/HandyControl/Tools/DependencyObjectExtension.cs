// Stand-in for HandyControl: tree helpers on DependencyObject.
namespace HandyControl.Tools.Extension
{
    using System.Windows;
    using System.Windows.Media;

    public static class DependencyObjectExtension
    {
        /// <summary>
        /// The visual parent, else the logical one.
        /// </summary>
        public static DependencyObject GetVisualOrLogicalParent(this DependencyObject sourceElement)
        {
            var parent = sourceElement is Visual ? VisualTreeHelper.GetParent(sourceElement) : null;
            return parent ?? LogicalTreeHelper.GetParent(sourceElement);
        }
    }
}
