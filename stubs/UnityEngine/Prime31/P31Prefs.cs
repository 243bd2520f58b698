// Stands in for Prime31's P31Prefs (preferences kept beside PlayerPrefs). Nothing is ever stored
// in them here, so there is nothing to remove.

namespace Prime31
{
    public static class P31Prefs
    {
        public static void removeAll()
        {
        }
    }
}
