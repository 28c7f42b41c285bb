/*
 * Holds the settings for one text-entry request: an id and extra int, a length limit, a flag for
 * how that limit is counted, display and input mode codes, starting and placeholder text, and
 * whether several lines are allowed. initParam fills every field at once, cleanup puts most of
 * them back to their defaults, and isSecure and getKeyboardType turn the stored mode codes into
 * what a keyboard caller needs.
 */
using System;
using belmelin;

namespace util
{
	public class ImeParam
	{
		public const int DISPLAY_MODE_ANY = 0;

		public const int DISPLAY_MODE_PASSWORD = 1;

		public const int INPUT_MODE_DEFAULT = 0;

		public const int INPUT_MODE_ASCII_CAPABLE = 1;

		public const int INPUT_MODE_NUMBERS_AND_PUNCTUATION = 2;

		public const int INPUT_MODE_URL = 3;

		public const int INPUT_MODE_NUMBER_PAD = 4;

		public const int INPUT_MODE_PHONE_PAD = 5;

		public const int INPUT_MODE_NAME_PHONE_PAD = 6;

		public const int INPUT_MODE_EMAIL_ADDRESS = 7;

		/// <summary>
		/// The KANA, NUMBER and ALPHA codes share the value 0 with INPUT_MODE_DEFAULT, so a stored
		/// input mode cannot tell them apart.
		/// </summary>
		public const int INPUT_MODE_KANA = 0;

		public const int INPUT_MODE_NUMBER = 0;

		public const int INPUT_MODE_ALPHA = 0;

		public int m_id;

		public int m_param;

		public int m_maxLength = 32;

		public bool m_isCheckMaxLengthTypeHankaku;

		public int m_displayMode;

		public int m_inputMode;

		public wrap.String m_initText = new wrap.String(string.Empty);

		public wrap.String m_placeHolderText = new wrap.String(string.Empty);

		public bool m_multiLine;

		public void initParam(int id, int param, int maxLength, bool isCheckMaxLengthTypeHankaku, int displayMode, int inputMode, wrap.String initText, wrap.String placeHolderText, bool multiLine)
		{
			this.m_id = id;
			this.m_param = param;
			this.m_maxLength = maxLength;
			this.m_isCheckMaxLengthTypeHankaku = isCheckMaxLengthTypeHankaku;
			this.m_displayMode = displayMode;
			this.m_inputMode = inputMode;
			this.m_multiLine = multiLine;
			// A null text is replaced by a wrap.String built with no argument, so the field is not
			// left null.
			if (initText != null)
			{
				this.m_initText = new wrap.String(initText);
			}
			else
			{
				this.m_initText = new wrap.String();
			}
			if (placeHolderText != null)
			{
				this.m_placeHolderText = new wrap.String(placeHolderText);
			}
			else
			{
				this.m_placeHolderText = new wrap.String();
			}
		}

		public void cleanup()
		{
			this.m_id = 0;
			this.m_maxLength = 32;
			this.m_isCheckMaxLengthTypeHankaku = false;
			this.m_displayMode = 0;
			this.m_inputMode = 0;
			this.m_initText = new wrap.String(string.Empty);
			this.m_placeHolderText = new wrap.String(string.Empty);
			this.m_multiLine = false;
		}

		public bool isSecure()
		{
			return this.m_displayMode == 1;
		}

		public wrap.imeSystem.KEYBOARD_TYPE getKeyboardType()
		{
			// There is no mapping table here: the stored int is cast straight to the enum member
			// with the same number.
			return (wrap.imeSystem.KEYBOARD_TYPE)this.m_inputMode;
		}
	}
}
