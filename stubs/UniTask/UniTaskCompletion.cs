// Stand-in for UniTask's promise core (Cysharp.Threading.Tasks): the shared state behind a UniTask,
// completed once, running its continuation when it completes.
using System;
using System.Runtime.ExceptionServices;

namespace Cysharp.Threading.Tasks
{
    internal sealed class UniTaskCompletion<T>
    {
        bool done;
        T result;
        ExceptionDispatchInfo error;
        Action continuation;

        /// <summary>The boxed async state machine's MoveNext, shared by every await of one async method.</summary>
        internal Action runner;

        internal bool IsCompleted => done;
        internal bool IsFaulted => error != null;

        internal void SetResult(T value)
        {
            result = value;
            Complete();
        }

        internal void SetException(Exception e)
        {
            error = ExceptionDispatchInfo.Capture(e);
            Complete();
        }

        internal T GetResult()
        {
            error?.Throw();
            return result;
        }

        internal void OnCompleted(Action action)
        {
            if (done) action();
            else continuation += action;
        }

        void Complete()
        {
            if (done) throw new InvalidOperationException("The task is already completed.");
            done = true;
            Action c = continuation;
            continuation = null;
            c?.Invoke();
        }
    }
}
