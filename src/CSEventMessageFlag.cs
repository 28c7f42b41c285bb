/// <summary>
/// Static progress markers shared by all dialogue: Begin and End only ever raise m_currentMessageId
/// and m_lastMessageId, returning false for a lower id. Check then grades an id as 0, 1 or 2
/// against both markers.
/// </summary>
public class CSEventMessageFlag
{
	public static int m_lastMessageId = 0;

	public static int m_currentMessageId;

	public static void Clear()
	{
		CSEventMessageFlag.m_lastMessageId = 0;
		CSEventMessageFlag.m_currentMessageId = 0;
	}

	public static bool Begin(int messageId)
	{
		if (CSEventMessageFlag.m_currentMessageId <= messageId)
		{
			CSEventMessageFlag.m_currentMessageId = messageId;
			return true;
		}
		return false;
	}

	public static bool End(int messageId)
	{
		if (CSEventMessageFlag.m_lastMessageId <= messageId)
		{
			CSEventMessageFlag.m_lastMessageId = messageId;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Example: with current 5 and last 5, Check(4) is 0, Check(5) is 2 and Check(6) is 1.
	/// </summary>
	public static int Check(int messageId)
	{
		if (messageId >= CSEventMessageFlag.m_currentMessageId)
		{
			if (messageId <= CSEventMessageFlag.m_lastMessageId)
			{
				return 2;
			}
			return 1;
		}
		return 0;
	}
}
