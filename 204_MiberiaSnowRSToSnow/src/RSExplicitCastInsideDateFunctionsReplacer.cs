/*
 * Removes explicit casts that sit inside date functions listed in Functions, including both RS
 * names and their Snow equivalents. Casts to a date-time type are kept. A matched cast is replaced
 * by the literal or name it wraps, even through nested casts. If no such inner expression exists,
 * the node is kept unchanged.
 */
namespace Miberia.Snow.RSToSnow
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSExplicitCastInsideDateFunctionsReplacer : SingleReplaceAstDelegate<SqlExplicitCast, SqlExpr, RSToSnowContext>
    {
        /// <summary>
        /// The first SqlFunctionExpr found among the parents decides the outcome. The function's
        /// simple qualified name must be in Functions, and the cast target must not be a date-time
        /// type.
        /// </summary>
        protected override bool IsApplicable(SqlExplicitCast node, RSToSnowContext context)
        {
            var function = context
                .GetParents()
                .FirstOfType<SqlFunctionExpr>(context);

            return function is not null
                && IsUnsupportedDatePart(function.GetName().GetName(NameFormat.SimpleQualified))
                && node.DataType is not SqlDateTimeType;
        }

        private bool IsUnsupportedDatePart(string datePart)
        {
            // Quotes are removed before the lookup, so a quoted name still matches.
            return Functions.Contains(datePart.RemoveQuotes());
        }

        protected override SqlExpr NewNode(SqlExplicitCast node, RSToSnowContext ctx)
        {
            return GetExpression(node) ?? node;
        }

        /// <summary>
        /// Recurses through nested casts. For example, CAST(CAST(col AS ...) AS ...) yields col.
        /// Any other inner expression yields null, and NewNode then keeps the original cast.
        /// </summary>
        SqlExpr? GetExpression(SqlExpr expr)
        {
            return expr switch
            {
                SqlLiteralExpr literal => literal,
                SqlSingleNameExpr name => name,
                SqlExplicitCast cast => GetExpression(cast.Expr),
                _ => null
            };
        }

        /// <summary>
        /// The set uses a case-insensitive comparer, so `dateadd` and `DATEADD` match alike.
        /// </summary>
        HashSet<string> Functions { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
            // SNOW Equivalent Functions
            "DATE_TRUNC",
            "DATE_ADD",
            "DATE_PART",
            "DATE_DIFF",

            // RS Functions
            "PGDATE_PART",
            "DATETRUNC",
            "DATEADD",
            "DATEPART",
            "DATEDIFF"
        };
    }
}
