/// <summary>
/// What a Flotsam is: a bottle is collected into the car when tapped, wood only bobs.
/// </summary>
public enum FlotsamType
{
    Bottle,
    Wood
}
