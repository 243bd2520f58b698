/// <summary>
/// Describes a line of dialogue a scripted unit can show.
/// </summary>
public class DialogueDesc : Desc
{
}
