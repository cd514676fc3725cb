/*
 * Lets a UI element inside a Canvas be moved by dragging it with the left mouse button. Setting
 * the attached value to true hooks three mouse handlers on the element, and setting it to false
 * unhooks them. A press records where the pointer grabbed the element and captures the mouse. Each
 * move while captured rewrites Canvas.Left and Canvas.Top from that grab offset, and release ends
 * the capture. One static offset serves every element, since only one element can hold mouse
 * capture at a time.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PictureWindow.Utility
{
    /// <summary>
    /// Attached property CanDrag: while it is true, the element can be dragged with the left mouse
    /// button inside its parent Canvas.
    /// </summary>
    public static class DraggableExtender
    {
        private static readonly DependencyProperty CanDragProperty =
            DependencyProperty.RegisterAttached("CanDrag", typeof(bool), typeof(DraggableExtender),
                new PropertyMetadata(false, OnCanDragChanged));

        /// <summary>Mouse position relative to the element's top-left corner when the drag began.</summary>
        private static Point _offset;

        public static void SetCanDrag(UIElement element, bool value)
        {
            // The dependency property system calls OnCanDragChanged only when the stored value
            // changes, so setting true twice does not subscribe the handlers twice.
            element.SetValue(CanDragProperty, value);
        }

        private static void OnCanDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if (element == null)
                return;

            if ((bool)e.NewValue)
            {
                element.MouseLeftButtonDown += OnMouseLeftButtonDown;
                element.MouseMove += OnMouseMove;
                element.MouseLeftButtonUp += OnMouseLeftButtonUp;
            }
            else
            {
                element.MouseLeftButtonDown -= OnMouseLeftButtonDown;
                element.MouseMove -= OnMouseMove;
                element.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            }
        }

        private static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UIElement element = (UIElement)sender;
            Canvas canvas = VisualTreeHelper.GetParent(element) as Canvas;
            if (canvas == null)
                return;

            // An unset Canvas.Left/Top is NaN and places the element at 0.
            double left = Canvas.GetLeft(element);
            double top = Canvas.GetTop(element);
            Point position = e.GetPosition(canvas);
            // Example: an element at Left 100, Top 50 pressed at canvas point (130, 70) gives an
            // offset of (30, 20).
            _offset = new Point(position.X - (double.IsNaN(left) ? 0 : left),
                                position.Y - (double.IsNaN(top) ? 0 : top));
            // Capture keeps move and up events arriving even when the pointer leaves the element
            // mid-drag.
            element.CaptureMouse();
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            UIElement element = (UIElement)sender;
            if (!element.IsMouseCaptured)
                return;

            Point position = e.GetPosition(VisualTreeHelper.GetParent(element) as Canvas);
            // Continuing the example, the pointer at (200, 90) puts the element at (170, 70), so
            // the grab point stays under the cursor.
            Canvas.SetLeft(element, position.X - _offset.X);
            Canvas.SetTop(element, position.Y - _offset.Y);
        }

        private static void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ((UIElement)sender).ReleaseMouseCapture();
        }
    }
}
