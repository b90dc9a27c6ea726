/*
 * Reasons a procedure cannot be inlined, numbered in sequence from zero.
 */
namespace Miberia.Snow.Common.InlineProcedures;

public enum InlineProcedureIneligibilityReason
{
    /// <summary>
    /// Zero, so default(InlineProcedureIneligibilityReason) reads as this reason.
    /// </summary>
    UnsupportedProcedureConversion = 0,
    NonSqlHandlerLanguage = 1,
    OutParameter = 2,
    CallerRightsRequired = 3,
    InvalidReturnType = 4,
    NonHybridTableReference = 5,
    UnsupportedObjectTypeReference = 6,
    MultipleDatabases = 7,
    TableFunctionReference = 8,
    DdlStatement = 9,
    DynamicSql = 10,
    NestedProcedureCall = 11,
    BulkLoad = 12,
    UnsupportedStatement = 13,
    ExplicitTransaction = 14,
    NestedAtomicBlock = 15,
    CallSiteInTransaction = 16,
    DynamicContextFunction = 17,
    SessionVariable = 18,
    SqlRowCount = 19,
    UdfInScriptingExpression = 20,
    UnresolvedFunctionInScriptingExpression = 21,
    SequenceOrGeneratedValue = 22,
    ContinueExceptionHandler = 23,
    CompileTimeErrorReliance = 24,
    UnverifiedSnowflakeInlineConstruct = 25,
    /// <summary>
    /// The highest value, so the set runs without gaps from zero and has twenty-seven members.
    /// </summary>
    QueryWithoutHybridTable = 26,
}
