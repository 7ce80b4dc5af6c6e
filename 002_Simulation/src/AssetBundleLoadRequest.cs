/*
 * Loads an asset bundle synchronously from the file path given through Inject. It reports the
 * outcome twice: to the service answer's succeed or failed callback, and to the listeners added
 * with OnComplete. Execute resets the done flag and progress, loads the bundle, and then marks the
 * request finished whichever way it went.
 */
using System;
using UnityEngine;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class AssetBundleLoadRequest : 
    IServiceRequest<string>, IAnswerOnComplete<AssetBundle>, AssetBundleService, IServiceRequest, IAbstractTask, ITask {
    private string _bundleToLoad;
    private IServiceAnswer<AssetBundle> _answer;
    private Action<bool> _onDone;
    private bool _done;
    private float _progress;

    public bool isDone { get { return _done; } }

    public float progress { get { return _progress; } }

    public IAbstractTask OnComplete(Action<bool> onDone) {
        // Listeners are combined, so each OnComplete call adds one more receiver of the result,
        // and the request is returned for chaining.
        _onDone += onDone;
        return this;
    }

    public AssetBundleLoadRequest() {
        _done = false;
        _bundleToLoad = null;
    }

    public void Inject(string bundleToLoad) {
        _bundleToLoad = bundleToLoad;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<AssetBundle> answer) {
        _answer = answer;
        return this;
    }

    public void Execute() {
        _done = false;
        _progress = 0.0f;

        ExecuteRequest();
    }

    private void ExecuteRequest() {
        string path = _bundleToLoad;

        // load bundle from disk
        AssetBundle loadedBundle = AssetBundle.CreateFromFile(path);
        ReceiveAssetBundle(loadedBundle, path);
    }

    private void ReceiveAssetBundle(AssetBundle loadedBundle, string resourcePath) {
        // Done and full progress are set before the null check, so a failed load also reads as
        // finished.
        _done = true;
        _progress = 1.0f;

        if (loadedBundle == null) {
            Debug.LogError("Failed to Load: " + resourcePath);

            if (_answer != null && _answer.failed != null) {
                _answer.failed(new ServiceBehaviour(RequestKind.LOADING_BUNDLE) {
                    exceptionThrown = new Exception("Failed to Load: " + resourcePath)
                });
            }

            if (_onDone != null) {
                _onDone(false);
            }

            // The throw comes after both failure notifications, so those still fire even though
            // Execute then lets the exception escape to its caller.
            throw new Exception("Failed to Load: " + resourcePath);
        }

        if (_answer != null) {
            if (_answer.succeed != null) {
                _answer.succeed(loadedBundle);
            }
        }

        if (_onDone != null) {
            _onDone(true);
        }
    }
}
