/*
 * Editor for a Point that exposes its coordinates as two double properties, XValue and YValue,
 * which XPart and YPart use as their data context. Changes flow both ways: setting Value pushes
 * its coordinates into XValue and YValue, and changing either coordinate rebuilds Value. Each
 * callback compares before writing, so the round trip stops once both sides agree.
 */
namespace RenroTec.Controls.Editors
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// PointInput.xaml 的交互逻辑
    /// </summary>
    public partial class PointInput : EditorControl
    {
        public PointInput()
        {
            InitializeComponent();

            this.XPart.DataContext = this;
            this.YPart.DataContext = this;
        }

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(Point), typeof(PointInput), new PropertyMetadata(new Point(), OnSizeChangedCallback));
        public Point Value
        {
            get => (Point)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public static readonly DependencyProperty XValueProperty =
            DependencyProperty.Register("XValue", typeof(double), typeof(PointInput), new PropertyMetadata(default(double), OnValueChangedCallback));
        public double XValue
        {
            get => (double)GetValue(XValueProperty);
            set => SetValue(XValueProperty, value);
        }

        public static readonly DependencyProperty YValueProperty =
            DependencyProperty.Register("YValue", typeof(double), typeof(PointInput), new PropertyMetadata(default(double), OnValueChangedCallback));
        public double YValue
        {
            get => (double)GetValue(YValueProperty);
            set => SetValue(YValueProperty, value);
        }

        private static void OnSizeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
                return;
            PointInput editor = (PointInput)d;
            Point val = (Point)e.NewValue;
            if (editor.XValue != val.X)
            {
                // Example: Value goes from (0,0) to (3,4). Setting XValue to 3 runs
                // OnValueChangedCallback, which briefly writes Value (3,0); the YValue step below
                // then restores (3,4).
                editor.XValue = val.X;
            }
            if(editor.YValue != val.Y)
            {
                editor.YValue = val.Y;
            }
        }

        private static void OnValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PointInput editor = (PointInput)d;
            // Writes only when Value is out of step with the coordinates, which ends the mutual
            // recursion with OnSizeChangedCallback.
            if (editor.Value.X != editor.XValue || editor.Value.Y != editor.YValue)
            {
                editor.Value = new Point(editor.XValue, editor.YValue);
            }
        }
    }
}
