// Stand-in for Mono.Android's Android.App, Android.Content, Android.Content.PM, Android.Net,
// Android.OS, Android.Views and Android.Runtime namespaces: only the members that
// src/Android/ActivityMain.cs and src/Android/Resource.Designer.cs use. Not the real Android.
//
// The stand-in device: StartActivity prints the link the phone would open; it has no app-store
// app (market:// links throw ActivityNotFoundException) and no sister game installed.

using System;
using System.Reflection;

namespace Android.App
{
    /// <summary>Result code handed to OnActivityResult.</summary>
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public class Activity : global::Android.Content.Context
    {
        private readonly global::Android.Views.Window window = new global::Android.Views.Window();

        public global::Android.Views.Window Window => window;

        protected virtual void OnCreate(global::Android.OS.Bundle savedInstanceState) { }

        protected virtual void OnResume() { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, global::Android.Content.Intent data) { }

        /// <summary>The desktop has no Android view hierarchy: nothing to show it in.</summary>
        public void SetContentView(global::Android.Views.View view) { }

        /// <summary>
        /// Prints the intent's action and data (the link the phone would open) on one line.
        /// This device has no app-store app, so a market:// link throws ActivityNotFoundException
        /// before anything is printed, as Android does.
        /// </summary>
        public void StartActivity(global::Android.Content.Intent intent)
        {
            if (intent == null)
            {
                throw new ArgumentNullException(nameof(intent));
            }
            var data = intent.Data?.ToString();
            if (data != null && data.StartsWith("market://", StringComparison.OrdinalIgnoreCase))
            {
                throw new global::Android.Content.ActivityNotFoundException(
                    $"No Activity found to handle Intent {{ act={intent.Action} dat={data} }}");
            }
            Console.WriteLine(data == null ? $"StartActivity: {intent.Action}" : $"StartActivity: {intent.Action} {data}");
        }
    }

    public class Application : global::Android.Content.Context
    {
        protected Application(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) { }

        public virtual void OnCreate() { }

        public virtual void OnTerminate() { }

        /// <summary>No activity lifecycle runs on the desktop: nothing is called back.</summary>
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { }

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, global::Android.OS.Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, global::Android.OS.Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public global::Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public global::Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class UsesFeatureAttribute : Attribute
    {
        public UsesFeatureAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Android.Content
{
    /// <summary>What Activity, Application and ApplicationContext share: the device's package manager and this app's package name.</summary>
    public abstract class Context
    {
        private static readonly global::Android.Content.PM.PackageManager packageManager = new global::Android.Content.PM.PackageManager();
        private static readonly Context applicationContext = new ApplicationContextImpl();

        public global::Android.Content.PM.PackageManager PackageManager => packageManager;

        public string PackageName => global::Android.Content.PM.PackageManager.OwnPackageName;

        public Context ApplicationContext => applicationContext;

        private sealed class ApplicationContextImpl : Context
        {
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, global::Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        public global::Android.Net.Uri Data { get; }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public class PackageInfo
    {
        internal PackageInfo(string versionName)
        {
            VersionName = versionName;
        }

        public string VersionName { get; }
    }

    public class PackageManager
    {
        internal const string OwnPackageName = "com.karma.wordslide";

        internal PackageManager() { }

        /// <summary>No other app (no sister game) is installed on this device: always null.</summary>
        public global::Android.Content.Intent GetLaunchIntentForPackage(string packageName)
        {
            return null;
        }

        /// <summary>
        /// Only this app is installed. Its VersionName is the running program's version, from the
        /// build file (&lt;Version&gt;), read from the assembly everything is compiled into.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (packageName != OwnPackageName)
            {
                throw new ArgumentException($"Package {packageName} is not installed on this device.", nameof(packageName));
            }
            return new PackageInfo(ProgramVersion());
        }

        private static string ProgramVersion()
        {
            var assembly = typeof(PackageManager).Assembly;
            var informational = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            if (!string.IsNullOrEmpty(informational))
            {
                var plus = informational.IndexOf('+');
                return plus >= 0 ? informational.Substring(0, plus) : informational;
            }
            return assembly.GetName().Version?.ToString();
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            if (uriString == null)
            {
                throw new ArgumentNullException(nameof(uriString));
            }
            return new Uri(uriString);
        }

        public override string ToString() => text;
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        P = 28,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in device runs a version with immersive mode (>= 19).</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum SystemUiFlags
    {
        HideNavigation = 0x2,
        Fullscreen = 0x4,
        LayoutStable = 0x100,
        LayoutHideNavigation = 0x200,
        LayoutFullscreen = 0x400,
        ImmersiveSticky = 0x1000,
    }

    [Flags]
    public enum StatusBarVisibility
    {
    }

    public class View
    {
        /// <summary>Only kept: the desktop has no system bars, so the stand-in never raises it.</summary>
        public event EventHandler<SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange
        {
            add { }
            remove { }
        }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        public class SystemUiVisibilityChangeEventArgs : EventArgs
        {
        }
    }

    public class Window
    {
        internal Window() { }

        public View DecorView { get; } = new View();
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }

    public static class ResourceIdManager
    {
        /// <summary>Resource ids are plain constants here: nothing to update.</summary>
        public static void UpdateIdValues() { }
    }
}
