/// <summary>
/// Five sequence kinds with explicit values from zero through four.
/// </summary>
public enum RaftSequenceType
{
	Normal = 0,
	Bonus = 1,
	Hardcore = 2,
	Tutorial = 3,
	Transition = 4
}
