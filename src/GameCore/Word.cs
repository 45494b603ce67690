/*
 * One across or down word: the grid tiles it spans, which count as solved when every tile is
 * correct, plus flags kept in the saved JSON. Reset clears only the notification flag. ToString
 * spells the answer from the solved letters, not from what the tiles currently show.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace WordSlide.GameCore
{
    class Word
    {
        [JsonProperty("tiles")]
        internal List<Tile> Tiles;
        [JsonProperty("is_solve_notified")]
        internal bool IsSolveNotified;
        [JsonProperty("has_been_solved")]
        internal bool HasBeenSolved;
        internal bool IsSolved { get { return Tiles.All(tile => tile.IsCorrect); } }

        internal Word()
        {
        }

        internal Word(List<Tile> tiles)
        {
            Tiles = tiles;
        }

        internal void Reset()
        {
            IsSolveNotified = false;
        }

        public override string ToString()
        {
            var word = "";
            foreach (var tile in Tiles)
            {
                word += tile.SolvedLetter;
            }
            return word;
        }
    }
}
