/*
 * Sets up a settings panel whose OritionSelector list holds both Orientation values, each shown as
 * a small icon by OrientationPathTemplateSelector. The selector builds a new template for every
 * item in code.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RenroTec.Controls
{
    /// <summary>
    /// MarqueeSettings.xaml 的交互逻辑
    /// </summary>
    public partial class MarqueeSettings : UserControl
    {
        public MarqueeSettings()
        {
            InitializeComponent();
            OritionSelector.ItemsSource = Enum.GetValues(typeof(System.Windows.Controls.Orientation));
            OritionSelector.ItemTemplateSelector = new OrientationPathTemplateSelector();
            this.Loaded += MarqueeSettings_Loaded;
        }

        private void MarqueeSettings_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

       

    }
    public class OrientationPathTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is System.Windows.Controls.Orientation)
            {
                System.Windows.Controls.Orientation value = (System.Windows.Controls.Orientation)item;
                var itemTemplate = new DataTemplate { DataType = typeof(ComboBox) };
                var fef = new FrameworkElementFactory(typeof(Path));
                fef.SetValue(Path.WidthProperty, 12.0);
                fef.SetValue(Path.HeightProperty, 10.0);
                // The icon's Fill is bound to the Foreground of the nearest ComboBoxItem ancestor,
                // so the icon takes on the same colour as the item's text.
                fef.SetBinding(Path.FillProperty, new Binding(Control.ForegroundProperty.Name) { RelativeSource = new RelativeSource { AncestorType = typeof(ComboBoxItem) } });
                switch (value)
                {
                    case System.Windows.Controls.Orientation.Horizontal:
                        // The geometries are looked up by resource key through HandyControl's
                        // ResourceHelper.
                        fef.SetValue(Path.DataProperty, HandyControl.Tools.ResourceHelper.GetResource<Geometry>("AlignHStretchGeometry"));
                        break;

                    case System.Windows.Controls.Orientation.Vertical:
                        fef.SetValue(Path.DataProperty, HandyControl.Tools.ResourceHelper.GetResource<Geometry>("AlignVStretchGeometry"));
                        break;
                }
                itemTemplate.VisualTree = fef;
                return itemTemplate;
            }
            // Items that are not Orientation values get no template from this selector, so WPF
            // falls back to its default display for them.
            return null;
        }
    }
}
