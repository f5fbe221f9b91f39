/**
* 	TBFindTargetStrategy
*	战斗里查找目标的逻辑。
*	用查找策略的设计模式。
*	
*/
using System.Collections.Generic;

public class TBFindTargetStrategy
{
	/// <summary>
	/// The public constructor lets subclasses and other callers make their own instances besides
	/// the shared one.
	/// </summary>
	public TBFindTargetStrategy(){}
	/// <summary>
	/// Shared instance handed out by GetInstance; it stays null until the first call.
	/// </summary>
	protected static TBFindTargetStrategy instance_ = null;
	/**
	*	得到一个逻辑接口
	*	实现单间模式
	 */
	public static TBFindTargetStrategy GetInstance(){
		// Built lazily on the first call and reused by every later call.
		if(instance_ == null){
			instance_ = new TBFindTargetStrategy();
		}
		return instance_;
	}
	/**
	*	查找攻击目标。先获得可以查找的敌人
	*	再按特定的规则查找
	*/
	public TBLogicAgent FindAttackTarget(TBLogicAgent agent){
		TBLogicAgent found = null;
		// Only living members of the opposing team, in team order, so an earlier list entry wins
		// when two share a priority.
		List<TBLogicAgent> enemys = FindEnemys (agent);
		if(enemys == null || enemys.Count == 0)
			return null;

		//先优先查找被集火的敌人
		foreach(TBLogicAgent target in enemys){
			if(target.IsCollectFire())
				return target;
		}
		//再优先查找被嘲讽的敌人
		foreach(TBLogicAgent target in enemys){
			if(target.IsSneer())
				return target;
		}

		// 普通攻击的目标策略如下
		// 先对面，同方位。

		//上下两方是 0,3  1,4  2,5
		int posIndex = agent.GetPosIndex();
		// Positions 3–5 sit behind 0–2 in the same columns (0/3, 1/4, 2/5), so subtracting 3 turns
		// any position into its column index 0–2.
		if (agent.GetPosIndex () > 2) {
			posIndex -= 3;
		}
		found = FilterTargetWithPos(enemys, posIndex);
		if (found != null)
			return found;
		// When the facing slot is empty, the attacker tries the rest of the same row, nearest
		// first: column 0 tries 1 then 2, column 1 tries 0 then 2, column 2 tries 1 then 0.
		switch(posIndex) {
		case 0:
			found = FilterTargetWithPos(enemys, posIndex + 1);
			if (found != null)
				return found;
			found = FilterTargetWithPos(enemys, posIndex + 2);
			if (found != null)
				return found;
			break;
		case 1:
			found = FilterTargetWithPos(enemys, posIndex - 1);
			if (found != null)
				return found;
			found = FilterTargetWithPos(enemys, posIndex + 1);
			if (found != null)
				return found;
			break;
		case 2:
			found = FilterTargetWithPos(enemys, posIndex - 1);
			if (found != null)
				return found;
			found = FilterTargetWithPos(enemys, posIndex - 2);
			if (found != null)
				return found;
			break;
		}

		// 在对面找不到目标， 对角线上有目标攻击目标
		posIndex = posIndex + 3;
		found = FilterTargetWithPos(enemys, posIndex);
		if (found != null)
			return found;
		switch(posIndex) {
		case 3:
			found = FilterTargetWithPos(enemys, posIndex + 1);
			if (found != null)
				return found;
			found = FilterTargetWithPos(enemys, posIndex + 2);
			if (found != null)
				return found;
			break;
		case 4:
			found = FilterTargetWithPos(enemys, posIndex - 1);
			if (found != null)
				return found;
			found = FilterTargetWithPos(enemys, posIndex + 1);
			if (found != null)
				return found;
			break;
		case 5:
			found = FilterTargetWithPos(enemys, posIndex - 1);
			if (found != null)
				return found;
			found = FilterTargetWithPos(enemys, posIndex - 2);
			if (found != null)
				return found;
			break;
		}
		// Reached only when none of the six positions matched, so found is null here.
		return found;
	}

