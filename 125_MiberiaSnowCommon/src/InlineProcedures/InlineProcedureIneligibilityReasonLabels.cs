/*
 * Maps each ineligibility reason to a short readable phrase for listing why a procedure cannot be
 * inlined, and InlineProcedureEligibility.GetReasonListText joins these phrases with commas. A
 * reason missing from the table falls back to its enum text, so a new reason value without a label
 * still yields text rather than an error.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Common.InlineProcedures;


public static class InlineProcedureIneligibilityReasonLabels
{
  /// <summary>
  /// The table is built once and keyed by reason, so each reason has a single label. Labels are
  /// lower-case phrases except where they name SQL keywords or SQLROWCOUNT, which keep their usual
  /// spelling. Two codes, for example, join into a list like "OUT parameter, dynamic SQL".
  /// </summary>
  private static readonly IReadOnlyDictionary<InlineProcedureIneligibilityReason, string> Labels =
    new Dictionary<InlineProcedureIneligibilityReason, string>
    {
      [InlineProcedureIneligibilityReason.UnsupportedProcedureConversion] = "unsupported procedure conversion",
      [InlineProcedureIneligibilityReason.NonSqlHandlerLanguage] = "non-SQL handler language",
      [InlineProcedureIneligibilityReason.OutParameter] = "OUT parameter",
      [InlineProcedureIneligibilityReason.CallerRightsRequired] = "caller's rights requirement",
      [InlineProcedureIneligibilityReason.InvalidReturnType] = "unsupported return type",
      [InlineProcedureIneligibilityReason.NonHybridTableReference] = "non-hybrid table reference",
      [InlineProcedureIneligibilityReason.UnsupportedObjectTypeReference] = "unsupported object type reference",
      [InlineProcedureIneligibilityReason.MultipleDatabases] = "references span multiple databases",
      [InlineProcedureIneligibilityReason.TableFunctionReference] = "table function reference",
      [InlineProcedureIneligibilityReason.DdlStatement] = "DDL statement",
      [InlineProcedureIneligibilityReason.DynamicSql] = "dynamic SQL",
      [InlineProcedureIneligibilityReason.NestedProcedureCall] = "nested stored procedure call",
      [InlineProcedureIneligibilityReason.BulkLoad] = "bulk-load operation",
      [InlineProcedureIneligibilityReason.UnsupportedStatement] = "unsupported statement type",
      [InlineProcedureIneligibilityReason.ExplicitTransaction] = "explicit transaction control",
      [InlineProcedureIneligibilityReason.NestedAtomicBlock] = "nested atomic block",
      [InlineProcedureIneligibilityReason.CallSiteInTransaction] = "call site inside a transaction",
      [InlineProcedureIneligibilityReason.DynamicContextFunction] = "dynamic context function",
      [InlineProcedureIneligibilityReason.SessionVariable] = "session variable",
      [InlineProcedureIneligibilityReason.SqlRowCount] = "SQLROWCOUNT",
      [InlineProcedureIneligibilityReason.UdfInScriptingExpression] = "UDF call in a scripting expression",
      [InlineProcedureIneligibilityReason.UnresolvedFunctionInScriptingExpression] = "unresolved function in a scripting expression",
      [InlineProcedureIneligibilityReason.SequenceOrGeneratedValue] = "sequence or generated value",
      [InlineProcedureIneligibilityReason.ContinueExceptionHandler] = "CONTINUE exception handler",
      [InlineProcedureIneligibilityReason.CompileTimeErrorReliance] = "reliance on catching a compile-time error",
      [InlineProcedureIneligibilityReason.UnverifiedSnowflakeInlineConstruct] = "unverified inline construct",
      [InlineProcedureIneligibilityReason.QueryWithoutHybridTable] = "query does not involve a hybrid table"
    };

  /// <summary>
  /// Returns the mapped label when there is one, otherwise reason.ToString(). For a code with no
  /// named enum member, such as 99 cast from ReasonCodes, that gives the number as text, "99".
  /// </summary>
  public static string GetLabel(InlineProcedureIneligibilityReason reason)
    => Labels.GetValueOrDefault(reason, reason.ToString());
}
