/*
 * Battle props by key (attack, hp, hurtRate, …): the prop's shown name is the text "battle_prop_<key>".
 */
namespace Base
{
    public static class BattleProp
    {
        public static string GetPropName(string key)
        {
            return LanguageManager.GetInstance().GetText("battle_prop_" + key);
        }
    }
}
