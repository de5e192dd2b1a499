/*
 * Runs one menu screen in the scene. On Start it builds a header text, a full-screen background
 * and drifting cloud sprites as child objects; each frame Update moves the clouds by wall-clock
 * time, while OnGUI draws a modal dialog, a scrollable area and a store hint arrow. Content comes
 * from subscribers to OnNonScrollViewGUI and OnScrollViewGUI, which get a flag saying whether taps
 * should be handled on this pass. Touch scrolling is smoothed by averaging the last
 * scrollSmoothness drag deltas. Callers open the dialog through the public ShowDialog overload,
 * and its button handlers clear IsDialogShown, which gates both tap handling and scroll input.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MenuScreen : MonoBehaviour
{
    /// <summary>
    /// Cloud sprite settings; the position fields are local positions that DrawClouds moves along x
    /// and wraps from 1.2 back to -0.2.
    /// </summary>
    [Serializable]
    public class MenuCloud
    {
        public Texture2D image;
        public float speed;
        public Vector2 startingPos;
        [HideInInspector]
        public GUITexture guiTexture;
        /// <summary>
        /// Seeded from startingPos in Start and overwritten by SelectModeSceneController on a menu
        /// switch, so clouds continue from where the previous menu left them.
        /// </summary>
        [HideInInspector]
        public Vector2 pos;
    }

    [Serializable]
    public class MenuText
    {
        public Font font;
        public Vector2 position;
        public string text;
    }

    /// <summary>
    /// Layout for DisplayButtonsSeries; of buttonsPadding, only its height is read, as the vertical
    /// step between buttons.
    /// </summary>
    [Serializable]
    public class ButtonsSeriesInfo
    {
        public Rect labelRect;
        public float labelBottomPadding;
        public float labelTopPadding;
        public Rect buttonsPadding;
    }

    #region Params
    /// <summary>
    /// Scaled distance a touch must travel between Began and its release before that release stops
    /// counting as a tap.
    /// </summary>
    const float MoveDelta = 100f;

    public GUISkin menuSkin;

    public Texture2D background;

    public List<MenuCloud> clouds;
    /// <summary>
    /// Multiplier applied to each cloud image's pixel size to get its transform scale.
    /// </summary>
    public float cloudsSize;

    public MenuText header;

    public Texture2D GameOverText;

    public Rect scrollViewRect;

    public GUIStyle Yes;
    public GUIStyle No;
    public GUIStyle OK;

    /// <summary>
    /// Unscaled height of the scroll view's content, passed through Tools.ScaledRect together with
    /// scrollViewRect.width.
    /// </summary>
    public float scrollHeight;

    [Serializable]
    public class DialogParams
    {
        public GUISkin MenuSkin;
        public GUISkin InGameMenu;
        public Font MessageFont;

        public Rect LabelRect;
        public Rect MessageRect;
        public Rect ButtonsRect;
        public Rect FrameRect;
        public Texture2D Background;
        public Texture2D Frame;
    }

    /// <summary>
    /// Built in Start and stored by reference in every DialogInfo, so a public ShowDialog call made
    /// before Start stores a null Params.
    /// </summary>
    [HideInInspector]
    public DialogParams dialogParams;

    /// <summary>
    /// State of one open dialog; each Clicked method raises its event only when a handler is
    /// attached, and since ShowDialog adds the caller's handler before the closing one, the
    /// caller's handler runs first.
    /// </summary>
    [Serializable]
    public class DialogInfo
    {
        public delegate void DialogEventHandler();
        public event DialogEventHandler OnYes;
        public event DialogEventHandler OnNo;
        public event DialogEventHandler OnOk;

        public string Label;
        public string Message;
        public DialogButtonsType ButtonsType;
        public DialogParams Params;

        public enum DialogButtonsType
        {
            YesNo,
            Ok
        }

        public void YesClicked()
        {
            if (OnYes != null)
            {
                OnYes();
            }
        }

        public void NoClicked()
        {
            if (OnNo != null)
            {
                OnNo();
            }
        }

        public void OkClicked()
        {
            if (OnOk != null)
            {
                OnOk();
            }
        }
    }

    private DialogInfo dialogInfo;

    /// <summary>
    /// Wall-clock time of the last cloud step; DrawClouds measures elapsed seconds from it.
    /// </summary>
    private DateTime lastCloudsDrawn;

    private Vector2 scrollPosition;
    /// <summary>
    /// Fixed-length window of recent drag deltas, oldest first, holding scrollSmoothness entries.
    /// </summary>
    private List<Vector2> deltas;
    /// <summary>
    /// Must be at least 1: ResetDeltas stops only when its counter equals this value, and
    /// SmoothDelta divides by the window length.
    /// </summary>
    public int scrollSmoothness;
    private int scrollTouchId;
    private Vector2 scrollTouchStartPos;

    public Texture storeArrow;
    float arrowX;
    float arrowY = 65;
    /// <summary>
    /// arrowDelta bounces between -1 and 100, one step per OnGUI call, with arrowUpDown as the
    /// signed step; the arrow is drawn arrowDelta / 8 lower, so about 0 to 12.5 units.
    /// </summary>
    float arrowDelta = 1;
    float arrowUpDown = 1;
    #endregion

    #region Events
    /// <summary>
    /// handleTap is false when the current touch should not press buttons, for example while the
    /// dialog is open.
    /// </summary>
    public delegate void MenuScreenEventHandler(bool handleTap);
    public event MenuScreenEventHandler OnScrollViewGUI;
    public event MenuScreenEventHandler OnNonScrollViewGUI;
    #endregion;

    #region MonoBehaviour
    private void Start()
    {
        dialogParams = new DialogParams()
        {
            MenuSkin = Resources.Load("DM_GUI_Menu_Skin") as GUISkin,
            InGameMenu = Resources.Load("DM_GUI_In-Game_Menu_Skin") as GUISkin,
            LabelRect = new Rect(0, 150, 300, 50),
            MessageRect = new Rect(0, 165, 180, 100),
            ButtonsRect = new Rect(45, 250, 85, 20),
            FrameRect = new Rect(0, 70, 240, 300),
            Background = Resources.Load("dialog-background") as Texture2D,
            Frame = Resources.Load("dialog-frame") as Texture2D
        };

        // Header and background are children of this object, so they are activated and deactivated
        // together with the menu.
        CreateGuiText("Header", transform, header.position, header.font, header.text);

        CreateGuiTexture("Background", transform, new Vector3(0.5f, 0.5f, 0), background);

        // Scale y is divided by the height/width ratio so the image keeps its pixel proportions:
        // on 1920x1080 it spans width*cloudsSize*1920 by height*cloudsSize*1920 pixels. The float
        // cast avoids integer division, which would give 0 in landscape.
        foreach (var cloud in clouds)
        {
            cloud.pos = cloud.startingPos;
            cloud.guiTexture =
                CreateGuiTexture("Cloud", transform, Vector3.zero, cloud.image);

            cloud.guiTexture.transform.localScale =
                new Vector3(cloud.image.width * cloudsSize, cloud.image.height * cloudsSize / ((float)Screen.height / Screen.width), 1);
        }

        // Starts the clock so the first DrawClouds step measures from now.
        ResetCloudsDeltaTime();

        // The smoothing window starts as all zeros, so early averages ramp up gradually.
        scrollPosition = Vector2.zero;
        ResetDeltas();
    }

    private void Update()
    {
        DrawClouds();
    }

    /// <summary>
    /// Mean of the window: with scrollSmoothness 4 and deltas (0,0), (0,0), (0,0), (0,8), it
    /// returns (0,2).
    /// </summary>
    Vector2 SmoothDelta
    {
        get
        {
            return deltas.Aggregate(Vector2.zero, (current, delta) => current + delta) / deltas.Count;
        }
    }

    bool IsDialogShown
    {
        get;
        set;
    }

    private void OnGUI()
    {
        if (IsDialogShown)
        {
            ShowDialog();
        }

        if (OnNonScrollViewGUI != null)
        {
            OnNonScrollViewGUI(!IsDialogShown);
        }

        if (OnScrollViewGUI != null)
        {
            GUI.skin = menuSkin;

            // Widens the area by the scrollbar width plus one and shifts it left by half that
            // width; a 20-wide scrollbar adds 21 to the width and moves x by 10, so the content
            // keeps its full width next to the bar.
            var rect = Tools.ScaledRect(scrollViewRect.x, scrollViewRect.y, scrollViewRect.width, scrollViewRect.height);
            rect.width += GUI.skin.verticalScrollbar.fixedWidth + 1;
            rect.x -= GUI.skin.verticalScrollbar.fixedWidth / 2;

            // Input is read on every OnGUI call, which Unity makes several times per frame, so the
            // window advances once per call rather than once per frame.
            if (!IsDialogShown)
            {
                if (Input.touchCount > 0
                    && Input.touches[0].phase == TouchPhase.Began)
                {
                    // Remembers where the touch began, to compare with its release position and
                    // tell a drag from a tap.
                    scrollTouchStartPos = Input.touches[0].position;
                }

                // Only drags inside the scroll area feed the window; any other pass pushes a zero,
                // so the average decays to rest once the finger stops.
                if (Input.touchCount > 0
                    && Input.touches[0].phase == TouchPhase.Moved
                    && Tools.IsInsideRect(Input.touches[0].position, rect))
                {
                    UpdateDelta(Input.touches[0].deltaPosition);
                }
                else
                {
                    UpdateDelta(Vector2.zero);
                }

                // A finger moving up (positive y delta) increases the scroll offset.
                scrollPosition += SmoothDelta / Tools.ScreenHeightCoefficient;
            }

            // Content height is scrollHeight, and the vertical scrollbar is always shown.
            scrollPosition = GUI.BeginScrollView(rect, scrollPosition,
                Tools.ScaledRect(0, 0, scrollViewRect.width, scrollHeight), false, true);

            // Taps are suppressed when the touch ends or is cancelled more than MoveDelta scaled
            // units from its start, so releasing a 150-unit drag does not press the button under
            // the finger; they are also suppressed while the dialog is open.
            OnScrollViewGUI(!(Input.touchCount > 0
                && (Input.touches[0].phase == TouchPhase.Ended
                || Input.touches[0].phase == TouchPhase.Canceled)
                && Tools.ScaleScalar((Input.touches[0].position - scrollTouchStartPos).magnitude) > MoveDelta)
                && !IsDialogShown);

            GUI.EndScrollView();
        }

        if (IsDialogShown)
        {
            ShowDialog();
        }

        // Keys H and S set StoreArrow to 1 or 0, which hides or shows the hint arrow.
        if (Input.GetKeyDown(KeyCode.H))
        {
            PlayerPrefs.SetInt("StoreArrow", 1);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            PlayerPrefs.SetInt("StoreArrow", 0);
        }

        //storeArrow, shown until the StoreArrow flag is set
        if (SelectModeSceneController.Instance != null
            && SelectModeSceneController.Instance.CurrentType == SelectModeSceneController.UIType.StoreMenu
            && PlayerPrefs.GetInt("StoreArrow") == 0)
        {

            // Any noticeable scrolling in the store counts as having seen the hint and stops the
            // arrow from showing again.
            if (Mathf.Abs(SmoothDelta.y) > 0.01f)
            {
                PlayerPrefs.SetInt("StoreArrow", 1);
            }

            // The depth is changed only for the arrow and restored afterwards, so later draws keep
            // the previous depth.
            int prevDepth = GUI.depth;
            GUI.depth = 1;

            // Going up, the flip at 100 turns it into 99; going down, 0 steps to -1, and the next
            // call flips it back to 0.
            if (arrowDelta >= 100 || arrowDelta < 0)
            {
                arrowUpDown *= -1;
            }
            arrowDelta += arrowUpDown;

            GUI.DrawTexture(Tools.ScaleRect(new Rect(arrowX, arrowY + arrowDelta / 8, 100, 100), true, true),
                Resources.Load("menuStoreArrow") as Texture);

            GUI.depth = prevDepth;
        }
    }
    #endregion;

    #region Helpers
    /// <summary>
    /// Creates a named child GameObject with a GUITexture at pos in parent-local space; a null
    /// pixelInset becomes an empty rect, so the size then comes from the transform scale.
    /// </summary>
    public static GUITexture CreateGuiTexture(string name, Transform guiParent,
        Vector3 pos, Texture2D texture, Rect? pixelInset = null)
    {
        GameObject go = new GameObject();
        go.name = name;
        go.transform.parent = guiParent;

        go.transform.localPosition = pos;

        GUITexture guiTexture = go.AddComponent<GUITexture>();
        guiTexture.texture = texture;
        guiTexture.pixelInset = pixelInset != null ? pixelInset.Value : new Rect(0, 0, 0, 0);

        return guiTexture;
    }

    /// <summary>
    /// Same pattern for text, with a fixed 35-point black font anchored at its middle centre.
    /// </summary>
    private static GUIText CreateGuiText(string name, Transform guiParent,
        Vector3 pos, Font font, string content)
    {
        GameObject gameObject = new GameObject();
        gameObject.name = name;
        gameObject.transform.parent = guiParent;
        gameObject.transform.localPosition = pos;

        GUIText textObject = gameObject.AddComponent<GUIText>();
        textObject.font = font;
        textObject.fontSize = 35;
        textObject.material.color = Color.black;
        textObject.text = content;
        textObject.anchor = TextAnchor.MiddleCenter;

        return textObject;
    }

    /// <summary>
    /// SelectModeSceneController calls this when the menu is shown, because Update does not run
    /// while the object is inactive, and the first step would otherwise include all of the hidden
    /// time.
    /// </summary>
    public void ResetCloudsDeltaTime()
    {
        lastCloudsDrawn = DateTime.Now;
    }

    /// <summary>
    /// Moves each cloud right by speed times elapsed seconds; speed 0.1 over 0.5 s moves it 0.05.
    /// Once x reaches 1.2, the cloud restarts at -0.2 at its startingPos height.
    /// </summary>
    void DrawClouds()
    {
        float deltaTime = (float)(DateTime.Now - lastCloudsDrawn).TotalMilliseconds / 1000.0f;

        foreach (var cloud in clouds)
        {
            cloud.pos += new Vector2(cloud.speed * deltaTime, 0);

            if (cloud.pos.x >= 1.2f)
            {
                cloud.pos = new Vector2(-0.2f, cloud.startingPos.y);
            }

            cloud.guiTexture.transform.localPosition = new Vector3(cloud.pos.x, cloud.pos.y, 1);
        }

        lastCloudsDrawn = DateTime.Now;
    }

    /// <summary>
    /// Draws one row per pair: keys are right-aligned in white with fontLeft, and values are
    /// left-aligned in cyan with fontRight. With rect.x 100 and padding (20, 30), keys start at x
    /// 90, values at x 110, and rows sit at y, y+30, y+60. GUI.skin stays set to skin afterwards.
    /// </summary>
    public static void DisplayListPair(
        Dictionary<string, string> pairs,
        GUISkin skin, Font fontRight, Font fontLeft,
        Rect rect, Vector2 padding)
    {
        GUI.skin = skin;

        GUIStyle leftStyle = new GUIStyle()
        {
            font = fontLeft,
            alignment = TextAnchor.MiddleRight,
            normal = {
                 textColor = Color.white
            }
        };

        GUIStyle rightStyle = new GUIStyle()
        {
            font = fontRight,
            alignment = TextAnchor.MiddleLeft,
            normal = {
                 textColor = Color.cyan
            }
        };

        var height = 0f;

        foreach (var pair in pairs)
        {
            GUI.Label(
                Tools.ScaledRect(rect.x - padding.x / 2, rect.y + height, rect.width / 2, rect.height),
                pair.Key,
                leftStyle);

            GUI.Label(
                Tools.ScaledRect(rect.x + padding.x / 2, rect.y + height, rect.width / 2, rect.height),
                pair.Value,
                rightStyle);

            height += padding.y;
        }
    }

    void ResetDeltas()
    {
        deltas = new List<Vector2>();

        for (var i = 0; i != scrollSmoothness; i++)
        {
            deltas.Add(Vector2.zero);
        }
    }

    /// <summary>
    /// Adding then removing keeps the count at scrollSmoothness; with a window of one, the newest
    /// delta is used unsmoothed.
    /// </summary>
    void UpdateDelta(Vector2 delta)
    {
        deltas.Add(delta);
        deltas.RemoveAt(0);
    }

    /// <summary>
    /// Draws the label, then each button at a running offset, and returns the height used; a
    /// checked button adds the difference between its checked and normal background heights. With
    /// labelBottomPadding 40, three unchecked buttons stepping 30 and labelTopPadding 10, the
    /// offsets are 40, 70 and 100, and the result is 130 - 30 + 10 = 110.
    /// </summary>
    public float DisplayButtonsSeries(string label,
        List<MenuListButton> buttons, ButtonsSeriesInfo info, bool handleTap)
    {
        GUIStyle style = new GUIStyle()
        {
            font = header.font,
            alignment = TextAnchor.MiddleCenter,
            normal = {
                 textColor = new Color(255.0f / 255, 0.85f, 0.0f / 255)
            }
        };

        GUI.Label(Tools.ScaleRect(info.labelRect), label, style);

        var height = info.labelBottomPadding;

        foreach (var button in buttons)
        {
            button.DisplayButton(height, handleTap);

            height += info.buttonsPadding.height;

            if (button.IsChecked)
            {
                height += button.CheckedInfo.backgroundRect.height - button.Info.backgroundRect.height;
            }
        }

        return height - info.buttonsPadding.height + info.labelTopPadding;
    }

    /// <summary>
    /// Ignored while a dialog is open, so the first dialog stays. Null handlers are allowed: adding
    /// null to an event leaves only the closing delegate.
    /// </summary>
    public void ShowDialog(string label, string message, DialogInfo.DialogButtonsType buttonsType,
        DialogInfo.DialogEventHandler onYes, DialogInfo.DialogEventHandler onNo, DialogInfo.DialogEventHandler onOk)
    {
        if (IsDialogShown)
        {
            return;
        }

        IsDialogShown = true;

        dialogInfo = new DialogInfo()
        {
            Label = label,
            Message = message,
            Params = dialogParams,
            ButtonsType = buttonsType
        };

        dialogInfo.OnNo += onNo;
        dialogInfo.OnNo += delegate { IsDialogShown = false; };
        dialogInfo.OnYes += onYes;
        dialogInfo.OnYes += delegate { IsDialogShown = false; };
        dialogInfo.OnOk += onOk;
        dialogInfo.OnOk += delegate { IsDialogShown = false; };
    }

    /// <summary>
    /// The background spans twice the screen size starting half a screen off each edge, so it
    /// covers the whole screen under the frame, label and message.
    /// </summary>
    private void ShowDialog()
    {
        GUI.skin = dialogInfo.Params.MenuSkin;

        GUI.color = Color.white;

        GUI.Label(
            new Rect(
                -0.5f * Screen.width,
                -0.5f * Screen.height,
                2 * Screen.width,
                2 * Screen.height),
            dialogInfo.Params.Background,
            dialogInfo.Params.InGameMenu.button
        );

        GUI.color = Color.white;

        GUI.Label(
            Tools.ScaleRect(dialogInfo.Params.FrameRect),
            dialogInfo.Params.Frame,
            dialogInfo.Params.InGameMenu.button
        );

        GUI.Label(
            Tools.ScaleRect(dialogInfo.Params.LabelRect),
            dialogInfo.Label,
            new GUIStyle(GUI.skin.label)
            {
                alignment = TextAnchor.MiddleCenter,
                normal = { textColor = Color.black },
            });

        GUI.Label(
            Tools.ScaleRect(dialogInfo.Params.MessageRect),
            dialogInfo.Message,
            new GUIStyle()
            {
                font = dialogInfo.Params.MessageFont,
                alignment = TextAnchor.MiddleLeft,
                normal = { textColor = Color.black },
                wordWrap = true
            });

        // Yes sits at -ButtonsRect.x and No at +ButtonsRect.x, mirrored about 0, while OK sits at
        // 0; each is 10 lower and 10 taller than ButtonsRect, and a click runs the caller's
        // handler and then closes the dialog.
        if (dialogInfo.ButtonsType == DialogInfo.DialogButtonsType.YesNo)
        {
            if (AudioController.ButtonSound(Tools.ScaledRect(
                -dialogInfo.Params.ButtonsRect.x,
                dialogInfo.Params.ButtonsRect.y + 10,
                dialogInfo.Params.ButtonsRect.width,
                dialogInfo.Params.ButtonsRect.height + 10
                ), string.Empty, Yes))
            {
                dialogInfo.YesClicked();
            }

            if (AudioController.ButtonSound(Tools.ScaledRect(
                dialogInfo.Params.ButtonsRect.x,
                dialogInfo.Params.ButtonsRect.y + 10,
                dialogInfo.Params.ButtonsRect.width,
                dialogInfo.Params.ButtonsRect.height + 10
                ), string.Empty, No))
            {
                dialogInfo.NoClicked();
            }
        }
        else
            if (dialogInfo.ButtonsType == DialogInfo.DialogButtonsType.Ok)
            {
                if (AudioController.ButtonSound(Tools.ScaledRect(
                    0,
                    dialogInfo.Params.ButtonsRect.y + 10,
                    dialogInfo.Params.ButtonsRect.width,
                    dialogInfo.Params.ButtonsRect.height + 10
                    ), string.Empty, OK))
                {
                    dialogInfo.OkClicked();
                }
            }
    }
    #endregion;
}
