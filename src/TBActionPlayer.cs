/*
 * Keeps the skill actions of one battle, keyed by turn. It is filled either from a logged JSON
 * array for replay or by PutAction during play, and ToJson turns it back into an array for the
 * server log. Random values are drawn from the shared TBBattleRandGenerator instance.
 */
using System.Collections.Generic;


public class TBActionPlayer
{
    private Dictionary<int, TBSkillAction> turnToActionMap_ = new Dictionary<int, TBSkillAction>();
    private TBBattleRandGenerator randGenerator_;

    /// <summary>
    /// Chains to the parameterless constructor first so the generator is set. A null or JSON-null
    /// array gives an empty player.
    /// </summary>
    public TBActionPlayer(JsonValue skillActionsJson) : this()
    {
        if (skillActionsJson != null && !skillActionsJson.IsNull())
        {
            for (int i = 0; i < skillActionsJson.GetLength(); i++)
            {
                JsonValue item = skillActionsJson.Get(i);
                TBSkillAction skillAction = new TBSkillAction(item);

                PutAction(skillAction);
            }
        }
    }

    public TBActionPlayer()
    {
        randGenerator_ = TBBattleRandGenerator.GetInstance();
    }

    public void PutAction(TBSkillAction skillAction)
    {
        // The first action stored for a turn wins; a second action for turn 5, for example, is
        // dropped silently.
        if (turnToActionMap_.ContainsKey(skillAction.GetTurn()))
        {
            return;
        }

        turnToActionMap_[skillAction.GetTurn()] = skillAction;
    }

    public TBSkillAction GetAction(int turn)
    {
        // Returns null when no action was recorded for the turn.
        TBSkillAction action = null;
        if (turnToActionMap_.ContainsKey(turn))
        {
            action = turnToActionMap_[turn];
        }

        return action;
    }

    public bool IsAction(int turn)
    {
        return turnToActionMap_.ContainsKey(turn);
    }

    public double GetRandValue()
    {
        return randGenerator_.GetRandValue();
    }

    public double GetAIRandValue()
    {
        return randGenerator_.GetAIRandValue();
    }

    public JsonValue ToJson()
    {
        JsonValue json = JsonValue.Array();

        // Entries follow Dictionary enumeration, which .NET does not promise to be turn order;
        // each entry carries its own turn.
        foreach(TBSkillAction action in turnToActionMap_.Values)
        {
            json.Add(action.ToJson());
        }

        return json;
    }

}
