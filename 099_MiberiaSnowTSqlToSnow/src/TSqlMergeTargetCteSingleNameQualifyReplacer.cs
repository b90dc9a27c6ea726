/*
 * Qualifies a bare T-SQL column name inside a merge-target common table expression, using either
 * the merge target alias or the qualifier of a joined table. IsApplicable rejects the name when
 * the context has no MergeTargetQualifyAlias or when the name is already part of a qualified name.
 * It then calls TryGetOwner, which walks the parent chain to decide whether qualification is
 * allowed and which table owns the name. The owner reaches NewNode through the local context: null
 * means the merge target alias, and anything else means the joined table's qualifier. Both the
 * qualifier and the column name pass through the injected name transformer.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(DelegateCatalog.TSqlContracts.TSqlToSnow, typeof(IExtensibleAstDelegate))]
    [Export(DelegateCatalog.SyContracts.SyToSnow, typeof(IExtensibleAstDelegate))]
    public class TSqlMergeTargetCteSingleNameQualifyReplacer :
        TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExpr, TSqlToSnowContext, TSqlMergeTargetCteQualifyLocalContext>
    {
        /// <summary>
        /// Converts both the qualifier and the column name into output name form, so the two parts
        /// of the result are transformed the same way.
        /// </summary>
        private readonly TSqlToSnowNameTransformer nameTransformer;

        [ImportingConstructor]
        public TSqlMergeTargetCteSingleNameQualifyReplacer(
            TSqlToSnowNameTransformer nameTransformer)
        {
            this.nameTransformer = nameTransformer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Important;

        protected override bool IsApplicable(
            TSqlSingleNameExpr node,
            TSqlToSnowContext context,
            out TSqlMergeTargetCteQualifyLocalContext localCtx)
        {
            // Resetting to default makes JoinedOwner null, and it sets the out value on every
            // early return.
            localCtx = default;
            if (string.IsNullOrEmpty(context.MergeTargetQualifyAlias))
            {
                return false;
            }

            // A name already inside a qualified name of either dialect would otherwise get a
            // second qualifier.
            if (context.Parent is TSqlQualifiedNameExpr || context.Parent is SqlQualifiedNameExpr)
            {
                return false;
            }

            // TryGetOwner writes straight into the JoinedOwner field of the local context, which
            // NewNode later reads by ref.
            return TryGetOwner(node, context, out localCtx.JoinedOwner);
        }

        protected override SqlExpr NewNode(
            TSqlSingleNameExpr node,
            TSqlToSnowContext ctx,
            ref TSqlMergeTargetCteQualifyLocalContext localCtx)
        {
            // For example, with alias T and no joined owner, a bare name c becomes T.c after both
            // parts are transformed.
            SqlExprName qualifierName = localCtx.JoinedOwner == null
                // The merge target is qualified with its alias.
                ? Sql.SingleNameExpr((SqlIdent)nameTransformer.TransformNameString(
                    ctx.MergeTargetQualifyAlias))
                // A joined table is qualified with its own qualifier.
                : TransformJoinedQualifier(localCtx.JoinedOwner, ctx);

            return Sql.QualifiedNameExpr(
                qualifierName,
                nameTransformer.Transform(node));
        }

        /// <summary>
        /// Determines whether the identifier may be qualified with the merge target alias.
        /// </summary>
        private static bool TryGetOwner(
            TSqlSingleNameExpr node,
            TSqlToSnowContext ctx,
            out MergeTargetCteTable joinedOwner)
        {
            joinedOwner = null;
            // The plain name is used both for the FROM-clause check and for the owner lookup in
            // the scope.
            var name = node.GetName(NameFormat.Plain);
            var parents = ctx.GetParents();

            // The search stops at the enclosing common table expression. An intermediate SELECT
            // that declares the name in its FROM clause, or whose FROM clause cannot be checked,
            // keeps the name unqualified.
            SqlSelectBody currentBody = null;
            bool crossesSelect = false;
            for (int i = 0; i < parents.Count; i++)
            {
                if (parents[i] is SqlCommonTableExpression)
                {
                    break;
                }

                if (parents[i] is SqlSelectBody selectBody)
                {
                    // The first SELECT body met only records itself. Each later body means a
                    // SELECT boundary is crossed, so the body seen before it is checked for a FROM
                    // declaration of the name.
                    if (currentBody != null)
                    {
                        crossesSelect = true;
                        // Both a failed check and a found declaration return false, so the name
                        // keeps its original form.
                        if (!MergeTargetCteScope.TryDeclaresInFrom(
                                currentBody,
                                name,
                                ctx.SymbolResolver,
                                out bool innerFrom) || innerFrom)
                        {
                            return false;
                        }
                    }

                    currentBody = selectBody;
                }
            }

            var scope = ctx.MergeTargetCteScope;
            // With no crossed SELECT and a scope that is null or not a join, the name can only
            // belong to the merge target, so the alias applies without any lookup.
            if (!crossesSelect && scope is not { IsJoin: true })
            {
                return true;
            }

            // From here a join or a crossed SELECT is involved, so the owner must be found in the
            // scope. A missing scope, an unknown name or a null owner all leave the name
            // unqualified.
            if (scope == null || !scope.TryFindOwner(name, out MergeTargetCteTable owner) || owner == null)
            {
                return false;
            }

            // The base table is qualified with the merge target alias, so only a different joined
            // table is passed out as joinedOwner. The comparison is by reference.
            if (!ReferenceEquals(owner, scope.BaseTable))
            {
                joinedOwner = owner;
            }

            return true;
        }

        private SqlExprName TransformJoinedQualifier(
            MergeTargetCteTable owner,
            TSqlToSnowContext ctx)
        {
            // The qualifier comes from the table factor, unquoted when regular and with the temp
            // marker handled by RemoveTemp.
            var qualifier = MergeTargetCteJoinAnalyzer.GetQualifier(
                owner.Factor,
                NameFormat.UnquotedIfRegular | NameFormat.RemoveTemp);

            // A qualifier starting with # is converted through the session table scope. Any other
            // qualifier is rebuilt as a T-SQL single name and transformed like the column name.
            return qualifier.StartsWith("#", StringComparison.Ordinal)
                ? Sql.SingleNameExpr((SqlIdent)ctx.SessionTableScope.ConvertedTemporaryName(qualifier))
                : nameTransformer.Transform(
                    TSqlEmit.Instance.SingleNameExpr(TSqlEmit.Instance.Ident(qualifier)));
        }
    }
}
