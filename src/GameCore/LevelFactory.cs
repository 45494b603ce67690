/*
 * Loads levels from text files in the content directory, one level per line. The tutorial is the
 * first line of its own file. The main levels are grouped by grid size and type, ordered by size
 * and then by decoy count within each group, numbered from 1, with only the first one unlocked.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using static WordSlide.GameCore.Level;

namespace WordSlide.GameCore
{
    static class LevelFactory
    {
        internal static Level GetTutorialLevel()
        {
            return ParseLevels(new StreamReader(TitleContainer.OpenStream(GameRoot.Instance.Content.RootDirectory + "/Level/tutorial_level.txt"))).ToList()[0];
        }

        internal static IEnumerable<Level> GetInitialLevels()
        {
            var levels = ParseLevels(new StreamReader(TitleContainer.OpenStream(GameRoot.Instance.Content.RootDirectory + "/Level/levels.txt"))).ToList();
            var idx = 1;
            // Reading l.Grid here deserializes each level's grid. For example, a 16-cell group
            // numbered 1–3 comes before a 25-cell group, which starts at 4.
            foreach (var group in levels.GroupBy(l => new { l.Grid.CellCount, l.LevelType })
                .ToDictionary(l => l.Key, g => g.ToList().OrderBy(l => l.Grid.RedHerrings).ToList()).OrderBy(l => l.Key.CellCount))
            {
                foreach (var level in group.Value)
                {
                    // The check runs before the increment, so only level 1 starts unlocked.
                    level.IsUnlocked = idx == 1;
                    level.Number = idx++;
                    yield return level;
                }
            }
        }

        /// <summary>
        /// Lazy: each line is parsed as it is enumerated, and the reader is closed when the
        /// enumeration ends.
        /// </summary>
        static IEnumerable<Level> ParseLevels(StreamReader levelFile)
        {
            using (levelFile)
            while (true)
            {
                string line;
                if ((line = levelFile.ReadLine()) == null)
                {
                    break;
                }
                yield return Level.ParseLevelString(line);
            }
        }
    }
}
