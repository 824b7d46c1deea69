/*
 * Property grid editor creating a SizeInput per item, copying the item's read-only flag and
 * binding the edited property to SizeInput.ValueProperty.
 */
namespace RenroTec.Controls.Editors
{
    using HandyControl.Controls;
    using System.Windows;

    public class SizePropertyEditor : PropertyEditorBase
    {
        public override FrameworkElement CreateElement(PropertyItem propertyItem)
        {
            return new SizeInput() { IsReadOnly = propertyItem.IsReadOnly };
        }

        public override DependencyProperty GetDependencyProperty()
        {
            return SizeInput.ValueProperty;
        }
    }
}
