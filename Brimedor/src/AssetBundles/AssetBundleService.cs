/*
 * Declares the asset bundle service as a ServiceSingleton with no members of its own.
 */
namespace AssetBundles {

    public class AssetBundleService : ServiceSingleton<AssetBundleService> {

    }
}
