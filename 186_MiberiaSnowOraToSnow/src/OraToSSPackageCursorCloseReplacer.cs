/*
 * Rewrites a CLOSE statement that names a package cursor into a call to
 * PACKAGE_CURSOR.CLOSE_CURSOR, which takes the cursor's key as a string. CustomIsApplicable
 * accepts only names that are qualified or known intra-package cursors. NewNode then picks one of
 * two key resolvers according to the same qualified test.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSPackageCursorCloseReplacer : OraToSSSingleReplaceAstDelegate<SqlCloseStatement, SfStat, OraToSnowContext>
    {
        /// <summary>
        /// The same converter goes to both key resolvers and to the intra-package check, so
        /// applicability and key building treat identifiers alike.
        /// </summary>
        private readonly IdentifierConverter proceduralIdentifierConverter;

        [ImportingConstructor]
        public OraToSSPackageCursorCloseReplacer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            this.proceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool CustomIsApplicable(SqlCloseStatement node, OraToSnowContext context)
        {
            // CLOSE statements whose value is not a plain name are never rewritten.
            if (!(node.Value is SqlCloseStatementName name))
                return false;

            // Handle qualified names OR known intra-package cursor names
            return NameManipulationUtils.IsQualifiedName(name.Name) || IsKnownIntraPackageCursor(name.Name, context);
        }

        protected override SfStat NewNode(SqlCloseStatement node, OraToSnowContext ctx)
        {
            var name = (SqlCloseStatementName)node.Value;

            string cursorKey;
            // An unqualified name reaches here only as a known intra-package cursor, so its key is
            // built from the current implicit hierarchy name. A qualified name is resolved against
            // the current implicit schema. Only the third tuple element, the key, is kept.
            if (!NameManipulationUtils.IsQualifiedName(name.Name))
            {
                // Known intra-package cursor → build key from current package
                (_, _, cursorKey) = OraPackageVariablesTransformationUtils
                    .ResolveCursorKeyIntraPackage(name.Name, ctx.GetImplicitHierarchyName(), proceduralIdentifierConverter);
            }
            else
            {
                // Explicitly qualified → build key from given package.name
                (_, _, cursorKey) = OraPackageVariablesTransformationUtils
                    .ResolveCursorKey(name.Name, ctx.CurrentImplicitSchema, proceduralIdentifierConverter);
            }

            // The key is passed as a string literal, so the emitted call names the cursor instead
            // of referencing a variable.
            return Sf.Stat(
                Sql.Call(
                    Sql.RoutineInvocation(
                        Sql.SimpleName("PACKAGE_CURSOR.CLOSE_CURSOR"),
                        Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(Sql.LiteralExpr(cursorKey)) }))));

        }

        private bool IsKnownIntraPackageCursor(ISqlName name, OraToSnowContext ctx) =>
            OraPackageVariablesTransformationUtils.IsKnownIntraPackageCursor(name, ctx, proceduralIdentifierConverter);
    }
}
