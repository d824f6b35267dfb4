// Stand-in for the parts of the UniRx plug-in that src/UniRx lacks: ReactiveProperty<T> (sends its
// value on Subscribe and only changed values after; ToString() is its value's), Observable.Interval
// and Timer on the player's frame clock (main thread), Observable.Create, FromAsyncPattern,
// Subscribe(Action), Disposable.Create, Unit, ICancelable, and AddTo(Component), which ends a
// subscription when the object is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public interface ICancelable : IDisposable
    {
        bool IsDisposed { get; }
    }

    [Serializable]
    public struct Unit : IEquatable<Unit>
    {
        public static Unit Default => default;
        public bool Equals(Unit other) => true;
        public override string ToString() => "()";
    }

    public static class Disposable
    {
        private sealed class ActionDisposable : ICancelable
        {
            private Action action;
            public ActionDisposable(Action action) => this.action = action;
            public bool IsDisposed => action == null;

            public void Dispose()
            {
                Action a = action;
                action = null;
                a?.Invoke();
            }
        }

        public static readonly IDisposable Empty = new ActionDisposable(null);
        public static IDisposable Create(Action disposeAction) => new ActionDisposable(disposeAction);
    }

    internal sealed class ActionObserver<T> : IObserver<T>
    {
        private readonly Action<T> onNext;

        public ActionObserver(Action<T> onNext) => this.onNext = onNext;

        public void OnNext(T value) => onNext(value);
        /// <summary>
        /// Any error reaching a subscriber made with Subscribe(Action) is only logged here. UniRx's
        /// onNext-only Subscribe rethrows it instead.
        /// </summary>
        public void OnError(Exception error) => Debug.LogException(error);
        public void OnCompleted() { }
    }

    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        private readonly Func<IObserver<T>, IDisposable> subscribe;
        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) => this.subscribe = subscribe;
        public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer) ?? Disposable.Empty;
    }

    public class ReactiveProperty<T> : IObservable<T>
    {
        private readonly List<IObserver<T>> observers = new List<IObserver<T>>();
        private T value;

        public ReactiveProperty() { }
        public ReactiveProperty(T initialValue) => value = initialValue;

        /// <summary>Setting a different value sends it to every subscriber; an equal value sends nothing.</summary>
        public T Value
        {
            get => value;
            set
            {
                IObserver<T>[] targets;
                lock (observers)
                {
                    if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                    this.value = value;
                    targets = observers.ToArray();
                }
                foreach (IObserver<T> o in targets) o.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            lock (observers) observers.Add(observer);
            observer.OnNext(value);
            return Disposable.Create(() =>
            {
                lock (observers) observers.Remove(observer);
            });
        }

        public override string ToString() => value == null ? "(null)" : value.ToString();
    }

    public static class Observable
    {
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) => new AnonymousObservable<T>(subscribe);

        /// <summary>0, 1, 2, ... every period of simulated time.</summary>
        public static IObservable<long> Interval(TimeSpan period) => new AnonymousObservable<long>(observer =>
        {
            long n = 0;
            object timer = Engine.Schedule((float)period.TotalSeconds, () => observer.OnNext(n++), null, (float)period.TotalSeconds);
            return Disposable.Create(() => Engine.Cancel(timer));
        });

        /// <summary>0 once, after the due time of simulated time, then completes.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime) => new AnonymousObservable<long>(observer =>
        {
            object timer = Engine.Schedule((float)dueTime.TotalSeconds, () =>
            {
                observer.OnNext(0);
                observer.OnCompleted();
            }, null);
            return Disposable.Create(() => Engine.Cancel(timer));
        });

        /// <summary>Begin/End into a function that starts the call; the result arrives on the frame loop.</summary>
        public static Func<IObservable<TResult>> FromAsyncPattern<TResult>(Func<AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, TResult> end)
        {
            return () => new AnonymousObservable<TResult>(observer =>
            {
                IAsyncResult done = null;
                // In this stub, begin runs anew on each Subscribe, and nothing starts before one.
                // UniRx's returned function calls begin at once and replays its single result to
                // later subscribers. The result is also passed on from the frame loop here, not
                // from the thread that completes the call.
                begin(ar => done = ar, null);
                bool cancelled = false;
                Engine.EveryFrame(() =>
                {
                    if (cancelled) return false;
                    if (done == null) return true;
                    TResult result;
                    try { result = end(done); }
                    catch (Exception e)
                    {
                        observer.OnError(e);
                        return false;
                    }
                    observer.OnNext(result);
                    observer.OnCompleted();
                    return false;
                });
                return Disposable.Create(() => cancelled = true);
            });
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) =>
            source.Subscribe(new ActionObserver<T>(onNext));
    }

    public static class DisposableExtensions
    {
        /// <summary>Disposes when the component's object is destroyed.</summary>
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            if (component == null) disposable.Dispose();
            else Engine.OnDestroyed(component.gameObject, disposable.Dispose);
            return disposable;
        }
    }
}
