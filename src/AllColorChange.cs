/// <summary>
/// The colour that theme-coloured parts take from their colour lists.
/// </summary>
public static class AllColorChange
{
    /// <summary>
    /// Index into a colour list: the current theme's number.
    /// </summary>
    public static int AllColor
    {
        get { return (int)Global.Theme; }
    }
}
