/// <summary>
/// The five levels, in order.
/// </summary>
public enum SceneNumber
{
    One,
    Two,
    Three,
    Four,
    Five
}
