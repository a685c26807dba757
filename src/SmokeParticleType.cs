/// <summary>
/// Three smoke particle kinds, numbered zero to two in declaration order.
/// </summary>
public enum SmokeParticleType
{
	ClassicSmoke = 0,
	PillarSmoke,
	ArkSmoke
}
