/*
 * Declares Material as an internal class with no members.
 */
namespace MileLio.SPE.Complementos
{
    class Material
    {
    }
}
