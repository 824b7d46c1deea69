/*
 * Property grid editor that gives each Point property a new PointInput, copying the item's
 * read-only flag and binding the property to PointInput.Value.
 */
namespace RenroTec.Controls.Editors
{
    using HandyControl.Controls;
    using System.Windows;

    public class PointPropertyEditor : PropertyEditorBase
    {
        public override FrameworkElement CreateElement(PropertyItem propertyItem)
        {
            return new PointInput()
            {
                IsReadOnly = propertyItem.IsReadOnly
            };
        }

        public override DependencyProperty GetDependencyProperty()
        {
            return PointInput.ValueProperty;
        }
    }
}
