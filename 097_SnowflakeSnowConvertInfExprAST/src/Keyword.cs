/*
 * Lists InfExpr keyword kinds, ranging from markers such as Infa, Lkp, Udf and Sp to literal words
 * like True, False and Null.
 */
namespace Snowflake.SnowConvert.InfExpr.AST
{
    public enum Keyword
    {
        Infa,
        Lkp,
        Udf,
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
        True,
        Sp,
    }
}
