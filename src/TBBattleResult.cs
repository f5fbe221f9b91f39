/// <summary>
/// Integer outcome codes; note that lose is 1 and win is 2.
/// </summary>
public class TBBattleResult
{
    public const int none = 0;
    public const int win = 2;
    public const int lose = 1;
    public const int tied = 3;
}
