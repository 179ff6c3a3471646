/*
 * A custom-drawn timeline control that plots each revision of an attached RevisionSet as a small
 * marker along a horizontal date axis, with year and month ticks and a red line that follows the
 * mouse. Setting RevisionSet hooks its Updated event, and that handler reads the first and last
 * revision times, widens the visible date range and derives pixels per day, which Resize
 * recomputes from the client width. GetPositionFromDate maps a date to an x pixel for both drawing
 * and click hit-testing. The mouse wheel narrows or widens the visible range around the cursor,
 * and a click selects the nearest marker and raises RevisionSelected when the selection changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RevisionAnalyser.Controls
{
	[Serializable]
	public partial class RevisionSlider : Control
	{
		#region " CONSTANTS "
		/// <summary>
		/// The constructor uses this as the MinimumSize width, while both the minimum and maximum
		/// size pin the height to HEIGHT; a maximum width of 0 leaves the width unlimited.
		/// </summary>
		private static short MIN_WIDTH = 400;

		private static byte HEIGHT = 60;
		/// <summary>
		/// This is the left and right margin: _totalSpace is the width minus twice this value, and
		/// dates at or before _startSlide are all placed at x = PADDING.
		/// </summary>
		private static byte PADDING = 10;
		/// <summary>
		/// The black timeline bar spans y from HEIGHT - PADDING - TIMELINE_HEIGHT = 35 down to 50,
		/// and the revision markers sit above it.
		/// </summary>
		private static byte TIMELINE_HEIGHT = 15;

		/// <summary>
		/// The Updated handler keeps widening the range by 60 days on each side until it covers
		/// more than this many days.
		/// </summary>
		private static short DEFAULT_ZOOM = 360;
		/// <summary>
		/// Zooming in is refused once the visible range drops below this many days plus one zoom
		/// step.
		/// </summary>
		private static short MINIMUM_ZOOM = 60;

		private static byte FONT_SIZE = 7;
		private static Font FONT = new Font("Tahoma", FONT_SIZE);

		private static Brush BRUSH_WHITE = new SolidBrush(Color.White);
		private static Brush BRUSH_LIGHT_GRAY = new SolidBrush(Color.FromArgb(230, 230, 230));
		private static Brush BRUSH_GRAY = new SolidBrush(Color.Gray);
		private static Brush BRUSH_BLACK = new SolidBrush(Color.Black);
		private static Brush BRUSH_BLUE = new SolidBrush(Color.Blue);
		private static Brush BRUSH_RED = new SolidBrush(Color.Red);
		private static Brush BRUSH_LIGHT_RED = new SolidBrush(Color.FromArgb(255, 153, 153));
		private static Brush BRUSH_GREEN = new SolidBrush(Color.LightGreen);

		private static String NO_SET_ATTACHED = "Please attach a RevisionSet to this slider";
		private static String NO_REV_ANALYSED = "No revisions analysed yet";
		#endregion

		#region " PROPERTIES "
		/// <summary>
		/// This is the visible date range, and every x position is measured in days from
		/// _startSlide.
		/// </summary>
		private DateTime _startSlide = new DateTime();
		private DateTime _endSlide = new DateTime();

		/// <summary>
		/// These are the outermost bounds set by the Updated handler, and zooming out is clamped to
		/// them.
		/// </summary>
		private DateTime _minSlide = new DateTime();
		private DateTime _maxSlide = new DateTime();

		/// <summary>
		/// This is the number of days in the visible range, counting both ends (the difference
		/// rounded, plus 1).
		/// </summary>
		private double _totalDays = 0;
		private double _totalSpace = 0;
		/// <summary>
		/// This holds the pixels per day, equal to _totalSpace / _totalDays. Month ticks appear
		/// only above 0.15 and month names only above 1.
		/// </summary>
		private double _singleDaySpace = 0;

		private RevisionSet _revisionSet = null;
		public RevisionSet RevisionSet
		{
			get { return _revisionSet; }
			// The value must not be null, because the handler is attached to it straight away.
			// Setting it again moves the handler from the previous set to the new one.
			set
			{
				if(_revisionSet != null)
					_revisionSet.Updated -= new EventHandler(_revisionSet_Updated);
				_revisionSet = value;
				_revisionSet.Updated += new EventHandler(_revisionSet_Updated);
				Refresh();
			}
		}
		#endregion

		#region " VARIABLES "
		/// <summary>
		/// The value is -1 while the mouse is outside, which puts the red line just left of the
		/// visible area.
		/// </summary>
		private int _mouseX = -1;

		private int _width = 0;
		private int _height = 0;
		private int _centerX = 0;
		private int _centerY = 0;

		/// <summary>
		/// This is the number of days one wheel notch adds or removes. It is reset to a tenth of
		/// the visible range on Resize and on Updated, but not after each wheel step.
		/// </summary>
		private int _zoomSpeed = 60;
		#endregion

		#region " EVENTHANDLERS "
		/// <summary>
		/// Revision holds the ID of the clicked revision, or -1 when no marker lies in the visible
		/// range.
		/// </summary>
		public class RevisionEventArgs : EventArgs
		{
			private Int64 _revision = 0;
			public Int64 Revision { get { return _revision; } set { _revision = value; } }

			public RevisionEventArgs(Int64 revision)
			{
				_revision = revision;
			}
		}
		public delegate void RevisionEventHandler(object sender, RevisionEventArgs e);
		public event RevisionEventHandler RevisionSelected;
		#endregion

		#region " CONSTRUCTOR "
		/// <summary>
		/// DoubleBuffered avoids flicker, and ResizeRedraw repaints the control on every size
		/// change.
		/// </summary>
		public RevisionSlider()
		{
			InitializeComponent();

			MaximumSize = new Size(0, HEIGHT);
			MinimumSize = new Size(MIN_WIDTH, HEIGHT);

			DoubleBuffered = true;
			ResizeRedraw = true;
			
			MouseClick += new MouseEventHandler(RevisionSlider_MouseClick);
			MouseMove += new MouseEventHandler(RevisionSlider_MouseMove);
			MouseLeave += new EventHandler(RevisionSlider_MouseLeave);
			MouseWheel += new MouseEventHandler(RevisionSlider_MouseWheel);

			KeyDown += new KeyEventHandler(RevisionSlider_KeyDown);
			KeyUp += new KeyEventHandler(RevisionSlider_KeyUp);
			
			Resize += new EventHandler(RevisionSlider_Resize);
			// The resize handler is called directly so that _width, _height, the centre point and
			// _totalSpace are set before the first paint.
			RevisionSlider_Resize(null, null);
		}
		#endregion

		#region " REVISION SLIDER PAINTER "
        /// <summary>
        /// These values are cached from RevisionSet on each Updated event. A _revCount of 0
        /// suppresses drawing and makes every input handler return early, and a _selectedRev of -1
        /// means nothing is selected.
        /// </summary>
        private Int32 _revCount = 0;
        private Int64 _firstRev = 0;
        private Int64 _lastRev = 0;
        private Int64 _selectedRev = -1;
		/// <summary>
		/// Paint order matters: the background comes first, then the markers, then the timeline and
		/// ticks, and the mouse line last so it stays on top.
		/// </summary>
		private void PaintSlider(Graphics canvas)
		{
			DrawBackground(canvas);

			if (RevisionSet == null)
			{
				DrawMessage(canvas, NO_SET_ATTACHED);
				return;
			}

			if (_revCount == 0)
			{
				DrawMessage(canvas, NO_REV_ANALYSED);
				return;
			}

			DrawRevisions(canvas);
			DrawYearTimeline(canvas);
			DrawMouseLine(canvas);
		}

		private void DrawBackground(Graphics canvas)
		{
			canvas.FillRectangle(BRUSH_LIGHT_GRAY, new Rectangle(0, 0, _width, _height));
			canvas.FillRectangle(BRUSH_BLACK, new Rectangle(0, 0, _width, 1));
		}

		private void DrawMouseLine(Graphics canvas)
		{
			canvas.FillRectangle(BRUSH_RED, new Rectangle(_mouseX, 1, 1, HEIGHT));
		}

		private void DrawYearTimeline(Graphics canvas)
		{
			canvas.FillRectangle(BRUSH_BLACK, new Rectangle(0, HEIGHT - PADDING - TIMELINE_HEIGHT, _width, TIMELINE_HEIGHT));

			byte textPadding = 2;

			// The loop starts one year before _startSlide so the months of the partly visible
			// first year are drawn. After the first pass the date snaps to 1 January, so a
			// mid-March start in year Y gives mid-March of Y-1, then 1 January of Y, Y+1, and so
			// on.
			for(DateTime date = _startSlide.AddYears(-1); date < _endSlide; date = new DateTime(date.AddYears(1).Year, 1, 1))
			{
				// Draw months
				if(_singleDaySpace > 0.15)
				{
					for(Int32 i = 1; i <= 12; i++)
					{
						float pos = (float)GetPositionFromDate(new DateTime(date.Year, i, 1));

						// Dates before the visible range all map to PADDING, so this test skips
						// ticks that would pile up at the left edge.
						if(pos > PADDING)
						{
							canvas.FillRectangle(BRUSH_GRAY, pos, 1, 1, HEIGHT - PADDING - TIMELINE_HEIGHT - 1);
							canvas.FillRectangle(BRUSH_GRAY, pos, HEIGHT - PADDING, 1, PADDING);

							// January is not labelled because the year label is drawn at the same
							// spot.
							if(_singleDaySpace > 1 && i > 1)
							{
								String monthName = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(i);
								canvas.DrawString(monthName, FONT, BRUSH_GRAY, pos, HEIGHT - PADDING - TIMELINE_HEIGHT + textPadding);
							}
						}
					}
				}

				// Draw year
				float yearPos = (float)GetPositionFromDate(date);
				
				if(yearPos > PADDING)
				{
					canvas.FillRectangle(BRUSH_BLACK, yearPos, 1, 1, HEIGHT - PADDING - TIMELINE_HEIGHT - 1);
					canvas.FillRectangle(BRUSH_BLACK, yearPos, HEIGHT - PADDING, 1, PADDING);
					canvas.DrawString(date.Year.ToString(), FONT, BRUSH_WHITE, yearPos, HEIGHT - PADDING - TIMELINE_HEIGHT + textPadding);
				}
			}
		}

		/// <summary>
		/// Only revisions whose time falls inside the visible range are drawn.
		/// </summary>
		private void DrawRevisions(Graphics canvas)
		{
            foreach (RevisionAnalyser.Global.Revision revision in RevisionSet.GetRevisionList())
            {
                if (revision.Time >= _startSlide && revision.Time <= _endSlide)
                    DrawRevision(canvas, revision.ID, revision.Time);
            }
		}

        /// <summary>
        /// The method draws a 3x3 marker ending at the date's x, at y = 35 / 2 = 17 by integer
        /// division. A selected revision is drawn red over a full-height light-red band, and the x
        /// position is returned truncated to an int.
        /// </summary>
        private Int32 DrawRevision(Graphics canvas, Int64 rev, DateTime revDate)
		{
			float pos = (float)GetPositionFromDate(revDate);

            if (rev == _selectedRev)
            {
                canvas.FillRectangle(BRUSH_LIGHT_RED, pos - 3, 1, 3, _height);
            }

			Brush color = rev == _selectedRev ? BRUSH_RED : BRUSH_BLUE;
			canvas.FillRectangle(color, pos - 3, (HEIGHT - PADDING - TIMELINE_HEIGHT) / 2, 3, 3);

			return (Int32)pos;
		}

		private void DrawMessage(Graphics canvas, String message)
		{
			SizeF size = canvas.MeasureString(message, FONT);
			canvas.DrawString(message, FONT, BRUSH_BLACK, _centerX - size.Width / 2, _centerY - size.Height / 2);
		}
		#endregion

		#region " POSITION MANIPULATIONS "
		/// <summary>
		/// This is the inverse of GetPositionFromDate. With 2 pixels per day, x = 70 gives
		/// _startSlide plus (70 - 10) / 2 = 30 days.
		/// </summary>
		private DateTime GetDateFromPosition(double pos)
		{
			return _startSlide.AddDays((pos - PADDING) / _singleDaySpace);
		}

		/// <summary>
		/// When safe is true, results past the end of the visible range are clamped to _endSlide.
		/// </summary>
		private DateTime GetDateFromPosition(double pos, Boolean safe)
		{
			DateTime date = GetDateFromPosition(pos);

			if(safe && date >= _endSlide)
				return _endSlide;
			else
				return date;
		}

		/// <summary>
		/// With 2 pixels per day, a date 30 days after _startSlide maps to 10 + 30 * 2 = 70.
		/// Earlier dates collapse to PADDING, and later ones are not clamped on the right.
		/// </summary>
		private double GetPositionFromDate(DateTime date)
		{
			TimeSpan diff = date.Subtract(_startSlide);

			double pos = diff.TotalDays;
			if(pos > 0)
				return PADDING + (pos * _singleDaySpace);
			else
				return PADDING;
		}
		#endregion

		#region " RECALCULATE ZOOM-SPEED "
		private void RecalculateZoomSpeed()
		{
			// For example, a visible range of 480 days gives a step of 48 days per wheel notch.
			_zoomSpeed = (Int32)(_endSlide.Subtract(_startSlide).TotalDays / 10);
		}
		#endregion

		#region " EVENTS "
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			PaintSlider(pe.Graphics);
		}

		private void RevisionSlider_Resize(object sender, EventArgs e)
		{
			_width = ClientSize.Width;
			_height = ClientSize.Height;

			_centerX = _width / 2;
			_centerY = _height / 2;

			_totalSpace = _width - (2 * PADDING);

			// When nothing is loaded, _totalDays is 0, so pixels per day are recomputed only when
			// revisions exist.
			if(_revCount > 0)
			{
				_singleDaySpace = _totalSpace / _totalDays;
				RecalculateZoomSpeed();
			}
		}

		/// <summary>
		/// The handler refreshes the cached counts, clears the selection and rebuilds the date
		/// range from the first and last revisions.
		/// </summary>
		private void _revisionSet_Updated(object sender, EventArgs e)
		{
            _revCount = RevisionSet.RevisionCount;
			_totalDays = 0;

            _selectedRev = -1;

			if(_revCount > 0)
			{
                _firstRev = RevisionSet.FirstRevision;
                _lastRev = RevisionSet.LastRevision;

                _startSlide = RevisionSet.GetRevision(_firstRev).Time;
                _endSlide = RevisionSet.GetRevision(_lastRev).Time;

				// Because _totalDays starts at 0, the loop runs at least once, so the bounds
				// always extend at least 60 days beyond the revisions. For revisions 100 days
				// apart it gives 221 days, then 341, then 461, and stops there.
				while(_totalDays <= DEFAULT_ZOOM)
				{
					_minSlide = _startSlide = _startSlide.AddDays(-60);
					_maxSlide = _endSlide = _endSlide.AddDays(60);

					_totalDays = Convert.ToInt32(_endSlide.Subtract(_startSlide).TotalDays) + 1;
				}                

                RecalculateZoomSpeed();
				// This relies on _totalSpace, which is set by Resize.
				_singleDaySpace = _totalSpace / _totalDays;
			}
			else
			{
                _firstRev = 0;
                _lastRev = 0;

                // With an empty set, the range collapses to the current time and pixels per day
                // become 0.
                _startSlide = DateTime.Now;
                _endSlide = DateTime.Now;
				_singleDaySpace = 0;
			}

			Invalidate();
		}

		/// <summary>
		/// A click picks the visible marker closest to the cursor horizontally, and the search
		/// starts with the control width as the largest allowed distance. If no marker is visible,
		/// the selection becomes -1, and the event still fires when the selection changes.
		/// </summary>
		private void RevisionSlider_MouseClick(object sender, MouseEventArgs e)
		{
			if(_revCount == 0)
				return;

            Int64 newRevision = -1;
			double lastDifference = _width;

			foreach (RevisionAnalyser.Global.Revision revision in RevisionSet.GetRevisionList())
            {
                if (revision.Time >= _startSlide && revision.Time <= _endSlide)
                {
                    double pos = GetPositionFromDate(revision.Time);
                    double diff = Math.Abs(pos - e.X);
                    if (diff < lastDifference)
                    {
                        newRevision = revision.ID;
                        lastDifference = diff;
                    }
                }
            }

            if (_selectedRev != newRevision)
            {
                if (RevisionSelected != null)
                {
                    RevisionSelected.Invoke(sender, new RevisionEventArgs(newRevision));
                }
            }

			_selectedRev = newRevision;
			Invalidate();
		}

		private void RevisionSlider_MouseDown(object sender, MouseEventArgs e)
		{
			if(_revCount == 0)
				return;
		}

		private void RevisionSlider_MouseUp(object sender, MouseEventArgs e)
		{
			if(_revCount == 0)
				return;
		}

		private void RevisionSlider_MouseMove(object sender, MouseEventArgs e)
		{
			if(_revCount == 0)
				return;

			// Taking focus lets the control receive the wheel and key events.
			Focus();
			
			_mouseX = e.X;

			Invalidate();
		}

		private void RevisionSlider_MouseWheel(object sender, MouseEventArgs e)
		{
			if(_revCount == 0)
				return;

			// The factor is the cursor x as a fraction of _totalSpace. Zooming splits each step
			// between the two ends so the area under the cursor stays roughly in place. With a
			// factor of 0.25 and a step of 48, zooming in moves the start forward 12 days and the
			// end back 36 days.
			double factor = e.X / _totalSpace;

			if(e.Delta > 0)
			{
				if(_totalDays >= MINIMUM_ZOOM + _zoomSpeed)
				{
					_startSlide = _startSlide.AddDays(factor * _zoomSpeed);
					_endSlide = _endSlide.AddDays(-1 * (1 - factor) * _zoomSpeed);
				}
			}
			else
			{
				_startSlide = _startSlide.AddDays(-1 * factor * _zoomSpeed);
				_endSlide = _endSlide.AddDays((1 - factor) * _zoomSpeed);

				if(_startSlide < _minSlide)
					_startSlide = _minSlide;
				if(_endSlide > _maxSlide)
					_endSlide = _maxSlide;
			}

			// The day count and pixels per day are recomputed from the new range.
			_totalDays = Convert.ToInt32(_endSlide.Subtract(_startSlide).TotalDays) + 1;
			_singleDaySpace = _totalSpace / _totalDays;

			Invalidate();
		}

		private void RevisionSlider_MouseLeave(object sender, EventArgs e)
		{
			if(_revCount == 0)
				return;

			_mouseX = -1;

			Invalidate();
		}

		private void RevisionSlider_KeyUp(object sender, KeyEventArgs e)
		{
			if(_revCount == 0)
				return;
		}

		private void RevisionSlider_KeyDown(object sender, KeyEventArgs e)
		{
			if(_revCount == 0)
				return;
		}
		#endregion
	}
}
