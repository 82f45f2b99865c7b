/*
 * Receives the download lifecycle of an app offered by an ad: idle, active, paused, failed,
 * finished and installed. Each callback only writes one log line and keeps no state. The byte
 * counts, file names and app names it is given are ignored. Only a failure is logged as an error.
 */
using ByteDance.Union;
using UnityEngine;

/// <summary>
/// Download callbacks of an ad that offers an app; the game only logs them.
/// </summary>
public sealed class AppDownloadListener : IAppDownloadListener
{
    public void OnIdle()
    {
        Debug.Log("AppDownload OnIdle");
    }

    public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
    {
        Debug.Log("AppDownload OnDownloadActive");
    }

    public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
    {
        Debug.Log("AppDownload OnDownloadPaused");
    }

    public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
    {
        Debug.LogError("AppDownload OnDownloadFailed");
    }

    public void OnDownloadFinished(long totalBytes, string fileName, string appName)
    {
        Debug.Log("AppDownload OnDownloadFinished");
    }

    public void OnInstalled(string fileName, string appName)
    {
        Debug.Log("AppDownload OnInstalled");
    }
}
