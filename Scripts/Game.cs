/// <summary>
/// The default value of this enum is Nothing, its first member.
/// </summary>
public enum Game
{
	Nothing,
	IFSCL,
	LyokoConquerors
}
