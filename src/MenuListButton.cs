using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//A row of a menu list; a container instance holds the rows in Buttons
public class MenuListButton
{
    [Serializable]
    public class ButtonInfo
    {
        public Rect backgroundRect;
        public Rect nameRect;
    }

    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsBought { get; set; }
    public bool IsChecked { get; set; }
    public ButtonInfo Info { get; set; }
    public ButtonInfo CheckedInfo { get; set; }
    public Texture2D ButtonBackground { get; set; }
    public GUISkin MenuSkin { get; set; }
    public Font ButtonNameFont { get; set; }
    public List<MenuListButton> Buttons { get; set; }

    //Draws the row padding units lower; a tap checks it
    public virtual void DisplayButton(float padding, bool handleTap)
    {
        GUI.skin = MenuSkin;

        var info = IsChecked ? CheckedInfo : Info;

        if (GUI.Button(Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding, info.backgroundRect.width, info.backgroundRect.height), string.Empty, new GUIStyle() { normal = { background = ButtonBackground } }) && handleTap)
            IsChecked = true;

        GUI.Label(Tools.ScaledRect(info.nameRect.x, info.nameRect.y + padding, info.nameRect.width, info.nameRect.height), Name, new GUIStyle() { font = ButtonNameFont });
    }

    public void UncheckAll()
    {
        foreach (var button in Buttons)
            button.IsChecked = false;
    }

    public void SetChecked(MenuListButton button)
    {
        button.IsChecked = true;
    }

    //The rows with these ids that are not bought, in the order of ids
    public List<MenuListButton> GetNonBoughtButtonsById(List<string> ids)
    {
        return ids.Select(id => Buttons.FirstOrDefault(button => button.Id == id))
            .Where(button => button != null && !button.IsBought)
            .ToList();
    }
}
