/// <summary>
/// A viking's AI. Vikings that can move are given the movement abilities by AI itself.
/// </summary>
public class VikingAI : AI
{
}
