/*
 * Two join kinds; None is zero, the value of an unset field.
 */
namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

public enum ViewObjectIdJoinKind
{
    None,
    NaturalKey
}
