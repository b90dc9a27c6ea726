/*
 * Rewrites single-argument length calls on fixed-length character values into a length of the
 * right-trimmed value, so trailing spaces are not counted. The function name and the fixed-char
 * type are checked on the context's original node when one exists. The replacement argument comes
 * from the current node. Every match also records a Transformation migration status on the
 * original node.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSFixedCharLengthReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        /// <summary>
        /// Keys are matched ignoring case. LEN stays LEN, and every other name becomes LENGTH.
        /// </summary>
        private static readonly FrozenDictionary<string, string> TargetFunctionNames = new Dictionary<string, string>
        {
            ["LEN"] = "LEN",
            ["LENGTH"] = "LENGTH",
            ["CHAR_LENGTH"] = "LENGTH",
            ["CHARACTER_LENGTH"] = "LENGTH",
            ["TEXTLEN"] = "LENGTH",
        }.ToFrozenDictionary(System.StringComparer.OrdinalIgnoreCase);

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Selection keys are the five source function names.
        /// </summary>
        protected override object[]? GetSelectionKeys() => [.. TargetFunctionNames.Keys];

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            // The original node is preferred, so the name and argument type are judged as written
            // in the source; the current node is used only when there is no original.
            var originalNode = context.OriginalNode as SqlFunctionExpr ?? node;
            // Both the original and the current node must have exactly one argument; LEN(a, b) is
            // rejected.
            if (!TargetFunctionNames.ContainsKey(originalNode.GetFunctionName(NameFormat.Simple).RemoveMultipleQuotes())
                || originalNode.ArgumentList.Arguments.Count != 1
                || node.ArgumentList.Arguments.Count != 1)
            {
                return false;
            }

            // The argument must be a plain argument with an expression whose fixed-char length can
            // be determined; the length value itself is discarded.
            return originalNode.ArgumentList.Arguments[0] is SqlArgument { Expr: { } expr }
                && RSFixedCharType.TryGetLength(expr, context, out _);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            var originalNode = ctx.OriginalNode as SqlFunctionExpr ?? node;

            AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);

            // For CHAR_LENGTH(c), where c is a fixed-length char column, this builds RTRIM(c) from
            // the current node's argument.
            var replacement = Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("RTRIM")),
                Sql.ArgumentList(CreateArguments(node.ArgumentList.Arguments[0])));

            // The name is normalized the same way as in IsApplicable; the indexer throws
            // KeyNotFoundException if the name is not a key.
            var targetFunction = TargetFunctionNames[originalNode.GetFunctionName(NameFormat.Simple).RemoveMultipleQuotes()];

            // The result is LENGTH(RTRIM(c)) in that example, built as a copy of the current node
            // with a new name and argument list.
            return node.Copy(
                Sql.SingleNameExpr(Sql.Ident(targetFunction)),
                Sql.ArgumentList(CreateArguments(Sql.Argument(replacement))),
                ctx);
        }

        private static List<SqlArgumentBase> CreateArguments(SqlArgumentBase argument)
        {
            const int capacity = 1;

            var result = new List<SqlArgumentBase>(capacity);
            // SetCount makes the list's Count 1, so the span has exactly one slot to fill.
            CollectionsMarshal.SetCount(result, capacity);
            var span = CollectionsMarshal.AsSpan(result);
            span[0] = argument;

            return result;
        }
    }
}
