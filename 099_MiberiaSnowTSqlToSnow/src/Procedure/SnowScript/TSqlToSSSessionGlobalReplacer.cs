/*
 * Rewrites T-SQL session global variables when code is migrated to Snowflake Scripting. NewNode
 * tries each lowering in a fixed order, and the first one that applies wins. A node matched by
 * IsSpid becomes a cast of CURRENT_SESSION(), and @@VERSION becomes CURRENT_VERSION().
 * IsMicrosoftVersion nodes and IsOptions mask tests become pinned literals. IsNestLevel nodes
 * become a procedure depth parameter or a batch depth of 0, and cursor row decorations become -1
 * or a captured count. Helpers that cannot lower a node return null so the next step is tried, and
 * any variable left over is rebuilt by name with an issue decoration.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript
{
    /// <summary>
    /// Registered under both the "Sy-&gt;Snow" and "TSql-&gt;Snow" contract names, so the same
    /// replacer is exported for each.
    /// </summary>
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlToSSSessionGlobalReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Precision and scale of the NUMBER type the session id is cast to; scale 0 keeps the
        /// result integral.
        /// </summary>
        private const int SessionIdPrecision = 38;

        private const int SessionIdScale = 0;

        // 268439721 = 16<<24 | 0<<16 | 4265, the value @@MICROSOFTVERSION lowers to.
        private const int MicrosoftVersionMajor = 16;

        private const int MicrosoftVersionMinor = 0;

        private const int MicrosoftVersionBuild = 4265;

        private const int MicrosoftVersionMajorShift = 24;

        private const int MicrosoftVersionMinorShift = 16;

        /// <summary>
        /// Kept as text because it becomes the body of an integer literal; code outside any
        /// procedure reports this depth.
        /// </summary>
        private const string BatchDepth = "0";

        /// <summary>
        /// Only the magnitude is stored; LowerToMinusOne wraps it in a negation to produce -1.
        /// </summary>
        private const int ForwardOnlyCursorRowsMagnitude = 1;

        /// <summary>
        /// Compared with the parsed text of an integer literal beside an IsOptions operand in an
        /// AND; NumericRoundAbortOffBit is what that operand is replaced with.
        /// </summary>
        private const int NumericRoundAbortMask = 8192;

        private const int NumericRoundAbortOffBit = 0;

        public override PriorityLevel SCPriority => PriorityLevel.Level6;

        protected override bool IsApplicable(TSqlAtNameExpr node, TSqlToSnowContext context)
        {
            // Both conditions must hold, or the replacer does nothing with the node.
            return context.ShouldMigrateToSnowScript
                && TSqlSystemVariableUtils.IsSessionGlobal(node, context);
        }

        protected override SqlExpr NewNode(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        {
            // The order of these checks matters: a node that matches an earlier case never reaches
            // a later one, and IsConvertibleGlobalReference gates only the first two cases.
            if (TSqlToSSAtNameBinding.IsSpid(node)
                && TSqlDecorations.IsConvertibleGlobalReference(node, ctx.ItemInstance))
            {
                return LowerToSessionId();
            }

            if (TSqlToSSAtNameBinding.IsGlobal(node, "@@VERSION")
                && TSqlDecorations.IsConvertibleGlobalReference(node, ctx.ItemInstance))
            {
                return LowerToCurrentVersion(ctx);
            }

            if (TSqlToSSAtNameBinding.IsMicrosoftVersion(node))
            {
                return LowerToMicrosoftVersion(ctx);
            }

            if (IsNumericRoundAbortBitTest(node, ctx))
            {
                return LowerToNumericRoundAbortOff(ctx);
            }

            if (TSqlToSSAtNameBinding.IsNestLevel(node))
            {
                // A null result means neither depth form applies, so the node falls through to the
                // cursor row handling and then the fallback below.
                SqlExpr lowered = LowerToNestLevel(node, ctx);
                if (lowered is not null)
                {
                    return lowered;
                }
            }

            SqlExpr cursorRows = LowerToCursorRows(node, ctx);
            if (cursorRows is not null)
            {
                return cursorRows;
            }

            // The fallback builds a new node from the name alone, and the issue decoration is
            // attached to that new node.
            TSqlAtNameExpr clonedNode = TSql.AtNameExpr(node.Name);

            // Nodes matched by IsFetchStatus get their own issue; every other variable gets the
            // generic unsupported issue placed above, with its source name as the argument.
            if (TSqlToSSAtNameBinding.IsFetchStatus(node))
            {
                EwiProcessor.AddEwiDecoration(clonedNode, ctx, IssueName.FetchStatusCursorImplemented);
            }
            else
            {
                EwiProcessor.AddEwiDecoration(
                    clonedNode,
                    ctx,
                    IssueName.UnsupportedSystemVariableInSnowflake,
                    CommentPos.Above,
                    TSqlSystemVariableUtils.GetSourceName(node));
            }

            return clonedNode;
        }

        private static SqlExpr LowerToNestLevel(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        {
            // TryRecord runs only after every ReadsProcedureDepth condition passes, because &&
            // short-circuits; if it fails, the batch depth check is tried next.
            if (ReadsProcedureDepth(node, ctx)
                && TSqlNestLevelRead.TryRecord(ctx))
            {
                return ReadProcedureDepth(ctx);
            }

            if (ReadsBatchDepth(ctx))
            {
                // Example: a PRINT of the variable in a top-level script, outside any DDL, is
                // emitted as the integer literal 0.
                return Sql.LiteralExpr(Sql.Literal(BatchDepth, LiteralKind.Integer));
            }

            return null;
        }

        private static bool ReadsProcedureDepth(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        {
            // Procedure depth is read only in Transact source and only inside a procedure routine
            // body that has no GOTO and is not a function or a function converted to a procedure.
            // The read must also be outside dynamic SQL, table definitions and unbound cursor
            // queries, with no dynamic executor found by TSqlSessionTableCallGraph.
            return string.Equals(ctx.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase)
                && ctx != null
                && ctx.IsInsideProcedure
                && !ctx.IsInsideProcedureWithAnyGoto
                && !ctx.IsInsideFunction
                && !ctx.IsInsideFunctionConvertedToProcedure
                && TSqlNestLevelRead.IsOutsideDynamicSql(ctx)
                && TSqlToSSAtNameBinding.BindsAsScriptingName(node, ctx)
                && ctx.GetParents().HasOfType<TSqlRoutineBody>(ctx)
                && !SitsInStoredTableDefinition(ctx)
                && !SitsInUnboundCursorQuery(ctx)
                && !TSqlSessionTableCallGraph.HasDynamicExecutor(ctx);
        }

        private static SqlExpr ReadProcedureDepth(TSqlToSnowContext ctx)
        {
            // The nearest enclosing cursor declaration decides the form; without one, the depth is
            // read from the SSC_NESTLEVEL host parameter.
            SqlCursorDeclare declaration = ctx.GetParents().FirstOfType<SqlCursorDeclare>(ctx);

            if (declaration == null)
            {
                return Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)"SSC_NESTLEVEL"));
            }

            // Inside a cursor declaration a "?" placeholder is returned instead, and that same
            // instance is registered as the SSC_NESTLEVEL bind argument under the cursor's key.
            string cursorKey = TSqlToSSCursorBindingUtils.GetCursorKey(declaration.CursorName);
            SqlSingleNameExpr argument = Sql.SingleNameExpr((SqlIdent)"?");
            TSqlToSSCursorBindingUtils.AddBindArgument(ctx, declaration, cursorKey, "SSC_NESTLEVEL", argument);

            return argument;
        }

        private static bool SitsInUnboundCursorQuery(TSqlToSnowContext ctx)
        {
            SqlCursorDeclare declaration = ctx.GetParents().FirstOfType<SqlCursorDeclare>(ctx);

            // True inside a cursor declaration whose bind is not admitted by its decorations, or
            // under any TOP clause ancestor; outside a cursor declaration it is always false.
            return declaration != null
                && (!TSqlDecorations.IsCursorBindAdmitted(declaration, ctx.ItemInstance)
                    || ctx.GetParents().HasOfType<TSqlTopClause>(ctx));
        }

        private static bool SitsInStoredTableDefinition(TSqlToSnowContext ctx)
        {
            // Any column constraint, check constraint, check body or DDL ancestor counts, except
            // CREATE PROCEDURE, so a read inside the procedure's own body is not rejected.
            return ctx.GetParents().Any(ctx, (_, parent) =>
                parent is SqlColumnConstraint
                    || parent is SqlCheckConstraintDefinition
                    || parent is SqlCheckBody
                    || (parent is ISqlDdl && parent is not SqlCreateProcedure));
        }

        private static bool ReadsBatchDepth(TSqlToSnowContext ctx)
        {
            // Batch depth applies only to Transact source outside any procedure and outside
            // dynamic SQL.
            if (!string.Equals(ctx.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase)
                || ctx.IsInsideProcedure
                || !TSqlNestLevelRead.IsOutsideDynamicSql(ctx))
            {
                return false;
            }

            var parents = ctx.GetParents();

            // At least one ancestor must be a DML, control-flow, DECLARE, SET or PRINT statement,
            // and no ancestor may be DDL; otherwise LowerToNestLevel returns null.
            bool ownSessionStatement = parents.Any(ctx, (_, parent) => IsOwnSessionStatement(parent));

            return ownSessionStatement && !parents.HasOfType<ISqlDdl>(ctx);
        }

        private static bool IsOwnSessionStatement(Compound parent)
        {
            return parent is ISqlDml
                || parent is ISqlControlOfFlowStatement
                || parent is SqlDeclareStatement
                || parent is TSqlSetStatement
                || parent is TSqlPrint;
        }

        private SqlExpr LowerToMicrosoftVersion(TSqlToSnowContext ctx)
        {
            // The shifts put major in the top byte and minor in the next, and the build fills the
            // low 16 bits, so build values up to 65535 fit without touching minor.
            int encoded = (MicrosoftVersionMajor << MicrosoftVersionMajorShift)
                | (MicrosoftVersionMinor << MicrosoftVersionMinorShift)
                | MicrosoftVersionBuild;

            // Invariant culture keeps the emitted digits free of culture-specific formatting.
            string literalText = encoded.ToString(System.Globalization.CultureInfo.InvariantCulture);

            SqlLiteralExpr replacementNode = Sql.LiteralExpr(Sql.Literal(literalText, LiteralKind.Integer));

            // The issue carries both the literal and the dotted form, here "16.0.4265".
            EwiProcessor.AddEwiDecoration(
                replacementNode,
                ctx,
                IssueName.PinnedModeGlobalMicrosoftVersionSpoofed,
                CommentPos.Above,
                literalText,
                $"{MicrosoftVersionMajor}.{MicrosoftVersionMinor}.{MicrosoftVersionBuild}");

            return replacementNode;
        }

        private static bool IsNumericRoundAbortBitTest(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        {
            // The node must match IsOptions in Transact source and be a direct child of a
            // SqlLogicalAnd; the mask may sit on either side.
            if (!TSqlToSSAtNameBinding.IsOptions(node)
                || !string.Equals(ctx.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase)
                || ctx.Parent is not SqlLogicalAnd logicalAnd)
            {
                return false;
            }

            SqlExpr left = logicalAnd.Left, right = logicalAnd.Right;

            return (IsNumericRoundAbortMask(left) && IsOptionsOperand(right))
                || (IsOptionsOperand(left) && IsNumericRoundAbortMask(right));
        }

        private static bool IsOptionsOperand(SqlExpr operand)
        {
            return operand is TSqlAtNameExpr atName && TSqlToSSAtNameBinding.IsOptions(atName);
        }

        private static bool IsNumericRoundAbortMask(SqlExpr operand)
        {
            // NumberStyles.None accepts digits only, so "8192" matches while "+8192", " 8192" or a
            // hexadecimal form do not; text that overflows int fails to parse and returns false.
            return operand is SqlLiteralExpr { Literal: { Kind: LiteralKind.Integer } literal }
                && literal.Text is string text
                && int.TryParse(text, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int mask)
                && mask == NumericRoundAbortMask;
        }

        private SqlExpr LowerToNumericRoundAbortOff(TSqlToSnowContext ctx)
        {
            // Only the IsOptions operand is replaced; the AND and its mask literal stay around the
            // new 0.
            SqlLiteralExpr replacementNode = Sql.LiteralExpr(Sql.Literal(NumericRoundAbortOffBit));

            EwiProcessor.AddEwiDecoration(replacementNode, ctx, IssueName.PinnedModeGlobalNumericRoundAbortSpoofed);

            return replacementNode;
        }

        private static SqlExpr LowerToCursorRows(TSqlAtNameExpr node, TSqlToSnowContext ctx)
        {
            TSqlAtNameExpr source = node;

            // Cursor row decorations are read from ctx.OriginalNode when it is a TSqlAtNameExpr,
            // otherwise from the node itself.
            if (ctx.OriginalNode is TSqlAtNameExpr original)
            {
                source = original;
            }

            switch (TSqlDecorations.GetCursorRowsValue(source, ctx.ItemInstance))
            {
                case TSqlCursorRowsValue.MinusOne:
                    // Under a negation the -1 is parenthesized, giving -(-1) instead of --1, which
                    // SQL would read as the start of a line comment.
                    return LowerToMinusOne(ctx.Parent is SqlNegate);
                // A count captured at open is used only when TSqlCursorRowsCapture has a scope;
                // other values, or no scope, return null and fall through to the fallback.
                case TSqlCursorRowsValue.CountAtOpen when TSqlCursorRowsCapture.HasScope(ctx):
                    return TSqlCursorRowsCapture.Read();
            }

            return null;
        }

        private static SqlExpr LowerToMinusOne(bool isNegated)
        {
            SqlNegate replacement = Sql.Negate(Sql.LiteralExpr(Sql.Literal(ForwardOnlyCursorRowsMagnitude)));

            if (isNegated)
            {
                return Sql.ParenthesizedExpr(new SqlExpr[] { replacement });
            }

            return replacement;
        }

        private SqlExpr LowerToCurrentVersion(TSqlToSnowContext ctx)
        {
            // Emits CURRENT_VERSION() with no arguments and always attaches the
            // UnsupportedCurrentVersionInSnowflake issue.
            SqlFunctionExpr replacementNode = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"CURRENT_VERSION"), null);
            
            EwiProcessor.AddEwiDecoration(replacementNode, ctx, IssueName.UnsupportedCurrentVersionInSnowflake);

            return replacementNode;
        }

        private static SqlExpr LowerToSessionId()
        {
            // The result is CAST(CURRENT_SESSION() AS NUMBER(38, 0)), built from the precision and
            // scale constants.
            SqlFunctionExpr currentSessionNode = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"CURRENT_SESSION"), null);

            SfNumberType numberTypeNode = Sf.NumberType(Sql.DataTypeSize(
                Sql.LiteralPrecision(SessionIdPrecision),
                true,
                Sql.LiteralPrecision(SessionIdScale)));

            SqlCastSpecification castNode = Sql.CastSpecification(
                Sql.CastOperand(currentSessionNode),
                Sql.CastTargetType(numberTypeNode));

            return castNode;
        }
    }
}
