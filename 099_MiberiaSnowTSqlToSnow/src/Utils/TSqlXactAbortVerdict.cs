/*
 * Declares a three-member enum whose default value, zero, is NotApplicable.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

public enum TSqlXactAbortVerdict
{
    NotApplicable,
    NotSupported,
    NotApplicableOutsideCallerTransaction
}
