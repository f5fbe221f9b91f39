/*
 * What the battle view is given of one fighter: its id, its place (0-5, 6 the artifact's), its side
 * and its data (name, model, hp).
 */
public class AgentProxy
{
	int agentId_;
	int slot_;
	AgentInfo info_;
	bool isAttack_;

	public AgentProxy(int agentId, int slot, AgentInfo info, bool isAttack)
	{
		agentId_ = agentId;
		slot_ = slot;
		info_ = info;
		isAttack_ = isAttack;
	}

	public int GetAgentId() { return agentId_; }
	public int GetSlot() { return slot_; }
	public AgentInfo GetInfo() { return info_; }
	public bool IsAttack() { return isAttack_; }
}
