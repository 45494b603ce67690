/*
 * Database row for one level, mapped through SQLite attributes, that stores its grid as a JSON
 * string and rebuilds the Grid object from it on first use. Booleans are kept as 1/0 integers
 * behind internal bool properties. Save writes the live grid back to JSON, marks the level solved
 * once the grid is solved, and passes the row to the database. ParseLevelString builds a fresh
 * level from one text line.
 */
using Newtonsoft.Json;
using SQLite;

namespace WordSlide.GameCore
{
    class Level
    {
        Grid grid;

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Column("number"), Indexed]
        public int Number { get; set; }
        [Column("level_type"), Indexed]
        public string LevelType { get; set; }
        [Column("secondss_in_level")]
        public float SecondsInLevel { get; set; }
        [Column("hints_used")]
        public int HintsUsed { get; set; }
        [Column("is_unlocked")]
        public int IsUnlockedVal { get; set; }
        internal bool IsUnlocked { get { return IsUnlockedVal == 1; } set { IsUnlockedVal = value ? 1 : 0; } }
        [Column("has_been_solved")]
        public int HasBeenSolvedVal { get; set; }
        internal bool HasBeenSolved { get { return HasBeenSolvedVal == 1; } set { HasBeenSolvedVal = value ? 1 : 0; } }

        [Column("grid_json")]
        public string CurrentGridJson { get; set; }
        internal Grid Grid
        {
            get
            {
                // Deserialized once and then cached, so later changes to CurrentGridJson are not
                // read again. PreserveReferencesHandling.Objects keeps a tile shared by the grid
                // and its words as a single object through the round trip.
                if (grid == null)
                {
                    grid = JsonConvert.DeserializeObject<Grid>(CurrentGridJson, new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects });
                }
                return grid;
            }
        }
        public Level()
        {
        }

        internal void Reset()
        {
            // Uses the cached field, so the Grid property must have been read first.
            grid.Reset();
            HintsUsed = 0;
            SecondsInLevel = 0;
            Save();
        }

        internal void Save()
        {
            CurrentGridJson = JsonConvert.SerializeObject(Grid, new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects });
            // Save can set HasBeenSolved but never clears it.
            if (grid.IsSolved)
            {
                HasBeenSolved = true;
            }
            GameRoot.Instance.Db.SaveLevel(this);
        }

        internal static Level ParseLevelString(string levelString)
        {
            // Expects "type/fill/solved rows/locked rows" separated by '/', where the row fields
            // hold whitespace-separated rows. Number and IsUnlocked keep their defaults for
            // LevelFactory to assign.
            return new Level
            {
                LevelType = levelString.Split('/')[0],
                HasBeenSolved = false,
                CurrentGridJson = JsonConvert.SerializeObject(new Grid(levelString.Split('/')[2], levelString.Split('/')[3], float.Parse(levelString.Split('/')[1])), new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects })
            };
        }
    }
}
