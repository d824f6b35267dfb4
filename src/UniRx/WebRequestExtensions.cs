/*
 * Exposes WebRequest's Begin/End calls as UniRx observables whose request starts only when
 * subscribed and can be cancelled by disposing the subscription. The shared helper wraps the pair
 * with FromAsyncPattern and uses one counter to decide whether completion or disposal came first.
 * Disposal before completion aborts the request, and an aborted request completes with the default
 * value instead of an error.
 */
using System;
using System.Net;
using System.Threading;

namespace UniRx
{
    public static class WebRequestExtensions
    {
        public static IObservable<WebResponse> GetResponseAsObservable(this WebRequest request)
        {
            return AbortableDeferredAsyncRequest(request.BeginGetResponse, request.EndGetResponse, request);
        }

        private static IObservable<HttpWebResponse> GetResponseAsObservable(this HttpWebRequest request)
        {
            return AbortableDeferredAsyncRequest(request.BeginGetResponse,
                ar => (HttpWebResponse) request.EndGetResponse(ar), request);
        }

        public static IObservable<System.IO.Stream> GetRequestStreamAsObservable(this WebRequest request)
        {
            return AbortableDeferredAsyncRequest(request.BeginGetRequestStream, request.EndGetRequestStream, request);
        }

        private static IObservable<TResult> AbortableDeferredAsyncRequest<TResult>(
            Func<AsyncCallback, object, IAsyncResult> begin, Func<IAsyncResult, TResult> end, WebRequest request)
        {
            return Observable.Create<TResult>(observer =>
            {
                // Starts at -1, so whichever of the end callback and the disposal increments it
                // first sees 0. If the disposal sees 0, the request is aborted; if the end
                // callback got there first, the disposal sees 1 and does nothing.
                var isCompleted = -1;

                var subscription = Observable.FromAsyncPattern(begin, ar =>
                {
                    try
                    {
                        Interlocked.Increment(ref isCompleted);
                        // After an abort this throws RequestCanceled, which is handled below;
                        // other web errors are rethrown.
                        return end(ar);
                    }
                    catch (WebException e)
                    {
                        // If web request was aborted then just return null
                        if (e.Status == WebExceptionStatus.RequestCanceled)
                            return default(TResult);

                        throw;
                    }
                })().Subscribe(observer);

                return Disposable.Create(() =>
                {
                    // If request request already completed then do nothing
                    if (Interlocked.Increment(ref isCompleted) == 0)
                    {
                        subscription.Dispose();

                        // The abort comes after disposing, so the cancelled completion is not
                        // passed on to the observer.
                        request.Abort();
                    }
                });
            });
        }
    }
}
