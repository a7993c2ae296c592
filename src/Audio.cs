/// <summary>
/// The order of AudioManager's audio sources: each value is the index of its source. 0, 6 and 7
/// are the background tracks the player can choose.
/// </summary>
public enum Audio
{
    Bgm1 = 0,
    BgmTitle = 1,
    SeLine = 2,
    SeBestScore = 3,
    SeDailyBest = 4,
    SeButton = 5,
    Bgm2 = 6,
    Bgm3 = 7,
}
