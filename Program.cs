// The desktop start: does what the Android host does on a phone and no more. ActivityMain.OnCreate
// creates the game and runs it; on DesktopGL its view service does not exist, so this does the same
// here, with the stand-ins for the phone's screen and touch screen added as game components.
using WordSlide.Android;
using WordSlide.Desktop;

namespace WordSlide
{
    static class Program
    {
        static void Main()
        {
            using (var game = new GameRoot(new ActivityMain()))
            {
                game.Components.Add(new PhoneScreen(game));
                game.Components.Add(new PhoneTouchScreen(game));
                game.Run();
            }
        }
    }
}
