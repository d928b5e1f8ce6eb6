/// <summary>
/// Which value a TempTextScores line shows.
/// </summary>
public enum ParameterTypes
{
    Score,
    Mood
}
