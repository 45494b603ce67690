/*
 * One cell of the puzzle grid, serialised to JSON with snake_case names. IsHeld and IsHighlighted
 * are not annotated and only track touch and highlight state.
 */
namespace WordSlide.GameCore {
	class Tile {
		[Newtonsoft.Json.JsonProperty("row")]
		public int Row;
		[Newtonsoft.Json.JsonProperty("column")]
		public int Column;
		[Newtonsoft.Json.JsonProperty("current_letter")]
		public string CurrentLetter;
		[Newtonsoft.Json.JsonProperty("solved_letter")]
		public string SolvedLetter;
		[Newtonsoft.Json.JsonProperty("original_letter")]
		public string OriginalLetter;
		[Newtonsoft.Json.JsonProperty("is_locked")]
		public bool IsLocked;
		[Newtonsoft.Json.JsonProperty("is_on_solution_path")]
		public bool IsOnSolutionPath;
		[Newtonsoft.Json.JsonProperty("was_initially_solved")]
		public bool WasInitiallySolved;
		internal bool IsHeld;
		internal bool IsHighlighted;

		/// <summary>
		/// A tile counts as correct when it shows its solved letter or when it is off the solution
		/// path, so tiles off the path never block a solve.
		/// </summary>
		internal bool IsCorrect => CurrentLetter == SolvedLetter || !IsOnSolutionPath;

		internal Tile() {}

		internal Tile(int row, int column, string currentLetter, string solvedLetter, bool isLocked, bool isOnSolutionPath) {
			Row = row;
			Column = column;
			CurrentLetter = currentLetter;
			SolvedLetter = solvedLetter;
			IsLocked = isLocked;
			IsOnSolutionPath = isOnSolutionPath;
			// A tile locked at creation is remembered as initially solved, so Reset can lock it
			// again.
			WasInitiallySolved = isLocked;
		}

		internal void Reset() {
			// Restores the letter from OriginalLetter. Neither constructor sets that letter, so it
			// comes from deserialised data.
			CurrentLetter = OriginalLetter;
			IsLocked = WasInitiallySolved;
		}

		internal void Clear() {
			CurrentLetter = "";
		}
	}
}
