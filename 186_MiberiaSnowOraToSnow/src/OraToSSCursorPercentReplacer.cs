/*
 * Turns a named-cursor boolean attribute (such as %ISOPEN, %FOUND or %NOTFOUND) into a Snowflake
 * expression, choosing one of four rewrites in a fixed order. If the node is decorated with a
 * cursor-is-open flag name, that flag is used. Otherwise %ISOPEN on a package cursor becomes a
 * PACKAGE_CURSOR.IS_CURSOR_OPEN call. Otherwise an attribute the utils reject becomes a commented
 * NULL with an EWI, and any remaining attribute becomes a NULL test on the current FOR loop
 * iterator name taken from the context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.PreProcessRules;
using System.ComponentModel.Composition;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCursorPercentReplacer : OraToSSSingleReplaceAstDelegate<OraPlNamedCursorPercentBoolean, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Decides which attributes get the iterator rewrite; NewNode consults it only after the
        /// flag and package-cursor paths have both returned nothing.
        /// </summary>
        private readonly IOraNamedCursorPercentBooleanUtils OraNamedCursorPercentBooleanUtils;
        /// <summary>
        /// Normalizes cursor names when NewNode checks for a package cursor and resolves its key.
        /// </summary>
        private readonly IdentifierConverter proceduralIdentifierConverter;

        [ImportingConstructor]
        public OraToSSCursorPercentReplacer(
            [Import(AllowDefault = true)] IOraNamedCursorPercentBooleanUtils oraNamedCursorPercentBooleanUtils,
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            OraNamedCursorPercentBooleanUtils = oraNamedCursorPercentBooleanUtils;
            this.proceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override SqlExpr NewNode(OraPlNamedCursorPercentBoolean node, OraToSnowContext ctx)
        {
            // A decorated open-flag variable takes precedence over every other rewrite, so the
            // attribute simply reads that variable by name.
            var flag = OraDecorations.GetCursorIsOpenFlag(node, ctx.ItemInstance);
            if (flag != null)
            {
                return CommonUtils.EmitSqlExprName(flag);
            }

            var packageCursorIsOpen = TryBuildPackageCursorIsOpen(node, ctx);
            if (packageCursorIsOpen != null)
            {
                return packageCursorIsOpen;
            }

            if (!OraNamedCursorPercentBooleanUtils.IsNamedCursorPercentBooleanSupported(node))
            {
                return ReplaceNotSupportedCursorAttribute(node, ctx);
            }

            return ReplaceSupportedCursorAttribute(node, ctx);
        }

        /// <summary>
        /// Rewrites %ISOPEN on a package cursor (qualified, or known inside the current package)
        /// into PACKAGE_CURSOR.IS_CURSOR_OPEN('cursor key').
        /// </summary>
        private SqlExpr? TryBuildPackageCursorIsOpen(OraPlNamedCursorPercentBoolean node, OraToSnowContext ctx)
        {
            // Only %ISOPEN has a package rewrite; any other keyword returns null here so NewNode
            // falls through to the support check.
            if (!string.Equals(node.Keyword.Text, "isopen", System.StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            var qualified = NameManipulationUtils.IsQualifiedName(node.NamedCursor);
            // An unqualified name passes only when it is a cursor known inside the current
            // package; other unqualified cursors return null.
            if (!qualified && !OraPackageVariablesTransformationUtils.IsKnownIntraPackageCursor(
                    node.NamedCursor, ctx, proceduralIdentifierConverter))
            {
                return null;
            }

            // Qualified names resolve against the current implicit schema and unqualified ones
            // against the implicit hierarchy name; only the resolved key's text is passed to the
            // call as a string literal.
            string cursorKey = qualified
                ? OraPackageVariablesTransformationUtils.ResolveCursorKey(node.NamedCursor,
                    ctx.CurrentImplicitSchema, proceduralIdentifierConverter).Key
                : OraPackageVariablesTransformationUtils.ResolveCursorKeyIntraPackage(node.NamedCursor,
                    ctx.GetImplicitHierarchyName(), proceduralIdentifierConverter).Key;

            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("PACKAGE_CURSOR.IS_CURSOR_OPEN")),
                Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(Sql.LiteralExpr((SqlLiteral)cursorKey)) }));
        }

        /// <summary>
        /// Rewrites %FOUND/%NOTFOUND as a NULL check on the current FOR loop iterator.
        /// </summary>
        private SqlExpr ReplaceSupportedCursorAttribute(
            OraPlNamedCursorPercentBoolean node,
            OraToSnowContext ctx)
        {
            // Without a FOR loop iterator name the tested value is the NULL literal, so %FOUND
            // yields NULL IS NOT NULL (false) and %NOTFOUND yields NULL IS NULL (true).
            var iterator = string.IsNullOrEmpty(ctx.ForLoopIteratorName)
                ? (SqlExpr)Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))
                : CommonUtils.EmitSqlExprName(ctx.ForLoopIteratorName);

            var found = Sql.NullPredicate(
                iterator,
                Sql.NullPredicateIsNotNull(Sql.NotKeyword()));

            var notFound = Sql.NullPredicate(
                iterator,
                Sql.NullPredicateIsNotNull(null));

            // The keyword match ignores case; any keyword other than found gets the IS NULL form.
            return string.Equals(node.Keyword.Text, "found", System.StringComparison.OrdinalIgnoreCase)
                ? found
                : notFound;
        }


        private SqlExpr ReplaceNotSupportedCursorAttribute(
            OraPlNamedCursorPercentBoolean node,
            OraToSnowContext ctx)
        {
            //Replace the cursor percent boolean function with a null, with a block comment indicating the original function

            var sqlNullExpr = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            // The pretty-printed original attribute is attached as a block comment to the right of
            // the NULL, so the output still shows what was replaced.
            sqlNullExpr = sqlNullExpr.ApplyBlockCommentToSqlNodeRight(
                CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, true, false, null), null);

            // For the keyword isopen the EWI text is %ISOPEN.
            var ewiMessage = "%" + node.Keyword.Text.ToUpper();

            EwiProcessor.AddEwiDecoration(
                    sqlNullExpr,
                    ctx,
                    IssueName.BooleanCursorAttributeIsNotSupported,
                    CommentPos.Inline,
                    ewiMessage);

            return sqlNullExpr;

        }
    }
}
