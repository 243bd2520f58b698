// Stands in for the Google Play expansion-file (OBB) downloader plugin. This is not Android, so
// there is no expansion path, no expansion file and nothing to fetch.

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid()
    {
        return false;
    }

    public static string GetExpansionFilePath()
    {
        return null;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static void FetchOBB()
    {
    }
}
