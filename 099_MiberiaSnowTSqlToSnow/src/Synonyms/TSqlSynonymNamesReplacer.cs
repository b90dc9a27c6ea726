/*
 * Rewrites references to synonyms into the object names that the imported synonym manager maps
 * them to, through three delegates exported for both the "TSql->Snow" and "Sy->Snow" pipelines at
 * second priority. Each delegate upper-cases the node's full name, asks the manager whether it
 * applies, and, if so, builds a new name or name-expression node from the manager's mapped name. A
 * recognised member-access expression keeps the visitor out of its children, and a SqlName nested
 * in another SqlName is ignored, so each compound name is looked up as one unit rather than piece
 * by piece.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Synonyms
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSynonymNamesReplacer : TSqlSingleReplaceAstDelegate<SqlName, SqlName, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Second;

        [ImportingConstructor]
        public TSqlSynonymNamesReplacer([Import(AllowDefault = true)] ITSqlSynonymTransformerManager synonymTransformer)
        {
            SynonymTransformer = synonymTransformer;
        }

        private readonly ITSqlSynonymTransformerManager SynonymTransformer;

        protected override bool IsApplicable(SqlName node, TSqlToSnowContext context)
        {
            // A name that sits inside another name is only a fragment of a larger name, so it is
            // not looked up here and the enclosing node decides the replacement.
            if (context.Parent is SqlName)
            {
                return false;
            }

            // IsApplicable and NewNode build the same upper-cased full name, so any name accepted
            // here is the key that GetOriginalObjectName resolves below.
            return SynonymTransformer.IsApplicable(node.GetName(NameFormat.UpperFull), context);
        }

        protected override SqlName NewNode(SqlName node, TSqlToSnowContext ctx)
        {
            string originalName = node.GetName(NameFormat.UpperFull);
            // The manager's mapped name replaces the synonym, and the emitted node takes the place
            // of the original in the tree.
            string finalName = SynonymTransformer.GetOriginalObjectName(originalName, ctx);
            return CommonUtils.EmitSqlName(finalName);
        }
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSynonymQualifiedNameExprReplacer : TSqlSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExprName, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Second;

        [ImportingConstructor]
        public TSqlSynonymQualifiedNameExprReplacer([Import(AllowDefault = true)] ITSqlSynonymTransformerManager synonymTransformer)
        {
            SynonymTransformer = synonymTransformer;
        }

        private readonly ITSqlSynonymTransformerManager SynonymTransformer;

        protected override void BeforeChildren(SqlMemberAccessExpr node, TSqlToSnowContext ctx)
        {
            // When the partial full name is a known synonym, its child nodes are not visited, so
            // their parts are never replaced on their own before this node is.
            if (SynonymTransformer.IsApplicable(node.GetName(NameFormat.PartialFull), ctx))
            {
                ctx.Visitor.SkipChildren();
            }

            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(SqlMemberAccessExpr node, TSqlToSnowContext context)
        {
            return SynonymTransformer.IsApplicable(node.GetName(NameFormat.UpperFull), context);
        }

        protected override SqlExprName NewNode(SqlMemberAccessExpr node, TSqlToSnowContext ctx)
        {
            string originalName = node.GetName(NameFormat.UpperFull);
            string finalName = SynonymTransformer.GetOriginalObjectName(originalName, ctx);
            // The replacement is a name expression rather than a member access, so the node type
            // in the tree changes when a synonym is matched.
            return CommonUtils.EmitSqlExprName(finalName);
        }
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSynonymSingleNameExprReplacer: TSqlSingleReplaceAstDelegate<SqlSingleNameExpr,SqlExprName,TSqlToSnowContext>
    {

        public override PriorityLevel SCPriority => PriorityLevel.Second;

        [ImportingConstructor]
        public TSqlSynonymSingleNameExprReplacer([Import(AllowDefault =true)] ITSqlSynonymTransformerManager synonymTransformer)
        {
            SynonymTransformer = synonymTransformer;
        }


        private readonly ITSqlSynonymTransformerManager SynonymTransformer;

        protected override bool IsApplicable(SqlSingleNameExpr node, TSqlToSnowContext context)
        {
            // Bare single names go through the same manager check, so unqualified synonym
            // references are rewritten as well as qualified ones.
            return SynonymTransformer.IsApplicable(node.GetName(NameFormat.UpperFull), context);
        }

        protected override SqlExprName NewNode(SqlSingleNameExpr node, TSqlToSnowContext ctx)
        {
            string originalName = node.GetName(NameFormat.UpperFull);
            string finalName = SynonymTransformer.GetOriginalObjectName(originalName, ctx);
            return CommonUtils.EmitSqlExprName(finalName);
        }
    }
}
