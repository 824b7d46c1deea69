// Stand-in for HandyControl: NumericUpDown, a text box edited as a number.
namespace HandyControl.Controls
{
    using HandyControl.Data;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    /// <summary>
    /// The typed number becomes Value on Enter or when the focus leaves; the Up and Down keys step
    /// it by one. Text that is no number is put back to the current Value.
    /// </summary>
    public class NumericUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(NumericUpDown),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public event EventHandler<FunctionEventArgs<double>> ValueChanged;

        public NumericUpDown()
        {
            Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The bound source is written before ValueChanged is raised, so a handler reads the new
        /// value from it.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NumericUpDown)d;
            control.Text = ((double)e.NewValue).ToString(CultureInfo.CurrentCulture);
            BindingOperations.GetBindingExpression(control, ValueProperty)?.UpdateSource();
            control.ValueChanged?.Invoke(control, new FunctionEventArgs<double>());
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Enter)
            {
                Commit();
            }
            else if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Value += e.Key == Key.Up ? 1 : -1;
                e.Handled = true;
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            Commit();
        }

        private void Commit()
        {
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value))
            {
                Value = value;
            }
            Text = Value.ToString(CultureInfo.CurrentCulture);
        }
    }
}