	/// <summary>
	/// Returns the first target whose position equals posIndex, or null when none does. It does not
	/// check whether that target is in the front row.
	/// </summary>
	protected TBLogicAgent FilterTargetWithPos(List<TBLogicAgent> targets, int posIndex){
		foreach(TBLogicAgent target in targets){
			if(target.GetPosIndex() == posIndex)
				return target;
		}
		return null;
	}
	/**
	*	查找技能目标
	 */
	public virtual List<TBLogicAgent> FindSkillTargets(TBLogicAgent castAgent, int targetNum, FindTargetType findTargetType){
		if((findTargetType == FindTargetType.self)
            || (findTargetType == FindTargetType.teammate)
            || (findTargetType == FindTargetType.teammateBehindRow)
            || (findTargetType == FindTargetType.teammateFrontRow)
            || (findTargetType == FindTargetType.teammate1)
            || (findTargetType == FindTargetType.teammate2)
            || (findTargetType == FindTargetType.teammate3)
            || (findTargetType == FindTargetType.teammate4)
            || (findTargetType == FindTargetType.teammate5)
            || (findTargetType == FindTargetType.teammate6)
            || (findTargetType == FindTargetType.teammateLowestHp))
		{
			// targetNum caps the count for teammate, teammateLowestHp and the teammate1–6
			// positions. The self and row types ignore it.
			return FindTeamMates(castAgent, findTargetType, targetNum);
		}
        if ((findTargetType == FindTargetType.enemyGobal)
            || (findTargetType == FindTargetType.enemyFront)
            || (findTargetType == FindTargetType.enemyBehind)
            || (findTargetType == FindTargetType.enemyBehindRow)
            || (findTargetType == FindTargetType.enemyFrontRow)
            || (findTargetType == FindTargetType.enemyLowestHp))
        {
            return FindEnemys(castAgent, findTargetType, targetNum);
        }

        // 目标列
        if (findTargetType == FindTargetType.teammateColumn)
        {
            // This type is served from the opposing team through FindColumnEnemys, not from the
            // caster's own team.
            return FindColumnEnemys(castAgent, findTargetType);
        }

		return null;
	}

    // 此方法基于FindEnemys，制定查询规则，具体查询规则策划那边定
    protected List<TBLogicAgent> FindColumnEnemys(TBLogicAgent agent, FindTargetType findType)
    {
        List<TBLogicAgent> allEnemys = FindEnemys(agent);   // 获取所有敌人,这里本身考虑了位置存活等因素
        int index = agent.GetPosIndex();  // 可以执行技能的角色，所在方位，遍历所有敌方角色，取和技能释放选择角色，相同方位的角色，当作他们选择的目标

        List<TBLogicAgent> targets = new List<TBLogicAgent>();

        // 当目标方位上没目标时，可选择其他列的角色
        switch (index)  // 技能释放者的方位，遍历角色
        {
            case 0:
            case 3:
                // 先算第一列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 0 || target.GetPosIndex() == 3)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }

                // 再算第二列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 1 || target.GetPosIndex() == 4)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }

                // 再算第三列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 2 || target.GetPosIndex() == 5)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }
                break;
            case 1:
            case 4:
                // 先算第一列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 1 || target.GetPosIndex() == 4)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }

                // 再算第二列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 0 || target.GetPosIndex() == 3)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }

                // 再算第三列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 2 || target.GetPosIndex() == 5)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }
                break;
            case 2:
            case 5:
                // 先算第一列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 2 || target.GetPosIndex() == 5)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }

                // 再算第二列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 1 || target.GetPosIndex() == 4)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }

                // 再算第三列存活的物体
                foreach (TBLogicAgent target in allEnemys)
                {
                    if (target.GetPosIndex() == 0 || target.GetPosIndex() == 3)
                    {
                        targets.Add(target);
                    }
                }
                if (targets.Count > 0)  // 当此列有目标，返回，若无，考虑
                {
                    return targets;
                }
                break;
        }

        return targets;
    }

