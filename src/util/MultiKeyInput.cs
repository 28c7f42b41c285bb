/*
 * Passes key events and queries to a single KeyMapper held in a static field. Every instance
 * therefore shares one button state, and cleanup on any instance clears it for all.
 */
namespace util
{
	public class MultiKeyInput
	{
		private static KeyMapper m_keyMapper = new KeyMapper();

		public bool checkKey(int _key)
		{
			return util.MultiKeyInput.m_keyMapper.checkKey(_key);
		}

		public bool oneCheckKey(int _key)
		{
			return util.MultiKeyInput.m_keyMapper.oneCheckKey(_key);
		}

		public bool checkDubbleClick(int _key)
		{
			return util.MultiKeyInput.m_keyMapper.checkDubbleClick(_key);
		}

		public bool repeatCheckKey(int _key)
		{
			return util.MultiKeyInput.m_keyMapper.repeatCheckKey(_key);
		}

		public bool checkLongPressKey(int _key)
		{
			return util.MultiKeyInput.m_keyMapper.checkLongPressKey(_key);
		}

		public bool oneCheckLongPressKey(int _key)
		{
			return util.MultiKeyInput.m_keyMapper.oneCheckLongPressKey(_key);
		}

		public void cleanup()
		{
			util.MultiKeyInput.m_keyMapper.clearState();
		}

		public void keyEvent(int type, int key, long time)
		{
			// Type 0 is a press and type 1 a release. Other types are ignored, and the mapper's
			// true/false result is dropped.
			switch (type)
			{
			case 0:
				util.MultiKeyInput.m_keyMapper.onPress(key, time);
				break;
			case 1:
				util.MultiKeyInput.m_keyMapper.onRelease(key, time);
				break;
			}
		}

		public void proceed()
		{
			util.MultiKeyInput.m_keyMapper.proceed();
		}
	}
}
