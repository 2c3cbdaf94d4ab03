/*
 * Global game state shared by the scripts: pause stops the gameplay updates.
 */
public class GameEngine
{
	public static GameEngine instance = new GameEngine ();

	public bool pause;
}
