/*
 * How sure a variable's value is; Certain is zero, the default.
 */
namespace Miberia.Snow.Common.DynamicSql.Analysis;

public enum VariableConfidence
{
    Certain = 0,
    Conditional = 1,
    Unresolvable = 2,
}
