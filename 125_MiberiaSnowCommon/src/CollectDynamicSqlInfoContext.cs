using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// A customized search context that will be used in the CollectDynamicSqlInfoTransformationEntry
/// </summary>
public class CollectDynamicSqlInfoContext
    : SearchContext
{
    public CollectDynamicSqlInfoContext() : this(null!) { }
    public CollectDynamicSqlInfoContext(ExceptionHandler exceptionHandler) : base(exceptionHandler) { }
    /// <summary>
    /// Numbered placeholder that appears after all placeholders from nested dynamic SQL.
    /// </summary>
    /// <param name="node"></param>
    public void NumberAfterEnclosingPlaceholders(ICompound node)
    {
        // Placeholders already present in this node's literals, or in nested dynamic SQL below it,
        // must not be reused, so the scan finds their highest number first.
        var maxNumber = 0;
        foreach (var literal in node.Descendants(includeSelf: false).Prepend(node).OfType<SqlLiteralExpr>())
        {
            foreach (Match match in ProcedureConstants.DynamicSqlPlaceholderPattern.Matches(literal.Literal.Text))
            {
                maxNumber = Math.Max(maxNumber, ParsePlaceholderNumber(match.Value));
            }
        }

        // For example, literals holding placeholders 2 and 5 give 6 here; with no placeholders the
        // result stays 1.
        FirstInterpolatedExpressionNumber = maxNumber + 1;
        // Never lowers the counter, so placeholders already handed out by this context stay
        // unique.
        InterpolatedExpressionsCounter = Math.Max(InterpolatedExpressionsCounter, maxNumber + 1);
    }

    /// <summary>
    /// Expects the exact text "StartSnowExpression" + digits + "EndSnowExpression"; a shorter input
    /// makes the range invalid, and non-digits make int.Parse throw.
    /// </summary>
    public static int ParsePlaceholderNumber(string placeholder)
    {
        var number = placeholder["StartSnowExpression".Length..^"EndSnowExpression".Length];
        return int.Parse(number, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Next available arg number for interpolated expressions
    /// </summary>
    protected int InterpolatedExpressionsCounter { get; set; } = 1;

    /// <summary>
    /// The SQL reconstructed from the routine body
    /// </summary>
    public StringBuilder ConcatenatedSqlBuilder { get; set; } = new StringBuilder();

    /// <summary>
    /// A mapping containing the generated symbols for dynamically concatenated SQL expressions
    /// </summary>
    public Dictionary<string, SqlCompound> InterpolatedExpressions { get; set; } = [];

    /// <summary>
    /// Number that can be used for the next interpolated expression.
    /// Will be the maximum placeholder number in each literal plus one.
    /// </summary>
    public int FirstInterpolatedExpressionNumber { get; private set; } = 1;

    public SearchState Context { get; set; }

    /// <summary>
    /// Each call takes the next counter value, so placeholder keys never repeat and the Add call
    /// never meets a duplicate key.
    /// </summary>
    public virtual void AddInterpolatedExpression(SqlCompound originalNode)
    {
        // The placeholder goes into the SQL text, and the original node stays in the map so it can
        // be put back later.
        var placeholder = $"{"StartSnowExpression"}{InterpolatedExpressionsCounter++}{"EndSnowExpression"}";
        InterpolatedExpressions.Add(placeholder, originalNode);
        ConcatenatedSqlBuilder.Append(placeholder);
    }
}
