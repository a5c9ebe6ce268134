/// <summary>
/// A tree of serializable classes that hold every localized text. LanguageJson holds one Lang, Lang
/// holds one Language per supported locale, and each Language groups its strings by screen or
/// feature. Field names are the data keys, so renaming a field changes which entry it reads. The
/// game reads these through GameManager.currentLang, for example powerups.five_up and ATP_UP in
/// DamageManager.
/// </summary>
[System.Serializable]
public class LanguageJson
{

    public Lang lang;

    [System.Serializable]
    public class Lang
    {
        /// <summary>
        /// The four choices GameManager.SetLang picks from; english is also the fallback.
        /// </summary>
        public Language english;
        public Language spanish;
        public Language italian;
        public Language german;

        [System.Serializable]
        public class Language
        {
            public Generic generic;
            public PowerUp powerups;
            public string mission;
            public string intro;
            public MainScreen main_screen;
            public LearnMore learn_more;
            public SelectColor select_color;
            /// <summary>
            /// Three factoid entries that share one type, each with a single string.
            /// </summary>
            public Factoid musculus;
            public Factoid cor;
            public Factoid opticus;
            public EndScreen end_screen;

            [System.Serializable]
            public class EndScreen
            {
                public string game_over;
                public string win;
            }

            [System.Serializable]
            public class Factoid
            {
                public string factoid;
            }

            [System.Serializable]
            public class SelectColor
            {
                public string title;
                public string choose_color;
            }

            [System.Serializable]
            public class LearnMore
            {
                public string header;
                public string back;
                /// <summary>
                /// One label and link pair per button.
                /// </summary>
                public Buttons[] buttons;

                [System.Serializable]
                public class Buttons
                {
                    public string label;
                    public string link;
                }

            }

            [System.Serializable]
            public class MainScreen
            {
                public string title;
                public string start_game;
                public string learn_more;
                public string about;
            }

            [System.Serializable]
            public class PowerUp
            {
                /// <summary>
                /// DamageManager shows ATP_UP after collecting two different items and five_up
                /// after two of the same kind.
                /// </summary>
                public string ATP_UP;
                public string five_up;
                public string power;
            }

            [System.Serializable]
            public class Generic
            {
                public string back;
                public string continue_bot;
                public string pause;
                public string resume;
                public string restart;
                public string main_menu;
                public string play_again;
                public string food;
                public string oxygen;
                public string rosmanian;
                public string bomb;
                public string loading;
                public string mission_title;
            }
        }
    }
}
