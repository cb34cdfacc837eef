/*
 * Provides an awaitable that moves the rest of an async method onto a thread-pool thread. Awaiting
 * RedirectToThreadPool() continues inline when already on a pool thread, and otherwise queues the
 * continuation to the pool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Bririvo.Common.Extensions;

public static class AsyncExtensions
{
    public static ThreadPoolRedirector RedirectToThreadPool() =>
        default(ThreadPoolRedirector);

    public struct ThreadPoolRedirector : INotifyCompletion
    {
        public ThreadPoolRedirector GetAwaiter() => this;
        /// <summary>
        /// When true, await skips OnCompleted and the method continues synchronously on the current
        /// pool thread.
        /// </summary>
        public bool IsCompleted => Thread.CurrentThread.IsThreadPoolThread;

        public void OnCompleted(Action continuation) =>
            ThreadPool.QueueUserWorkItem(o => continuation(), null);

        public void GetResult() { }
    }
}
