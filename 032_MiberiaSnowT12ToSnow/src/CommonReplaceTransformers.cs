/*
 * Three replacers are exported under the AliasReferenceContract contract, and all of them work on
 * an AliasReferenceContext. One matches any compound node: it passes that node and the context's
 * original node to CopyDecorations, then returns the node itself. The other two match derived
 * table factors and qualified name expressions, and they ask the visitor to skip those nodes'
 * children before the base entry logic runs.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using AST = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("AliasReferenceContract", typeof(IExtensibleAstDelegate))]
    public class TdAliasReferencePreserveDecorationsReplacer : TdSingleReplaceAstDelegate<AST.ICompound, AST.ICompound, AliasReferenceContext>
    {
        /// <summary>
        /// This is a fixed offset of 100 above the lowest priority level.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Lowest + 100;

        protected override AST.ICompound NewNode(AST.ICompound node, AliasReferenceContext ctx)
        {
            // The cast throws if the context's original node is not an ICompound. The returned
            // node is the same instance, so only the decoration copy takes effect.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(node, (AST.ICompound)ctx.OriginalNode, true);
            return node;
        }
    }
    [Export("AliasReferenceContract", typeof(IExtensibleAstDelegate))]
    public class TdDerivedTableFactorAliasReferenceReplacer : TdSingleReplaceAstDelegate<SqlDerivedTableFactor, SqlDerivedTableFactor, AliasReferenceContext>
    {
        protected override void EnterNode(SqlDerivedTableFactor node, AliasReferenceContext ctx)
        {
            // The skip request is made before base.EnterNode, so it is already in place when the
            // base handling runs.
            ctx.Visitor.SkipChildren(true);
            base.EnterNode(node, ctx);
        }
    }

    [Export("AliasReferenceContract", typeof(IExtensibleAstDelegate))]
    public class TdMemberAccessAliasReferenceReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlQualifiedNameExpr, AliasReferenceContext>
    {
        protected override void EnterNode(SqlQualifiedNameExpr node, AliasReferenceContext ctx)
        {
            ctx.Visitor.SkipChildren(true);
            base.EnterNode(node, ctx);
        }
    }
}
