/// <summary>
/// テーマ (the colour themes; 0 is the default)
/// </summary>
public enum Theme
{
    Default = 0,
    Pink = 1,
    Blue = 2,
    Yellow = 3,
}
