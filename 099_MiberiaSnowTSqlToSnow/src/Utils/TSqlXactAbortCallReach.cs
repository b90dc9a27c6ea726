/*
 * Declares a four-member enum whose default value, zero, is Unresolved.
 */
namespace Miberia.Snow.TSqlToSnow.Utils;

public enum TSqlXactAbortCallReach
{
    Unresolved,
    Unsafe,
    Safe,
    SafeControllingTransaction
}
