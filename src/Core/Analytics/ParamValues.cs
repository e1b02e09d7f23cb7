/*
 * String constants for analytics parameter values, grouped by blank lines; the class has no logic
 * and only supplies fixed lowercase strings.
 */
using UnityEngine;

namespace Core.Analytics
{
    /// <summary>
    /// Holds only compile-time constants, so members are read through the type, as ParamValues.NET,
    /// without creating an instance.
    /// </summary>
    public class ParamValues
    {
        /// <summary>
        /// Because these are const, C# bakes each value into every referring assembly at compile
        /// time; a changed string reaches those assemblies only after they are rebuilt.
        /// </summary>
        public const string NET = "net";
        public const string BOOST = "bost";
        public const string IDLE = "idle";

        public const string GAME_OVER = "game_over";
        public const string PAUSE = "pause";
        public const string PAUSE_RETRY = "pause_retry";
        public const string PAUSE_QUIT = "pause_quit";

        public const string CONTINUE_NO_THANKS = "continue_no_thanks";

        public const string ENDLESS = "endless";
        public const string COMPLETE = "complete";
        public const string FAILED = "failed";

        public const string RETRY = "retry";
        public const string NEXT_LEVEL = "next_level";
        public const string SKIP = "skip";

        public const string AUTO_NEXT_LEVEL = "auto_next_level";
        public const string AUTO_HOME = "auto_home";

        /// <summary>
        /// YES/NO and ON/OFF give one fixed spelling for two-state values.
        /// </summary>
        public const string YES = "yes";
        public const string NO = "no";
        public const string ON = "on";
        public const string OFF = "off";

        public const string COSMETICS = "cosmetics";
        public const string HOME = "home";

        public const string CLOSED = "closed";
        public const string ROLLED = "roll";

        public const string LEVEL_FINISHED = "level_finished";

        public const string LEVEL_SELECT = "level_select";
        public const string SETTINGS = "settings";
        public const string MENU = "menu";
        public const string GAME = "game";

        public const string VIDEO = "video";
        public const string INTERACTIVE = "interactive";

        /// <summary>
        /// The last group follows the same lowercase form as the other entries.
        /// </summary>
        public const string ALL = "all";
        public const string PLAYER = "player";
        public const string ENEMY = "enemy";
    }
}
