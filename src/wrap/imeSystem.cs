/*
 * Runs one text-entry session at a time. imeOn records the starting text and, on a native
 * smartphone player, opens the device keyboard. imeDraw, called repeatedly, then polls that
 * keyboard, an InputTextWindow, or an immediate-mode GUI box, and moves the status from input to
 * committed or canceled. Callers read the result through imeGetInfo and imeGetText and reset it
 * with clean. A small Long class adds Java-style helpers for formatting and parsing long values.
 */
using System;
using UnityEngine;
using util;
using belmelin;

/// <summary>
/// android / ios の入力管理。
/// </summary>
namespace wrap
{
    public class imeSystem
    {

        /// <summary>
        /// Status values returned by imeGetInfo: INPUT lasts from imeOn until imeDraw settles on
        /// COMMITTED or CANCELED, and clean sets it back to NULL.
        /// </summary>
        public const int IME_TYPE_NULL      =0;
        public const int IME_TYPE_INPUT     =1;
        public const int IME_TYPE_COMMITTED =2;
        public const int IME_TYPE_CANCELED  =3;

        private string ime_text;
        private int ime_status;
        /// <summary>
        /// Seconds imeDraw waits for the device keyboard to appear before canceling, which is about
        /// 180 calls at 60 frames per second.
        /// </summary>
        private const float IME_CANCEL_TIME = 3.0f;

        public enum KEYBOARD_TYPE {
            DEFAULT,
            ASCII_CAPABLE,
            NUMBERS_AND_PUNCTUATION,
            URL,
            NUMBER_PAD,
            PHONE_PAD,
            NAME_PHONE_PAD,
            EMAIL_ADDRESS
        }

        //　スマートフォンに必要
        private int IME_INPUTSIZE;      //　入力サイズ
        private int IME_INPUTAREASIZE;
        private int IME_POSW;
        private int IME_POSH;
        private int IME_POSX;
        private int IME_POSY;
        private int IME_BUTTON_W;
        private int IME_BUTTON_H;
        private bool IME_AREA;          //　複数行入力
        /// <summary>
        /// Holds the keyboard opened by imeOn while it is being tracked. imeDraw clears it on done
        /// or cancel, which lets imeOn open a new one.
        /// </summary>
        private TouchScreenKeyboard ime_keyboard;   //　キーボード

        public imeSystem()
        {
            this.clean();
            this.IME_INPUTSIZE = 256;
            IME_POSW = 300;
            IME_POSH = 200;
            // Centers the fallback box: on a 1920x1080 screen this gives 960-150 = 810 and 540-100
            // = 440. imeDraw recomputes both on each call, so the box follows a resize.
            IME_POSX = Screen.width / 2 - IME_POSW / 2;
            IME_POSY = Screen.height / 2 - IME_POSH / 2;
            IME_BUTTON_W = 100;
            IME_BUTTON_H = 40;
            IME_AREA = false;
            ime_keyboard = null;
            _bIME = false;
            _fIMETimer = 0;
        }

        /// <summary>
        /// These two fields are static, so every instance shares the wait time and the flag showing
        /// the keyboard has appeared. The constructor resets both.
        /// </summary>
        private static float _fIMETimer = 0;
        private static bool _bIME = false;
        private InputTextWindow m_inputTextWindow = null;

        //　開始処理の前後にクリーン処理を行う
        public void clean()
        {
            ime_status = IME_TYPE_NULL;
        }

