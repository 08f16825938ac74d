/// <summary>
/// The screens and phases the game can be in, from menus through friendly and Eurocup matches to
/// credits and penalties. Main is 0.
/// </summary>
public enum GameState { 
	Main = 0,
	Options,
	FriendlySelectTeam1,
	FriendlySelectTeam2,	
	FriendlyMatchPreview,
	FriendlyMatch,
	SelectTacticFriendlyMatch,
	
	FriendlyMatchOptions,
	
	CreateCompetition,
	
	EurocupSelectTeam,
	EurocupOptions,
	EurocupGroups,
	EurocupGroupList,
	EurocupGroupBoard,
	EurocupGroupGames,
	EurocupSelectTactic,
	EurocupFinalsGames,
	EurocupMatchPreview,
	EurocupMatch,
	
	Credits,
	Penalties
}
