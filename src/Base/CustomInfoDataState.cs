/*
 * The fields of a friend's profile that a refresh changed, as bit flags.
 */
namespace Base
{
	[System.Flags]
	public enum CustomInfoDataState
	{
		Null = 0,
		Name = 1,
		Icon = 2,
		Level = 4,
		LastLoginTime = 8,
		VipLevel = 16,
		PPvalue = 32,
		IsRed = 64
	}
}
