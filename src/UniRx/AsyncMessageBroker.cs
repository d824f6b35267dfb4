/*
 * Contracts for async messages: publishing returns an observable of Unit, and subscribing
 * registers a per-type handler that returns one, giving back an IDisposable.
 */
using System;
using UnityEngine;

namespace UniRx
{
    public interface IAsyncMessagePublisher
    {
        IObservable<Unit> PublishAsync<T>(T message);
    }

    public interface IAsyncMessageReceiver
    {
        /// <summary>
        /// Subscribe message handler by type.
        /// </summary>
        IDisposable Subscribe<T>(Func<T, IObservable<Unit>> asyncMessageReceiver);
    }
}
