// Stand-in for the Unity engine's Addressables package (not the package itself): assets that the
// host registers with an address and labels, loaded by handles that complete at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public enum MergeMode { Intersection }

        internal static readonly List<(string address, object asset, string[] labels)> catalog = new List<(string, object, string[])>();

        /// <summary>The host's content catalog: an asset under its address, with its labels.</summary>
        public static void Add(string address, object asset, params string[] labels) => catalog.Add((address, asset, labels));

        private static bool Carries((string address, object asset, string[] labels) entry, object key) =>
            Equals(entry.address, key) || entry.labels.Contains(key as string);

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key)
        {
            var found = catalog.Where(e => Carries(e, key) && e.asset is T).ToList();
            return new AsyncOperationHandle<T>(found.Count > 0, found.Count > 0 ? (T)found[0].asset : default);
        }

        public static AsyncOperationHandle<IList<T>> LoadAssetsAsync<T>(object key, Action<T> callback) =>
            LoadAssetsAsync(new[] { key }, callback, MergeMode.Intersection);

        public static AsyncOperationHandle<IList<T>> LoadAssetsAsync<T>(IEnumerable keys, Action<T> callback, MergeMode mode)
        {
            var list = keys.Cast<object>().ToList();
            if (list.Any(k => !catalog.Any(e => Carries(e, k)))) return new AsyncOperationHandle<IList<T>>(false, default);
            var found = catalog.Where(e => e.asset is T && list.All(k => Carries(e, k))).Select(e => (T)e.asset).ToList();
            found.ForEach(a => callback?.Invoke(a));
            return new AsyncOperationHandle<IList<T>>(true, found);
        }

        /// <summary>Nothing is held for a handle here, so there is nothing to let go.</summary>
        public static void Release<T>(AsyncOperationHandle<T> handle) { }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { Succeeded, Failed }

    public sealed class AsyncOperationHandle<T>
    {
        internal AsyncOperationHandle(bool succeeded, T result)
        {
            Status = succeeded ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
            Result = result;
        }

        public AsyncOperationStatus Status { get; }
        public T Result { get; }

        public T WaitForCompletion() => Result;

        /// <summary>The handle is done already, so a new listener is called at once.</summary>
        public event Action<AsyncOperationHandle<T>> Completed
        {
            add => value(this);
            remove { }
        }
    }
}
