// Stand-in for HandyControl: its ComboBox is the WPF ComboBox.
namespace HandyControl.Controls
{
    public class ComboBox : System.Windows.Controls.ComboBox
    {
    }
}
