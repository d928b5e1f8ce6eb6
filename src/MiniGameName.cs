/// <summary>
/// The six mini-games, in the order of their descriptions.
/// </summary>
public enum MiniGameName
{
    fruitJumping,
    colorJumping,
    swingJumping,
    snowHopper,
    zigZag,
    pipesAnimals
}
