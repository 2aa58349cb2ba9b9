/// <summary>
/// How MgrLevel loads a scene. Both load it directly: there is no fade art.
/// </summary>
public enum LoadType
{
    LoadingCacheStreamFadeAsync,
    StreamFadeAsync
}
