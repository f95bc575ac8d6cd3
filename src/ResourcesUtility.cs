/*
 * Wrappers over Unity Addressables for loading by address or by label. The synchronous methods
 * block with WaitForCompletion and return the result, or default or null after logging a failure.
 * The async ones pass the result, or default or null on failure, to the callback when the load
 * completes, then release the operation handle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public static class ResourcesUtility
{
    public static T LoadAssetSynchronous<T>(string assetName) 
    {
        var op = Addressables.LoadAssetAsync<T>(assetName);
        op.WaitForCompletion();

        if (op.Status == AsyncOperationStatus.Succeeded)
            return op.Result;
        else
        {
            Debug.LogError("Failed to load asset: " + assetName);
            // default is null for reference types, so callers must check the result.
            return default;
        }
    }

    public static List<T> LoadAssetsSynchronous<T>(string label) 
    {
        // The null argument means no per-asset callback; the result is copied into a new List for
        // the caller.
        var op = Addressables.LoadAssetsAsync<T>(label, null);
        op.WaitForCompletion();

        if (op.Status == AsyncOperationStatus.Succeeded)
           return new List<T>(op.Result);
        else
        {
            Debug.LogError("Failed to load assets with label: " + label);
            return null;
        }
    }

    public static List<T> LoadAssetsSynchronous<T>(List<string> labels) 
    {
        // Intersection returns only assets that carry every listed label: labels A and B yield
        // just the assets tagged with both.
        var op = Addressables.LoadAssetsAsync<T>(labels, null, Addressables.MergeMode.Intersection);
        op.WaitForCompletion();

        if (op.Status == AsyncOperationStatus.Succeeded)
            return new List<T>(op.Result);
        else
        {
            Debug.LogError("Failed to load assets with labels: " + string.Join(", ", labels));
            return null;
        }
    }
    public static void LoadAssetAsync<T>(string assetName, System.Action<T> onCompleted)
    {
        var handle = Addressables.LoadAssetAsync<T>(assetName);
        handle.Completed += (AsyncOperationHandle<T> op) =>
        {
            if (op.Status == AsyncOperationStatus.Succeeded)
            {
                onCompleted?.Invoke(op.Result);
            }
            else
            {
                Debug.LogError("Failed to load asset: " + assetName);
                onCompleted?.Invoke(default(T));
            }
            // Release runs right after the callback returns, so the asset may be unloaded once no
            // other handle holds it; use it inside the callback.
            Addressables.Release(op);
        };
    }

    public static void LoadAssetsAsync<T>(string label, System.Action<List<T>> onCompleted)
    {
        var handle = Addressables.LoadAssetsAsync<T>(label, null);
        handle.Completed += op =>
        {
            if (op.Status == AsyncOperationStatus.Succeeded)
            {
                // The list is copied before the handle is released, but the assets in it are still
                // subject to that release.
                onCompleted?.Invoke(new List<T>(op.Result));
            }
            else
            {
                Debug.LogError("Failed to load assets with label: " + label);
                onCompleted?.Invoke(null);
            }
            Addressables.Release(op);
        };
    }

    public static void LoadAssetsAsync<T>(List<string> labels, System.Action<List<T>> onCompleted)
    {
        // Intersection mode here too, so an asset must carry every listed label to be returned.
        var handle = Addressables.LoadAssetsAsync<T>(labels, null, Addressables.MergeMode.Intersection);
        handle.Completed += op =>
        {
            if (op.Status == AsyncOperationStatus.Succeeded)
            {
                onCompleted?.Invoke(new List<T>(op.Result));
            }
            else
            {
                Debug.LogError("Failed to load assets with labels: " + string.Join(", ", labels));
                onCompleted?.Invoke(null);
            }
            Addressables.Release(op);
        };
    }
}
