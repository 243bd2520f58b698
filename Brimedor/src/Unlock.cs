/*
 * Wraps one unlock rule, fixed at construction.
 */
using TrollsModel.Rules;

public class Unlock
{
	public readonly UnlockRule Rule;

	public Unlock(UnlockRule rule)
	{
		Rule = rule;
	}
}
