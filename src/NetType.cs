/*
 * The ids of the server's commands that the game names (the others are written as numbers).
 */
public enum NetType : short
{
	CG_REQ_LOGIN = 10001,
	CG_REQ_RANK_LIST = 20010,
	CG_REQ_SELL_ITEM = 20105
}
