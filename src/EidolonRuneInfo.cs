/*
 * A rune set in one of an eidolon's rune slots (EidolonInfo.GetRuneInfo, by slot).
 */
public class EidolonRuneInfo
{
	int id_;

	public EidolonRuneInfo(int id)
	{
		id_ = id;
	}

	public int GetId()
	{
		return id_;
	}
}
