/*
 * Hosts a settings panel whose two inputs, RowsPart and ColumnsPart, share one handler, so a
 * change to either value asks the shared MainViewModel instance to rebuild its window list.
 */
using HandyControl.Controls;
using HandyControl.Data;
using RenroTec.Entity;
using System.Windows;
using System.Windows.Controls;

namespace RenroTec.Controls
{
    /// <summary>
    /// IntgrateSettings.xaml 的交互逻辑
    /// </summary>
    public partial class IntgrateSettings : UserControl
    {
        public IntgrateSettings()
        {
            InitializeComponent();
            RowsPart.ValueChanged += RowsColumnsPart_ValueChanged;
            ColumnsPart.ValueChanged += RowsColumnsPart_ValueChanged;
        }

        private void RowsColumnsPart_ValueChanged(object sender, FunctionEventArgs<double> e)
        {
            MainViewModel.Instance().RefreshWindowList();
        }
    }
}
