/*
 * One entry of the language list in the settings drawer; a click chooses its language.
 */
using OBTAVEL_Prototype;

public class LangToggle : ButtonClickHandler
{
    public Languages.Language lang;

    protected override void OnButtonCLick()
    {
        Languages.SetLanguage(lang);
    }
}
