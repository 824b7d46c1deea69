/*
 * Arranges children in equal-sized cells like UniformGrid, but the order of filling comes from
 * Orientation. Horizontal fills each row before moving down, and Vertical fills each column before
 * moving right. MeasureOverride works out the row and column counts and stores them in _rows and
 * _columns. ArrangeOverride reuses those stored counts, so it depends on WPF measuring before it
 * arranges.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace RenroTec.Controls
{
    public class UniformGridEx : UniformGrid
    {
        /// <summary>
        /// These are the effective counts after Rows and Columns of 0 are resolved from the number
        /// of visible children.
        /// </summary>
        private int _columns;
        private int _rows;

        public static readonly DependencyProperty OrientationProperty =
         DependencyProperty.Register("Orientation",
           typeof(System.Windows.Controls.Orientation),
           typeof(UniformGridEx),
           new FrameworkPropertyMetadata(System.Windows.Controls.Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Gets or sets the preferred orientation for arranging items
        /// </summary>
        /// <value>The orientation. The default value is Horizontal.</value>
        public
          System.Windows.Controls.Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public static readonly DependencyProperty ScrollOrientationProperty =
     DependencyProperty.Register("ScrollOrientation",
       typeof(System.Windows.Controls.Orientation),
       typeof(UniformGridEx),
       new FrameworkPropertyMetadata(System.Windows.Controls.Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public
          System.Windows.Controls.Orientation ScrollOrientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue(ScrollOrientationProperty); }
            set { SetValue(ScrollOrientationProperty, value); }
        }


        /// <summary>
        /// Each cell is offered an equal share of the constraint. The result is the largest child's
        /// desired size, raised to the cell share when that share is finite. Example: a 600x400
        /// constraint with 3 columns and 2 rows gives 200x200 cells. Children desiring at most
        /// 150x250 make a 200x250 cell, so the method returns 600x500.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            this.UpdateComputedValues();
            Size size = new Size(constraint.Width / this._columns, constraint.Height / this._rows);
            double width = 0.0;
            double height = 0.0;
            foreach (UIElement element in base.InternalChildren)
            {
                element.Measure(size);
                Size desiredSize = element.DesiredSize;
                if (width < desiredSize.Width)
                {
                    width = desiredSize.Width;
                }
                if (height < desiredSize.Height)
                {
                    height = desiredSize.Height;
                }
            }
            // When the constraint is infinite, the cell size comes from the children alone.
            if ((size.Width != double.PositiveInfinity) && (width < size.Width))
            {
                width = size.Width;
            }
            if ((size.Height != double.PositiveInfinity) && (height < size.Height))
            {
                height = size.Height;
            }
            return new Size(width * this._columns, height * this._rows);
        }

        private void UpdateComputedValues()
        {
            this._columns = this.Columns;
            this._rows = this.Rows;
            // A FirstColumn at or beyond the column count, which includes any value when Columns
            // is 0, is reset to 0. Any FirstColumn still above 0 then throws, so offset grids are
            // refused.
            if (this.FirstColumn >= this._columns)
            {
                this.FirstColumn = 0;
            }
            if (this.FirstColumn > 0)
            {
                throw new NotSupportedException("There is no support for seting the FirstColumn (nor the FirstRow).");
            }
            if ((this._rows == 0) || (this._columns == 0))
            {
                int visibleCount = 0;
                int i = 0;
                int count = base.InternalChildren.Count;
                while (i < count)
                {
                    if (base.InternalChildren[i].Visibility != Visibility.Collapsed)
                    {
                        visibleCount++;
                    }
                    i++;
                }
                // Treating zero visible children as one gives at least a 1x1 grid, so the
                // divisions by _rows and _columns in measure and arrange never divide by zero.
                if (visibleCount == 0)
                {
                    visibleCount = 1;
                }
                if (this._rows == 0)
                {
                    if (this._columns > 0)
                    {
                        // This is a ceiling division. For example, 10 visible children in 4
                        // columns give (10 + 3) / 4 = 3 rows.
                        this._rows = (visibleCount + this.FirstColumn + (this._columns - 1)) / this._columns;
                    }
                    else
                    {
                        // With both counts at 0 the grid is square. Five children give a square
                        // root of 2, and 4 < 5 raises it to a 3x3 grid.
                        this._rows = (int)System.Math.Sqrt(visibleCount);
                        if ((this._rows * this._rows) < visibleCount)
                        {
                            this._rows++;
                        }
                        this._columns = this._rows;
                    }
                }
                else if (this._columns == 0)
                {
                    // This is a ceiling division. For example, 5 children in 2 rows give (5 + 1) /
                    // 2 = 3 columns.
                    this._columns = (visibleCount + (this._rows - 1)) / this._rows;
                }
            }
        }

        /// <summary>Content arrangement.</summary>
        /// <param name="arrangeSize">The size that is used to arrange the content.</param>
        /// <returns>The size that is actually used to arrange the content. This is the given size.</returns>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            Rect finalRect = new Rect(0.0, 0.0, arrangeSize.Width / this._columns, arrangeSize.Height / this._rows);
            double height = finalRect.Height;
            double width = finalRect.Width;
            double arrangeWidth = arrangeSize.Width;
            double arrangeHeight = arrangeSize.Height;
            if (Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                foreach (UIElement element in base.InternalChildren)
                {
                    // Collapsed children are still arranged in the current cell but do not move
                    // the position on, so the next visible child takes the same cell.
                    element.Arrange(finalRect);
                    if (element.Visibility != Visibility.Collapsed)
                    {
                        finalRect.X += width;
                        // Wrapping one pixel before the full width absorbs rounding in fractional
                        // cell widths. For example, a width of 600 with 3 columns reaches X = 600
                        // after the third visible child and moves to the next row.
                        if (finalRect.X >= (arrangeWidth - 1d))
                        {
                            finalRect.Y += height;
                            finalRect.X = 0.0;
                        }
                    }
                }
                return arrangeSize;
            }
            else
            {
                foreach (UIElement element in base.InternalChildren)
                {
                    element.Arrange(finalRect);
                    if (element.Visibility != Visibility.Collapsed)
                    {
                        // The vertical fill uses the same rule on Y. It moves to the next column
                        // once Y comes within one pixel of the arranged height.
                        finalRect.Y += height;
                        if (finalRect.Y >= (arrangeHeight - 1d))
                        {
                            finalRect.X += width;
                            finalRect.Y = 0.0;
                        }
                    }
                }
                return arrangeSize;
            }

        }


    }
}
