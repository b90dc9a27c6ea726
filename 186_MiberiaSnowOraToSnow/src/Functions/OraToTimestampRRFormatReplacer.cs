/*
 * Rewrites a two-argument TO_TIMESTAMP into the expression built by BuildRRYearTimestamp from the
 * source and its RR year format, but only when the format carries an RR year element and the
 * source is character data. GetRRYearFormat is called in both IsApplicable and NewNode, and a null
 * or empty result means the call has no RR format. IsCharacterValued accepts a TO_CHAR call with
 * at least two arguments, or a literal or name whose resolved type is a character type.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using ExceptionHandler = Zenletia.Common.Tools.ExceptionHandler;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Rewrites TO_TIMESTAMP calls whose format uses an RR year window over character data.
    /// </summary>
    [Export("Ora->Snow", typeof (IExtensibleAstDelegate))]
    public class OraToTimestampRRFormatReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Normal priority places it below the SYSDATE and DATE-value replacers that share the
        /// TO_TIMESTAMP key.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override object SelectionKey => "TO_TIMESTAMP";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 2 || !OraCompoundDateFormatUtils.HasPlainValueArgument(node))
            {
                return false;
            }

            // The format check runs first; a call with an RR format over a DATE column still fails
            // on the character check.
            return !string.IsNullOrEmpty(OraCompoundDateFormatUtils.GetRRYearFormat(node))
                && IsCharacterValued(node, context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            if (ctx.OriginalNode is SqlFunctionExpr originalNode)
            {
                AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }

            var source = node.ArgumentList.Arguments[0].GetExpression();
            var format = OraCompoundDateFormatUtils.GetRRYearFormat(node);
            return OraCompoundDateFormatUtils.BuildRRYearTimestamp(source, format);
        }

        /// <summary>
        /// The rewrite applies only when the source is character data.
        /// </summary>
        private static bool IsCharacterValued(SqlFunctionExpr node, OraToSnowContext context)
        {
            var source = node.GetArgumentAt(0)?.GetExpression();

            // A TO_CHAR call with at least two arguments is treated as character data without
            // resolving its type, and the name comparison ignores case. A one-argument TO_CHAR
            // falls through and then fails the literal-or-name test.
            if (source is SqlFunctionExpr call && call.ArgumentList != null
                && call.ArgumentList.Arguments != null
                && call.ArgumentList.Arguments.Count >= 2
                && string.Equals(call.GetFunctionName(), "TO_CHAR", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Any other expression kind, or a literal or name whose type can't be resolved,
            // returns false.
            if (!(source is SqlLiteralExpr or SqlExprName)
                || !OraCompoundDateFormatUtils.TryResolvePlainValueType(source, context, out var sourceType))
            {
                return false;
            }

            // The resolved type must be one of the listed character types; numeric, date and every
            // other type returns false.
            switch (sourceType)
            {
                case SqlType.Char:
                case SqlType.Character:
                case SqlType.CharacterVarying:
                case SqlType.CharVarying:
                case SqlType.NationalCharacter:
                case SqlType.NationalCharacterVarying:
                case SqlType.NChar:
                case SqlType.NVarchar:
                case SqlType.String:
                case SqlType.Varchar:
                case SqlType.Varchar2:
                case SqlType.NVarChar2:
                    return true;
                default:
                    return false;
            }
        }
    }
}
