/*
 * Shows the options screen: two volume sliders and two toggle buttons that edit local copies of
 * the tutorial flag, camera mode and volumes loaded in Start. Nothing is stored while the user
 * edits; the Back button writes the flags to PlayerPrefs, hands the volumes to AudioController,
 * saves them and returns to the main menu.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour
{
    public GUISkin menuSkin;
    public GUISkin optionsMenuSkin;

    public Vector2 optionsPos;
    public Vector2 optionsPadding;
    public float sliderThumbSize;

    public Rect backButtonRect;
    public Texture2D BackButton;

    public GUIStyle Music;
    public GUIStyle Sound;
    public GUIStyle Tutorial;
    public GUIStyle PlayerCamera;

    /// <summary>
    /// Working copies changed by the controls; they reach storage only when Back is pressed.
    /// </summary>
    private float audioVolume;
    private float musicVolume;
    private bool tutorial;
    private bool firstPersonCamera;
    /// <summary>
    /// The label rects are fractions of the screen: x and width are multiplied by Screen.width, and
    /// y and height by Screen.height, so (0.1, 0.2, 0.3, 0.05) on 1000x800 becomes (100, 160, 300,
    /// 40).
    /// </summary>
    public Rect MusicRect;
    public Rect SoundRect;
    public Rect TutorialRect;
    public Rect CameraRect;
    
    void Start()
    {
        // When the keys are absent, the tutorial defaults to on (1) and the camera to third person
        // (0).
        tutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
        firstPersonCamera = PlayerPrefs.GetInt("Camera", 0) == 1;

        AudioController.LoadVolumes();
        audioVolume = AudioController.SoundVolume;
        musicVolume = AudioController.MusicVolume;
    }

    void Update()
    {
    }

	void OnGUI()
    {
        GUI.skin = menuSkin;

         if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect), BackButton))
        {
            PlayerPrefs.SetInt("Tutorial", tutorial ? 1 : 0);
            PlayerPrefs.SetInt("Camera", firstPersonCamera ? 1 : 0);
            // The volumes are set on AudioController before SaveVolumes, so the edited values are
            // the ones saved.
            AudioController.SoundVolume = audioVolume;
            AudioController.MusicVolume = musicVolume;
            AudioController.SaveVolumes();

            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);

            System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
            dic.Add("Tutorial", tutorial ? "On" : "Off");
            dic.Add("Camera", firstPersonCamera ? "1stPerson" : "3rdPerson");
            dic.Add("SoundVolume", audioVolume.ToString());
            dic.Add("MusicVolume", musicVolume.ToString());
        }

        DisplayContent();
    }

    void DisplayContent()
    {
        GUI.skin = menuSkin;

        GUIStyle buttonStyle = new GUIStyle();
        buttonStyle.font = menuSkin.font;
        buttonStyle.alignment = TextAnchor.UpperRight;
        buttonStyle.normal.textColor = Color.white;

        GUIStyle labelStyle = new GUIStyle();
        labelStyle.font = menuSkin.font;
        labelStyle.alignment = TextAnchor.UpperLeft;
        labelStyle.normal.textColor = Color.white;

        // These lines change the shared menuSkin slider styles, so the sizes apply to every GUI
        // that uses that skin. The thumb is two units wider than it is tall, and a negative top
        // padding of a fifth of the thumb size, rounded up after scaling, lifts the track: size 20
        // gives a scaled 22 by 20 thumb.
        GUI.skin.horizontalSliderThumb.fixedWidth = Tools.ScaleScalar(sliderThumbSize + 2);
        GUI.skin.horizontalSliderThumb.fixedHeight = Tools.ScaleScalar(sliderThumbSize);
        GUI.skin.horizontalSlider.padding = new RectOffset(0, 0, -Mathf.CeilToInt(Tools.ScaleScalar(sliderThumbSize / 5)), 0);

        var height = 0f;

        GUI.Label(new Rect(MusicRect.x * Screen.width, MusicRect.y * Screen.height, MusicRect.width * Screen.width, MusicRect.height * Screen.height), string.Empty, Music);

        // The sliders use Tools.ScaledRect coordinates, unlike the labels, and each row sits
        // optionsPadding.y further down.
        musicVolume = GUI.HorizontalSlider(Tools.ScaledRect(optionsPos.x + optionsPadding.x, optionsPos.y + height + 2, 135, 12), musicVolume, 0, 1);

        height += optionsPadding.y;

        GUI.Label(new Rect(SoundRect.x * Screen.width, SoundRect.y * Screen.height, SoundRect.width * Screen.width, SoundRect.height * Screen.height), string.Empty, Sound);

        audioVolume = GUI.HorizontalSlider(Tools.ScaledRect(optionsPos.x + optionsPadding.x, optionsPos.y + height + 2, 135, 12), audioVolume, 0, 1);

        height += optionsPadding.y;

        GUI.Label(new Rect(TutorialRect.x * Screen.width, TutorialRect.y * Screen.height, TutorialRect.width * Screen.width, TutorialRect.height * Screen.height), string.Empty, Tutorial);

        // The toggles are drawn with optionsMenuSkin, and menuSkin is restored before the camera
        // label.
        GUI.skin = optionsMenuSkin;
        if (AudioController.ButtonSound(Tools.ScaledRect(
            optionsPos.x + optionsPadding.x - 35, optionsPos.y + height - 10, 60, 35), tutorial ? "On" : "Off"))
        {
            tutorial = !tutorial;
        }

        height += optionsPadding.y;

        GUI.skin = menuSkin;

        GUI.Label(new Rect(CameraRect.x * Screen.width, CameraRect.y * Screen.height, CameraRect.width * Screen.width, CameraRect.height * Screen.height), string.Empty, PlayerCamera);

        GUI.skin = optionsMenuSkin;
        // The label shows 1 for first person and 3 for third person.
        if (AudioController.ButtonSound(Tools.ScaledRect(
            optionsPos.x + optionsPadding.x - 35, optionsPos.y + height, 60, 35), firstPersonCamera ? "1" : "3"))
        {
            firstPersonCamera = !firstPersonCamera;
        }
    }
}
