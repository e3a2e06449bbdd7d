// Stand-in for Google Play Games (GooglePlayGames.BasicApi.SavedGame): src/ only imports the namespace and
// calls nothing of it (no sign-in, no saved games), so it holds nothing that src/ can reach.
namespace GooglePlayGames.BasicApi.SavedGame { internal static class Imported { } }
