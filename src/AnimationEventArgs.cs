/*
 * The message an AnimationEventSystem passes to its listeners.
 */
public class AnimationEventArgs
{
	private int m_Message;

	public AnimationEventArgs(int message)
	{
		m_Message = message;
	}

	public int message {
		get {
			return m_Message;
		}
	}
}
