/*
 * Tests popups on a scene with no players. The sound panel must keep its toggles, sliders and
 * icons in step with the NTSound and NTMusic volumes in both directions. The other tests check the
 * text, loading and finish popups.
 */
using UnityEngine.UI;
using Xunit;

public class PopupTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own scene.
    /// </summary>
    readonly SceneBuilder scene = new SceneBuilder(new string[0]);

    [Fact]
    public void SoundSettingsFollowTheTogglesAndSliders()
    {
        SoundPanel sound = scene.soundPanel;
        NTSound.volume = 0.8f;
        NTMusic.volume = 0f;
        // The volumes are set first because opening the panel reads them into the controls.
        sound.panel.OpenPanel(true);
        Assert.True(sound.soundToggle.isOn);
        Assert.Equal(0.8f, sound.soundSlider.value);
        Assert.False(sound.musicToggle.isOn);
        // Music at volume 0 opens with its toggle off and the music_off icon.
        Assert.Equal("music_off", sound.musicToggle.GetComponent<Image>().sprite.name);

        // Off keeps the volume, on brings it back; 0.5 when none was kept.
        sound.soundToggle.isOn = false;
        Assert.Equal(0f, NTSound.volume);
        Assert.Equal(0f, sound.soundSlider.value);
        Assert.Equal("sound_off", sound.soundToggle.GetComponent<Image>().sprite.name);
        sound.soundToggle.isOn = true;
        Assert.Equal(0.8f, NTSound.volume);
        Assert.Equal(0.8f, sound.soundSlider.value);
        sound.musicToggle.isOn = true;
        // Music was already 0 when the panel opened, so no volume was kept and switching on gives
        // 0.5.
        Assert.Equal(0.5f, NTMusic.volume);

        // A slider at 0 turns its toggle off, above 0 on, and keeps its own value.
        sound.soundSlider.value = 0f;
        Assert.False(sound.soundToggle.isOn);
        Assert.Equal(0f, NTSound.volume);
        sound.soundSlider.value = 0.3f;
        Assert.True(sound.soundToggle.isOn);
        Assert.Equal(0.3f, NTSound.volume);
        Assert.Equal(0.3f, sound.soundSlider.value);

        // Opening with the toggle off keeps a volume set elsewhere.
        sound.soundToggle.isOn = false;
        NTSound.volume = 0.8f;
        // The toggle was off and the volume was then changed directly, so reopening turns the
        // toggle back on to match 0.8.
        sound.panel.OpenPanel(true);
        Assert.True(sound.soundToggle.isOn);
        Assert.Equal(0.8f, NTSound.volume);
        Assert.Equal(0.8f, sound.soundSlider.value);
    }

    [Fact]
    public void TextPopupShowsTheMessageOrItsOwnText()
    {
        scene.textPopup.ShowMessage("Your turn");
        Assert.True(scene.textPopup.gameObject.activeSelf);
        Assert.Equal("Your turn", scene.textPopup.textLabel.text);
        scene.textPopup.panel.OpenPanel(true);
        // Opening the panel replaces the shown message with the popup's own text field.
        Assert.Equal(scene.textPopup.text, scene.textPopup.textLabel.text);
    }

    [Fact]
    public void LoadingPopupShowsTheProgress()
    {
        scene.loadingPopup.SetProgress(0.999f);
        // 0.999 shows as 99, not 100, so the percentage is cut off rather than rounded.
        Assert.Equal("Loading 99%", scene.loadingPopup.progressLabel.text);
        Assert.Equal(0.999f, scene.loadingPopup.progressBar.value);
    }

    [Fact]
    public void FinishPopupsShowTheLookAndScores()
    {
        // false selects the fail title, and both scores are shown as plain integers.
        scene.recordPopup.Configure(false, 40, 100);
        Assert.Equal(scene.recordPopup.failText, scene.recordPopup.titleLabel.text);
        Assert.Equal("40", scene.recordPopup.currentScoreText.text);
        Assert.Equal("100", scene.recordPopup.highScoreText.text);
        scene.starPopup.Configure(true, 3);
        Assert.Equal(scene.starPopup.successText, scene.starPopup.titleLabel.text);
    }
}
