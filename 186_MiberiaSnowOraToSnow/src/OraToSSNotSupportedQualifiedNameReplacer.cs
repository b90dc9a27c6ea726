/*
 * Rewrites dotted member-access expressions by trying five translations in turn: a routine-local
 * name marked as self-qualified, a reference whose label qualifier is to be stripped, a JSON
 * object type member access, a PLJSON member access, and finally the not-supported-type manager.
 * CustomIsApplicable tests the same conditions in the same order that ReplaceNode then acts on, so
 * the first match decides the output.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSNotSupportedQualifiedNameReplacer : OraToSSSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Handles the last case in both the applicability test and the replacement.
        /// </summary>
        readonly NotSupportedTypeExpressionManager NotSupportedTypeManager;

        [ImportingConstructor]
        public OraToSSNotSupportedQualifiedNameReplacer(
            [Import(AllowDefault = true)] NotSupportedTypeExpressionManager notSupportedTypeManager)
        {
            this.NotSupportedTypeManager = notSupportedTypeManager;
        }

        protected override bool CustomIsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
            => OraDecorations.GetDecorationSelfQualifiedRoutineLocal(node, context.ItemInstance)
                || OraDecorations.GetLabelQualifierStripTarget(node, context.ItemInstance) != null
                || OraJsonObjectTypeApiUtils.TryTranslateMemberAccess(node, context, out _)
                || OraPljsonApiUtils.TryTranslateMemberAccess(node, context, out _)
                || this.NotSupportedTypeManager.IsApplicable(node, context);

        protected override bool ReplaceNode(SqlMemberAccessExpr node, OraToSnowContext ctx, out SqlExpr result)
        {
            if (OraDecorations.GetDecorationSelfQualifiedRoutineLocal(node, ctx.ItemInstance))
            {
                // Keeps only the member identifier and drops the qualifier, so a reference like
                // proc.x becomes x.
                var simpleName = Sql.SingleNameExpr((SqlIdent)node.Member.GetName(NameFormat.Identifier));
                // As a PL/SQL assignment target the bare name is used; anywhere else it becomes a
                // host parameter reference.
                if (ctx.Parent is Miberia.Ora.Sql.Ast.OraPlExpressionTarget)
                {
                    result = simpleName;
                }
                else
                {
                    result = Sql.HostParameterName(simpleName);
                }
                return true;
            }

            // Gives the dotted replacement text, or null when the node carries no stripping
            // decoration.
            string strippedTarget = OraDecorations.GetLabelQualifierStripTarget(node, ctx.ItemInstance);
            if (strippedTarget != null)
            {
                result = this.BuildStrippedReference(strippedTarget);
                // The rebuilt reference becomes a host parameter only when the binding manager
                // marks the original node as a binding.
                if (OraBindingManager.Instance.IsBinding(node, ctx.ItemInstance))
                {
                    result = Sql.HostParameterName(result);
                }

                return true;
            }

            if (OraJsonObjectTypeApiUtils.TryTranslateMemberAccess(node, ctx, out result))
            {
                return true;
            }

            if (OraPljsonApiUtils.TryTranslateMemberAccess(node, ctx, out result))
            {
                return true;
            }

            // Reached only after the four earlier translations decline; the manager's answer
            // becomes the result.
            return this.NotSupportedTypeManager.Replace(node, ctx, out result);
        }

        /// <summary>
        /// Splits the target on dots and nests member accesses from the left: "a.b.c" gives a, then
        /// a.b, then (a.b).c. Text without a dot yields just the single name.
        /// </summary>
        private SqlExpr BuildStrippedReference(string target)
        {
            string[] parts = target.Split('.');
            SqlExpr current = Sql.SingleNameExpr((SqlIdent)parts[0]);
            for (int i = 1; i < parts.Length; i++)
            {
                current = Sql.MemberAccessExpr(current, Sql.SimpleName((SqlIdent)parts[i]));
            }

            return current;
        }
    }
}
