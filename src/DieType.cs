/// <summary>
/// Causes of death: drowning in water, explosion, fish or bird hit.
/// </summary>
public enum DieType
{
	InWater							=	0,
	Explode							=	1,
	HitByFish						=	2,
	HitByBird						=	3,
}
