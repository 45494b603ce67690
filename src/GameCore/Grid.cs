/*
 * Holds a word-slide puzzle board as a flat, row-major list of tiles, together with the across and
 * down words found in it, and the whole board is stored as JSON. The building constructor parses
 * the solution and lock patterns and fills some blank cells with random decoy letters. It then
 * derives the words and reshuffles the unlocked letters until no word reads correctly. During
 * play, TilePickedUp marks a tile as held, and TileDroppedOn swaps its letter with the target and
 * locks every word that is now solved; SolveTile and RemoveIncorrectLetter each change one tile
 * directly. Every letter exchange goes through CanSwap, so locked tiles never trade letters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WordSlide.Utils;

namespace WordSlide.GameCore
{
    class Grid
    {
        [JsonProperty("width")]
        public int Width;
        [JsonProperty("height")]
        public int Height;
        [JsonProperty("tiles")]
        public List<Tile> Tiles;
        [JsonProperty("empty_filled")]
        public float EmptyFilled;
        [JsonProperty("words")]
        public List<Word> Words;
        /// <summary>
        /// The first tile flagged as held, or null if none is; TileDroppedOn relies on the null to
        /// ignore a drop when nothing was picked up.
        /// </summary>
        internal Tile CurrentHeld { get { return Tiles.FirstOrDefault(tile => tile.IsHeld); } }
        /// <summary>
        /// Rebuilt on every read in Tiles order, so its indexes stay stable only while no tile's
        /// lock state changes.
        /// </summary>
        List<Tile> unlockedTiles { get { return Tiles.Where(tile => !tile.IsLocked).ToList(); } }
        internal int CellCount { get { return Width * Height; } }
        /// <summary>
        /// Scales by all cells, not just blank ones: 0.5 on a 5x5 grid gives (int)12.5 = 12.
        /// LevelFactory orders levels by this value.
        /// </summary>
        internal int RedHerrings { get { return (int)(EmptyFilled * CellCount); } }
        internal bool IsSolved { get { return Tiles.All(tile => tile.IsCorrect); } }

        internal Grid()
        {
        }

        internal Grid(string solvedString, string lockedString, float emptyFilled = 1)
        {
            EmptyFilled = emptyFilled;
            BuildGrid(solvedString, lockedString, emptyFilled);
            BuildWords();
            // Runs whole shuffles again until no word reads correctly, so the player never starts
            // with a finished word.
            do
            {
                ShuffleTiles();
            }
            while (Words.Any(word => word.IsSolved));

            // Runs after the shuffle loop, so the letters kept as OriginalLetter are the shuffled
            // starting layout.
            foreach (var tile in Tiles)
            {
                tile.OriginalLetter = tile.CurrentLetter;
            }
        }

        void BuildGrid(string solvedString, string lockedString, float emptyFilled)
        {
            // Split() with no arguments splits on whitespace, so each token is one row. The width
            // comes from the first row, and the locked pattern is indexed at the same row and
            // column.
            var solvedRows = solvedString.Split();
            var lockedRows = lockedString.Split();
            Width = solvedRows[0].Length;
            Height = solvedRows.Length;
            Tiles = new List<Tile>();
            for (var i = 0; i < solvedRows.Length; i++)
            {
                for (var j = 0; j < solvedRows[i].Length; j++)
                {
                    // '.' marks a blank cell and becomes a single space, which the word-building
                    // code treats as blank in SolvedLetter.
                    var toParse = solvedRows[i][j].ToString().Replace('.', ' ');
                    // The letter is passed twice, a '*' at the same spot in the locked pattern
                    // sets the lock flag, and the last flag is true for every non-blank cell.
                    Tiles.Add(new Tile(i, j, toParse, toParse, lockedRows[i][j].ToString() == "*", toParse != " "));
                }
            }
            // Decoys go into the first blank cells in row-major order. With 10 blanks and
            // emptyFilled 0.5, (int)5 = 5 blanks get a random capital letter and the other 5 get
            // the empty string, which TilePickedUp refuses and RemoveIncorrectLetter skips.
            var possibleRedTiles = Tiles.Where(tile => tile.CurrentLetter == " ").ToList();
            var numRedTiles = emptyFilled * possibleRedTiles.Count;
            var redTiles = possibleRedTiles.Take((int)numRedTiles).ToList();

            foreach (var tile in possibleRedTiles)
            {
                tile.CurrentLetter = redTiles.Contains(tile) ? GetRandomLetter().ToUpper() : "";
            }
        }

        void BuildWords()
        {
            Words = new List<Word>();
            foreach (var tile in Tiles)
            {
                // A tile can start both a down and an across word, so both checks run for every
                // tile.
                if (IsStartWordDown(tile))
                {
                    Words.AddRange(GetWordFromOriginDown(tile));
                }
                if (IsStartWordRight(tile))
                {
                    Words.AddRange(GetWordFromOriginRight(tile));
                }
            }
        }

        bool IsStartWordDown(Tile current)
        {
            if (current.SolvedLetter == " ")
            {
                return false;
            }
            var above = Tiles.FirstOrDefault(tile =>
                tile.Row == current.Row - 1 && tile.Column == current.Column);
            // This looks for any non-blank cell further down the column, not only the next one. A
            // start followed directly by a blank is dropped later by the length check in
            // GetWordFromOriginDown.
            if (Tiles.Where(tile => tile.Row > current.Row && tile.Column == current.Column
                    && tile.SolvedLetter != " ").ToList().Count > 0)
            {
                // A start needs either no tile above it (row 0 gives null) or a blank tile above
                // it.
                return above == null || above?.SolvedLetter == " ";
            }
            return false;
        }

        bool IsStartWordRight(Tile current)
        {
            if (current.SolvedLetter == " ")
            {
                return false;
            }
            var left = Tiles.FirstOrDefault(tile =>
                tile.Row == current.Row && tile.Column == current.Column - 1);
            if (Tiles.Where(tile => tile.Row == current.Row && tile.Column > current.Column
                    && tile.SolvedLetter != " ").ToList().Count > 0)
            {
                return left == null || left?.SolvedLetter == " ";
            }
            return false;
        }

        List<Word> GetWordFromOriginDown(Tile origin)
        {
            var words = new List<Word>();
            var tileList = GetOriginalSolvedTilesDown(origin);
            // Single-letter runs are discarded, so the returned list holds zero or one word.
            if (tileList.Count > 1)
            {
                words.Add(new Word(tileList));
            }
            return words;
        }

        List<Word> GetWordFromOriginRight(Tile origin)
        {
            var words = new List<Word>();
            var tileList = GetOriginalSolvedTilesRight(origin);
            if (tileList.Count > 1)
            {
                words.Add(new Word(tileList));
            }
            return words;
        }

        List<Tile> GetOriginalSolvedTilesDown(Tile origin)
        {
            var tileList = new List<Tile>();

            var next = origin;
            // Steps down one row at a time until it leaves the grid (null) or reaches a blank
            // solved cell.
            while (next != null && next.SolvedLetter != " ")
            {
                tileList.Add(next);
                next = Tiles.FirstOrDefault(tile => tile.Column == next.Column && tile.Row == next.Row + 1);
            }

            return tileList;
        }

        List<Tile> GetOriginalSolvedTilesRight(Tile origin)
        {
            List<Tile> tileList = new List<Tile>();

            var next = origin;
            while (next != null && next.SolvedLetter != " ")
            {
                tileList.Add(next);
                next = Tiles.FirstOrDefault(tile => tile.Column == next.Column + 1 && tile.Row == next.Row);
            }

            return tileList;
        }

        internal void ShuffleTiles()
        {
            // Fisher–Yates over the unlocked tiles: position i swaps with a random position from i
            // to Count-1. For example, with 5 unlocked tiles at i = 1, Next(4) gives an offset of
            // 0–3, so an index of 1–4. Locked tiles are left out, so their letters stay in place.
            for (var i = 0; i < unlockedTiles.Count; i++)
            {
                SwapTiles(unlockedTiles[i], unlockedTiles[i + RandomUtils.Rand.Next(unlockedTiles.Count - i)]);
            }
        }

        string GetRandomLetter()
        {
            // One of the 26 lower-case letters; the caller upper-cases it.
            return ((char)('a' + RandomUtils.Rand.Next(0, 26))).ToString();
        }

        bool CanSwap(Tile first, Tile second)
        {
            return !first.IsLocked && !second.IsLocked;
        }

        bool SwapTiles(Tile first, Tile second)
        {
            if (!CanSwap(first, second))
            {
                return false;
            }
            var temp = first.CurrentLetter;
            first.CurrentLetter = second.CurrentLetter;
            second.CurrentLetter = temp;
            return true;
        }
        internal Tile RemoveIncorrectLetter()
        {
            // Pools the letters of unlocked, non-empty tiles, then removes one copy of each letter
            // still needed by an unlocked solution-path tile, so what remains is surplus. For
            // example, unlocked letters C, A, T, Q with C, A, T needed leave Q.
            var possibles = new List<string>();
            foreach (var tile in unlockedTiles.Where(tile => tile.CurrentLetter != string.Empty))
            {
                possibles.Add(tile.CurrentLetter);
            }
            foreach (var tile in unlockedTiles.Where(tile => tile.IsOnSolutionPath))
            {
                possibles.Remove(tile.SolvedLetter);
            }
            // Returns null when every pooled letter is needed or the puzzle is already solved.
            if (possibles.Count() == 0 || IsSolved)
            {
                return null;
            }
            possibles = possibles.Shuffle().ToList();

            // Picks a random surplus letter and clears the first unlocked tile in list order that
            // shows it. Such a tile exists because the letter was pooled from one.
            var toClear = unlockedTiles.FirstOrDefault(tile => tile.CurrentLetter == possibles[0]);
            toClear.Clear();
            return toClear;
        }

        int GetCountInCirculation(string letter)
        {
            return unlockedTiles.Count(tile => tile.CurrentLetter == letter);
        }

        internal bool SolveTile(Tile toSolve)
        {
            // Only unlocked cells that belong to the solution can be solved.
            if (toSolve.IsLocked || !toSolve.IsOnSolutionPath)
            {
                return false;
            }
            // Takes the first unlocked tile showing the needed letter and swaps it in; First
            // throws if there is none. That tile may be toSolve itself, in which case the swap
            // changes nothing.
            var sub = Tiles.First(tile => !tile.IsLocked && tile.CurrentLetter == toSolve.SolvedLetter);
            SwapTiles(toSolve, sub);
            // Locking after the swap stops the player and the shuffle from moving this letter
            // again.
            toSolve.IsLocked = true;
            toSolve.IsHighlighted = false;
            return true;
        }

        internal bool TilePickedUp(Tile tile)
        {
            // Empty tiles, either unused blanks or tiles cleared by RemoveIncorrectLetter, cannot
            // be picked up.
            if (tile.IsLocked || tile.CurrentLetter == "")
            {
                return false;
            }
            tile.IsHeld = true;
            return true;
        }
        internal bool TileDroppedOn(Tile tile)
        {
            if (CurrentHeld == null)
            {
                return false;
            }
            // If the target is locked, the swap is refused, but the held tile is still released.
            // CurrentHeld still finds the same tile after the swap because the held flag stays on
            // the tile, not on the letter.
            SwapTiles(CurrentHeld, tile);
            CurrentHeld.IsHeld = false;
            // Every word that is now fully correct has all its tiles locked, and a tile shared by
            // crossing words gets locked through either word.
            foreach (var word in Words)
            {
                if (word.IsSolved)
                {
                    foreach (var wordTile in word.Tiles)
                    {
                        wordTile.IsLocked = true;
                    }
                }
            }
            return true;
        }

        internal void Reset()
        {
            foreach (var tile in Tiles)
            {
                tile.Reset();
            }
            foreach (var word in Words)
            {
                word.Reset();
            }
        }

        internal void Print()
        {
            var numRows = Tiles.Max(tile => tile.Row) + 1;
            var numCols = Tiles.Max(tile => tile.Column) + 1;
            for (var i = 0; i < numRows; i++)
            {
                for (var j = 0; j < numCols; j++)
                {
                    var tile = Tiles.FirstOrDefault(t => t.Row == i && t.Column == j);
                }
            }
        }
    }
}
