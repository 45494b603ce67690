/*
 * Services the shared game code asks of the platform; ActivityMain implements them on Android.
 */
namespace WordSlide
{
    interface IPlatform
    {
        void Update();
        void GoToFacebook();
        void GoToGriddition();
        void GoToWordCluster();
        void OpenRating();
        string GetDatabasePath();
        string GetVersionInfo();
    }
}
