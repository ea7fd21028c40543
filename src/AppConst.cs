/// <summary>
/// Store pages the game links to; placeholders until the game has its own pages.
/// </summary>
public static class AppConst
{
    public const string MoreGameUrl = "https://store.example.com/developer";
    public const string AppraiseUrl = "https://store.example.com/app/review";
}
