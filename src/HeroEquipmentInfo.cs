/*
 * A piece of hero equipment that the player holds (HeroManager's temporary bag keeps them by id
 * until it is cleared).
 */
public class HeroEquipmentInfo
{
}
