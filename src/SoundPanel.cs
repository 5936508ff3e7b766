using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel's open event resyncs the switches and sliders from the current volumes, so a
/// PopupPanel on the same object is required.
/// </summary>
[RequireComponent(typeof(PopupPanel))]
public class SoundPanel : MonoBehaviour
{
    [Header("Sound")]
    [Tooltip("Кнопка вкл/выкл звука")]
    public Toggle soundToggle;
    [Tooltip("Слайдер управления звуком")]
    public Slider soundSlider;

    [Header("Music")]
    [Tooltip("Кнопка вкл/выкл музыки")]
    public Toggle musicToggle;
    [Tooltip("Слайдер управления громкостью музыки")]
    public Slider musicSlider;

    [Header("Toggle Visual Behaviour")]
    public ToggleMode toggleMode;
    [SerializeField]
    public Sprite soundOff, soundOn, musicOff, musicOn;

    [HideInInspector]
    public PopupPanel panel;
    Image soundImage, musicImage;   // Компоненты Image у toggle кнопок звука и музыки
    Color tempColor;
    public float offAlpha = 0.5f;   // Значение прозрачности изображения при выключении (только toggle)
    private bool isChangedBySliderSound = false; // Событие вызвано извне (слайдер)? (звук)
    private bool isChangedBySliderMusic = false; // Событие вызвано извне (слайдер)? (музыка)
    /// <summary>
    /// Static, so the saved volumes are shared by every SoundPanel and outlive the panel object.
    /// </summary>
    private static float sVol;   // Сохранённая громкость звука
    private static float mVol;   // Сохранённая громкость музыки

    public enum ToggleMode
    {
        Toggle, SpriteSwap, Alpha
    }

    void Awake()
    {
        panel = GetComponent<PopupPanel>();
        // Добавляем слушатель на открытие панели
        bool hasListener = false;
        // Skip the runtime listener when OnOpenSoundPanel is already wired in the inspector;
        // otherwise it would run twice per open.
        for (int i = 0; i < panel.onOpenPanel.GetPersistentEventCount(); i++)
        {
            if (panel.onOpenPanel.GetPersistentMethodName(i) == "OnOpenSoundPanel")
            {
                hasListener = true;
                break;
            }
        }
        if (!hasListener)
            panel.onOpenPanel.AddListener(OnOpenSoundPanel);

        soundImage = soundToggle.GetComponent<Image>();
        musicImage = musicToggle.GetComponent<Image>();

        switch (toggleMode)
        {
            case ToggleMode.Toggle:
                break;
            case ToggleMode.Alpha:
                // Делаем объекты полупрозрачными (при выключении)
                soundToggle.onValueChanged.AddListener( delegate (bool isOn)
                {
                    tempColor = soundImage.color;
                    tempColor.a = isOn ? 1f : offAlpha;
                    soundImage.color = tempColor;
                });
                musicToggle.onValueChanged.AddListener( delegate (bool isOn)
                {
                    tempColor = musicImage.color;
                    tempColor.a = isOn ? 1f : offAlpha;
                    musicImage.color = tempColor;
                });
                break;
            // onValueChanged fires only on a change, so the starting sprites are also set once
            // from the current volumes.
            case ToggleMode.SpriteSwap:
                // Меняем спрайт объекта при включении\выключении
                soundToggle.onValueChanged.AddListener(delegate (bool isOn)
                {
                    soundImage.sprite = isOn ? soundOn : soundOff;
                });
                musicToggle.onValueChanged.AddListener(delegate (bool isOn)
                {
                    musicImage.sprite = isOn ? musicOn : musicOff;
                });
                // Устанавливаем начальные спрайты
                soundImage.sprite = NTSound.volume == 0 ? soundOff : soundOn;
                musicImage.sprite = NTMusic.volume == 0 ? musicOff : musicOn;
                break;
        }

        // Добавляем слушатели на 
        // изменения значения слайдеров
        soundSlider.onValueChanged.AddListener(delegate (float v)
        {
            // Меняем громкость звука
            NTSound.volume = v;
            // Если состояние toggle кнопки не совпадает с громкостью, приводим его в соответствие
            if (soundToggle.isOn != (v > 0f))
            {
                // Set only when isOn is about to change, so the switch event always fires and
                // clears it. The switch handler then leaves the slider alone: a drag from 0 to 0.2
                // stays at 0.2 instead of jumping to the saved volume.
                isChangedBySliderSound = true;
                soundToggle.isOn = v > 0f;
                if (v > 0f)
                    sVol = v; // Обновляем сохранённое значение громкости звука, только при включенной кнопке
            }
        });
        musicSlider.onValueChanged.AddListener(delegate (float v)
        {
            // Меняем громкость музыки
            NTMusic.volume = v;
            // Если состояние toggle кнопки не совпадает с громкостью, приводим его в соответствие
            if (musicToggle.isOn != (v > 0f))
            {
                isChangedBySliderMusic = true;
                musicToggle.isOn = v > 0f;
                if (v > 0f)
                    mVol = v; // Обновляем сохранённое значение громкости музыки, только при включенной кнопке
            }
        });

        // Добавляем слушатели на 
        // изменение состояния кнопок
        soundToggle.onValueChanged.AddListener(delegate (bool isOn)
        {
            // Сбрасываем флаг, если событие вызвано слайдером звука
            if (isChangedBySliderSound)
            {
                isChangedBySliderSound = false;
                return;
            }
            // Должно быть - т.к. событие по нажатию кнопки
            isChangedBySliderSound = false;
            // Turning on restores the saved volume, or 0.5 if 0 was saved, so the switch never
            // turns on silent. Setting the slider runs its listener, which applies the volume.
            if (isOn) // если кнопка включена
            {
                // Звук был выключен при нулевой громкости, устанавливаем среднюю громкость
                if (sVol == 0f) sVol = 0.5f;
                soundSlider.value = sVol;
            }
            else // если кнопка выключена
            {
                // Saved before zeroing so the next switch-on restores it: 0.8, off, then on gives
                // 0.8 again.
                sVol = NTSound.volume; // Сохраняем текущую громкость
                NTSound.volume = 0f; // Выключаем звук
                soundSlider.value = 0f; // Обновляем слайдер соответственно
            }
        });
        musicToggle.onValueChanged.AddListener(delegate (bool isOn)
        {
            // Сбрасываем флаг, если событие вызвано слайдером музыки
            if (isChangedBySliderMusic)
            {
                isChangedBySliderMusic = false;
                return;
            }
            // Должно быть - т.к. событие по нажатию кнопки
            isChangedBySliderMusic = false;
            if (isOn) // если кнопка включена
            {
                // Музыка была выключена при нулевой громкости, устанавливаем среднюю громкость
                if (mVol == 0f) mVol = 0.5f;
                musicSlider.value = mVol;
            }
            else // если кнопка выключена
            {
                mVol = NTMusic.volume; // Сохраняем текущую громкость
                NTMusic.volume = 0f; // Выключаем музыку
                musicSlider.value = 0f; // Обновляем слайдер соответственно
            }
        });
    }

    void OnDestroy()
    {
        // RemoveListener affects only runtime listeners; one wired in the inspector stays.
        panel.onOpenPanel.RemoveListener(OnOpenSoundPanel);
    }

    public void OnOpenSoundPanel()
    {
        // The volumes are read before the switches, whose handlers may change them; the sliders
        // are set last, so the final values are the real volumes.
        float sound = NTSound.volume, music = NTMusic.volume;
        soundToggle.isOn = (sound != 0f);
        soundSlider.value = sound;
        musicToggle.isOn = (music != 0f);
        musicSlider.value = music;
    }
}
