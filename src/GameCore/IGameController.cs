/*
 * Callbacks from the game board for tile pickup and drop, solve-letter mode and its cost, and
 * dismissing a new theme.
 */
namespace WordSlide.GameCore
{
    interface IGameController
    {
        bool IsInSolveLetterMode { get; set; }
        int SolveTileCost { get; set; }
        void DismissNewTheme();
        void ToggleSolveLetterMode();
        void TilePickedUp(Tile tile);
        void TileDroppedOn(Tile tile);
    }
}
