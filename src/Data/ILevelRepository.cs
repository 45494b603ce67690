/*
 * Storage contract for Level objects: queries by number, by order and by unlock state, plus writes
 * for seeding the initial set, inserting single levels, saving, and unlocking the level after a
 * given one.
 */
using System.Collections.Generic;
using WordSlide.GameCore;

namespace WordSlide.Data
{
    interface ILevelRepository
    {
        IEnumerable<Level> GetLevels();

        Level GetLevel(int number);

        Level GetPreviousLevel(Level current);

        Level GetNextLevel(Level current);

        Level GetRandomLevel();

        Level GetLatestUnlocked();

        int GetLevelCount();

        bool IsLastLevel(Level current);

        void UnlockNext(Level current);

        void InsertInitialLevels(IEnumerable<Level> levels);

        void InsertLevel(Level level);

        void SaveLevel(Level level);
    }
}
