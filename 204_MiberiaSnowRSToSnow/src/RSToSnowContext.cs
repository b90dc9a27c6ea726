/*
 * Holds per-conversion state for the Redshift-to-Snowflake pass on top of the PostgreSQL context,
 * including flags and counters that delegates such as the external-table option replacer read. It
 * treats OTHER/OTHERS handlers as catch-all when the enclosing procedure needs an empty-table
 * return. It skips the semantic error for a temporary table created inside an exception handler
 * when the same procedure body creates another temporary table with that name. It also gives a
 * specific diagnostic for dynamic SQL whose leading literal starts with UNLOAD. Several checks
 * walk GetParents, so their results depend on where the visitor currently is in the tree.
 */
namespace Miberia.Snow.RSToSnow;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.RS.Sql.Ast;
using Miberia.RS.SymbolTable;

public class RSToSnowContext : PgToSnowContext, IRSToSnowContext, IDynamicSqlBackPropFailureDiagnosticProvider
{
    public RSToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService, ExceptionHandler exceptionHandler)
        : base(ewiProcessor, locationService, exceptionHandler)
    {
        AssessmentState = new AssessmentState();
    }

    public override SqlIntervalLiteralGenerator IntervalLiteralGenerator { get; } = new();

    public override AnsiTypeSolver TypeSolver { get; set; } = RSTypeSolver.Instance;

    /// <summary>
    /// RSCreateExternalTableOptionsReplacer reads this flag; while it is true, every table option
    /// other than the AS SELECT content is commented out.
    /// </summary>
    public bool IsExternalTable { get; set; } = false;

    /// <summary>
    /// Quoted function spellings, grouped case-insensitively by function name.
    /// </summary>
    public Dictionary<string, Dictionary<string, HashSet<string>>> QuotedFunctionSpellings { get; } =
        new Dictionary<string, Dictionary<string, HashSet<string>>>(StringComparer.OrdinalIgnoreCase);

    public int ExecuteIntoResultsetCounter
    {
        get;
        set;
    }

    /// <inheritdoc />
    public override bool PreserveOnlyReferencedLoopLabels => true;

    public bool KeepCreateTableForeignKeys { get; set; } = false;

    public bool HasDeploymentPlaceholderReference { get; set; } = false;

    /// <inheritdoc />
    public int DeploymentPlaceholderUnitDepth { get; set; } = 0;

    public ExternalTableMetadata? ExternalTableMetadata { get; set; }

    public ConcurrentDictionary<string, byte>? ProceduresWithTransactionControlStatements { get; init; }

    public override bool RequiresExceptionHandlerEmptyTableReturn(SqlCreateProcedure procedure)
    {
        return RSDecorations.RequiresExceptionHandlerEmptyTableReturn(procedure, ItemInstance);
    }

    public override bool IsCatchAllExceptionCondition(SqlExceptionCondition condition)
    {
        if (base.IsCatchAllExceptionCondition(condition))
        {
            return true;
        }

        // OTHER and OTHERS match case-insensitively, but count as catch-all only when an enclosing
        // procedure exists and RSDecorations says it needs an empty-table return.
        string conditionType = condition.GetConditionType();
        bool isOtherCatchAllCondition =
            conditionType.Equals("OTHER", StringComparison.OrdinalIgnoreCase) ||
            conditionType.Equals("OTHERS", StringComparison.OrdinalIgnoreCase);
        SqlCreateProcedure? procedure = GetParents().FirstOfType<SqlCreateProcedure>(this);

        return isOtherCatchAllCondition && procedure is not null
            && RequiresExceptionHandlerEmptyTableReturn(procedure);
    }

    public override void AddSemanticError<TResult>(
        ICompound node,
        TResult result,
        IEwiProcessor ewiProcessor,
        string scopeName)
    {
        // Only a temporary CREATE TABLE nested in an exception handler is considered here; every
        // other node goes straight to the base.
        if (node is SqlCreateTable createTable &&
            IsTemporaryTable(createTable) &&
            GetParents().HasOfType<SqlExceptionHandler>(this))
        {
            SqlCreateProcedure? procedure = GetParents().FirstOfType<SqlCreateProcedure>(this);
            // Searches every descendant compound of the procedure body for a different temporary
            // table with the same simple-qualified name, compared case-insensitively.
            if (procedure is not null &&
                procedure.RoutineBody!.DescendentCompounds(false)
                    .OfType<SqlCreateTable>()
                    .Any(candidate =>
                        candidate != createTable &&
                        IsTemporaryTable(candidate) &&
                        candidate.TableName.GetName(NameFormat.SimpleQualified)
                            .Equals(createTable.TableName.GetName(NameFormat.SimpleQualified), StringComparison.OrdinalIgnoreCase)))
            {
                // The error is dropped for the handler's copy. For example, a temp table t created
                // in the body and again in the handler reports nothing for the handler's t.
                return;
            }
        }

        base.AddSemanticError(node, result, ewiProcessor, scopeName);
    }

    public bool TryGetDynamicSqlBackPropFailureDiagnostic(
        SqlExpr expression,
        out IssueName issue,
        out string[] arguments)
    {
        // Only text whose leftmost literal begins with UNLOAD ( gets the unsupported-EXECUTE issue
        // and true; anything else reports the generic back-propagation issue and false.
        if (TryGetLeadingLiteral(expression, out string literal) &&
            IsUnloadPrefix(literal))
        {
            issue = IssueName.UnsupportedCompoundExecuteStatement;
            arguments = ["its dynamically assembled query text could not be translated"];
            return true;
        }

        issue = IssueName.DynamicSqlBackPropagationFailure;
        arguments = [];
        return false;
    }

    private static bool IsTemporaryTable(SqlCreateTable createTable)
    {
        return createTable.TableStart is SqlCreateTableStart
        {
            TableScope: { HasValue: true, Value: SqlTemporaryScope }
        };
    }

    private static bool IsUnloadPrefix(string literal)
    {
        string trimmed = literal.Trim();
        // The literal text still includes its quotes, so both ends must be single quotes. For
        // example, "'  unload (select 1)'" has the content "unload (select 1)", which matches
        // case-insensitively.
        if (trimmed.Length < 2 || trimmed[0] != '\'' || trimmed[^1] != '\'')
        {
            return false;
        }

        string content = trimmed[1..^1].TrimStart();
        return content.StartsWith("UNLOAD (", StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryGetLeadingLiteral(SqlExpr expression, out string literal)
    {
        // Follows Left links down a concatenation chain. For 'UNLOAD (' || q || ')' the operand
        // checked is 'UNLOAD ('.
        while (expression is SqlConcatenation concatenation)
        {
            expression = concatenation.Left;
        }

        if (expression is SqlLiteralExpr
            {
                Literal: SqlLiteral
                {
                    Kind: var kind
                } literalAtom,
                IsError: false
            } &&
            (kind is LiteralKind.character or LiteralKind.NLiteral))
        {
            literal = literalAtom.Text;
            return true;
        }

        literal = string.Empty;
        return false;
    }
}
