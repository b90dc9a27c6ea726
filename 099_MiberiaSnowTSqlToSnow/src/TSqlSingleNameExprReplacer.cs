using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;


namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Transformations for SqlExprName inherited types under T-Sql Mode
    /// In this case TSqlSingleNameExpr
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSingleNameExprReplacer
        : TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExpr, TSqlToSnowContext>
    {
        private readonly TSqlToSnowNameTransformer nameTransformer;

        [ImportingConstructor]
        public TSqlSingleNameExprReplacer(TSqlToSnowNameTransformer nameTransformer)
        {
            this.nameTransformer = nameTransformer;
        }


        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.Normal;


        /// <inheritdoc/>
        protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext context)
        {
            // Names inside an INTO clause are skipped, so an INTO target never goes through the
            // pivot, temporary-table or builtin handling below.
            return !context.GetParents().HasOfType<SqlInto>(context);
        }

        /// <inheritdoc/>
        protected override SqlExpr NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
        {
            SqlExprName singleNameExpr;
            if (ctx is TSqlEmbeddedStatementContext embeddedContext)
            {
                // Compound OR keeps a missing dependency found on an earlier name of the same
                // statement from being cleared by a later one.
                embeddedContext.StatementHasMissingDependencies |=
                    TSqlBindingManager.Instance.HasMissingDependencies(node, embeddedContext.ItemInstance);
            }

            string name = node.GetName();

            // A reference to a pivot output column is resolved through its literal, except as a function argument.
            if (!(ctx.Parent is SqlFunctionExpr) && TSqlPivotOutputColumns.TryResolveReference(node, ctx, out string pivotLiteral))
            {
                singleNameExpr = nameTransformer.TransformPivotColumnReference(node, pivotLiteral);
            }
            else if (name.StartsWith("#"))
            {
                // if its standalone, will need a PUBLIC prefix
                string temporaryTableName = ctx.SessionTableScope.ConvertedTemporaryName(name);
                // When the parent is itself a name node it is assumed to supply the qualifier, so
                // only a standalone temporary table gets the PUBLIC prefix.
                temporaryTableName = ctx.Parent is ISqlName ? temporaryTableName : $"PUBLIC.{temporaryTableName}";
                singleNameExpr = TSqlEmit.Instance.SingleNameExpr(temporaryTableName);
            }
            else
            {
                singleNameExpr = nameTransformer.Transform(node);
            }

            // Runs on the converted name, so the quote check sees the emitted literal rather than
            // the source spelling.
            FlagReservedColumnReference(singleNameExpr, ctx);

            // Wrapping comes last, so the EWI stays attached to the name node rather than to any
            // collation wrapper.
            return TSqlTrailingSpaceCollation.CollateComparedRead(singleNameExpr, ctx);
        }

        // Adds an EWI to a quoted single name that is bound to a builtin instead of the column.
        private void FlagReservedColumnReference(SqlExprName name, TSqlToSnowContext ctx)
        {
            // Parts of a qualified name are left to the qualified-name path.
            if (ctx.Parent is SqlQualifiedNameExprBase)
            {
                return;
            }

            string literal = name.GetName();
            if (!CommonUtils.StartsAndEndsWithDoubleQuotes(literal))
            {
                return;
            }

            if (!TSqlReservedColumnNames.TryGetBuiltinBoundName(literal, out string builtin))
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(name, ctx, (IssueName)1233,
                0, builtin);
        }
    }
}
