using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common.InlineProcedures;

/// <summary>
/// Source-tree-side statement and expression walk that rejects a procedure
/// body containing an operation with no verified Snowflake inline-eligible
/// form.
/// </summary>
public static class InlineProcedureBodyAnalyzer
{
    /// <summary>
    /// Scalar context functions whose result depends on when the body runs.
    /// </summary>
    private static readonly HashSet<string> DisallowedDynamicContextFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "CURRENT_TIMESTAMP",
        "CURRENT_TIME",
        "CURRENT_DATE",
        "SYSDATE",
        "SYSTIMESTAMP",
        "GETDATE",
        "LOCALTIME",
        "LOCALTIMESTAMP"
    };

    /// <summary>
    /// Collects every body-statement disqualifier across the whole body,
    /// dynamic SQL and nested EXEC included.
    /// </summary>
    public static void CollectBodyDisqualifiers(
        SfCreateProcedure procedure,
        InlineProcedureEligibilityAccumulator accumulator)
    {
        // Descendants reaches nested statements too, so one reason can be added several times;
        // adding is left to the accumulator.
        foreach (IAst descendant in procedure.RoutineBody.Descendants())
        {
            switch (descendant)
            {
                case SqlNextValueExpr:
                    accumulator.AddReason(InlineProcedureIneligibilityReason.SequenceOrGeneratedValue);
                    break;

                // The name is compared without qualifier and case-insensitively; a null name never
                // matches.
                case SqlFunctionExpr function
                    when DisallowedDynamicContextFunctions.Contains(function.GetName()?.GetName(NameFormat.Simple)):
                    accumulator.AddReason(InlineProcedureIneligibilityReason.DynamicContextFunction);
                    break;

                case ISqlStatementWithTermination terminatedStatement:
                    // Only terminated statements are classified; bare expressions are checked only
                    // by the cases above.
                    ClassifyStatement(Unwrap((ISqlStatement)terminatedStatement), accumulator);
                    break;
            }
        }
    }

    /// <summary>
    /// Unwraps the wrapper statement hops so the taxonomy sees the inner node.
    /// </summary>
    private static ISqlStatement Unwrap(ISqlStatement statement)
    {
        // The inner != statement guard stops the loop on a wrapper that returns itself.
        while (statement is ISqlStatementWithTermination termination && termination.GetStatement() is { } inner && inner != statement)
        {
            statement = inner;
        }

        return statement;
    }

    /// <summary>
    /// Classifies one unwrapped body statement. Every construct without a
    /// verified Snowflake inline-eligible form disqualifies; anything not
    /// listed falls through to the default catch-all as a disqualifier,
    /// the deliberate safe-default direction.
    /// </summary>
    private static void ClassifyStatement(
        ISqlStatement statement,
        InlineProcedureEligibilityAccumulator accumulator)
    {
        // Case order matters: more specific types must come before broader interfaces such as
        // ISqlSelect or ISqlTcl that they may also implement.
        InlineProcedureIneligibilityReason? reason = statement switch
        {
            SfStat => null,

            SqlCompoundStat or SqlIfStatement or SqlElseIf => null,

            // INSERT/UPDATE/DELETE/MERGE.
            ISqlTransactionalDml => null,

            SqlReturnStatement or SqlDeclareStatement or ISqlVariableAssignment => null,

            ISqlSelect query => InvolvesRealTable(query)
                ? null
                : InlineProcedureIneligibilityReason.QueryWithoutHybridTable,

            ISqlDynamicSqlExecution => InlineProcedureIneligibilityReason.DynamicSql,
            SqlExecuteBody => InlineProcedureIneligibilityReason.DynamicSql,

            SqlCall => InlineProcedureIneligibilityReason.NestedProcedureCall,

            // An explicit commit in the body would detach an inline call
            // from the caller's transaction.
            ISqlCommit => InlineProcedureIneligibilityReason.ExplicitTransaction,
            SqlRollback => InlineProcedureIneligibilityReason.ExplicitTransaction,
            SqlBeginTransaction => InlineProcedureIneligibilityReason.ExplicitTransaction,

            // BEGIN TRANSACTION in the Snowflake SfBegin form is not an SqlCompoundStat.
            SfBegin => InlineProcedureIneligibilityReason.ExplicitTransaction,
            ISqlTcl => InlineProcedureIneligibilityReason.ExplicitTransaction,
            SqlDataDefinitionLanguage => InlineProcedureIneligibilityReason.DdlStatement,

            // Loops and every other construct with no verified inline form.
            ISqlLoopStatement => InlineProcedureIneligibilityReason.UnverifiedSnowflakeInlineConstruct,
            _ => InlineProcedureIneligibilityReason.UnverifiedSnowflakeInlineConstruct
        };

        if (reason.HasValue)
        {
            accumulator.AddReason(reason.Value);
        }
    }

    /// <summary>
    /// Adds the signature-shape disqualifiers—the OUT parameter shape.
    /// </summary>
    public static void CollectSignatureDisqualifiers(
        SqlCreateProcedure procedure,
        InlineProcedureEligibilityAccumulator accumulator)
    {
        if (HasOutParameter(procedure))
        {
            accumulator.AddReason(InlineProcedureIneligibilityReason.OutParameter);
        }
    }

    private static bool HasOutParameter(SqlCreateProcedure procedure)
    {
        // A procedure with no parameter list has no OUT parameter.
        if (procedure.ParameterList.Value is not { } parameters)
        {
            return false;
        }

        // OUT and INOUT parameters both disqualify.
        return parameters.ParametersDeclarionList.OfType<SqlParameterDeclaration>()
            .Any(parameter => parameter.GetParameterMode() is ParameterModeKind.Out or ParameterModeKind.InOut);
    }

    /// <summary>
    /// True when the query reads a table other than DUAL, checked over its
    /// descendants including nested subqueries.
    /// </summary>
    private static bool InvolvesRealTable(ISqlSelect query)
    {
        // A query whose only table references are DUAL, or that has none, returns false.
        return query.Descendants().OfType<ISqlTableReference>()
            .Any(reference => !IsDualTable(reference));
    }

    /// <summary>
    /// True when the table reference names DUAL.
    /// </summary>
    public static bool IsDualTable(ISqlTableReference reference) =>
        string.Equals(reference.GetName()?.GetName(NameFormat.Fullname), "DUAL", StringComparison.OrdinalIgnoreCase);
}
