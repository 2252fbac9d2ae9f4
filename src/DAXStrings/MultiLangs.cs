using System.Globalization;

namespace DAXStrings
{
    /// <summary>
    /// The UI strings, in English.
    /// </summary>
    public static class MultiLangs
    {
        /// <summary>
        /// The current UI culture's name, e.g. "en-US" or "zh-CN".
        /// </summary>
        public static string CurLang
        {
            get { return CultureInfo.CurrentUICulture.Name; }
        }

        public const string IDS_MAINWND_TITLE = "Sound Effects";
        public const string IDS_DEMO_LOCKED_MSG = "This feature is locked in demo mode.";

        public const string IDS_PROFILE_MOVIE = "Movie";
        public const string IDS_PROFILE_MOVIE_DESC = "Clear dialog and wide surround sound for films and shows.";
        public const string IDS_PROFILE_MUSIC = "Music";
        public const string IDS_PROFILE_MUSIC_DESC = "Balanced, detailed sound for songs and albums.";
        public const string IDS_PROFILE_GAME = "Game";
        public const string IDS_PROFILE_GAME_DESC = "Sharp positional sound for games.";
        public const string IDS_PROFILE_VOICE = "Voice";
        public const string IDS_PROFILE_VOICE_DESC = "Clear speech for calls, podcasts and audiobooks.";
        public const string IDS_PROFILE_ADV = "Personalize";
        public const string IDS_PROFILE_ADV_DESC = "Your own equalizer and feature switches.";
        public const string IDS_PROFILE_MI = "Dynamic";
        public const string IDS_PROFILE_MI_DESC = "Adjusts itself to what is playing.";

        public const string IDS_WIDGET_MODE = "Widget";
        public const string IDS_FULL_VIEW = "Full";
        public const string IDS_WIDGET_VIEW = "Small";
        public const string IDS_CLOSE = "Close";
        public const string IDS_LEARN_MORE = "Learn more";
        public const string IDS_SHARE = "Share";
        public const string IDS_FACEBOOK = "Facebook";
        public const string IDS_TWITTER = "Twitter";
        public const string IDS_SAVE = "Save";
        public const string IDS_CANCEL = "Cancel";
        public const string IDS_TUNED_FOR = "Tuned for";
        public const string IDS_OUTPUTS = "Outputs";

        public const string IDS_EFFECT_OFF_MSG = "The sound effects are turned off.";
        public const string IDS_TURN_ON = "Turn on";
        public const string IDS_SPATIAL_AUDIO_MSG = "Spatial sound is on for this output. The sound effects cannot run while it is on.";
        public const string IDS_TURN_OFF_SPATIAL_AUDIO = "Turn off spatial sound";
        public const string IDS_SOUND_SETTINGS = "Sound settings";
        public const string IDS_DISABLED_BY_ATMOS_MSG = "Spatial sound was turned on for this output, so the sound effects are disabled.";
        public const string IDS_OK = "OK";
        public const string IDS_LEGAL_MSG = "This program can send anonymous data on which features you use and for how long, to help improve it. Do you accept?";
        public const string IDS_PRIVACY_POLICY = "Privacy policy";
        public const string IDS_ACCEPT = "Accept";
        public const string IDS_DECLINE = "Decline";

        public const string IDS_SURROUND = "Surround";
        public const string IDS_DIALOG = "Dialog";
        public const string IDS_VOLUME_LEVELER = "Volume leveler";
        public const string IDS_BASS = "Bass";
        public const string IDS_RESET = "Reset";

        public const string IDS_OUTPUTS_TITLE = "Outputs";
        public const string IDS_OUTPUT_DEVICE = "Output device";
        public const string IDS_HEADPHONE_MODEL = "Headphone model";

        public const string IDS_SAVE_TITLE = "Save equalizer profile";
        public const string IDS_SHARE_TITLE = "Share equalizer profile";
        public const string IDS_SHARE_NOTE = "Share copies this picture and opens the page for a new post in your browser; paste the picture there.";
    }
}
