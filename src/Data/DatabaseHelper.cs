/*
 * Opens the SQLite database and makes sure the Level and Player tables exist. It seeds them on
 * first run and keeps all levels in an in-memory list that every level query reads. Lookups assume
 * levels are numbered consecutively from 1 to the count, because next and previous step by one.
 * UnlockNext changes the cached object before saving it, so the list stays in step with the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using WordSlide.GameCore;
using WordSlide.Utils;

namespace WordSlide.Data {
	class DatabaseHelper : ILevelRepository, IPlayerRepository {
		SQLiteConnection connection;
		List<Level> levels;

		internal DatabaseHelper() {
			connection = new SQLiteConnection(GameRoot.Instance.Platform.GetDatabasePath(), SQLiteOpenFlags.SharedCache | SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite, true);
			connection.CreateTable<Level>();
			connection.CreateTable<Player>();
			levels = connection.Table<Level>().ToList();

			// An empty table is seeded in one transaction and then reread, so the cached list
			// holds the stored rows.
			if (GetLevelCount() == 0) {
				InsertInitialLevels(LevelFactory.GetInitialLevels());
				levels = connection.Table<Level>().ToList();
			}

			// Creates the single player row on first run. GetPlayer always returns the first row.
			if (GetPlayer() == null) {
				connection.Insert(new Player());
			}
		}

		public Level GetLevel(int number) {
			// First throws when no level has that number.
			return levels.First(level => level.Number == number);
		}

		public int GetLevelCount() {
			return levels.Count();
		}

		public IEnumerable<Level> GetLevels() {
			return levels;
		}

		public Level GetNextLevel(Level current) {
			// Returns null at the end; with 50 levels, level 50 has no next level. IsLastLevel
			// uses the same test.
			if (current.Number == GetLevelCount()) {
				return null;
			}
			return GetLevel(current.Number + 1);
		}

		public Level GetPreviousLevel(Level current) {
			if (current.Number == 1) {
				return null;
			}
			return GetLevel(current.Number - 1);
		}

		public Level GetRandomLevel() {
			return RandomUtils.GetRandomElement(levels.ToList());
		}

		public Level GetLatestUnlocked() {
			// Last throws if no level is unlocked.
			return levels.Last(level => level.IsUnlocked);
		}

		public bool IsLastLevel(Level current) {
			return current.Number == GetLevelCount();
		}

		public void UnlockNext(Level current) {
			Level next = GetNextLevel(current);
			if (next != null) {
				// An already unlocked level is left as it is, which avoids a needless write.
				if (next.IsUnlocked) {
					return;
				}
				next.IsUnlocked = true;
				next.Save();
			}
		}

		public void InsertInitialLevels(IEnumerable<Level> levels) {
			// The whole batch is inserted under one transaction and committed together.
			connection.BeginTransaction();
			foreach (Level level in levels) {
				InsertLevel(level);
			}
			connection.Commit();
		}

		public void InsertLevel(Level level) {
			connection.Insert(level);
		}

		public void SaveLevel(Level level) {
			connection.Update(level);
		}

		public void SavePlayer(Player player) {
			connection.Update(player);
		}

		public Player GetPlayer() {
			return connection.Table<Player>().FirstOrDefault();
		}
	}
}
