/// <summary>
/// Game-wide state. playerAlive counts the characters alive; s_PgController.ManageDeath lowers it.
/// </summary>
public static class Settings {
	
	public static int playerAlive = 1;
}
