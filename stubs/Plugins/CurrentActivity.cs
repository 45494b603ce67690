// Stand-in for the Plugin.CurrentActivity package: only CrossCurrentActivity.Current.Activity,
// which ActivityMain's MainApplication sets. Not the real plug-in.

namespace Plugin.CurrentActivity
{
    internal static class CrossCurrentActivity
    {
        public static CurrentActivityHolder Current { get; } = new CurrentActivityHolder();
    }

    internal sealed class CurrentActivityHolder
    {
        public global::Android.App.Activity Activity { get; set; }
    }
}
