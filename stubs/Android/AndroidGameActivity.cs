// Stand-in for MonoGame's Android activity (Microsoft.Xna.Framework.AndroidGameActivity): only
// what ActivityMain uses. Not MonoGame's Android build; it adds nothing to Android.App.Activity.

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : global::Android.App.Activity
    {
    }
}
