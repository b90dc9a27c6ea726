/*
 * Delayed durability settings DISABLED, ALLOWED and FORCED, carrying their Keyword values.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlDelayedDurabilityEnum
    {
        Disabled = Keyword.Disabled,
        Allowed = Keyword.Allowed,
        Forced = Keyword.Forced
    }
}
