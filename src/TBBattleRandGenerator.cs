/*
 * The battle's random numbers: two deterministic streams (battle and AI), seeded from the battle
 * JSON's seed and seedAi. Seed it before each run of a chain (new wrap, Reset, ResetVideo) so a run
 * repeats exactly.
 */
public class TBBattleRandGenerator
{
	static TBBattleRandGenerator instance_;
	ulong state_;
	ulong aiState_;

	public static TBBattleRandGenerator GetInstance()
	{
		if (instance_ == null)
			instance_ = new TBBattleRandGenerator();
		return instance_;
	}

	public void Init(ulong seed, ulong aiSeed)
	{
		state_ = seed;
		aiState_ = aiSeed;
	}

	// SplitMix64.
	static ulong Next(ref ulong state)
	{
		ulong z = state += 0x9E3779B97F4A7C15UL;
		z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
		z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
		return z ^ (z >> 31);
	}

	public int GetRandNum()
	{
		return (int)(Next(ref state_) >> 33);
	}

	/// <summary>In [0, 1).</summary>
	public double GetRandValue()
	{
		return (Next(ref state_) >> 11) * (1.0 / (1UL << 53));
	}

	public double GetAIRandValue()
	{
		return (Next(ref aiState_) >> 11) * (1.0 / (1UL << 53));
	}
}
