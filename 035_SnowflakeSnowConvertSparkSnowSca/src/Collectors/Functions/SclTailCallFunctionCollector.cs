/*
 * Records each Scala tail method call in several inventories. The call's symbol is resolved
 * against the nearest enclosing simple expression and handed to the SQL statement collector. Calls
 * may also add an embedded-SQL item for SparkSession.sql, an I/O file item for reader and writer
 * functions, a function reference and a join record. Join records build up in ctx.JoinsList across
 * calls, and each new join's chain string is built from the joins already stored there, so the
 * order in which calls are visited shapes the result.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Functions;

/// <summary>
/// Collector for SclTailCallFunction nodes
/// </summary>
[Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionCollector: SclCollectorBase<SclTailCallFunction>
{
    protected override void Collect(SclTailCallFunction node, PySclCollectorContext ctx)
    {
        var cleanName = node.Id.GetName();
        var parent = ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, parent);
        PySclSqlStatementsCollectorUtils.CollectScalaSqlStatements(ctx, node, symbol);
        AddSqlEmbeddedUsageInventoryItem(ctx, node, symbol);

        if (
            SclReaderWriterConstants.ReaderWriterFunctionsFull.Contains(SparkFullNameUtils.RemoveArguments(symbol?.FullName))
        )
        {
            AddIOFilesUsagesInventoryItem(ctx, node);
        }

        AddSymbolToInventory(ctx, symbol, node, "Function Reference", cleanName);
        CollectJoins(ctx, node, symbol);
    }

    /// <summary>
    /// A session's sql call is listed in the embedded-SQL inventory as the Python collector lists
    /// spark.sql (111 SqlEmbeddedCollector): its argument's text, and whether that holds a literal,
    /// a function call or an interpolation.
    /// </summary>
    private static void AddSqlEmbeddedUsageInventoryItem(PySclCollectorContext ctx, SclTailCallFunction node, ISclSymbol symbol)
    {
        var fullName = SparkFullNameUtils.RemoveArguments(symbol?.FullName);
        var argument = SclArgsResolver.GetArgInfo(node, 0);
        // Only SparkSession.sql calls that have a first argument are recorded, and nothing is done
        // when the context has no embedded-SQL storage.
        if (fullName != SqlFullName || argument?.Expr == null || ctx.SqlEmbeddedUsageInventoryStorage == null)
        {
            return;
        }

        // Self is included so that a bare literal or interpolated string argument counts, not only
        // its nested parts.
        var descendants = argument.Expr.DescendentCompounds(includeSelf: true).ToList();
        var hasFunction = descendants.OfType<SclCallFunctionExpr>().Any();
        // Interpolation is reported only when no function call appears in the argument, so a
        // function call takes precedence. The parsing status is set to success here.
        ctx.SqlEmbeddedUsageInventoryStorage.AddItem(new SqlEmbeddedUsageInventoryItem(
            SclReplacerUtils.ToString(argument.Expr),
            ctx.ProjectId,
            ctx.GetCurrentFileId(),
            ctx.ExecutionId,
            fullName,
            hasLiteral: descendants.OfType<SclSingleExprLiteral>().Any(),
            hasFunction: hasFunction,
            parsingStatus: SqlParsingStatus.Success,
            hasInterpolation: !hasFunction && (descendants.OfType<SclInterpolationItem>().Any() || descendants.OfType<SclInterpolatedString>().Any()),
            cellId: ctx.CurrentNotebookCellId,
            lineNumber: ctx.GetLineNumber(node),
            columnNumber: ctx.GetColumnNumber(node),
            sessionId: ctx.SessionId));
    }

    /// <summary>
    /// Compared against resolved full names after their arguments are removed.
    /// </summary>
    private const string SqlFullName = "org.apache.spark.sql.SparkSession.sql";

    private void CollectJoins(PySclCollectorContext ctx, SclTailCallFunction node, ISclSymbol symbol)
    {
        if (JoinTypeResolver.IsJoin(symbol))
        {
            // The join is built before it is added, so its chain lookup sees only earlier joins.
            var currentJoin = GetCurrentJoin(ctx, node, symbol);
            ctx.JoinsList.Add(currentJoin);
            AddJoinMetricsInventoryItem(ctx, currentJoin);
        }
    }

    private Join GetCurrentJoin(PySclCollectorContext ctx, SclTailCallFunction node, ISclSymbol symbol)
    {
        var currentLine = ctx.GetLineNumber(node);
        // The left alias is judged on the enclosing simple expression, and the right alias on this
        // call itself.
        var simpleExprParent = ctx.Parents.OfType<SclSimpleExpr>().FirstOrDefault();
        var join = new Join
        {
            LineNumber = currentLine,
            HasLeftAlias = JoinTypeResolver.HasLeftAlias(simpleExprParent, ctx),
            HasRightAlias = JoinTypeResolver.HasRightAlias(node, ctx),
            Type = JoinTypeResolver.GetJoinType(node, symbol)
        };

        // Enclosing join calls mark this join as nested, and the first one found gives the parent
        // line.
        var parentJoins = ctx.Parents.OfType<SclTailCallFunction>()
            .Where(a => a.Id.GetName() == "join").ToList();

        // A join nested under another join chains after siblings with that parent. A top-level
        // join after earlier joins chains after top-level siblings. The very first join's chain is
        // just its own line.
        switch (parentJoins.Count)
        {
            case > 0:
                join.ParentLineNumber = ctx.GetLine(parentJoins.First()).ToString();
                join.ConcatenatedNumbers = GetSiblingParents(ctx, join.ParentLineNumber, currentLine);
                break;
            case 0 when ctx.JoinsList.Any():
                join.ConcatenatedNumbers = GetSiblingParents(ctx, string.Empty, currentLine);
                break;
            default:
                join.ConcatenatedNumbers = currentLine.ToString();
                break;
        }

        return join;
    }

    /// <summary>
    /// Gets the chain concatenated sibling of a joins
    /// *The siblings are the joins that have the same parent
    /// </summary>
    /// <param name="currentParent">Current direct parent of the current join.(string.Empty if the current join does not have a parent)</param>
    /// <param name="currentLineNumber">Current line number</param>
    /// <remarks> eg.
    /// 1:init_df.union(df1)
    /// 2:      .join(df2)
    /// 3:         .join(df3).
    /// 4:         .join(df4).
    /// 5:         .union(df5)
    /// </remarks>
    /// <returns>
    /// Iteration 1:"2_1"<br/>
    /// Iteration 2:"2_1.3"<br/>
    /// Iteration 3: "2_1.3.4"<br/>
    /// Iteration 4: Last sibling: "2_1.3.4.5" (is the same parent than line 2).
    /// </returns>

    private string GetSiblingParents(PySclCollectorContext ctx, string currentParent, int currentLineNumber)
    {
        var concatenatedNumbers = string.Empty;
        var parentsSiblings =
            ctx.JoinsList
                .Where(a => a.ParentLineNumber == currentParent)
                .ToList();

        // The last stored join with the same parent line is the latest sibling, and its chain is
        // extended.
        if (parentsSiblings.Any())
        {
            concatenatedNumbers = parentsSiblings.Last().ConcatenatedNumbers;
        }

        concatenatedNumbers = string.IsNullOrEmpty(concatenatedNumbers)
            ? $"{ctx.JoinsList.Last().ConcatenatedNumbers}_{currentLineNumber}"
            : $"{concatenatedNumbers}.{currentLineNumber}";
        return concatenatedNumbers;
    }
}
