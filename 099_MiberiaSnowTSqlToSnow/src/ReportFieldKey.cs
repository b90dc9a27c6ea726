/*
 * Field keys for report values, each a public const string. Every value equals its member name
 * except the two UDF-call keys. Code that builds keys from member names must therefore handle
 * those two separately.
 */
namespace Miberia.Snow.TSqlToSnow;

public static class ReportFieldKey
{
    public const string FunctionMultiStatementTableValuedCount = "FunctionMultiStatementTableValuedCount";
    public const string ScalarFunctionLoc = "ScalarFunctionLoc";
    public const string FunctionInlineTableValuedCount = "FunctionInlineTableValuedCount";
    public const string FunctionTableValuedLoc = "FunctionTableValuedLoc";
    public const string FunctionSimpleScalarCount = "FunctionSimpleScalarCount";
    public const string FunctionMultiStatementScalarCount = "FunctionMultiStatementScalarCount";
    public const string FunctionScalarCount = "FunctionScalarCount";
    public const string UdfCallsOutsideQueriesCount = "UdfCallsInDDLCount";
    public const string UdfCallsInQueriesCount = "UdfCallsInDMLCount";
    /// <summary>
    /// The name is plural here but TemporaryTable in DocxCode, so the two classes cannot be paired
    /// by identical member names alone.
    /// </summary>
    public const string TemporaryTables = "TemporaryTables";
    public const string GlobalTemporaryTables = "GlobalTemporaryTables";
    public const string TemporaryTablesOccurrenceRate = "TemporaryTablesOccurrenceRate";
    public const string GlobalTemporaryTablesOccurrenceRate = "GlobalTemporaryTablesOccurrenceRate";
    public const string DynamicInsertStatements = "DynamicInsertStatements";
    public const string ProceduresWithDynamicInsertStatements = "ProceduresWithDynamicInsertStatements";
    public const string FunctionsWithDynamicInsertStatements = "FunctionsWithDynamicInsertStatements";
    public const string TransactionsWithNestedTransactions = "TransactionsWithNestedTransactions";
    public const string NestedTransactionsInTransactions = "NestedTransactionsInTransactions";
    public const string TransformUseDatabase = "TransformUseDatabase";
}
