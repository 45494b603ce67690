/*
 * A player row stored by SQLite, holding the hint balance, timestamps in epoch seconds, counters
 * and settings. Booleans are stored as 0/1 integers and enums as their names, with wrapper
 * properties converting between them. Every method that changes state saves the whole row at once
 * through GameRoot.Instance.Db. Derived properties decide when free daily hints, reward ads,
 * interstitial ads and rating prompts are due.
 */
using System;
using WordSlide.Utils;

namespace WordSlide.Data {
	class Player {
		internal enum ThemeType { DARK, LIGHT }
		internal enum RatingType { LATER, NEVER, RATED }
		internal const int WORD_COUNT_BEFORE_FREE_HINT = 20;
		internal const int SECONDS_BETWEEN_REWARD_ADS = 1800;

		const int SECONDS_IN_DAY = 24 * 60 * 60;
		const int SECONDS_IN_SALE = 60 * 60;
		const int LEVELS_BEFORE_FIRST_AD = 15;
		const int LEVELS_BETWEEN_AD = 5;
		const int LEVELS_BEFORE_RATING = 25;
		const int LEVELS_BETWEEN_RATING = 10;

		[SQLite.PrimaryKey, SQLite.AutoIncrement]
		public int Id { get; set; }
		[SQLite.Column("hints")]
		public int Hints { get; set; } = 10;
		[SQLite.Column("uuid")]
		public string Uuid { get; set; } = Guid.NewGuid().ToString();
		[SQLite.Column("time_last_free_hints")]
		public int TimeOfLastFreeHints { get; set; }
		[SQLite.Column("time_of_last_ad")]
		public int TimeOfLastAd { get; set; }
		[SQLite.Column("word_count_before_hint")]
		public int WordCountBeforeHint { get; set; }
		[SQLite.Column("play_count")]
		public int PlayCount { get; set; }
		[SQLite.Column("levels_finished")]
		public int LevelsFinished { get; set; }
		[SQLite.Column("time_sale_started")]
		public int TimeSaleStarted { get; set; }
		[SQLite.Column("is_sound_on")]
		public int IsSoundOnVal { get; set; } = 1;
		[SQLite.Column("is_music_on")]
		public int IsMusicOnVal { get; set; }
		[SQLite.Column("should_see_ads")]
		public int ShouldSeeAdsVal { get; set; } = 1;
		[SQLite.Column("theme")]
		public string ThemeName { get; set; } = ThemeType.LIGHT.ToString();
		[SQLite.Column("rating")]
		public string RatingName { get; set; } = RatingType.LATER.ToString();

		/// <summary>
		/// Due once a full day has passed since the stored time. DailyHintsShown stores midnight of
		/// the day shown, so hints seen at 3 pm come back at midnight the next day.
		/// </summary>
		internal bool AreFreeHintsNeeded => NumberUtils.ConvertToEpoch(DateTime.Now) - TimeOfLastFreeHints >= SECONDS_IN_DAY;
		/// <summary>
		/// A reward ad is allowed once 1800 seconds have passed since the last one was watched.
		/// </summary>
		internal bool CanWatchAd => NumberUtils.ConvertToEpoch(DateTime.Now) - TimeOfLastAd >= SECONDS_BETWEEN_REWARD_ADS;
		internal bool IsWordCountCompleted => FreeHintProgress >= 1f;
		internal bool IsFirstPlay => PlayCount == 0;
		/// <summary>
		/// An ad shows at 15 finished levels and every fifth level after that (15, 20, 25 …). It
		/// never shows once MadePurchase has cleared ShouldSeeAds.
		/// </summary>
		internal bool ShouldShowAd => ShouldSeeAds && LevelsFinished >= LEVELS_BEFORE_FIRST_AD && (LevelsFinished - LEVELS_BEFORE_FIRST_AD) % LEVELS_BETWEEN_AD == 0;
		/// <summary>
		/// Returns -1 when no sale has started. Otherwise the value turns negative once the hour is
		/// over. A sale started at T, read at T+600, gives 3000.
		/// </summary>
		internal int SecondsLeftInSale {
			get {
				if (TimeSaleStarted == 0) {
					return -1;
				}
				return TimeSaleStarted + SECONDS_IN_SALE - NumberUtils.ConvertToEpoch(DateTime.Now);
			}
		}
		/// <summary>
		/// Asks at 25 levels, then at 35, 45 and so on, but only while the rating status is still
		/// LATER.
		/// </summary>
		internal bool ShouldAskRating => Rating == RatingType.LATER && LevelsFinished >= LEVELS_BEFORE_RATING && (LevelsFinished - LEVELS_BEFORE_RATING) % LEVELS_BETWEEN_RATING == 0;
		/// <summary>
		/// Progress toward a free hint as a fraction. For example, 5 words gives 0.25 and 20 words
		/// gives 1.
		/// </summary>
		internal float FreeHintProgress => WordCountBeforeHint / (float) WORD_COUNT_BEFORE_FREE_HINT;
		internal bool IsMusicOn {
			get {
				return IsMusicOnVal == 1;
			}
			set {
				IsMusicOnVal = value ? 1 : 0;
			}
		}
		internal bool IsSoundOn {
			get {
				return IsSoundOnVal == 1;
			}
			set {
				IsSoundOnVal = value ? 1 : 0;
			}
		}
		internal bool ShouldSeeAds {
			get {
				return ShouldSeeAdsVal == 1;
			}
			set {
				ShouldSeeAdsVal = value ? 1 : 0;
			}
		}
		internal ThemeType Theme {
			get {
				return EnumUtils.ParseEnumValue<ThemeType>(ThemeName);
			}
			set {
				ThemeName = value.ToString();
			}
		}
		internal RatingType Rating {
			get {
				return EnumUtils.ParseEnumValue<RatingType>(RatingName);
			}
			set {
				RatingName = value.ToString();
			}
		}

