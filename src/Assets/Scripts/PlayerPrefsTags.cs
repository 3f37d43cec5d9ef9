public static class PlayerPrefsTags  {
		/// <summary>
		/// These strings are the saved PlayerPrefs keys. Renaming one loses any data already stored
		/// under the old name.
		/// </summary>
		public  static string chefsName="chefsName";													//Keep all the player prefs keys here so that all scripts
		public  static string ordersServed="ordersServed";                                              //can refer to these and use player prefs
		public  static string levelAchieved="levelAchieved";
		public  static string coinsEarned="coinsEarned";												//instead of typing keys again and again which can cause spelling mistakes
		/// <summary>
		/// Achievement keys, one per achievement, used in the same way.
		/// </summary>
		public static string newChefAchievement="newChefAchievement";
		public static string trainedChefAchievement="trainedChefAchievement";
		public static string masterChefAchievement="masterChefAchievement";
		public static string beginnerAchievement="beginnerAchievement";
		public static string experienceAchievement="experienceAchievement";
		public static string proAchievement="proAchievement";
		public static string firstLevelAchievement="firstLevelAchievement";
		public static string customers50Achievement="customers50Achievement";
		public static string customers100Achievement="customers100Achievement";
		public static string customers150Achievement="customers150Achievement";
		public static string customers200Achievement="customers200Achievement";
		public static string customers300Achievement="customers300Achievement";
		public static string youArePerfectAchievement="youArePerfectAchievement";
		public static string perfectKitchenAchievement="perfectKitchenAchievement";



}
