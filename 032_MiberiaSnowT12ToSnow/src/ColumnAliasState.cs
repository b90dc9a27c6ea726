/*
 * Three alias states; PotentialReplacement is zero, the value of an unset field.
 */
namespace Miberia.Snow.T12ToSnow;

public enum ColumnAliasState
{
    PotentialReplacement = 0,
    PreviouslyDefined = 1,
    RecursiveDefined = 2,
}
