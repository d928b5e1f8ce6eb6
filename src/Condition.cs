/// <summary>
/// The fox's conditions; each ConditionFoks entry of the scene names one with its stat window.
/// </summary>
public enum Condition
{
    normal,
    tired,
    veryTired,
    hungry,
    sad,
    verySad,
    dirty,
    sick
}
