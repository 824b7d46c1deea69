/*
 * Code-behind for a user control that loads its XAML and subscribes to its own Loaded event. Its
 * handlers do no work beyond writing trace messages.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace RenroTec.Controls
{
    /// <summary>
    /// Previewer.xaml 的交互逻辑
    /// </summary>
    public partial class Previewer : UserControl
    {

        public Previewer()
        {
            InitializeComponent();
            
            // The subscription must follow InitializeComponent. The handler is empty, so loading
            // currently triggers nothing.
            this.Loaded += Previewer_Loaded;
         
        }


        private void Previewer_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void PhysicalViewer_Loaded(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("PhysicalViewerItemBox_Loaded ");
        }

        /// <summary>
        /// WPF raises LayoutUpdated after any layout pass on the dispatcher, not only this
        /// element's, so this trace can repeat often.
        /// </summary>
        private void PhysicalViewer_LayoutUpdated(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("PhysicalViewer_LayoutUpdated ");
        }
    }
}
