/*
 * Registers a T-SQL to Snowflake replacement for STRING_ESCAPE with the json type. IsApplicable
 * accepts only a direct call with exactly two arguments whose second is a string literal. NewNode
 * marks the original call as transformed, then builds nested TO_VARIANT, TO_JSON, REGEXP_REPLACE
 * and four REPLACE calls with the Call, StringLiteral, Escaped and Character helpers. Finally it
 * copies the outermost call's name and arguments onto the matched node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Handles STRING_ESCAPE(text, 'json') by producing a Snowflake expression that
    /// converts the value to JSON, strips the surrounding JSON quotes, turns the
    /// escaped DEL (127) code point back into the raw character and escapes the forward slash.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlStringEscapeJsonFunctionReplacer : TSqlSingleReplaceAstDelegate<
        SqlFunctionExpr,
        SqlFunctionExpr,
        TSqlToSnowContext>
    {
        private const string JsonEscapeType = "json";

        // TO_JSON wraps string values with JSON quotes, so remove the outer quote pair
        // while preserving any quotes that are part of the value escape sequences.
        private const string OuterQuotesPattern = "'^\"|\"$'";

        // Snowflake writes DEL as \u007f (backslash + "u007f") while STRING_ESCAPE leaves it
        // unescaped, so that escape is turned back into the raw character.
        private const string DeleteEscapeTail = "'u007f'";
        private const string Solidus = "'/'";

        private const int BackslashCharacterCode = 92;
        /// <summary>
        /// CHR(0) holds the place of each escaped backslash while the DEL escape is repaired.
        /// </summary>
        private const int ParkingCharacterCode = 0x0000;
        private const int DeleteCharacterCode = 127;
        private const int ValueArgumentIndex = 0;
        private const int TypeArgumentIndex = 1;

        protected override object SelectionKey => "STRING_ESCAPE";

        /// <summary>
        /// The type literal is compared case-insensitively after trimming trailing spaces only, so
        /// 'JSON  ' matches but ' json' does not.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
            TSqlFunctionIdentity.HasDirectAsciiName(
                    node,
                    "STRING_ESCAPE") &&
                node.ArgumentList.Arguments.Count == 2 &&
                FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, ValueArgumentIndex) != null &&
                FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, TypeArgumentIndex) is
                {
                    Expr: var typeExpr
                } &&
                TSqlStringLiteral.TryGetValue(typeExpr, out var escapeType) &&
                // Incorrect usage with spaces, mimics tsql implementation
                escapeType.TrimEnd(' ')
                    .Equals(JsonEscapeType, StringComparison.OrdinalIgnoreCase);

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Status is recorded on the pre-rewrite node held by the context, and only when that
            // node is a function call.
            if (ctx.OriginalNode is SqlFunctionExpr originalNode)
            {
                AssessmentDecorations.SetMigrationStatus(
                    originalNode,
                    ctx.ItemInstance,
                    FunctionMigrationStatus.Transformation);
            }
            
            var valueExpression = FunctionArgumentUtils.GetExpression(
                node.ArgumentList.Arguments[ValueArgumentIndex]);

            var jsonText = Call("TO_JSON", Call("TO_VARIANT", valueExpression));
            var withoutJsonQuotes = Call("REGEXP_REPLACE", jsonText, StringLiteral(OuterQuotesPattern));
            // Each JSON-escaped backslash (two backslashes) is parked as CHR(0) first. A value
            // holding a literal backslash followed by u007f appears in the JSON as two backslashes
            // plus u007f, and parking keeps it from being taken for the DEL escape in the next
            // step.
            var withoutNull = Call(
                "REPLACE",
                withoutJsonQuotes,
                Escaped(Character(BackslashCharacterCode)),
                Character(ParkingCharacterCode));
            // With the pairs parked, any remaining backslash followed by u007f is a real DEL
            // escape and becomes CHR(127).
            var deleteRepaired = Call(
                "REPLACE",
                withoutNull,
                Escaped(StringLiteral(DeleteEscapeTail)),
                Character(DeleteCharacterCode));
            // The placeholder turns back into the two-backslash escape, so CHR(0)u007f becomes two
            // backslashes followed by u007f again.
            var restoredNull = Call(
                "REPLACE",
                deleteRepaired,
                Character(ParkingCharacterCode),
                Escaped(Character(BackslashCharacterCode)));
            // Every forward slash gets a backslash in front, so a/b becomes a\/b.
            var escapedNull = Call(
                "REPLACE",
                restoredNull,
                StringLiteral(Solidus),
                Escaped(StringLiteral(Solidus)));
            // Only the name and argument list of the outer REPLACE are used; the copy is made from
            // the matched node with the context.
            return node.Copy(escapedNull.Name, escapedNull.ArgumentList, ctx);
        }

        private static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
        {
            var functionArguments = new List<SqlArgumentBase>();

            foreach (var argument in arguments)
            {
                functionArguments.Add(Sql.Argument(argument));
            }

            return Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(functionArguments));
        }

        private static SqlLiteralExpr StringLiteral(string spelledLiteral) =>
            Sql.LiteralExpr(Sql.Literal(spelledLiteral, LiteralKind.String));

        /// <summary>
        /// Puts a backslash in front of the given text as CHR(92) concatenated with it, so
        /// Escaped(Character(92)) yields two backslashes.
        /// </summary>
        private static SqlExpr Escaped(SqlExpr escapedText) =>
            Sql.Concatenation(Character(BackslashCharacterCode), escapedText);

        /// <summary>
        /// The code is emitted as an integer literal argument to CHR.
        /// </summary>
        private static SqlFunctionExpr Character(int code) =>
            Call("CHR", Sql.LiteralExpr((SqlLiteral)code));
    }
}