	/// <summary>
	/// Shortcut that asks for enemies with the enemyFront rule.
	/// </summary>
	public virtual List<TBLogicAgent> FindSkillTargets(TBLogicAgent castAgent, int targetNum){
		return FindSkillTargets(castAgent, targetNum, FindTargetType.enemyFront);
	}
	/**
	*	查找死亡的队友
	 */
	public List<TBLogicAgent> FindDeadMates(TBLogicAgent agent, int num){
		List<TBLogicAgent> targets = new List<TBLogicAgent>();
		List<TBLogicAgent> teamMembers = GetTeamMember (agent, true);
		for (int i = 0; i < teamMembers.Count; i++) {
			TBLogicAgent target = teamMembers[i];
			// Null slots are skipped, so the team list may hold empty positions.
			if(target == null || target.IsDead() == false
				|| target.Equals(agent) || target.CanRevive() == false){
				continue;
			}
			targets.Add(target);
		}
		if (targets.Count > num)
			targets = FilterTargetsWithRandom (targets, num);
		return targets;
	}
	/// <summary>
	/// Living members of the caster's own team, the caster included, in team order.
	/// </summary>
	protected virtual List<TBLogicAgent> FindTeamMates(TBLogicAgent agent){
		List<TBLogicAgent> targets = new List<TBLogicAgent>();
		List<TBLogicAgent> teamMembers = GetTeamMember (agent, true);
		for (int i = 0; i < teamMembers.Count; i++) {
			TBLogicAgent target = teamMembers[i];
			if(target == null)
				continue;
			if(target.IsDead() == false){
				targets.Add(target);
			}
		}
		return targets;
	}
	/**
	*	查找敌人
	*	用于普通攻击查找
	*/
	public List<TBLogicAgent> FindEnemys(TBLogicAgent agent){
		List<TBLogicAgent> targets = new List<TBLogicAgent>();
		List<TBLogicAgent> teamMembers = GetTeamMember(agent);
		for (int i = 0; i < teamMembers.Count; i++) {
			TBLogicAgent target = teamMembers[i];
			if(target == null)
				continue;
			if(target.IsDead() == false){
				targets.Add(target);
			}
		}
		return targets;	
	}
	/**
	*	过滤目标。 列中位置
	*/
	protected List<TBLogicAgent> FilterTargetWithRowPos(List<TBLogicAgent> targets, bool isFront, int posIndex){
		List<TBLogicAgent> filterTargets = new List<TBLogicAgent> ();
		foreach(TBLogicAgent target in targets){
			if(target.IsFront() == isFront && target.GetPosIndex() == posIndex){
				filterTargets.Add(target);
				return filterTargets;
			}
		}
		return null;
	}
	/**
	*	过滤目标。 列中位置
	*/
	protected List<TBLogicAgent> FilterTargetWithRowPriority(List<TBLogicAgent> allEnemys, FindTargetType findType, int posIndex){
		List<TBLogicAgent> filterTargets;
		int index = posIndex;
		//后排找第一个
		if (findType == FindTargetType.enemyBehind) {
			if(posIndex <= 2){
				index = posIndex + 3;
			}
			filterTargets = FilterTargetInRow(allEnemys, false, index);
			if(filterTargets == null){
				if(index > 2){
					index = index - 3;
				}
				filterTargets = FilterTargetInRow(allEnemys, true, index);
				return filterTargets;
			}
			return filterTargets;
		}else{	//前排找第一个
			if(posIndex > 2){
				index = posIndex - 3;
			}
			filterTargets = FilterTargetInRow(allEnemys, true, index);
			if(filterTargets == null){
				if (index <= 2) {
					index = index + 3;
				}
				filterTargets = FilterTargetInRow(allEnemys, false, index);
				return filterTargets;
			}
			return filterTargets;
		}
	}
	/**
	*	过滤目标。 在列对角查找
	*/
	protected List<TBLogicAgent> FilterTargetInRow(List<TBLogicAgent> allEnemys, bool isFront, int index){
		List<TBLogicAgent> filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index);
		if (filterTargets != null) {
			return filterTargets;
		}
		switch(index) {
		case 0:
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index + 1);
			if (filterTargets != null)
				return filterTargets;
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index + 2);
			if (filterTargets != null)
				return filterTargets;
			break;

		case 1:
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index - 1);
			if (filterTargets != null)
				return filterTargets;
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index + 1);
			if (filterTargets != null)
				return filterTargets;
			break;

		case 2:
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index - 1);
			if (filterTargets != null)
				return filterTargets;
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index - 2);
			if (filterTargets != null)
				return filterTargets;
			break;
		case 3:
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index + 1);
			if (filterTargets != null)
				return filterTargets;
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index + 2);
			if (filterTargets != null)
				return filterTargets;
			break;
		case 4:
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index - 1);
			if (filterTargets != null)
				return filterTargets;
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index + 1);
			if (filterTargets != null)
				return filterTargets;
			break;
		case 5:
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index - 1);
			if (filterTargets != null)
				return filterTargets;
			filterTargets = FilterTargetWithRowPos(allEnemys, isFront, index - 2);
			if (filterTargets != null)
				return filterTargets;
			break;
		}

		return null;
	}
	/**
	*	为技能查找目标
	*	根据特定敌人
	 */
	protected List<TBLogicAgent> FindEnemys(TBLogicAgent agent, FindTargetType findType, int num){
		List<TBLogicAgent> allEnemys = FindEnemys(agent); //默认 共6个目标
		if ((findType == FindTargetType.enemyGobal)
            || (findType == FindTargetType.enemyFront)
            || (findType == FindTargetType.enemyBehind))
		{
			// The list comes back with nothing removed, which also covers an empty enemy team.
			if (num >= allEnemys.Count)
				return allEnemys;
			if(findType == FindTargetType.enemyGobal){
				return FindGlobalEnemys (allEnemys, num);
			}
			List<TBLogicAgent> teamInSamePosition = FilterTargetWithRow(allEnemys, findType);
			if(num == 1){
				// A single target follows the caster's position, not the row list, and may be null
				// when nothing matches.
				return FilterTargetWithRowPriority(allEnemys, findType, agent.GetPosIndex());
			}
			// Example: num 3, front row holds 2 of 5 living enemies. Both front enemies are kept
			// and 1 more is drawn at random from the 3 others. Exactly num in the row returns the
			// row unchanged.
			if(teamInSamePosition.Count > num){
				return FilterTargetsWithRandom (teamInSamePosition, num);
			}else if(teamInSamePosition.Count < num){
				List<TBLogicAgent> others = new List<TBLogicAgent>(allEnemys);
				// Copies the list before removing the row members, so allEnemys stays whole.
				others.RemoveAll(target => teamInSamePosition.Contains(target));
				List<TBLogicAgent> members = FilterTargetsWithRandom (others, (num - teamInSamePosition.Count));
				// FilterTargetsWithRandom returns null for an empty list, so the row list is
				// returned unchanged when nobody is left outside it.
				if (members != null)
					teamInSamePosition.AddRange(members);
			}
			return teamInSamePosition;
		}
        if ((findType == FindTargetType.enemyBehindRow) || (findType == FindTargetType.enemyFrontRow))
		{
			// Row types return the whole row and ignore num. An empty row falls back to every
			// living enemy.
			List<TBLogicAgent> rowEnemys = FilterTargetWithRow (allEnemys, findType);
			if(rowEnemys.Count == 0){
				rowEnemys = allEnemys;
			}
			return rowEnemys;
		}

        if (findType == FindTargetType.enemyLowestHp)
		{
			// Lowest current HP first, as many as num. This removes entries from allEnemys, which
			// is a fresh list built for this call.
			return FilterTargetWithHP (allEnemys, num);
		}
		BJDebug.LogError ("skill findTarget Type config error");
		return null;
	}
	/// <summary>
	/// Same search with a count of one.
	/// </summary>
	protected List<TBLogicAgent> FindEnemys(TBLogicAgent agent, FindTargetType findType){
		return FindEnemys (agent, findType, 1);
	}
	/// <summary>
	/// Own-team skill search. The self, row and teammate1–6 types ignore num apart from the random
	/// and lowest-HP picks. Types not listed leave targets null.
	/// </summary>
	protected List<TBLogicAgent> FindTeamMates(TBLogicAgent agent, FindTargetType findType, int num){
		List<TBLogicAgent> targets = null;
        if (findType == FindTargetType.self)
		{
			targets = new List<TBLogicAgent>();
			targets.Add(agent);
        }
        else if ((findType == FindTargetType.teammate)
        || (findType == FindTargetType.teammateLowestHp))
		{
			List<TBLogicAgent> members = FindTeamMates(agent);
			// A team no larger than num is returned whole, with no random draw and no HP sort.
			if(members.Count <= num)
				targets = members;
            else if (findType == FindTargetType.teammate)
				targets = FilterTargetsWithRandom(members, num);
			else if (findType == FindTargetType.teammateLowestHp)
				targets = FilterTargetWithHP(members, num, true);
		}
        else if ((findType == FindTargetType.teammateBehindRow)
            || (findType == FindTargetType.teammateFrontRow))
		{
			List<TBLogicAgent> members = FindTeamMates(agent);
			List<TBLogicAgent> targetMember = FilterTargetWithRow(members, findType);
			if(targetMember.Count == 0){
				// An empty chosen row falls back to every living teammate.
				targetMember = members;
			}
			return targetMember;
		}
        else if ((findType == FindTargetType.teammate1)
            || (findType == FindTargetType.teammate2)
            || (findType == FindTargetType.teammate3)
            || (findType == FindTargetType.teammate4)
            || (findType == FindTargetType.teammate5)
            || (findType == FindTargetType.teammate6))
		{
			List<TBLogicAgent> members = FindTeamMates(agent);
			return SelectPosition(members, findType);
		}
		return targets;
	}


	/// <summary>
	/// Maps teammate1–6 to positions 0–5 and returns the living teammate in that position as a
	/// one-element list. It returns an empty list, never null, when the slot is empty or the type
	/// is not one of the six.
	/// </summary>
	private static List<TBLogicAgent> SelectPosition(List<TBLogicAgent> allTeammate , FindTargetType type)
	{
		int index = -1; 
		switch (type) 
		{
			case FindTargetType.teammate1:
				index = 0;
				break;
			case FindTargetType.teammate2:
				index = 1;
				break;
			case FindTargetType.teammate3:
				index = 2;
				break;
			case FindTargetType.teammate4:
				index = 3;
				break;
			case FindTargetType.teammate5:
				index = 4;
				break;
			case FindTargetType.teammate6:
				index = 5;
				break;
		}

		if (index == -1)
			return new List<TBLogicAgent>();

		foreach(TBLogicAgent target in allTeammate ) 
		{
			if(target.GetPosIndex() == index)
			{
				List<TBLogicAgent> list = new List<TBLogicAgent>();
				list.Add(target);
				return list;
			}
		}

		return new List<TBLogicAgent>();
	}


    
	/// <summary>
	/// Same search with a count of one.
	/// </summary>
	protected List<TBLogicAgent> FindTeamMates(TBLogicAgent agent, FindTargetType findType){
		return FindTeamMates (agent, findType, 1);
	}
	/**
	*	得到一个对战的队伍数据
	 */
	protected List<TBLogicAgent> GetTeamMember(TBLogicAgent agent, bool sameTeam){
		TBLogicBattle battle = agent.GetBattle ();
		bool isAttack = sameTeam?agent.IsAttack():(!agent.IsAttack());
		return (battle.GetTeam(isAttack)).GetMembers();
	}
	protected List<TBLogicAgent> GetTeamMember(TBLogicAgent agent){
		return GetTeamMember (agent, false);
	}
	/// <summary>
	/// Returns the list itself when num covers it, otherwise num entries drawn at random.
	/// </summary>
	protected List<TBLogicAgent> FindGlobalEnemys(List<TBLogicAgent> enemys, int num){
		if (enemys.Count <= num)
			return enemys;
		return FilterTargetsWithRandom (enemys, num);
	}
	/**
	*	随机选择一个目标
	 */
	protected TBLogicAgent FilterTarget(List<TBLogicAgent> enemys, TBActionPlayer actionPlayer, int agentNature){
		TBLogicAgent chosen = null;
		foreach(TBLogicAgent target in enemys){
			if(chosen == null){
				chosen = target;
			}else{
				if(agentNature != -1){
					if(agentNature != chosen.GetInfo().GetNature() && chosen.GetInfo().GetNature() != 0){
						if(agentNature == target.GetInfo().GetNature() || target.GetInfo().GetNature() == 0){
							chosen = target;
							continue;
						}
					}else if(agentNature != target.GetInfo().GetNature() && target.GetInfo().GetNature() != 0){
						continue;
					}
				}
				int randNum = BattleParam.GetInt(actionPlayer.GetRandValue() * 1000);
				if(randNum * 2 > 1000){
					chosen = target;
				}
			}

		}
		return chosen;
	}
	protected TBLogicAgent FilterTargetWithRandom(List<TBLogicAgent> enemys, TBActionPlayer actionPlayer){
		// The index comes from scaling the action player's random value by the list size and
		// passing it through BattleParam.GetInt.
		int randNum = BattleParam.GetInt(actionPlayer.GetRandValue() * enemys.Count);
		return enemys[randNum];
	}
	/// <summary>
	/// Draws num distinct entries at random, using the battle's action player as the random source.
	/// Each pick is removed from the list passed in, so the caller's list loses those entries.
	/// Returns null for an empty list. Callers only pass num smaller than the list size, so every
	/// draw has entries left.
	/// </summary>
	protected List<TBLogicAgent> FilterTargetsWithRandom(List<TBLogicAgent> enemys, int num){
		if(enemys.Count <= 0)
			return null;
		List<TBLogicAgent> picks = new List<TBLogicAgent> ();
		TBLogicAgent target = null;
		// The random source comes from the first entry's battle, since all entries belong to the
		// same battle.
		TBActionPlayer actionPlayer = enemys[0].GetBattle ().GetActionPlayer ();
		for (; num > 0; num--) {
			target = FilterTargetWithRandom(enemys, actionPlayer);
			picks.Add(target);
			enemys.Remove(target);
		}
		return picks;
	}
	/**
	 * 根据前后排选择目标
	 */
	protected List<TBLogicAgent> FilterTargetWithRow (List<TBLogicAgent> targets, FindTargetType rowPrority)
	{
		if (rowPrority == FindTargetType.enemyGobal)
			return targets;
		//敌方是前排
		bool isFront = rowPrority == FindTargetType.enemyFront || rowPrority == FindTargetType.enemyFrontRow || rowPrority == FindTargetType.teammateFrontRow ? true : false;
		List<TBLogicAgent> rowTargets = new List<TBLogicAgent>();
		foreach(TBLogicAgent target in targets){
			
			if(target.IsFront() == isFront){
				rowTargets.Add(target);
			}
		}
		return rowTargets;
	}
    /// <summary>
    /// Returns the entry with the lowest current HP, or the one with the greatest GetLossHp when
    /// isLossHp is true. Ties go to the later entry because the comparison allows equality.
    /// Example: HP 50, 30, 30 gives the third entry. Returns null for an empty list.
    /// </summary>
    protected TBLogicAgent FilterTargetWithHP(List<TBLogicAgent> list, bool isLossHp = false) {
		TBLogicAgent target = null;
		bool isBetter = false;
		foreach (TBLogicAgent agent in list) {
			if(target == null){
				target = agent;
			}else{
				isBetter = isLossHp ? (target.GetLossHp() <= agent.GetLossHp()) : target.GetInfo().GetHp() >= agent.GetInfo().GetHp();
				if(isBetter == true){
					target = agent;
				}
			}
		}
		return target;
    }
	/// <summary>
	/// Repeats the single pick num times, removing each winner from the list passed in, so the
	/// caller's list shrinks. A list no larger than num comes back whole, in its original order.
	/// </summary>
	protected List<TBLogicAgent> FilterTargetWithHP(List<TBLogicAgent> list, int num, bool isLossHp = false){
        if (list.Count <= num)    // 无需过滤，返回所有列表
        {
            return list;
        }
        
		List<TBLogicAgent> picks = new List<TBLogicAgent> ();
		TBLogicAgent target = null;
		for(; num > 0; num--){  // 循环获得num个最低血量角色
			target = FilterTargetWithHP(list, isLossHp);
			picks.Add(target);
			list.Remove(target);/// 移除当前最低血量的，再取下一个低的
		}
		return picks;
    }

	/**
	 * 过滤目标
	 */
	public List<TBLogicAgent> FilterTargetWithFilterType(List<TBLogicAgent> targets, FilterType filterType, int num = 6){
		if(targets != null && filterType == FilterType.none){
			if(num < targets.Count){
				// This removes the picks from the list passed in and returns a new list.
				targets = FilterTargetsWithRandom(targets, num);
			}
			return targets;
		}
		List<TBLogicAgent> filterList = new List<TBLogicAgent> ();

		if (targets != null && targets.Count > 0) {
			if(filterType == FilterType.debuff){
				foreach(TBLogicAgent item in targets){
					if(item.IsDead() == false && item.HasDebuff()){
						filterList.Add(item);
					}
				}
			}else if(filterType > FilterType.none && filterType <= FilterType.fear){
				BuffCategory convertType = ConvertBuffCategory(filterType);
				foreach(TBLogicAgent item in targets){
					if(item.IsDead() == false && item.HasBuffCategory(convertType)){
						filterList.Add(item);
					}
				}
			}
			// Trimming happens after filtering, so num counts matching targets only.
			if(num < filterList.Count){
				filterList = FilterTargetsWithRandom(filterList, num);
			}
		}
		return filterList;
	}
	/**
	 * 转换BuffCategory
	 */
	public BuffCategory ConvertBuffCategory(FilterType filterType){
		BuffCategory category = BuffCategory.NONE;
		if(filterType > FilterType.none && filterType <= FilterType.fear){
			category = (BuffCategory)((int)filterType);
		}
		return category;
	}
}
