/*
 * Kinds of cargo resource; SpaceShip.RepareTechnologyWithOmega spends one ton of Omega.
 */
namespace Assets.Code.Model
{
    public enum ResourceType
    {
        Omega,
        Hydrogen,
        Helium,
        Oxygen,
        Carbon,
        Iron
    }
}
