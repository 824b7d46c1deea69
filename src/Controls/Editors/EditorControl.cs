/*
 * Base user control for editors such as PointInput and FontFamilyPicker, adding a bindable
 * IsReadOnly flag that is false unless something sets it.
 */
namespace RenroTec.Controls.Editors
{
    using System.Windows;
    using System.Windows.Controls;

    public class EditorControl : UserControl
    {
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(EditorControl), new PropertyMetadata(false));
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }
    }
}
