using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace MyCustomTools
{
    /// <summary>
    /// One arrow of a MultiSlider; it shows as its value.
    /// </summary>
    public class ArrowData
    {
        public double Value { get; set; }
        public ArrowData(double value) { Value = value; }
        public override string ToString() { return Value.ToString(); }
    }

    /// <summary>
    /// A track from Minimum to Maximum that holds any number of arrows. A left or right click
    /// on an arrow reports it, the mouse wheel moves it by SmallChange, and a middle click
    /// deletes it.
    /// </summary>
    public class MultiSlider : RangeBase
    {
        private const double ArrowSize = 10;
        private readonly List<ArrowData> arrows = new List<ArrowData>();

        /// <summary>The sender is the new ArrowData.</summary>
        public event EventHandler ArrowCreated;
        /// <summary>The sender is the deleted arrow's former index, a boxed int.</summary>
        public event EventHandler ArrowDeleted;
        public event EventHandler ArrowLeftClicked;
        public event EventHandler ArrowRightClicked;
        public event EventHandler ArrowScrolled;

        public MultiSlider()
        {
            MinHeight = 2 * ArrowSize;
        }

        /// <summary>
        /// Adds an arrow at value and draws it; ArrowCreated is raised only when raiseEvent is true.
        /// </summary>
        public ArrowData CreateArrow(double value, bool raiseEvent)
        {
            var arrow = new ArrowData(value);
            arrows.Add(arrow);
            InvalidateVisual();
            if (raiseEvent)
                ArrowCreated?.Invoke(arrow, EventArgs.Empty);
            return arrow;
        }

        private double ValueToX(double value)
        {
            var range = Maximum - Minimum;
            var fraction = range > 0 ? (value - Minimum) / range : 0;
            return ArrowSize / 2 + fraction * (ActualWidth - ArrowSize);
        }

        /// <summary>
        /// The arrow drawn last wins where arrows overlap; null when no arrow lies under x.
        /// </summary>
        private ArrowData ArrowAt(Point point)
        {
            return arrows.FindLast(a => Math.Abs(ValueToX(a.Value) - point.X) <= ArrowSize / 2);
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            var pen = new Pen(Foreground, 1);
            dc.DrawLine(pen, new Point(ArrowSize / 2, ArrowSize),
                new Point(ActualWidth - ArrowSize / 2, ArrowSize));
            foreach (var arrow in arrows)
            {
                // A triangle below the track, its tip at the arrow's value.
                var x = ValueToX(arrow.Value);
                var triangle = new StreamGeometry();
                using (var ctx = triangle.Open())
                {
                    ctx.BeginFigure(new Point(x, ArrowSize), true, true);
                    ctx.LineTo(new Point(x - ArrowSize / 2, 2 * ArrowSize), true, false);
                    ctx.LineTo(new Point(x + ArrowSize / 2, 2 * ArrowSize), true, false);
                }
                dc.DrawGeometry(Foreground, pen, triangle);
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            var arrow = ArrowAt(e.GetPosition(this));
            if (arrow == null)
                return;
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    ArrowLeftClicked?.Invoke(arrow, EventArgs.Empty);
                    break;
                case MouseButton.Right:
                    ArrowRightClicked?.Invoke(arrow, EventArgs.Empty);
                    break;
                case MouseButton.Middle:
                    var index = arrows.IndexOf(arrow);
                    arrows.RemoveAt(index);
                    InvalidateVisual();
                    ArrowDeleted?.Invoke(index, EventArgs.Empty);
                    break;
            }
            e.Handled = true;
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            var arrow = ArrowAt(e.GetPosition(this));
            if (arrow == null)
                return;
            var step = e.Delta > 0 ? SmallChange : -SmallChange;
            arrow.Value = Math.Max(Minimum, Math.Min(Maximum, arrow.Value + step));
            InvalidateVisual();
            ArrowScrolled?.Invoke(arrow, EventArgs.Empty);
            e.Handled = true;
        }
    }
}
