// Stand-in for HandyControl: the base of a property grid's editors and the item they edit.
namespace HandyControl.Controls
{
    using System.Windows;

    public abstract class PropertyEditorBase
    {
        public abstract FrameworkElement CreateElement(PropertyItem propertyItem);

        public abstract DependencyProperty GetDependencyProperty();
    }

    public class PropertyItem
    {
        public bool IsReadOnly { get; set; }
    }
}
