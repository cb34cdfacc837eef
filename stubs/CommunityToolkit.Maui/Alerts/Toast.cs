// Stands in for CommunityToolkit.Maui.Alerts.Toast and CommunityToolkit.Maui.Core.ToastDuration (package CommunityToolkit.Maui).
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Alerts
{
    /// <summary>A short message. With nothing drawn here, showing it writes it to the console output.</summary>
    public class Toast
    {
        public string Text { get; private init; } = string.Empty;

        public ToastDuration Duration { get; private init; }

        public double TextSize { get; private init; }

        public static Toast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14)
            => new() { Text = message, Duration = duration, TextSize = textSize };

        public Task Show(CancellationToken token = default)
        {
            Console.WriteLine($"Toast: {Text}");
            return Task.CompletedTask;
        }
    }
}

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration
    {
        Short,
        Long
    }
}
