/// <summary>
/// The levels of the game in play order, counted from 0 without gaps (Mission2 = 0 … Mission40 = 28);
/// the value names the loading picture, the title and the tips of that level.
/// </summary>
public enum MissionName
{
    Mission2,
    Mission3,
    Mission4,
    Mission5,
    Mission6,
    Mission10,
    Mission11,
    Mission15,
    Mission20,
    Mission21,
    Mission22,
    Mission23,
    Mission24,
    Mission25,
    Mission26,
    Mission27,
    Mission28,
    Mission29,
    Mission30,
    Mission31,
    Mission32,
    Mission33,
    Mission34,
    Mission35,
    Mission36,
    Mission37,
    Mission38,
    Mission39,
    Mission40,
}
