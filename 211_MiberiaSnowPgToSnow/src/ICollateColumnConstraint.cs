/*
 * Contract for a constraint that reports its type name as text.
 */
namespace Miberia.Snow.PgToSnow
{
    public interface ICollateColumnConstraint
    {
        string ConstraintTypeName { get; }
    }
}
