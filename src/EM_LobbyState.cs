/// <summary>
/// Lobby screens; the value is the ManagerLobby.SelectUI slot and the screen keyState.
/// </summary>
public enum EM_LobbyState
{
	role = 0,
	weapon = 1,
	item = 2,
	map = 3,
	iap = 4,
	score = 5,
	upgrade = 6
}
