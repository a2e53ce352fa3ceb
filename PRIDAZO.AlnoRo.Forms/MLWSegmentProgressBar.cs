/*
 * A Windows Forms control that draws a horizontal bar filled from 0 up to Value, split into up to
 * three coloured bands. Its properties only store a value and call Invalidate. OnPaint does all
 * the work: it clamps the inputs, works out where each band starts and stops, and fills each
 * non-empty band in proportion to the control's inner width.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


namespace PRIDAZO.AlnoRo.Forms
{
    /// <summary>
    /// A progress bar whose filled part (0 to Value) is painted in up to three coloured segments:
    /// segment 1 up to Segment2StartThreshold, segment 2 up to Segment3StartThreshold, segment 3
    /// up to Maximum. A segment colour of Transparent paints the default bar colour. With
    /// ColorThresholds the whole filled part takes the colour of the segment Value lies in.
    /// </summary>
    [ToolboxBitmap(typeof(ProgressBar))]
    public class MLWSegmentProgressBar : Control
    {
        public enum ProgressBarColors
        {
            Transparent,
            CornflowerBlue,
            DeepSkyBlue
        }

        public enum ProgressBarSegments
        {
            OneSegment = 1,
            TwoSegments = 2,
            ThreeSegments = 3
        }

        /// <summary>
        /// Colour used for any band whose chosen colour is Transparent.
        /// </summary>
        private static readonly Color DefaultBarColor = Color.FromArgb(24, 63, 124);

        private double value = 0;
        private double maximum = 100;
        private double segment2Start = 0;
        private double segment3Start = 0;
        private bool colorThresholds = false;
        private ProgressBarSegments segmentCount = ProgressBarSegments.OneSegment;
        /// <summary>
        /// Slots 0 to 2 hold the colours of bands 1 to 3, as read and written by Segment1Color to
        /// Segment3Color.
        /// </summary>
        private ProgressBarColors[] segmentColors = { ProgressBarColors.Transparent, ProgressBarColors.Transparent, ProgressBarColors.Transparent };

        public MLWSegmentProgressBar()
        {
            // UserPaint hands all drawing to OnPaint, double buffering avoids flicker, and
            // ResizeRedraw repaints the bar on every resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            this.Size = new Size(100, 12);
        }

        /// <summary>
        /// Each setter calls Invalidate so the change is repainted; no setter checks ranges or
        /// threshold order, and OnPaint clamps instead.
        /// </summary>
        public double Value { get { return value; } set { this.value = value; Invalidate(); } }
        public double Maximum { get { return maximum; } set { maximum = value; Invalidate(); } }
        public double Segment2StartThreshold { get { return segment2Start; } set { segment2Start = value; Invalidate(); } }
        public double Segment3StartThreshold { get { return segment3Start; } set { segment3Start = value; Invalidate(); } }
        public bool ColorThresholds { get { return colorThresholds; } set { colorThresholds = value; Invalidate(); } }
        public ProgressBarSegments SegmentCount { get { return segmentCount; } set { segmentCount = value; Invalidate(); } }
        public ProgressBarColors Segment1Color { get { return segmentColors[0]; } set { segmentColors[0] = value; Invalidate(); } }
        public ProgressBarColors Segment2Color { get { return segmentColors[1]; } set { segmentColors[1] = value; Invalidate(); } }
        public ProgressBarColors Segment3Color { get { return segmentColors[2]; } set { segmentColors[2] = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle inner = new Rectangle(1, 1, Width - 2, Height - 2);
            // A Maximum of zero or less counts as 1 so the width scaling never divides by zero,
            // and Value is clamped into 0..max.
            double max = maximum > 0 ? maximum : 1;
            double filled = Math.Max(0, Math.Min(value, max));

            // segment bounds on the value scale: [0, s2), [s2, s3), [s3, max]
            int count = (int)segmentCount;
            // Thresholds of unused bands are replaced by max, so those bands come out with zero
            // width.
            double[] starts = { 0, count >= 2 ? segment2Start : max, count >= 3 ? segment3Start : max, max };
            int valueSegment = 0;
            // valueSegment ends as the last band whose start the fill has reached; with thresholds
            // 40 and 70 and Value 55 it ends at 1, the second band.
            for (int i = 0; i < count; i++)
            {
                if (filled >= starts[i]) valueSegment = i;
            }
            for (int i = 0; i < count; i++)
            {
                // Each band is cut off at the fill end, so in the same example band 0 spans 0–40,
                // band 1 spans 40–55, and band 2 spans 55–55 and is skipped.
                double from = Math.Min(starts[i], filled);
                double to = Math.Min(i + 1 < count ? starts[i + 1] : max, filled);
                if (to <= from) continue;
                ProgressBarColors named = segmentColors[colorThresholds ? valueSegment : i];
                // Other enum names become the known colours of the same name through
                // Color.FromName.
                Color color = named == ProgressBarColors.Transparent ? DefaultBarColor : Color.FromName(named.ToString());
                // Positions are scaled into the inner rectangle: at Width 100 the inner width is
                // 98, so 40 of 100 gives 1 + (int)39.2 = 40.
                int x1 = inner.X + (int)(inner.Width * from / max);
                int x2 = inner.X + (int)(inner.Width * to / max);
                using (SolidBrush brush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(brush, x1, inner.Y, x2 - x1, inner.Height);
                }
            }
            // The border is drawn last so that the fills cannot cover it.
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }
}
