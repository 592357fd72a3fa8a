/*
 * Checks that clicking the sound switch swaps on_sound for off_sound, stores "0" under the sound
 * preference and clears sound.sound_b, and that a second click sets sound_b again.
 */
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void sound_switch_turns_sound_off_and_is_saved()
        {
            Play.login();
            Assert.True(Play.active("on_sound"));
            Play.run("click setting_sound sound_control");
            Assert.False(Play.active("on_sound"));
            Assert.True(Play.active("off_sound"));
            Assert.Equal("0", UnityEngine.PlayerPrefs.GetString("sound"));
            Assert.False(sound.sound_b);
            Play.run("click setting_sound sound_control");
            Assert.True(sound.sound_b);
        }
    }
}
