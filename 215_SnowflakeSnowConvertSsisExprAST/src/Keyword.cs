/*
 * Lists the reserved words a Keyword token can name. Member order fixes each value's integer from
 * zero.
 */
namespace Snowflake.SnowConvert.SsisExpr.AST
{

    public enum Keyword
    {
        Infa,
        Lkp,
        Ncr,
        Type,
        And,
        DdDelete,
        DdInsert,
        DdReject,
        DdUpdate,
        False,
        Not,
        Null,
        Or,
        ProcResult,
        SpOutput,
        SysDate,
        True
    }
}
