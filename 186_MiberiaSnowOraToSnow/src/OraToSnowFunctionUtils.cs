/*
 * Helpers for converting Oracle function calls: static checks on literal argument text, a rewrite
 * of REGEXP arguments, detection of positional binding placeholders, and an instance method that
 * adds EWI issue decorations to unsupported or behaviour-changing calls. The class is exported
 * through MEF, so the EWI processor arrives through the importing constructor. ProcessFunction and
 * ReferencesMissingObject both pass the context's code unit hierarchy and item instance to
 * MissingObjectFunctionCallHelper.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Functions;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System;
using System.Linq;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export(typeof(IOraToSnowFunctionUtils))]
    public class OraToSnowFunctionUtils : IOraToSnowFunctionUtils
    {
        /// <summary>
        /// Compared by exact, case-sensitive match against the text of a single-name argument
        /// expression.
        /// </summary>
        private const string BindingSymbol = @"?";

        private readonly IEwiProcessor ewiProcessor;

        [ImportingConstructor]
        public OraToSnowFunctionUtils(
            IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        /// <summary>
        /// Checks if a given literal text contains one of specified not supported values
        /// </summary>
        /// <param name="literalText">Literal text to check</param>
        /// <param name="notSupportedValues">Collection of not supported values</param>
        /// <returns>True if literal is not supported</returns>
        public static bool IsInvalidFunctionParameterValue(string literalText, string[] notSupportedValues)
        {
            // Does a case-insensitive substring test and stops at the first hit, so literal text
            // 'XmlType' against values {"xml"} gives true; an empty values array gives false.
            var isValueNotSupported = false;

            foreach (var value in notSupportedValues)
            {
                if (literalText.ContainsIgnoringCase(value))
                {
                    isValueNotSupported = true;
                    break;
                }
            }

            return isValueNotSupported;
        }

        /// <summary>
        /// Only literal arguments are rebuilt; any other expression, or an argument that
        /// ToRegularArgument turns into null, is returned unchanged. If both index parameters are
        /// equal, the pattern branch wins.
        /// </summary>
        public static SqlArgumentBase ProccessArgumentForRegexpFunctions(
            SqlArgumentBase argument,
            int index,
            int patternOrReplaceIndex,
            int matchParamIndex)
        {
            SqlExpr expr = argument.ToRegularArgument()?.Expr;

            if (expr is not SqlLiteralExpr literal)
            {
                return argument;
            }

            // Every single quote is removed, not only the enclosing pair, so the working text is
            // the unquoted body.
            string text = literal.Literal.Text.Replace("'", string.Empty);

            if (index == patternOrReplaceIndex)
            {
                // Backslashes are doubled, so a pattern body \d becomes \\d.
                text = text.Replace("\\", "\\\\");
            }
            else if (index == matchParamIndex)
            {
                // The match parameter 'null', in any case, becomes an empty string before the flag
                // mapping.
                if (text.Equals(@"null", StringComparison.OrdinalIgnoreCase))
                {
                    text = string.Empty;
                }

                // Flags are mapped one character at a time: 'inx' becomes "ise".
                text = text.Replace('n', 's');
                text = text.Replace('x', 'e');
            }

            SqlLiteral generatedNewLiteral = SqlEmit.Instance.Literal(text);
            expr = SqlEmit.Instance.LiteralExpr(generatedNewLiteral);

            return SqlEmit.Instance.Argument(expr);
        }

        /// <summary>
        /// Detect positional binding (?)
        /// </summary>
        /// <param name="argumentBase"></param>
        /// <returns></returns>
        public static bool ArgIsBinding(SqlArgumentBase argumentBase)
        {
            var argument = argumentBase.ToRegularArgument();
            if (argument?.Expr is SqlSingleNameExpr name)
            {
                return name.Name.Text.Equals(BindingSymbol);
            }
            return false;
        }

        public string GetExprText(SqlExpr expr)
        {
            // Literals give their raw text as written, quotes included; names give their
            // concatenated form; any other expression gives an empty string.
            return expr switch
            {
                SqlLiteralExpr e => e.Literal.Text,
                ISqlName e => e.GetName(NameFormat.Concat),
                _ => string.Empty,
            };
        }

        public SqlFunctionExpr ProcessFunction(string functionName, SqlFunctionExpr node, OraToSnowContext ctx)
        {
            SqlFunctionExpr processedFunction = node;

            // A null name skips both checks. An unsupported name takes the missing-object issue
            // from the helper; only a supported name can get the functional-difference EWI. The
            // same node is always returned.
            if (functionName != null && !IsSupportedOraFunction(functionName))
            {
                var issueName = MissingObjectFunctionCallHelper.GetIssueName(
                    functionName,
                    ctx.CodeUnitInformationHierarchy,
                    ctx.ItemInstance);
                ewiProcessor.AddEwiDecoration(processedFunction, ctx, issueName, CommentPos.After, functionName);
            }
            else if (functionName != null && OracleSupportedFunctions.FunctionsWithFunctionalDifferences.Contains(functionName))
            {
                ewiProcessor.AddEwiDecoration(processedFunction, ctx, IssueName.FunctionalDifferenceEWI, CommentPos.After);
            }

            return processedFunction;
        }

        internal static bool ReferencesMissingObject(string functionName, OraToSnowContext ctx)
        {
            return MissingObjectFunctionCallHelper.ReferencesMissingObject(
                functionName,
                ctx.CodeUnitInformationHierarchy,
                ctx.ItemInstance);
        }

        private static bool IsSupportedOraFunction(string functionName)
        {
            return OracleSupportedFunctions.SupportedFunctions.Contains(functionName);
        }
    }
}
