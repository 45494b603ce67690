/*
 * Holds one daily-hints prize: its grid cell, its amount, whether it pays hints (FULL) or word
 * progress (PARTIAL), and its display state.
 */
namespace WordSlide.DailyHints {
	class DailyHintsItem {
		internal enum ItemType { FULL, PARTIAL }

		internal int Row;
		internal int Column;
		internal int Value;
		internal bool IsWinner;
		internal bool IsValueVisible = true;
		internal ItemType Type;

		internal DailyHintsItem(int row, int column, int value, ItemType type) {
			Row = row;
			Column = column;
			Value = value;
			Type = type;
		}
	}
}
