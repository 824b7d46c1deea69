/*
 * A Popup whose content the user can drag. On initialization the original Child is moved into a
 * new Grid next to a zero-size Thumb, and that Grid becomes the Child. A MouseDown on a chosen
 * handle is re-raised on the Thumb, so the Thumb's DragDelta fires and shifts HorizontalOffset and
 * VerticalOffset. The handle is the first element marked with IsDragElement, or any element given
 * through DragableElement. Child must already be set when OnInitialized runs, because it is taken
 * as TrueChild there.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using RenroTec.Utils;

namespace RenroTec.Controls
{
    /// <summary>
    /// Popup内子控件可拖动的弹出层
    /// </summary>
    [ContentProperty(@"Child")]
    [DefaultEvent(@"Opened")]
    [DefaultProperty(@"Child")]
    [Localizability(LocalizationCategory.None)]
    public class DraggablePopup : Popup
    {
        /// <summary>
        /// Read only once, in OnInitialized, to find a drag handle inside the content; there is no
        /// change callback, so setting it later has no effect.
        /// </summary>
        public static readonly DependencyProperty IsDragElementProperty =
            DependencyProperty.RegisterAttached("IsDragElement", typeof(bool), typeof(DraggablePopup),
                new PropertyMetadata(false));

        /// <summary>
        /// Its change callback moves the MouseDown forwarding from the old element to the new one.
        /// It is meant to be set on a DraggablePopup, because the callback casts the owner directly
        /// to that type.
        /// </summary>
        public static readonly DependencyProperty DragableElementProperty =
            DependencyProperty.RegisterAttached("DragableElement", typeof(UIElement), typeof(DraggablePopup),
                new PropertyMetadata(null, OnDragableElementChanged));
        public static bool GetIsDragElement(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDragElementProperty);
        }

        public static void SetIsDragElement(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDragElementProperty, value);
        }

        public static UIElement GetDragableElement(DependencyObject obj)
        {
            return (UIElement)obj.GetValue(DragableElementProperty);
        }

        public static void SetDragableElement(DependencyObject obj, UIElement value)
        {
            obj.SetValue(DragableElementProperty, value);
        }

        private static void OnDragableElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The direct cast throws InvalidCastException when the owner is not a DraggablePopup,
            // so the null checks below only matter for a null owner.
            DraggablePopup popup = (DraggablePopup)d;
            var oldValue = (UIElement)e.OldValue;
            var newValue = (UIElement)e.NewValue;
            // On the first assignment OldValue is null, so only the subscribe step runs; setting
            // the property back to null only unsubscribes.
            if (oldValue != null && popup != null)
            {
                oldValue.MouseDown -= popup.DragableElement_MouseDown;
            }

            if (newValue != null && popup != null)
            {
                newValue.MouseDown += popup.DragableElement_MouseDown;
            }
        }

        /// <summary>
        /// 当前Popup控件的滑动块
        /// </summary>
        public Thumb ThumbControl { get; private set; } = new Thumb
        {
            Width = 0,
            Height = 0
        };

        /// <summary>
        /// DragDelta is wired once per instance; with zero width and height the Thumb cannot be hit
        /// directly and only receives presses forwarded from a handle.
        /// </summary>
        public DraggablePopup()
        {
            ThumbControl.DragDelta += Thumb_DragDelta;
            MouseDown += DraggablePopup_MouseDown;
        }
        /// <summary>
        /// Marks every MouseDown that bubbles up to the popup as handled, so handlers further up
        /// the route that ignore handled events do not see it.
        /// </summary>
        private void DraggablePopup_MouseDown(object sender, MouseButtonEventArgs e)
        {
           e.Handled = true;
        }
        /// <summary>
        /// Adds each reported change to the offsets; for example, a HorizontalOffset of 100 with a
        /// HorizontalChange of 15 becomes 115.
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            HorizontalOffset += e.HorizontalChange;
            VerticalOffset += e.VerticalChange;
        }

        /// <summary>
        /// 将真正作为Popup子元素的元素添加到新的Grid上，并将Popup的Child设置为该Grid
        /// </summary>
        public UIElement TrueChild { get; private set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            TrueChild = Child;
            Grid container = new Grid();
            // An element can have only one logical parent, so it is detached from the popup before
            // the Grid adopts it; otherwise adding it to the Grid's Children would fail.
            RemoveLogicalChild(TrueChild);
            container.Children.Add(TrueChild);
            // The Thumb is added after the content, so it sits above it in the Grid; at zero size
            // it covers nothing.
            container.Children.Add(ThumbControl);
            AddLogicalChild(container);
            Child = container;

            // Searches the new container with FirstChild for a FrameworkElement whose
            // IsDragElement is true; if none is found, dragging works only through
            // DragableElement.
            var dragE = container.FirstChild<FrameworkElement>(item => GetIsDragElement(item));
            if (dragE != null) dragE.MouseDown += DragableElement_MouseDown;
        }

        /// <summary>
        /// Passes the same event arguments on to the Thumb, so the Thumb handles the press as if it
        /// had been clicked and starts its own drag from it.
        /// </summary>
        private void DragableElement_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ThumbControl.RaiseEvent(e);
        }
    }
}
