/*
 * Shows the license text in a read-only rich text box with a hand-made scroll thumb, and an accept
 * toggle that decides whether Next works. FindLineStarts records where each visual line begins;
 * GetCurrentShowLines uses that list to turn the visible area into a first and last line, and
 * SetFirstShowLine turns a line back into a scroll position. Dragging the thumb maps its Y between
 * _minY and _maxY to a first line, while wheel and selection changes map the first line back to a
 * thumb Y. _minY and _maxY are set only in the Load handler, so the thumb mapping depends on Load
 * having run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

namespace OnlineInstaller
{
	public partial class Page02 : UserControl
	{
		public Page02()
		{
			InitializeComponent();
			
			InitializeEvents();

			BorderStyle = BorderStyle.None;

            this.DoubleBuffered = true; 

			_richTextBox.ReadOnly = true;
		}

		/// <summary>
		/// Whether the agreement is accepted; Next moves on only while this is true, and the Next
		/// images switch between normal and gray by it.
		/// </summary>
		private bool _accept;

		private void InitializeEvents()
		{
            Load += OnPage02Load;

			_nextButton.MouseEnter += (s, e) =>
			{
                // The highlighted hover image appears only when accepted; otherwise the gray image
                // stays.
                _nextButton.BackgroundImage = _accept ? ImagesResources.OverNext : ImagesResources.NextGray;
			};

			_nextButton.MouseLeave += (s, e) =>
			{
                _nextButton.BackgroundImage = _accept ? ImagesResources.Next : ImagesResources.NextGray;
			};

			_nextButton.Click += (s, e) =>
			{
				if (_accept)
				{
					(ParentForm as MainForm).MoveToNextPage();
				}
			};

			_backLinkLabel.Click += (s, e) =>
			{
				(ParentForm as MainForm).MoveToPreviousPage();
			};

			// The check button and all three label parts flip the same flag, so a click anywhere
			// on the sentence toggles it.
			_acceptButton.Click += (s, e) =>
			{
				SetAccept(!_accept);
			};

			_acceptLabel1.Click += (s, e) =>
			{
				SetAccept(!_accept);
			};

			_acceptLabel2.Click += (s, e) =>
			{
				SetAccept(!_accept);
			};

			_acceptLabel3.Click += (s, e) =>
			{
				SetAccept(!_accept);
			};

			// The text must be set before FindLineStarts below, which measures its layout.
			_richTextBox.Text = ImagesResources.license;

			_richTextBox.LinkClicked += (s, e) =>
			{
				try
				{
					// Opens the clicked link through the shell; any failure is ignored so the page
					// stays usable.
					Process.Start(e.LinkText);
				}
				catch { };
			};

			#region Scroll

			FindLineStarts();

			_scrollPictureBox.MouseDown += OnScrollButtonMouseDown;
			_scrollPictureBox.MouseUp += OnScrollButtonMouseUp;
			_scrollPictureBox.MouseMove += OnScrollButtonMouseMove;

			// The wheel pages the text and selection changes move the thumb, keeping the two in
			// step.
			_richTextBox.MouseWheel += OnRichTextBoxMouseWheel;
			_richTextBox.SelectionChanged += OnRichTextBoxSelectionChanged;

			#endregion
		}

		/// <summary>
		/// Records the index of each character that starts a new visual line, detected when its Y
		/// differs from the previous character's; index 0 always starts the list. Wrapped lines
		/// count separately, so a paragraph that wraps twice adds three entries.
		/// </summary>
		private void FindLineStarts()
		{
			_lines.Clear();
			_lines.Add(0);
			var lastLinePosY = _richTextBox.GetPositionFromCharIndex(0).Y;
			for (int i = 0; i < _richTextBox.Text.Length; i++)
			{
				var point = _richTextBox.GetPositionFromCharIndex(i);
				if (point.Y != lastLinePosY)
				{
					lastLinePosY = point.Y;
					_lines.Add(i); 
				}
			}

			_linesCount = _lines.Count;
		}

		void OnRichTextBoxSelectionChanged(object sender, EventArgs e)
		{
			GetCurrentShowLines();

			var lines = (double)_currentShowMinLine / (_linesCount - _currentShowLinesCount);

			_currentY = (int)(_minY + (_maxY - _minY) * lines);
			_scrollPictureBox.Location = new Point(_scrollPictureBox.Location.X, _currentY);
		}

		void OnRichTextBoxMouseWheel(object sender, MouseEventArgs e)
		{
			GetCurrentShowLines();

			if (e.Delta > 0)
			{
				SetFirstShowLine(Math.Max(0, _currentShowMinLine - _currentShowLinesCount));
			}
			else if (e.Delta < 0)
			{
				SetFirstShowLine(_currentShowMaxLine + 1);
			}

			// Moves the thumb to match the new first line.
			OnRichTextBoxSelectionChanged(null, EventArgs.Empty);

			// The page jump above replaces the text box's own scrolling.
			var handled = e as HandledMouseEventArgs;
			if (handled != null)
				handled.Handled = true;
		}

		void OnPage02Load(object sender, EventArgs e)
		{
            // The handler removes itself so this setup runs once.
            Load -= OnPage02Load;

			_minY = _currentY = _richTextBox.Top;
			// The thumb's top stays between the box top and the point where the thumb's bottom
			// meets the box bottom.
			_maxY = _richTextBox.Bottom - _scrollPictureBox.Height;

			_scrollPictureBox.Location = new Point(_scrollPictureBox.Location.X, _currentY);

			MainForm.SetButtonProperties(_acceptButton);
			MainForm.SetButtonProperties(_nextButton);

			// The page opens with the agreement already accepted.
			SetAccept(true);

			// Next shows the install text when the toolbar flag is set and the archiver offer flag
			// is not.
			if (InstallSettings.Settings.IsToolbarInstalled && !InstallSettings.Settings.OfferInstallHamsterFreeZipArchiver)
			{
				_nextButton.Text = StringVariables.InstallText;
			}
		}

		private void SetAccept(bool value)
		{
			_accept = value;

			_acceptButton.BackgroundImage = _accept ? ImagesResources.Checked : ImagesResources.NotChecked;
            _nextButton.BackgroundImage = _accept ? ImagesResources.Next : ImagesResources.NextGray;
		}

		bool _isDrag;
		Point _lastPosition;

		int _minY;
		int _maxY;

		int _currentY;


		void OnScrollButtonMouseDown(object sender, MouseEventArgs e)
		{
			if (!_isDrag)
			{
				var c = sender as Control;

				_isDrag = true;
				// Screen coordinates are used because the thumb moves under the pointer, which
				// would shift client coordinates; capture keeps move events coming when the
				// pointer leaves the thumb.
				_lastPosition = c.PointToScreen(e.Location);
				c.Capture = true;
			}
		}

		void OnScrollButtonMouseUp(object sender, MouseEventArgs e)
		{
			if (_isDrag)
			{
				_isDrag = false;

				var c = sender as Control;
				c.Capture = false;
			}
		}

		void OnScrollButtonMouseMove(object sender, MouseEventArgs e)
		{
			if (_isDrag)
			{
				var c = sender as Control;
				var p = c.PointToScreen(e.Location);

				// The thumb moves by the pointer's vertical travel since the last applied
				// position, clamped to the range from _minY to _maxY.
				var deltaY = p.Y - _lastPosition.Y;

				if (deltaY != 0)
				{
					int newY = c.Location.Y + deltaY;

					newY = Math.Min(_maxY, Math.Max(_minY, newY));

					if (_currentY != newY)
					{
						SetCurrentScrollY(newY);
						// The reference point advances only when the thumb actually moves, so
						// travel past either end is measured from where the thumb stopped.
						_lastPosition = p;
					}
				}
			}
		}

		private void SetCurrentScrollY(int currentY)
		{
			_currentY = currentY;
			_scrollPictureBox.Location = new Point(_scrollPictureBox.Location.X, _currentY);

			var koef = (double)(_currentY - _minY) / (_maxY - _minY);

			GetCurrentShowLines();

			int linesCount = _linesCount - _currentShowLinesCount;

			var shownLine = (int)(linesCount * koef);

			SetFirstShowLine(shownLine);
		}

		int _currentShowMinLine;
		int _currentShowMaxLine;
		int _currentShowLinesCount;

		int _linesCount;

		private void SetFirstShowLine(int firstShownLine)
		{
			// Nothing happens if the line is already on top; negative lines are ignored.
			if (firstShownLine == _currentShowMinLine)
				return;

			if (firstShownLine < 0)
				return;

			// A first line past the last full page becomes the last line; if the last page already
			// shows, nothing scrolls.
			if (firstShownLine >= _linesCount - _currentShowLinesCount)
			{
				firstShownLine = _linesCount - 1;
				if (firstShownLine - _currentShowLinesCount + 1 == _currentShowMinLine)
					return;
			}

			// The caret moves below raise SelectionChanged, which would reposition the thumb
			// mid-update, so the handler is detached until they are done.
			_richTextBox.SelectionChanged -= OnRichTextBoxSelectionChanged;

			var pos = _lines[firstShownLine];

			// From the end, scrolling back to the caret brings its line to the top, also where
			// ScrollToCaret scrolls only as far as the caret needs (Mono).
			_richTextBox.SelectionStart = _richTextBox.TextLength;
			_richTextBox.ScrollToCaret();

			_richTextBox.SelectionStart = pos;
			_richTextBox.SelectionLength = 0;

			// Scrolling to the caret at the line start brings that line to the top.
			_richTextBox.ScrollToCaret();

			_richTextBox.SelectionChanged += OnRichTextBoxSelectionChanged;

		}

		/// <summary>
		/// Character indexes where each visual line begins, in ascending order.
		/// </summary>
		List<int> _lines = new List<int>();

		private void GetCurrentShowLines()
		{
			// Mono lays the text out only once the box is shown, after the constructor found the
			// line starts, so they are found again then.
			if (_linesCount <= 1)
				FindLineStarts();

			// Any failure leaves the previous visible-line values unchanged.
			try
			{
				// The character at the top-left corner gives the first visible line; an index at
				// or past the last line start matches no range and keeps the last line.
				int currentIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, 0));

				int firstLine = _linesCount - 1;
				for (int i = 0; i < _linesCount - 1; i++)
				{
					if (_lines[i] <= currentIndex && currentIndex < _lines[i + 1])
					{
						firstLine = i;
						break;
					}
				}

				// The bottom-right corner gives the last visible line in the same way.
				currentIndex = _richTextBox.GetCharIndexFromPosition(new Point(_richTextBox.Width, _richTextBox.Height));

				int lastLine = _linesCount - 1;
				for (int i = 0; i < _linesCount - 1; i++)
				{
					if (_lines[i] <= currentIndex && currentIndex < _lines[i + 1])
					{
						lastLine = i;
						break;
					}
				}

				_currentShowMinLine = firstLine;
				_currentShowMaxLine = lastLine;
				_currentShowLinesCount = _currentShowMaxLine - _currentShowMinLine + 1;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Applies localized texts and images; the accept sentence is split over three labels in a
		/// flow panel so its middle part can be bold.
		/// </summary>
		public void ApplyTextAndImageResources()
        {
			_nextButton.Text = StringVariables.NextText;
            _nextButton.BackgroundImage = ImagesResources.Next;
			_nextButton.BackgroundImageLayout = ImageLayout.None;

			_backLinkLabel.Text = StringVariables.BackText;

			_acceptButton.BackgroundImageLayout = ImageLayout.None;

			_acceptLabel1.Text = StringVariables.IAcceptTheAgreement + " (";
			_acceptLabel2.Text = StringVariables.ClickHereIfYouAgree;
			_acceptLabel3.Text = ")";

			_scrollPictureBox.BackgroundImage = ImagesResources.Scroll;
			_scrollPictureBox.BackgroundImageLayout = ImageLayout.None;

			_border_2PictureBox.BackgroundImage = ImagesResources.Border_2;
			_border_2PictureBox.BackgroundImageLayout = ImageLayout.None;
        }
	}
}
