// Stand-in for the Unity engine (Input, Screen, Application, SystemLanguage): plain headless version.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Mouse button 0 / the single touch and "any key", as the host sets them through Engine.
    /// A press or release is seen for one frame: the next one the engine runs.</summary>
    public static class Input
    {
        static bool held, down, up, keyDown;

        public static Vector3 mousePosition { get; private set; }
        public static bool anyKeyDown => keyDown || down;
        /// <summary>
        /// Only button 0 is tracked in this stub, so GetMouseButtonDown and GetMouseButtonUp are
        /// always false for buttons 1 and 2. Unity reports the right and middle mouse buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void FingerDown(Vector2 screen) { mousePosition = screen; held = true; down = true; }
        internal static void FingerUp() { if (held) up = true; held = false; }
        internal static void KeyDown() => keyDown = true;
        internal static void EndFrame() { down = up = keyDown = false; }
        internal static void Reset() { held = down = up = keyDown = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height start at a fixed 1920 by 1080 and change only through SetResolution.
        /// Unity reports the size of the real screen or window.
        /// </summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>Sets width and height (nothing is shown, so fullscreen changes nothing).</summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
        internal static void Reset() { width = 1920; height = 1080; }
    }

    public static class Application
    {
        /// <summary>This machine's UI culture mapped to Unity's language list (unknown ones: Unknown).</summary>
        public static SystemLanguage systemLanguage => LanguageOf(CultureInfo.CurrentUICulture);

        static SystemLanguage LanguageOf(CultureInfo culture)
        {
            string n = culture.Name.ToLowerInvariant();
            if (n.StartsWith("zh"))
            {
                if (n.Contains("hant") || n.EndsWith("-tw") || n.EndsWith("-hk") || n.EndsWith("-mo"))
                    return SystemLanguage.ChineseTraditional;
                if (n.Contains("hans") || n.EndsWith("-cn") || n.EndsWith("-sg")) return SystemLanguage.ChineseSimplified;
                return SystemLanguage.Chinese;
            }
            switch (culture.TwoLetterISOLanguageName)
            {
                case "af": return SystemLanguage.Afrikaans;
                case "ar": return SystemLanguage.Arabic;
                case "eu": return SystemLanguage.Basque;
                case "be": return SystemLanguage.Belarusian;
                case "bg": return SystemLanguage.Bulgarian;
                case "ca": return SystemLanguage.Catalan;
                case "cs": return SystemLanguage.Czech;
                case "da": return SystemLanguage.Danish;
                case "nl": return SystemLanguage.Dutch;
                case "en": return SystemLanguage.English;
                case "et": return SystemLanguage.Estonian;
                case "fo": return SystemLanguage.Faroese;
                case "fi": return SystemLanguage.Finnish;
                case "fr": return SystemLanguage.French;
                case "de": return SystemLanguage.German;
                case "el": return SystemLanguage.Greek;
                case "he": return SystemLanguage.Hebrew;
                case "hu": return SystemLanguage.Hungarian;
                case "is": return SystemLanguage.Icelandic;
                case "id": return SystemLanguage.Indonesian;
                case "it": return SystemLanguage.Italian;
                case "ja": return SystemLanguage.Japanese;
                case "ko": return SystemLanguage.Korean;
                case "lv": return SystemLanguage.Latvian;
                case "lt": return SystemLanguage.Lithuanian;
                case "nb": case "nn": case "no": return SystemLanguage.Norwegian;
                case "pl": return SystemLanguage.Polish;
                case "pt": return SystemLanguage.Portuguese;
                case "ro": return SystemLanguage.Romanian;
                case "ru": return SystemLanguage.Russian;
                case "sr": case "hr": case "bs": return SystemLanguage.SerboCroatian;
                case "sk": return SystemLanguage.Slovak;
                case "sl": return SystemLanguage.Slovenian;
                case "es": return SystemLanguage.Spanish;
                case "sv": return SystemLanguage.Swedish;
                case "th": return SystemLanguage.Thai;
                case "tr": return SystemLanguage.Turkish;
                case "uk": return SystemLanguage.Ukrainian;
                case "vi": return SystemLanguage.Vietnamese;
                default: return SystemLanguage.Unknown;
            }
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown, Hungarian = Hugarian
    }
}
