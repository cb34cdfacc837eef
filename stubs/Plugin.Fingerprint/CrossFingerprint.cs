// Stands in for Plugin.Fingerprint (CrossFingerprint, IFingerprint, AuthenticationRequestConfiguration,
// FingerprintAuthenticationResult): there is no sensor here, so it is unavailable until a test's own call makes it
// available, and a prompt waits until a finger is handed in.
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new FingerprintImplementation();
    }

    public sealed class FingerprintImplementation : IFingerprint
    {
        private readonly object _lock = new();
        private TaskCompletionSource<bool>? _prompt;

        /// <summary>
        /// Whether a sensor with an enrolled finger is there; false unless a test sets it.
        /// </summary>
        public bool IsAvailable { get; set; }

        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(IsAvailable);

        public async Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default)
        {
            if (!IsAvailable)
                return new FingerprintAuthenticationResult(false);
            // A new prompt replaces one still open, which ends unauthenticated.
            var prompt = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            TaskCompletionSource<bool>? previous;
            lock (_lock)
            {
                previous = _prompt;
                _prompt = prompt;
            }
            previous?.TrySetResult(false);
            using (cancellationToken.Register(() => Close(prompt, false)))
                return new FingerprintAuthenticationResult(await prompt.Task.ConfigureAwait(false));
        }

        /// <summary>
        /// Hands a finger to the open prompt: a recognised one authenticates it. Returns false when no prompt is open.
        /// </summary>
        public bool Touch(bool recognised)
        {
            TaskCompletionSource<bool>? prompt;
            lock (_lock)
                prompt = _prompt;
            return prompt != null && Close(prompt, recognised);
        }

        private bool Close(TaskCompletionSource<bool> prompt, bool authenticated)
        {
            lock (_lock)
            {
                if (_prompt == prompt)
                    _prompt = null;
            }
            return prompt.TrySetResult(authenticated);
        }
    }
}

namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);

        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default);
    }

    public sealed class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }
        public string Reason { get; }
    }

    public sealed class FingerprintAuthenticationResult
    {
        public FingerprintAuthenticationResult(bool authenticated) => Authenticated = authenticated;

        public bool Authenticated { get; }
    }
}
