/*
 * Declares a five-member enum whose default value, zero, is None.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

public enum TSqlMergeOutputLoweringKind
{
    None,
    UpdateOnlyInsertedInto,
    ComposableInsertUpdate,
    NotAdmitted,
    ActionIntoTableVariable
}
