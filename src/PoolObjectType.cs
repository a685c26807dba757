/// <summary>
/// Enumerates obstacle, pickup and marker kinds, numbered from LittleRock at zero in declaration
/// order.
/// </summary>
public enum PoolObjectType
{
	LittleRock = 0,
	Trunk,
	RotatingTrunk,
	MovingTrunk,
	Diamond,
	Coin,
	Magnet,
	Ramp,
	Invincibility,
	Ark,
	Shark,
	DangerSign,
	SpeedUp,
	SlowDown,
	Vortex,
	Mine,
	Pillar,
	Barrel,
	Bonus,
	None,
	MediumRock,
	BigRock,
	BonusArk,
	ArrivalLine,
	BeginDetector,
	Bamboo,
	Lotus
}
