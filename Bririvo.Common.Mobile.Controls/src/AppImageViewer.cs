using System.Windows.Input;

using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Common.Mobile.Controls
{
    public partial class AppImageViewer : ContentView
    {
        /// <summary>
        /// Zoom factor applied to Content; the pinch handler keeps it at 1 or above, and the reset
        /// command sets it back to 1.
        /// </summary>
        private double _currentScale = 1;

        /// <summary>
        /// Scale captured when a pinch is not running; each running update adds to _currentScale
        /// relative to it.
        /// </summary>
        private double _startScale = 1;

        /// <summary>
        /// Translation saved when a pinch or pan is not running; running pan updates add the
        /// gesture's cumulative TotalX/TotalY to it.
        /// </summary>
        private double _offsetX;

        private double _offsetY;

        public AppImageViewer()
        {
            PinchGestureRecognizer pinchGesture = new();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);

            PanGestureRecognizer panGesture = new();
            panGesture.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(panGesture);

            // Returns the content to scale 1 at the top-left corner and resets the saved fields
            // too, so the next gesture starts from a clean state.
            ResetCommand = new Command(() =>
            {
                Content.Scale = _currentScale = 1;
                Content.TranslationX = _offsetX = 0;
                Content.TranslationY = _offsetY = 0;
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            });
        }

        private void OnPinchUpdated(object? sender, PinchGestureUpdatedEventArgs e)
        {
            if (!PinchToZoomEnabled)
            {
                return;
            }

            if (e.Status == GestureStatus.Running)
            {
                // e.Scale is a per-update factor, so it is weighted by the starting scale: with
                // _startScale 2 and e.Scale 1.1, the scale grows by 0.2.
                _currentScale += (e.Scale - 1) * _startScale;
                _currentScale = Math.Max(1, _currentScale);

                var renderedX = Content.X + _offsetX;
                var deltaX = renderedX / Width;
                var deltaWidth = Width / (Content.Width * _startScale);
                // Converts the pinch origin from a fraction of the viewer into a fraction of the
                // unscaled content.
                var originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                var renderedY = Content.Y + _offsetY;
                var deltaY = renderedY / Height;
                var deltaHeight = Height / (Content.Height * _startScale);
                var originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                var targetX = _offsetX - (originX * Content.Width) * (_currentScale - _startScale);
                var targetY = _offsetY - (originY * Content.Height) * (_currentScale - _startScale);

                // The content moves left by at most the width added by scaling, so it still covers
                // the viewer: width 100 at scale 3 gives a range of -200 to 0.
                Content.TranslationX = Math.Clamp(targetX, -Content.Width * (_currentScale - 1), 0);
                Content.TranslationY = Math.Clamp(targetY, -Content.Height * (_currentScale - 1), 0);
                Content.Scale = _currentScale;
            }
            else
            {
                // Runs for every status other than Running; the anchor is reset to the top-left
                // corner because the translation math assumes scaling from that corner.
                _startScale = Content.Scale;
                _offsetX = Content.TranslationX;
                _offsetY = Content.TranslationY;

                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
        }

        private void OnPanUpdated(object? sender, PanUpdatedEventArgs e)
        {
            if (!PanToMoveEnabled)
            {
                return;
            }

            if (e.StatusType == GestureStatus.Running)
            {
                // TotalX is measured from the start of the pan, so it is added to the saved offset
                // rather than the current translation.
                Content.TranslationX = Math.Clamp(_offsetX + e.TotalX, -Content.Width * (_currentScale - 1), 0);
                Content.TranslationY = Math.Clamp(_offsetY + e.TotalY, -Content.Height * (_currentScale - 1), 0);
            }
            else
            {
                _offsetX = Content.TranslationX;
                _offsetY = Content.TranslationY;

                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
        }

        [AutoBindable(DefaultValue = "false", DefaultBindingMode = nameof(BindingMode.OneWay))]
        private bool _pinchToZoomEnabled;

        [AutoBindable(DefaultValue = "false", DefaultBindingMode = nameof(BindingMode.OneWay))]
        private bool _panToMoveEnabled;

        /// <summary>
        /// OneWayToSource pushes the command built in the constructor out to the bound source.
        /// </summary>
        [AutoBindable(DefaultBindingMode = nameof(BindingMode.OneWayToSource))]
        private ICommand? _resetCommand;
    }
}
