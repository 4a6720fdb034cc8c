/*
 * Shows a named beacon as a small borderless form centred on a screen point. Initialize registers
 * the style under "DefaultBeacon", and ShowLocusEffect looks the style up and opens a BeaconForm.
 * That form's timer redraws a red circle on each tick and closes the form after FramesPerSecond
 * ticks. FramesPerSecond is read at show time, so changing it affects only later beacons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BudgetCompile.Control.LocusEffects
{
    /// <summary>
    /// Shows a named locus effect (an animated beacon) at a point on the screen
    /// </summary>
    public class LocusEffectsProvider : Component
    {
        private int _framesPerSecond = 25;
        private readonly Dictionary<string, BeaconEffectStyles> _effects = new Dictionary<string, BeaconEffectStyles>();

        public LocusEffectsProvider(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Frames drawn per second by the animation
        /// </summary>
        public int FramesPerSecond
        {
            get { return _framesPerSecond; }
            set { _framesPerSecond = value; }
        }

        /// <summary>
        /// Registers the built-in effects ("DefaultBeacon")
        /// </summary>
        public void Initialize()
        {
            _effects["DefaultBeacon"] = BeaconEffectStyles.Shrink;
        }

        /// <summary>
        /// Shows the named effect centered on a screen location, owned by the given form;
        /// the beacon closes itself after one second
        /// </summary>
        public void ShowLocusEffect(Form owner, Point screenLocation, string effectName)
        {
            // An unknown name, including "DefaultBeacon" before Initialize is called, throws
            // KeyNotFoundException; no reference to the form is kept, because it closes itself.
            new BeaconForm(screenLocation, _effects[effectName], _framesPerSecond).Show(owner);
        }

        private class BeaconForm : Form
        {
            private const int BeaconSize = 64;
            private readonly BeaconEffectStyles _style;
            private readonly int _frames;
            private readonly Timer _timer = new Timer();
            private int _frame;

            public BeaconForm(Point center, BeaconEffectStyles style, int framesPerSecond)
            {
                _style = style;
                // The value is clamped to 1 so that the timer interval and the paint fraction
                // never divide by zero.
                _frames = Math.Max(1, framesPerSecond);
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                BackColor = Color.White;
                // White pixels are see-through, so only the circle shows.
                TransparencyKey = Color.White;
                Bounds = new Rectangle(center.X - BeaconSize / 2, center.Y - BeaconSize / 2, BeaconSize, BeaconSize);
                DoubleBuffered = true;
                // At 25 frames each tick is 40 ms, and 25 ticks take about one second; above 1000
                // frames, 1000 / _frames is 0 and the interval is held at 1 ms.
                _timer.Interval = Math.Max(1, 1000 / _frames);
                _timer.Tick += delegate
                {
                    _frame++;
                    if (_frame >= _frames)
                    {
                        _timer.Stop();
                        Close();
                    }
                    else
                        Invalidate();
                };
                _timer.Start();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                float part = (float)_frame / _frames;
                // Shrink goes from 1 down to 1/_frames. HeartBeat stays between 0.5 and 1, giving
                // four pulses because |sin| repeats every π. Other styles keep a scale of 1.
                // Example: frame 5 of 25 with Shrink gives part 0.2 and scale 0.8, so d is 60 ×
                // 0.8 = 48, drawn 8 pixels in.
                float scale = _style == BeaconEffectStyles.Shrink ? 1 - part
                    : _style == BeaconEffectStyles.HeartBeat ? 0.5f + 0.5f * (float)Math.Abs(Math.Sin(part * Math.PI * 4)) : 1;
                // Four pixels less than the form leaves room for the 3-pixel pen, so the full-size
                // circle is not clipped.
                float d = (BeaconSize - 4) * scale;
                using (Pen pen = new Pen(Color.Red, 3))
                    e.Graphics.DrawEllipse(pen, (BeaconSize - d) / 2, (BeaconSize - d) / 2, d, d);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    _timer.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
