/// <summary>
/// Option sets for game mode, version, iteration direction, premium prompt type and planet.
/// </summary>
public enum GameMode
{
    NORMAL, HARDCORE
}

public enum GameVersion
{
    FREE, PREMIUM
}

public enum Iterators
{
    NEXT, PREVIOUS
}

public enum NeedsPremiumType
{
    PREMIUM_FEATURE, BUY_BUTTON
}

enum Planet
{
    EARTH, MOON
}