		internal void Save() {
			GameRoot.Instance.Db.SavePlayer(this);
		}

		internal void IncrementWordCount() {
			// A counter that has reached 20 is reset before the next increment. From 19,
			// IncreaseWordCount(3) gives 20, then 1, then 2. The value 20 lasts until the next
			// word, which keeps IsWordCountCompleted true until then.
			if (WordCountBeforeHint == WORD_COUNT_BEFORE_FREE_HINT) {
				ResetWordCount();
			}

			WordCountBeforeHint++;
			Save();
		}

		internal void IncrementLevelsFinished() {
			LevelsFinished++;
			Save();
		}

		internal void IncreaseWordCount(int amount) {
			// Each step goes through IncrementWordCount, so the counter wraps correctly and the
			// row is saved once per unit.
			for (int i = 0; i < amount; i++) {
				IncrementWordCount();
			}
		}

		internal void ResetWordCount() {
			WordCountBeforeHint = 0;
			Save();
		}

		internal void DailyHintsShown() {
			// Uses DateTime.Today rather than Now, so the daily cycle is counted from the start of
			// the day.
			TimeOfLastFreeHints = NumberUtils.ConvertToEpoch(DateTime.Today);
			Save();
		}

		internal void RewardAdWatched() {
			TimeOfLastAd = NumberUtils.ConvertToEpoch(DateTime.Now);
			Save();
		}

		internal void IncreaseHints(int amount) {
			Hints += amount;
			Save();
		}

		internal bool HasEnough(int amount) {
			return amount <= Hints;
		}

		/// <summary>
		/// Leaves the balance and the row unchanged and returns false when the amount is more than
		/// the hints held. An amount equal to the balance is allowed.
		/// </summary>
		internal bool SpendAmount(int amount) {
			if (!HasEnough(amount)) {
				return false;
			}

			Hints -= amount;
			Save();
			return true;
		}

		internal void IncrementPlayCount() {
			PlayCount++;
			Save();
		}

		internal void MadePurchase() {
			ShouldSeeAds = false;
			Save();
		}

		internal void StartSale() {
			TimeSaleStarted = NumberUtils.ConvertToEpoch(DateTime.Now);
			Save();
		}

		internal void ToggleSound() {
			IsSoundOn = !IsSoundOn;
			Save();
		}

		internal void ToggleTheme() {
			// Theme is stored by name, so stepping the enum rewrites ThemeName before the save.
			Theme = EnumUtils.GetNextEnumValue(Theme);
			Save();
		}

		internal void SetRatingStatus(RatingType rating) {
			Rating = rating;
			Save();
		}
	}
}
