/*
 * Actions after a level ends: go back, go to the next level, or replay.
 */
namespace WordSlide.LevelOver
{
    interface ILevelOverController
    {
        void GoBack();
        void GoNext();
        void Replay();
    }
}
