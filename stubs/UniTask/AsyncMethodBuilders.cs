// Stand-in for UniTask's async method builders (Cysharp.Threading.Tasks.CompilerServices): they let
// `async UniTask`, `async UniTask<T>` and `async UniTaskVoid` methods compile and run.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks.CompilerServices
{
    internal static class StateMachineRunner
    {
        /// <summary>Boxes the state machine once per async call and hooks its MoveNext to the awaiter.</summary>
        internal static void Await<TResult, TAwaiter, TStateMachine>(UniTaskCompletion<TResult> source, ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            // Each async call boxes its own state machine and makes its own MoveNext delegate, and
            // nothing is pooled, unlike UniTask, which rents its runner object from a pool.
            if (source.runner == null)
            {
                IAsyncStateMachine boxed = stateMachine;
                source.runner = boxed.MoveNext;
            }
            // Both the safe and the unsafe builder methods end here in OnCompleted, unlike
            // UniTask, whose unsafe variant calls the awaiter's UnsafeOnCompleted.
            awaiter.OnCompleted(source.runner);
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        UniTaskCompletion<object> source;

        public static AsyncUniTaskMethodBuilder Create() { return new AsyncUniTaskMethodBuilder { source = new UniTaskCompletion<object>() }; }

        public UniTask Task => new UniTask(source);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine { stateMachine.MoveNext(); }
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() { source.SetResult(null); }
        public void SetException(Exception exception) { source.SetException(exception); }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            StateMachineRunner.Await(source, ref awaiter, ref stateMachine);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            StateMachineRunner.Await(source, ref awaiter, ref stateMachine);
        }
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        UniTaskCompletion<T> source;

        public static AsyncUniTaskMethodBuilder<T> Create() { return new AsyncUniTaskMethodBuilder<T> { source = new UniTaskCompletion<T>() }; }

        public UniTask<T> Task => new UniTask<T>(source);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine { stateMachine.MoveNext(); }
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult(T result) { source.SetResult(result); }
        public void SetException(Exception exception) { source.SetException(exception); }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            StateMachineRunner.Await(source, ref awaiter, ref stateMachine);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            StateMachineRunner.Await(source, ref awaiter, ref stateMachine);
        }
    }

    public struct AsyncUniTaskVoidMethodBuilder
    {
        UniTaskCompletion<object> source;

        public static AsyncUniTaskVoidMethodBuilder Create() { return new AsyncUniTaskVoidMethodBuilder { source = new UniTaskCompletion<object>() }; }

        public UniTaskVoid Task => default;

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine { stateMachine.MoveNext(); }
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() { }
        /// <summary>No caller observes an async UniTaskVoid, so its exception is logged.</summary>
        public void SetException(Exception exception)
        {
            if (!(exception is OperationCanceledException)) Debug.LogException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            StateMachineRunner.Await(source, ref awaiter, ref stateMachine);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            StateMachineRunner.Await(source, ref awaiter, ref stateMachine);
        }
    }
}
