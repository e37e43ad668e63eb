/*
 * The language of the voice lines, English until one is chosen (for the session).
 */
public static class Languages
{
    public enum Language { English, Russian }

    static Language current = Language.English;

    public static Language GetLanguage()
    {
        return current;
    }

    public static void SetLanguage(Language lang)
    {
        current = lang;
    }
}