        //　入力開始
        public void imeOn(String text, String placeHolderText, KEYBOARD_TYPE keyboardType, bool secure, bool multiline)
        {
            // The status becomes INPUT even when no device keyboard opens, so the GUI path in
            // imeDraw takes over.
            this.ime_text = text.ToString();
            this.ime_status = IME_TYPE_INPUT;
            this.IME_AREA = multiline;

            // If a keyboard is already tracked, a second imeOn only resets the text and status.
            if ( Util.isConnectSmartPhonePlatform() && Util.isNativeSmartPhonePlayer() && ime_keyboard==null )
            {
                TouchScreenKeyboardType device_KeyboardType = TouchScreenKeyboardType.Default;
                switch ( keyboardType )
                {
                case KEYBOARD_TYPE.DEFAULT: device_KeyboardType = TouchScreenKeyboardType.Default; break;
                case KEYBOARD_TYPE.ASCII_CAPABLE: device_KeyboardType = TouchScreenKeyboardType.ASCIICapable; break;
                case KEYBOARD_TYPE.NUMBERS_AND_PUNCTUATION: device_KeyboardType = TouchScreenKeyboardType.NumbersAndPunctuation; break;
                case KEYBOARD_TYPE.URL: device_KeyboardType = TouchScreenKeyboardType.URL; break;
                case KEYBOARD_TYPE.NUMBER_PAD: device_KeyboardType = TouchScreenKeyboardType.NumberPad; break;
                case KEYBOARD_TYPE.PHONE_PAD: device_KeyboardType = TouchScreenKeyboardType.PhonePad; break;
                case KEYBOARD_TYPE.NAME_PHONE_PAD: device_KeyboardType = TouchScreenKeyboardType.NamePhonePad; break;
                case KEYBOARD_TYPE.EMAIL_ADDRESS: device_KeyboardType = TouchScreenKeyboardType.EmailAddress; break;
                default: break;
                }

                bool autocorrection = true;
                bool alert = false;
                // Secure entry turns off autocorrection and forces a single line, whatever
                // multiline was passed. IME_AREA still keeps the caller's value.
                if ( secure )
                {
                    autocorrection = false;
                    multiline = false;
                    alert = false;
                }
			ime_keyboard = TouchScreenKeyboard.Open(ime_text, device_KeyboardType, autocorrection, multiline, secure, alert, placeHolderText.ToString());
            Utilwl3d.log(2, "IME OPEN " + ((ime_keyboard != null) ? "ON" : "NG") );
            }
        }

        //　オブジェクト描画
        public void imeDraw()
        {
            // Set by whichever input path reports a submit. The text then decides between
            // COMMITTED and CANCELED at the end.
            bool finish_check = false;

            if ( ime_status==IME_TYPE_INPUT )
            {
                // This is the startup phase. The timer runs until the keyboard is visible or has a
                // nonzero area, and after IME_CANCEL_TIME the session is canceled. Once the
                // keyboard has been seen, the timer stops and the hide check below takes over.
                if ( Util.isNativeSmartPhonePlayer() && !_bIME)
                {
                    if ( TouchScreenKeyboard.visible==true || TouchScreenKeyboard.area != new Rect(0, 0, 0, 0) )
                    {
                        _bIME = true;
                        _fIMETimer = 0;
                    }
                    else 
                    {
                        _fIMETimer += Time.deltaTime;
                        if ( _fIMETimer >= IME_CANCEL_TIME ) {
                            Utilwl3d.log(2, "IME TIMEOUT CANCELED");
                            ime_keyboard = null;
                            ime_status = IME_TYPE_CANCELED;
                            _bIME = false;
                            _fIMETimer = 0;
                        }
                    }
                }

                if ( Util.isNativeSmartPhonePlayer() )
                {
                    // done is checked first: the keyboard text is copied to ime_text, and
                    // finish_check makes the commit/cancel decision.
                    if ( ime_keyboard != null && ime_keyboard.done == true ) 
                    {
                        Utilwl3d.log(2, "IME DONE");
                        ime_text = ime_keyboard.text;
                        ime_keyboard = null;
                        finish_check = true;
                        _bIME = false;
                        _fIMETimer = 0;
                    }
                    else if ( ime_keyboard != null && _bIME )
                    {
                        // This check runs only after the keyboard has been seen, so the hidden
                        // test cannot fire during the startup delay. Hiding the keyboard without a
                        // cancel also counts as a cancel and deactivates the keyboard.
                        if ( ime_keyboard.wasCanceled == true || 
                            (TouchScreenKeyboard.visible==false && TouchScreenKeyboard.area == new Rect(0, 0, 0, 0)) )
                        {
                            if ( ime_keyboard.wasCanceled == true ) {
                                Utilwl3d.log(2, "IME WAS_CANCELD");
                            }
                            else {
                                Utilwl3d.log(2, "IME CANCELD");
                                ime_keyboard.active = false;
                            }
                            ime_keyboard = null;
                            ime_status = IME_TYPE_CANCELED;
                            _bIME = false;
                            _fIMETimer = 0;
                        }
                    }
                }
                else if ( m_inputTextWindow!=null )
                {
                    // The text mirrors the window on every call, and IsSubmit ends the session.
                    ime_text = m_inputTextWindow.InputText;
                    if ( m_inputTextWindow.IsSubmit == true ) finish_check = true;
                }
                else
                {
                    try
                    {
                        // GUI calls work only inside an OnGUI pass. The single-line field is
                        // capped at IME_INPUTSIZE (256) characters, while the area has no cap.
                        IME_POSX  = Screen.width / 2 - IME_POSW / 2;
                        IME_POSY  = Screen.height / 2 - IME_POSH / 2;
                        if ( IME_AREA == true )
                        {
                            this.ime_text = GUI.TextArea(new Rect(IME_POSX, IME_POSY, IME_POSW, IME_POSH), this.ime_text );
                        }
                        else
                        {
                            this.ime_text = GUI.TextField(new Rect(IME_POSX, IME_POSY, IME_POSW, IME_POSH), this.ime_text, IME_INPUTSIZE );
                        }

                        // OK sits under the box's right edge. With the 810,440 example it is at
                        // 810+300-100 = 1010, 440+200 = 640, size 100x40. Exceptions here are
                        // discarded and the status stays INPUT.
                        if (GUI.Button(new Rect(IME_POSX + IME_POSW - IME_BUTTON_W, IME_POSY+IME_POSH, IME_BUTTON_W, IME_BUTTON_H), "OK") ) {
                            finish_check = true;
                        }                        
                    }
                    catch (Exception)
                    {
                    }
                }

                if ( finish_check == true )
                {
                    // An empty submitted text counts as a cancel, so COMMITTED always comes with
                    // at least one character.
                    if ( ime_text==null || ime_text.Length == 0 ) {
                        ime_status = IME_TYPE_CANCELED;
                    }
                    else {
                        ime_status = IME_TYPE_COMMITTED;
                    }
                }
            }


        }

