/*
 * One leaderboard entry from the game kit.
 */
public class HEScore
{
	public string userID;
	public long value;
	public string formattedValue;

	public HEScore (string userID, long value, string formattedValue)
	{
		this.userID = userID;
		this.value = value;
		this.formattedValue = formattedValue;
	}
}
