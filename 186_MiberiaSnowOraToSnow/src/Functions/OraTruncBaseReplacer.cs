/*
 * Shared logic for translating TRUNC calls. A call is skipped when an argument resolves to a
 * numeric type. A one-argument call gets an explicit 'DD' format. A literal format is either
 * mapped to an equivalent, kept when it is already supported, or passed to HandleUnsupportedCase.
 * Subclasses decide where the rewrite applies and what an unsupported case becomes; the base
 * version returns the node unchanged. Types are resolved through OraTypeSolver with symbols from
 * the context and judged by the injected symbol type helper.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.OraToSnow.Operators.OraDateOperationBaseReplacer;

namespace Miberia.Snow.OraToSnow.Functions
{
    public abstract class OraTruncBaseReplacer
    : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        protected const string DAYOFMONTH = "DD";
        private readonly IOraSymbolTypeHelper SymbolTypeHelper;

        private static readonly ISet<string> DayFormats = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DAY", "DY", "D"
        };

        /// <summary>
        /// Formats accepted as they stand: a literal found here leaves the node untouched.
        /// </summary>
        private static readonly ISet<string> SupportedFormats = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            // Year/Quarter units
            "YYYY", "YEAR", "YYY", "YY", "Y", "Q",
            // Month units
            "MONTH", "MON", "MM",
            // Day unit
            "DD",
            // Time units
            "HH", "MI"
        };

        /// <summary>
        /// These formats are rewritten to an equivalent unit before anything else is checked, for
        /// example 'HH24' becomes 'HH' and 'DDD' becomes 'DD'. A mapped format is never tested
        /// against SupportedFormats.
        /// </summary>
        private static readonly IDictionary<string, string> FormatMappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // Equivalence translations
            { "SYYYY", "YYYY" },
            { "SYEAR", "YEAR" },
            { "RM", "MM" },
            { "IW", "WK" },
            { "DDD", "DD" }, // Day of year
            { "J", "D" },
            { "HH12", "HH" },
            { "HH24", "HH" }
        };

        protected abstract string UnsupportedAction { get; }
        protected override object SelectionKey => "TRUNC";

        [ImportingConstructor]
        protected OraTruncBaseReplacer([Import(AllowDefault = true)] IOraSymbolTypeHelper symbolTypeHelper)
        {
            this.SymbolTypeHelper = symbolTypeHelper;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            var allArgsAreNumeric = false;
            foreach (var arg in node.ArgumentList.Arguments)
            {
                // The flag is OR-accumulated, so it turns true as soon as any one argument
                // resolves to a numeric type, and a call such as TRUNC(num_col, 2) is then not
                // applicable.
                allArgsAreNumeric |= SymbolTypeHelper.IsNumericType(OraTypeSolver.Instance.GetType(arg, key => context.SymbolResolver.GetSymbol(key)));
            }
            return !allArgsAreNumeric;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Calls with zero or more than two arguments fall through, and the node is returned
            // unchanged.
            switch (node.ArgumentList.Arguments.Count)
            {
                case 1:
                    return HandleSingleParameterCase(node, ctx);
                case 2:
                    return HandleMultipleParameterCase(node, ctx);
                default:
                    break;
            }
            return node;
        }

        protected SqlFunctionExpr HandleSingleParameterCase(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The type is read from the original node's first argument, not from the possibly
            // rewritten one. When the solver yields null, the ETL variable placeholder resolver
            // supplies the type.
            var originalArgument = FunctionArgumentUtils.GetArgumentAt((SqlFunctionExpr)ctx.OriginalNode, 0);
            var type = OraTypeSolver.Instance.GetType(originalArgument, key => ctx.SymbolResolver.GetSymbol(key))
                ?? ResolveEtlVariablePlaceholderExpressionType(originalArgument?.GetExpression(), ctx);
            if (!SymbolTypeHelper.IsDateType(type))
            {
                return HandleUnsupportedCase(node, ctx);
            }
            // TRUNC(d) becomes TRUNC(d, 'DD').
            return CreateTruncWithCustomFormat(node, DAYOFMONTH);
        }

        protected SqlFunctionExpr HandleMultipleParameterCase(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var formatArg = FunctionArgumentUtils.GetArgumentAt(node, 1)?.GetExpression() as SqlLiteralExpr;
            if (formatArg != null)
            {
                // Surrounding single quotes are stripped, so the literal 'MONTH' is looked up as
                // MONTH. Both collections compare without regard to case.
                var formatText = LiteralEmitterUtils.SingleTrim(formatArg.Literal.Text, '\'');

                if (FormatMappings.TryGetValue(formatText, out var newFormat))
                {
                    return CreateTruncWithCustomFormat(node, newFormat);
                }

                if (!SupportedFormats.Contains(formatText))
                {
                    return HandleUnsupportedCase(node, ctx);
                }
            }
            else
            {
                // A format that is not a literal cannot be checked here and is treated as
                // unsupported.
                return HandleUnsupportedCase(node, ctx);
            }
            return node;
        }

        protected virtual SqlFunctionExpr HandleUnsupportedCase(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            return node;
        }

        /// <summary>
        /// Keeps only the first argument and adds the given format as a literal. This replaces an
        /// existing format and also supplies one for a single-argument call. The node is copied
        /// rather than changed in place.
        /// </summary>
        protected SqlFunctionExpr CreateTruncWithCustomFormat(SqlFunctionExpr node, string newFormat)
        {
            var newArgs = new List<SqlArgumentBase>
            {
                node.ArgumentList.Arguments.First
            };

            newArgs.Add(Sql.Argument(Sql.LiteralExpr(newFormat)));

            var updatedArgs = node.ArgumentList.Copy(newArgs);

            return node.Copy(null, updatedArgs);
        }
    }
}
