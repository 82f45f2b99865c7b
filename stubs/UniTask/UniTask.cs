// Stand-in for UniTask (Cysharp.Threading.Tasks): an awaitable completed on the engine's frame loop,
// with Delay counting frame time and Forget for fire-and-forget calls.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        readonly UniTaskCompletion<object> source;

        internal UniTask(UniTaskCompletion<object> source) { this.source = source; }

        public static UniTask CompletedTask => default;

        public bool IsCompleted => source == null || source.IsCompleted;

        /// <summary>
        /// One source can take any number of awaits here, each continuation chained onto it;
        /// UniTask allows a task to be awaited only once.
        /// </summary>
        public Awaiter GetAwaiter() { return new Awaiter(source); }

        /// <summary>Completes after this much frame time (scaled unless ignoreTimeScale).</summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
        {
            return Delay(TimeSpan.FromMilliseconds(millisecondsDelay), ignoreTimeScale, cancellationToken);
        }

        public static UniTask Delay(TimeSpan delay, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
        {
            float left = (float)delay.TotalSeconds;
            return WaitFrames(() => (left -= ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) <= 0f, cancellationToken);
        }

        /// <summary>Completes on the next frame.</summary>
        public static UniTask NextFrame(CancellationToken cancellationToken = default)
        {
            return WaitFrames(() => true, cancellationToken);
        }

        /// <summary>
        /// Yield here always waits a whole frame, like NextFrame. In UniTask, Yield resumes at the
        /// next Update timing of the player loop, which can fall in the same frame.
        /// </summary>
        public static UniTask Yield() { return NextFrame(); }

        static UniTask WaitFrames(Func<bool> done, CancellationToken cancellationToken)
        {
            var source = new UniTaskCompletion<object>();
            FrameLoop.Add(() =>
            {
                if (cancellationToken.IsCancellationRequested) source.SetException(new OperationCanceledException(cancellationToken));
                else if (done()) source.SetResult(null);
                else return false;
                return true;
            });
            return new UniTask(source);
        }

        /// <summary>Runs the task without awaiting it; an exception it ends with is logged.</summary>
        public void Forget()
        {
            UniTaskCompletion<object> s = source;
            s?.OnCompleted(() =>
            {
                try { s.GetResult(); }
                catch (OperationCanceledException) { }
                catch (Exception e) { Debug.LogException(e); }
            });
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly UniTaskCompletion<object> source;

            internal Awaiter(UniTaskCompletion<object> source) { this.source = source; }

            public bool IsCompleted => source == null || source.IsCompleted;
            public void GetResult() { source?.GetResult(); }
            public void OnCompleted(Action continuation) { UnsafeOnCompleted(continuation); }
            public void UnsafeOnCompleted(Action continuation)
            {
                if (source == null) continuation();
                else source.OnCompleted(continuation);
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        readonly UniTaskCompletion<T> source;
        readonly T result;

        public UniTask(T result) { source = null; this.result = result; }

        internal UniTask(UniTaskCompletion<T> source) { this.source = source; result = default; }

        public bool IsCompleted => source == null || source.IsCompleted;

        public Awaiter GetAwaiter() { return new Awaiter(this); }

        public void Forget()
        {
            UniTaskCompletion<T> s = source;
            s?.OnCompleted(() =>
            {
                try { s.GetResult(); }
                catch (OperationCanceledException) { }
                catch (Exception e) { Debug.LogException(e); }
            });
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly UniTask<T> task;

            internal Awaiter(UniTask<T> task) { this.task = task; }

            public bool IsCompleted => task.IsCompleted;
            public T GetResult() { return task.source == null ? task.result : task.source.GetResult(); }
            public void OnCompleted(Action continuation) { UnsafeOnCompleted(continuation); }
            public void UnsafeOnCompleted(Action continuation)
            {
                if (task.source == null) continuation();
                else task.source.OnCompleted(continuation);
            }
        }
    }

    /// <summary>Return type of fire-and-forget async methods; Forget marks the call as intended.</summary>
    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        public void Forget() { }
    }
}
