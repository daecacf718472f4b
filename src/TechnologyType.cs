/*
 * Lists the two technology kinds, Embryo and SpaceFolder.
 */
namespace Assets.Code.Model
{
    public enum TechnologyType
    {
        Embryo,
        SpaceFolder
    }
}
