/*
 * Ties a disposable's lifetime to a CompositeDisposable, which disposes it whenever the composite
 * itself is disposed.
 */
using System;
using System.Reactive.Disposables;

namespace DeepL.Utilities.Extensions
{
    public static class DisposableExtensions
    {
        public static void DisposeLaterBy(this IDisposable disposable, CompositeDisposable disposables) =>
            disposables.Add(disposable);
    }
}
