/*
 * The player's settings; setting the music volume applies it to the music at once.
 */
namespace OBTAVEL_Prototype
{
    public static class GameSettings
    {
        public static void SetMusicVol(float volume)
        {
            AudioController.SetMusicVolume(volume);
        }
    }
}
