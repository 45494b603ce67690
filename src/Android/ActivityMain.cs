/*
 * Runs the game on Android and supplies its platform services. OnCreate passes the activity itself
 * to GameRoot, takes the View the game registered as a service, hooks its system UI visibility
 * event, makes it the content view and starts the game loop. Immersive fullscreen flags are
 * applied again on create, on resume, on every visibility change and on each call to Update. The
 * link methods open another app when it is installed and otherwise fall back to store pages.
 * MainApplication records each activity that is created, started or resumed in
 * CrossCurrentActivity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Microsoft.Xna.Framework;
using Android.Views;
using Android.Runtime;
using Android.Content;
using Plugin.InAppBilling;
using Android.Net;
using Plugin.CurrentActivity;
using IO = System.IO;
using Uri = Android.Net.Uri;
using WordSlide.Android;

[assembly:UsesFeature("android.hardware.screen.portrait")]

namespace WordSlide.Android
{
	/// <summary>
	/// Launcher activity locked to portrait; because orientation, screen size and keyboard changes
	/// are listed in ConfigurationChanges, Android hands them to the running activity instead of
	/// recreating it, so the game and its view survive them.
	/// </summary>
	[Activity(Label = "@string/app_name", MainLauncher = true, 
              Icon = "@mipmap/ic_launcher", Theme = "@style/Theme.Splash",
              AlwaysRetainTaskState = true, 
              ScreenOrientation = ScreenOrientation.Portrait, 
              ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden)]
	public class ActivityMain : AndroidGameActivity, IPlatform
	{
		const string REVMOB_APP_ID = "INSERT REVMOB APP ID HERE";
        const string REVMOB_PLACEMENT_ID = "INSERT REVMOB PLACEMENT ID HERE";
        const string REVMOB_REWARDED_VIDEO_PLACEMENT_ID = "INSERT REVMOB REWARDED VIDEO PLACEMENT ID HERE";
		protected override void OnCreate(Bundle bundle)
		{
			
			base.OnCreate(bundle);
            
			//Required as View moves down
			MakeFullscreen();

			// Create our OpenGL view, and display it
		 	var game = new GameRoot(this);
			// GameRoot must have registered a View service by the end of its constructor; if it
			// has not, GetService gives null and the next line fails.
			var view = (View)game.Services.GetService(typeof(View));
			// Subscribing here means that whenever the system bars change visibility, for example
			// when a swipe brings them back, MakeFullscreen runs again.
			view.SystemUiVisibilityChange += OnSystemUiVisibilityChange;
            SetContentView(view);

            // The game loop starts only after the view has been attached as content.
            game.Run();

            

		}

		void OnSystemUiVisibilityChange(object sender, View.SystemUiVisibilityChangeEventArgs e)
        {
            MakeFullscreen();
        }

        /// <summary>
        /// Coming back to the activity can show the bars again, so the flags are set once more
        /// after the base resume.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            MakeFullscreen();
        }

        /// <summary>
        /// The base handler runs first, then every result is forwarded to the in-app billing plugin
        /// so purchase flows it started can complete.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }

        void MakeFullscreen()
		{
			// A single assignment replaces any earlier flags: it hides the status and navigation
			// bars and lays content out as if they were already hidden, so the view keeps its size
			// and position when they reappear.
			Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.LayoutStable | SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.LayoutFullscreen | SystemUiFlags.LayoutHideNavigation);
            // ImmersiveSticky exists only from API 19, and with it set, bars revealed by a swipe
            // hide again on their own.
            if ((int)Build.VERSION.SdkInt >= 19)
            {
                //for new api versions.
                Window.DecorView.SystemUiVisibility |= (StatusBarVisibility)SystemUiFlags.ImmersiveSticky;
            }
		}

        /// <summary>
        /// IPlatform hook whose only work is to reapply the fullscreen flags; how often it runs is
        /// up to the caller.
        /// </summary>
        public void Update()
        {
            MakeFullscreen();
        }

        /// <summary>
        /// Opens the site in whichever app handles viewing that URL; StartActivity throws if no app
        /// can.
        /// </summary>
        public void GoToFacebook()
        {
            var uri = Uri.Parse("https://www.facebook.com");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

   


        /// <summary>
        /// Launches the other game if it is installed; otherwise opens its store page through the
        /// market scheme, and if no app handles that scheme, StartActivity throws and the web store
        /// address is opened instead.
        /// </summary>
        public void GoToGriddition()
        {
            // GetLaunchIntentForPackage returns null when the package is not installed or has no
            // launcher activity.
            Intent intent = PackageManager.GetLaunchIntentForPackage("com.karma.griddition");
            if (intent == null)
            {
                try
                {
                    StartActivity(new Intent(Intent.ActionView, Uri.Parse("market://details?id=com.karma.griddition")));
                }
                catch(Exception ex)
                {
                    StartActivity(new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=com.karma.griddition")));
                }
            }
            else
            {
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Same launch, then market link, then web store fallback as GoToGriddition, for a
        /// different package.
        /// </summary>
        public void GoToWordCluster()
        {
            Intent intent = PackageManager.GetLaunchIntentForPackage("com.karma.wordcluster");
            if (intent == null)
            {
                try
                {
                    StartActivity(new Intent(Intent.ActionView, Uri.Parse("market://details?id=com.karma.wordcluster")));
                }
                catch (Exception ex)
                {
                    StartActivity(new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=com.karma.wordcluster")));
                }
            }
            else
            {
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Returns the full path of wordslide.db inside the Personal special folder; nothing is
        /// created here, so the file may not exist yet.
        /// </summary>
        public string GetDatabasePath()
        {
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            return IO.Path.Combine(path, "wordslide.db");
        }

        public string GetVersionInfo()
        {
            // Reads versionName from this app's own package info; flag 0 asks for no extra
            // details.
            return ApplicationContext.PackageManager.GetPackageInfo(ApplicationContext.PackageName, 0).VersionName;
        }

        /// <summary>
        /// Opens this game's own store page through a web URL, with no market scheme attempt first.
        /// </summary>
        public void OpenRating()
        {
            var uri = Uri.Parse("https://play.google.com/store/apps/details?id=com.karma.wordslide");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

    }

    /// <summary>
    /// Process-wide Application object that exists before any activity, so callbacks registered in
    /// its OnCreate also see the first activity being created.
    /// </summary>
    [Application]
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Constructor Xamarin.Android needs for Application subclasses created from a Java handle.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer) { }

        public override void OnCreate()
        {
            base.OnCreate();
            RegisterActivityLifecycleCallbacks(this);
        }

        public override void OnTerminate()
        {
            base.OnTerminate();
            // Unregisters the same instance that OnCreate registered.
            UnregisterActivityLifecycleCallbacks(this);
        }

        /*
         * Current activity plugin gives us a constant update with the current activity thus allowing us to show 
         * dialog boxes and performing other activity operations from anywhere in our code
         */
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            // Created, started and resumed each overwrite the stored activity, so it holds the
            // latest one to come forward.
            CrossCurrentActivity.Current.Activity = activity;
        }

        /// <summary>
        /// Left empty: a paused, stopped or destroyed activity stays stored as current until
        /// another one is created, started or resumed.
        /// </summary>
        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        {
        }
    }
}
