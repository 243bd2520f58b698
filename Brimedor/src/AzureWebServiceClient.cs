/*
 * Builds blob URLs for one fixed storage account and container and fetches blobs from them with
 * BestHTTP. GetAzureResourceFolderUrl fills the account and container into the URL format.
 * GetAzureResourceUrl appends a checked resource path. Get appends a blob name without checks,
 * sends the request and waits until it leaves the Initial, Queued and Processing states. Get is an
 * enumerator: in play mode it yields once a frame and is run as a coroutine, while in the editor
 * outside play mode it loops without yielding until the request finishes.
 */
using BestHTTP;
using System;
using System.Collections;
using System.Globalization;
using System.Security.Cryptography;
using UnityEngine;

[ExecuteInEditMode]
public static class AzureWebServiceClient
{
  private static readonly string AzureBlobResourceFolderUrlFormat = "https://{0}.blob.core.windows.net/{1}/";
  private static readonly string StorageAccountName = "examplestorageaccount";
  private static readonly string ContainerName = "trolls2";
  private static readonly string BlobType = "BlockBlob";
  private static readonly string StorageServiceVersion = "2015-04-05";

  public static bool HasActiveRequest { get; private set; }

  /// <summary>
  /// Runs BestHTTP's setup once, before any member of this class is first used.
  /// </summary>
  static AzureWebServiceClient() => HTTPManager.Setup();

  private static string GetContentTypeString(
    AzureWebServiceClient.ContentType contentType)
  {
    switch (contentType)
    {
      case AzureWebServiceClient.ContentType.Binary:
        return "application/octet-stream";
      case AzureWebServiceClient.ContentType.JSON:
        return "application/json";
      default:
        return "application/octet-stream";
    }
  }

  public static string GetAzureResourceFolderUrl() => string.Format(AzureBlobResourceFolderUrlFormat, (object) StorageAccountName, (object) ContainerName);

  /// <summary>
  /// Every check below only logs. Apart from a null or empty path, which returns an empty string,
  /// the path is appended to the folder URL whatever the checks find. Example: "levels/intro" gives
  /// the folder URL followed by "levels/intro".
  /// </summary>
  public static string GetAzureResourceUrl(string resourcePath)
  {
    if (string.IsNullOrEmpty(resourcePath))
    {
      Log.Error("HTTP", "ResourcePath string is null/empty!");
      return string.Empty;
    }
    Log.ErrorIf("HTTP", resourcePath.Contains("."), "ResourcePath string should NOT contain its file extension");
    Log.ErrorIf("HTTP", resourcePath.Contains("\\"), "ResourcePath string contains invalid character '\\'");
    Log.ErrorIf("HTTP", resourcePath.EndsWith("/"), "ResourcePath must be a file and NOT a folder '" + resourcePath + "'");
    Log.ErrorIf("HTTP", resourcePath.Contains("//"), "ResourcePath contains an invalid folder: '" + resourcePath + "'");
    return AzureWebServiceClient.GetAzureResourceFolderUrl() + resourcePath;
  }

  public static bool IsHTTPRequestActive(HTTPRequest request)
  {
    return request.State == HTTPRequestStates.Processing || request.State == HTTPRequestStates.Initial || request.State == HTTPRequestStates.Queued;
  }

  public static IEnumerator Get(
    string blobName,
    AzureWebServiceClient.ContentType contentType,
    Action<bool, byte[]> callback = null)
  {
    string url = AzureWebServiceClient.GetAzureResourceFolderUrl() + blobName;
    // Allows 20 seconds overall and 10 seconds to connect. Keep-alive and caching are off, and
    // retries stay allowed.
    HTTPRequest request = new HTTPRequest(new Uri(url))
    {
      Timeout = TimeSpan.FromSeconds(20.0),
      ConnectTimeout = TimeSpan.FromSeconds(10.0),
      IsKeepAlive = false,
      DisableCache = true,
      DisableRetry = false
    };
    request.Send();
    if (Application.isPlaying)
    {
      while (AzureWebServiceClient.IsHTTPRequestActive(request))
        yield return (object) null;
    }
    else
    {
      while (AzureWebServiceClient.IsHTTPRequestActive(request))
        ;
    }
  }

  private static string CreateCanonicalizedString(
    string requestMethod,
    string contentLength,
    string contentTypeStr,
    string canonicalizedHeaders,
    string canonicalizedResource)
  {
    return string.Format((IFormatProvider) CultureInfo.InvariantCulture, "{0}\n\n\n{1}\n\n{2}\n\n\n\n\n\n\n{3}{4}", (object) requestMethod, (object) contentLength, (object) contentTypeStr, (object) canonicalizedHeaders, (object) canonicalizedResource);
  }

  public enum ContentType
  {
    Binary,
    JSON,
  }
}