        /// <summary>
        /// The value stays at COMMITTED or CANCELED until clean or imeOn changes it.
        /// </summary>
        public int imeGetInfo()
        {
            return this.ime_status;
        }

        public String imeGetText()
        {
            // Never null: an empty String stands for no text.
            if ( ime_text==null ) return new String();
            return new String(this.ime_text);
        }

        /// <summary>
        /// While a device keyboard is tracked, this returns its live, uncommitted text. Otherwise
        /// it falls back to ime_text.
        /// </summary>
        public String imeGetInputText() {
            if ( Util.isNativeSmartPhonePlayer() ) 
            {
                if ( ime_keyboard != null && ime_keyboard.text != null ) 
	                return new String(ime_keyboard.text);
            }

            if ( ime_text==null ) return new String();
            return new String(this.ime_text);
        }

        public Rect imeGetKeyboardArea() {
            // On device this is the keyboard's screen area, and imeDraw treats a zero Rect as
            // hidden. Elsewhere it is the centered box, not counting the OK button below it.
            if ( Util.isNativeSmartPhonePlayer() ) return TouchScreenKeyboard.area;

            int x = Screen.width / 2 - IME_POSW / 2;
            int y = Screen.height / 2 - IME_POSH / 2;

            return new Rect(x, y, IME_POSW, IME_POSH);
        }

    }

    /// <summary>
    /// Java.Lang.Long を真似してclass化
    /// </summary>
    public class Long {
        private long value;
        public Long(long n) {
            value = n;
        }

        /// <summary>
        /// Equal to a Long or a boxed long with the same value. GetHashCode hashes that same value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Long) return ((Long)obj).longValue() == this.value ? true : false;
            if (obj is long) return ((long)obj) == this.value ? true : false;

            return false;
        }
        public override int GetHashCode() {
            return value.GetHashCode();
        }

        public static String toString(long val) {
            return new String(val.ToString());
        }

        //　10進数 から radixで指定された進数文字列
        public static String toString(long val, int radix) {
            // Convert.ToString accepts only radix 2, 8, 10 or 16 and throws ArgumentException for
            // any other. Outside base 10, a negative is written as 64-bit two's complement.
            return new String(Convert.ToString(val, radix));
        }

        //　16進数の文字列かえす
        public static String toHexString(long val) {
            // Gives lowercase hex, and negatives come out as two's complement, so -1 gives sixteen
            // f characters.
            return new String(val.ToString("x"));
        }

        //　8進数の文字列かえす
        public static String toOctalString(long val) {
            return new String(Convert.ToString(val, 8));
        }

        //　2進数の文字列かえす
        public static String toBinaryString(long val) {
            return new String(Convert.ToString(val, 2));
        }

        //　基数 radix 指定で文字列を数値に変換
        public static long parseLong(string s, int radix) {
            // Convert.ToInt64 also accepts only radix 2, 8, 10 or 16.
            return Convert.ToInt64(s, radix);
        }

        public static long parseLong(String s, int radix) {
            return parseLong(s.ToString(), radix);
        }

        public static long parseLong(String s) {
            // long.Parse throws on malformed or out-of-range text.
            return long.Parse(s.ToString());
        }
        public static Long valueOf(String s) {
            return new Long(parseLong(s));
        }

        public long longValue() {
            return this.value;
        }

        /// <summary>
        /// Returns a plain decimal System.String.
        /// </summary>
        public override System.String ToString() {
            return value.ToString();
        }
    }

}
