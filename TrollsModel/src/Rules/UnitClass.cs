/*
 * Flag values for unit class; zero has no name, and Elite|Boss is 6.
 */
using System;

namespace TrollsModel.Rules
{
	[Flags]
	public enum UnitClass
	{
		Normal = 0x1,
		Elite = 0x2,
		Boss = 0x4
	}
}
