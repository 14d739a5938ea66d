/// <summary>
/// Round phases; shown scripts only act while in GAMEPLAY.
/// </summary>
public enum GameState
{
    MAINMENU = 0,
    GAMESTART = 1,
    GAMEPLAY = 2,
    GAMEWIN = 3,
    GAMEOVER = 4,
}
