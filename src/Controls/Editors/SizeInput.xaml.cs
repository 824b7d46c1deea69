namespace RenroTec.Controls.Editors
{
    using System;
    using System.Windows;

    /// <summary>
    /// SizeInput.xaml 的交互逻辑
    /// </summary>
    public partial class SizeInput : EditorControl
    {
        public SizeInput()
        {
            InitializeComponent();

            // The number boxes bind WidthValue and HeightValue by path, so their DataContext must
            // be this control and not an inherited one.
            this.WidthPart.DataContext = this;
            this.HeightPart.DataContext = this;
        }

        /// <summary>
        /// Value and the WidthValue/HeightValue pair mirror each other, as in PointInput.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(Size), typeof(SizeInput), new PropertyMetadata(new Size(), OnSizeChangedCallback));
        public Size Value
        {
            get => (Size)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public static readonly DependencyProperty WidthValueProperty =
            DependencyProperty.Register("WidthValue", typeof(double), typeof(SizeInput), new PropertyMetadata(default(double), OnValueChangedCallback));
        public double WidthValue
        {
            get => (double)GetValue(WidthValueProperty);
            set => SetValue(WidthValueProperty, value);
        }

        public static readonly DependencyProperty HeightValueProperty =
            DependencyProperty.Register("HeightValue", typeof(double), typeof(SizeInput), new PropertyMetadata(default(double), OnValueChangedCallback));
        public double HeightValue
        {
            get => (double)GetValue(HeightValueProperty);
            set => SetValue(HeightValueProperty, value);
        }

        private static void OnSizeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
                return;
            SizeInput editor = (SizeInput)d;
            Size val = (Size)e.NewValue;
            if (editor.WidthValue != val.Width)
            {
                editor.WidthValue = val.Width;
            }
            if (editor.HeightValue != val.Height)
            {
                editor.HeightValue = val.Height;
            }
        }

        /// <summary>
        /// Rebuilds Value from both parts whenever either part changes. A Size cannot be negative,
        /// so a negative part counts as 0.
        /// </summary>
        private static void OnValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SizeInput editor = (SizeInput)d;
            if (editor.Value.Width != editor.WidthValue || editor.Value.Height != editor.HeightValue)
            {
                editor.Value = new Size(Math.Max(0, editor.WidthValue), Math.Max(0, editor.HeightValue));
            }
        }
    }
}
