/*
 * Declares the enumerations that steer the account data transfer window: the mode it was opened
 * in, the scene steps of the transfer flow, and which text field an input result belongs to.
 */
using System;
using wrap;
using drawLib;
using String = wrap.String;

namespace misaRex
{
    public partial class CAccountDataTransferWindow
    {
        /// <summary>
        /// openLayer casts its int parameter straight to this type, so 0, 1 and 2 select START_UP,
        /// CHARACTER_SELECT and NEWGAME.
        /// </summary>
        public enum MODE
        {
            START_UP,
            CHARACTER_SELECT,
            NEWGAME
        }

        public enum SCENE_IDX
        {
            SELECT_INIT,
            SELECT,

            MAIL_CHECK_INIT,
            MAIL_CHECK_WAIT,
            MAIL_CHECK_ERR,

            CREATE_ACCOUNT,			
            CREATE_ACCOUNT_WAIT,
            CREATE_ACCOUNT_ERR,

            TAKEOVER_DISP_INIT,
            TAKEOVER_DISP_WAIT,
            TAKEOVER_DISP,
            TAKEOVER_DISP_ERR,

            TAKEOVER_DISP_SCREENSHOT_WAIT,
            TAKEOVER_DISP_SCREENSHOT,
            TAKEOVER_DISP_SCREENSHOT_DRAW_WAIT,

            TAKEOVER_INPUT_INIT,
            TAKEOVER_INPUT,

            TAKEOVER_CONNECT_INIT,
            TAKEOVER_CONNECT_WAIT,
            TAKEOVER_CONNECT_SUCCESS,
            TAKEOVER_CONNECT_ERR,
            TAKEOVER_CONNECT_ERR2,
            TAKEOVER_CONNECT_DISP,

            OPEN_WEB_HELP_WAIT,

            SET_MIGRATION_LOG_INIT,
            SET_MIGRATION_LOG_WAIT,

            ASSOCIATE_INIT,
            ASSOCIATE_CONFIRM,
            ASSOCIATE_WAIT,
            ASSOCIATE_ERR,
            ACCOCIATE_EXIT,

            END,

            INPUT_WAIT_MAIL,
            INPUT_WAIT_ID
        }

        /// <summary>
        /// Set before each text input request; resultInputText stores ID results as the transfer
        /// key, stores PW results as the password, and does nothing for MAIL.
        /// </summary>
        private enum INPUT_TYPE
        {
            MAIL,
            ID,
            PW
        }
    }
}
