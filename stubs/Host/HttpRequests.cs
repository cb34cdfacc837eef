// Part of the phone stand-in: counts the app's HTTP requests under way, through the diagnostic
// events that .NET's HttpClient raises, so that a step can wait until the page's data has come.
using System.Diagnostics;

namespace Bririvo.Host;

public sealed class HttpRequests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object?>>
{
    private static int _inFlight;

    static HttpRequests() => DiagnosticListener.AllListeners.Subscribe(new HttpRequests());

    public static int InFlight => Volatile.Read(ref _inFlight);

    public void OnNext(DiagnosticListener listener)
    {
        if (listener.Name == "HttpHandlerDiagnosticListener")
            listener.Subscribe(this, (_, _, _) => true);
    }

    public void OnNext(KeyValuePair<string, object?> value)
    {
        if (value.Key == "System.Net.Http.HttpRequestOut.Start")
            Interlocked.Increment(ref _inFlight);
        else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
            Interlocked.Decrement(ref _inFlight);
    }

    public void OnCompleted() { }

    public void OnError(Exception error) { }
}
