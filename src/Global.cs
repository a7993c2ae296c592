/*
 * Keeps the theme in PlayerPrefs and pushes it to listeners. Setting Theme saves it and calls
 * UpdateTheme, which passes the stored value to every delegate added through RegisterTheme.
 */
using UnityEngine;

public static class Global
{
    /// <summary>
    /// テーマ
    /// </summary>
    public const string ThemeKey = "Global.ThemeKey";

    private static Theme theme;
    public static Theme Theme
    {
        get
        {
            return (Theme)PlayerPrefs.GetInt(ThemeKey, 0);
        }
        set
        {
            theme = value;
            PlayerPrefs.SetInt(ThemeKey, (int)theme);
            PlayerPrefs.Save();

            UpdateTheme();
        }
    }

    private static System.Action<Theme> registerTheme;
    public static void RegisterTheme(System.Action<Theme> registerTheme)
    {
        // Removing before adding keeps a single subscription when the same delegate registers
        // twice.
        Global.registerTheme -= registerTheme;
        Global.registerTheme += registerTheme;
    }

    public static void UpdateTheme()
    {
        if(registerTheme == null) return;
        registerTheme(Theme);
    }
}
