/*
 * Scrolls a templated content panel in a loop by animating a translate transform on it. Every
 * registered property shares one change callback, and that callback, the Loaded event and size
 * changes of the content part all call UpdateContent. UpdateContent stops the running storyboard.
 * If the control is running, laid out and has its template parts, it then works out start and end
 * offsets from the control and content sizes and starts a new, endlessly repeating animation.
 * OnApplyTemplate reads the template parts into fields that UpdateContent relies on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace RenroTec.Controls
{
    /// <summary>
    /// 跑马灯
    /// </summary>
    public class MarqueeControl : UserControl
    {
        /// <summary>
        /// All of these properties register KeyPropertyChangedCallBack, so changing any one of them
        /// rebuilds the animation from scratch through UpdateContent.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(MarqueeControl), new PropertyMetadata(Orientation.Horizontal, KeyPropertyChangedCallBack));
        public static readonly DependencyProperty AutoRunProperty =
            DependencyProperty.Register("AutoRun", typeof(bool), typeof(MarqueeControl), new PropertyMetadata(false, KeyPropertyChangedCallBack));
        public static readonly DependencyProperty RunawayProperty =
            DependencyProperty.Register("Runaway", typeof(bool), typeof(MarqueeControl), new PropertyMetadata(false, KeyPropertyChangedCallBack));
        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(Duration), typeof(MarqueeControl),
                new PropertyMetadata(new Duration(new TimeSpan(0, 0, 5)), KeyPropertyChangedCallBack));
        public static readonly DependencyProperty IsRunningProperty =
            DependencyProperty.Register("IsRunning", typeof(bool), typeof(MarqueeControl), new PropertyMetadata(false, KeyPropertyChangedCallBack));
        public static readonly DependencyProperty AutoReverseProperty =
            DependencyProperty.Register("AutoReverse", typeof(bool), typeof(MarqueeControl), new PropertyMetadata(false, KeyPropertyChangedCallBack));
        public static readonly DependencyProperty IsRollingProperty =
            DependencyProperty.Register("IsRolling", typeof(bool), typeof(MarqueeControl), new PropertyMetadata(true, KeyPropertyChangedCallBack));
        public static readonly DependencyProperty RunningDirectionProperty =
            DependencyProperty.Register("RunningDirection", typeof(HandyControl.Data.RunningDirection), typeof(MarqueeControl), new PropertyMetadata(HandyControl.Data.RunningDirection.Backward, KeyPropertyChangedCallBack));

        /// <summary>
        /// Holds the storyboard started by the last UpdateContent, so the next call can stop it
        /// before it builds a replacement.
        /// </summary>
        Storyboard storyboard { get; set; }
        public bool Runaway { get => (bool)GetValue(RunawayProperty); set => SetValue(RunawayProperty, value); }
        public bool AutoRun { get => (bool)GetValue(AutoRunProperty); set => SetValue(AutoRunProperty, value); }
        public bool IsRolling { get => (bool)GetValue(IsRollingProperty); set => SetValue(IsRollingProperty, value); }
        public System.Windows.Controls.Orientation Orientation { get => (System.Windows.Controls.Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public Duration Duration { get => (Duration)GetValue(DurationProperty); set => SetValue(DurationProperty, value); }
        public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }
        public bool AutoReverse { get => (bool)GetValue(AutoReverseProperty); set => SetValue(AutoReverseProperty, value); }
        public HandyControl.Data.RunningDirection RunningDirection { get => (HandyControl.Data.RunningDirection)GetValue(RunningDirectionProperty); set => SetValue(RunningDirectionProperty, value); }

        private static void KeyPropertyChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MarqueeControl)
            {
                MarqueeControl marquee = d as MarqueeControl;
                marquee.UpdateContent();
            }
        }
        /// <summary>
        /// Sizes are zero until layout has run, so Loaded gives the first chance to compute real
        /// offsets.
        /// </summary>
        public MarqueeControl()
        {
            this.Loaded += Marquee_Loaded;
        }
        /// <summary>
        /// The control template must name its elements with these strings; a part that is missing
        /// or of another type leaves its field null.
        /// </summary>
        const string PART_CONTENT_ELEMENT = "PART_ContentElement";
        const string PART_MIRROR_ELEMENT = "PART_MirrorElement";
        const string PART_WRAP_ELEMENT = "PART_WrapElement";
        const string PART_SCROLL_ELEMENT = "PART_ScrollElement";
        const string PART_PANEL_ELEMENT = "PART_PanelElement";

        FrameworkElement ContentElement;
        Rectangle MirrorElement;
        FrameworkElement WrapElement;
        FrameworkElement ScrollElement;
        StackPanel PanelElement;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ContentElement = GetTemplateChild(PART_CONTENT_ELEMENT) as FrameworkElement;
            PanelElement = GetTemplateChild(PART_PANEL_ELEMENT) as StackPanel;
            MirrorElement = GetTemplateChild(PART_MIRROR_ELEMENT) as Rectangle;
            WrapElement = GetTemplateChild(PART_WRAP_ELEMENT) as FrameworkElement;
            ScrollElement = GetTemplateChild(PART_SCROLL_ELEMENT) as ScrollViewer;
            // The offsets depend on the content size, so any resize of the content part recomputes
            // and restarts the animation.
            ContentElement.SizeChanged += ContentElement_SizeChanged;
        }

        private void ContentElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateContent();
        }

        private void Marquee_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateContent();
        }
        private void UpdateContent()
        {
            // Stopping first means every early return below leaves no animation of the old
            // storyboard running.
            storyboard?.Stop();
            // IsRunning defaults to false, so nothing moves until it is set.
            if (!IsRunning)
            {
                return;
            }
            if (PanelElement == null || MirrorElement == null||ContentElement==null)
            {
                return;
            }
            // Falls back to the declared size when the element has not been laid out yet.
            double ContentWidth = ContentElement.ActualWidth > 0 ? ContentElement.ActualWidth : ContentElement.Width;
            double ContentHeight = ContentElement.ActualHeight > 0 ? ContentElement.ActualHeight : ContentElement.Height;
            // A zero size on either axis means there is nothing measurable to scroll across, so
            // the method gives up until a later size change calls it again.
            if (ContentWidth == 0 || this.ActualWidth == 0)
            {
                return;
            }
            if (ContentHeight == 0 || this.ActualHeight == 0)
            {
                return;
            }
            // Runaway forces IsRolling off, which hides the mirror element below.
            if (Runaway)
            {
                IsRolling = false;
            }
            if (IsRolling)
            {
                MirrorElement.Visibility = Visibility.Visible;
            }
            else
            {
                MirrorElement.Visibility = Visibility.Collapsed;
            }

            double begin = 0;
            double end = 0;
            PropertyPath pp;
            if (Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                // With AutoRun, content that fits inside the control, e.g. 200 wide in a 300-wide
                // control, is left still.
                if (AutoRun && ContentElement.ActualWidth <= this.ActualWidth)
                {
                    return;
                }
                // Runaway moves the content from fully outside one edge to fully outside the
                // other. Example with control 300 and content 500: Forward goes from -500 to 300,
                // Backward from 300 to -500.
                if (Runaway)
                {
                    if (RunningDirection==HandyControl.Data.RunningDirection.Forward)
                    {
                        begin = -ContentElement.ActualWidth;
                        end = this.ActualWidth;
                    }
                    else
                    {
                        begin = this.ActualWidth;
                        end = -ContentElement.ActualWidth;
                    }
                }
                else
                {
                    // Example with control 300 and content 500: Forward rolling goes from -700 to
                    // -200, a shift of exactly one content width, and Forward non-rolling goes
                    // from -200 to 0.
                    if (RunningDirection == HandyControl.Data.RunningDirection.Forward)
                    {
                        if (IsRolling)
                        {
                            begin = this.ActualWidth - 2*ContentElement.ActualWidth;
                            end = this.ActualWidth - ContentElement.ActualWidth;
                        }
                        else
                        {
                            begin = this.ActualWidth - ContentElement.ActualWidth;
                            end = 0;
                        }
                    }
                    else
                    {
                        // With the same sizes, Backward rolling goes from 0 to -500, one full
                        // content width, and Backward non-rolling goes from 0 to -200, which
                        // brings the content's far edge to the control's far edge.
                        if (IsRolling)
                        {
                            begin = 0;
                            end = -ContentElement.ActualWidth;
                        }
                        else
                        {
                            begin = 0;
                            end = this.ActualWidth - ContentElement.ActualWidth;
                        }
                    }
                }
                // The template must give PanelElement a TransformGroup as its RenderTransform,
                // with a TranslateTransform as its first child. This path animates that
                // transform's X.
                pp = new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.X)");
            }
            else
            {
                // The vertical branch repeats the horizontal rules using heights and the Y offset.
                if (AutoRun && ContentElement.ActualHeight <= this.ActualHeight)
                {
                    return;
                }
                if (Runaway)
                {
                    if (RunningDirection == HandyControl.Data.RunningDirection.Forward)
                    {
                        begin = -ContentElement.ActualHeight;
                        end = this.ActualHeight;
                    }
                    else
                    {
                        begin = this.ActualHeight;
                        end = -ContentElement.ActualHeight;
                    }
                }
                else
                {
                    if (RunningDirection == HandyControl.Data.RunningDirection.Forward)
                    {
                        if (IsRolling)
                        {
                            begin = this.ActualHeight - 2 * ContentElement.ActualHeight;
                            end = this.ActualHeight - ContentElement.ActualHeight;
                        }
                        else
                        {
                            begin = this.ActualHeight - ContentElement.ActualHeight;
                            end = 0;
                        }
                    }
                    else
                    {
                        if (IsRolling)
                        {
                            begin = 0;
                            end = -ContentElement.ActualHeight;
                        }
                        else
                        {
                            begin = 0;
                            end = this.ActualHeight - ContentElement.ActualHeight;
                        }
                    }
                }
                pp = new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(TranslateTransform.Y)");
            }
            // One pass from begin to end takes Duration, which defaults to five seconds.
            var des = new DoubleAnimation(begin, end, this.Duration);
            des.RepeatBehavior = RepeatBehavior.Forever;
            // With AutoReverse each pass plays back to begin before repeating, instead of jumping
            // back to it.
            des.AutoReverse = AutoReverse;
            Storyboard.SetTargetProperty(des, pp);
            // The animation targets the panel rather than the content element, so the content and
            // the mirror move together inside it.
            Storyboard.SetTarget(des, PanelElement);
            storyboard = new Storyboard();
            storyboard.Children.Add(des);
            storyboard.Begin();
        }
    }
}
