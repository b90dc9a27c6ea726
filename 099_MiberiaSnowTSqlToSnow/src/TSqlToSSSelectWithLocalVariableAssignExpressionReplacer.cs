/*
 * Rewrites the body of a SELECT that assigns local variables (SELECT @a = expr, ...) into a SELECT
 * ... INTO form. Each assignment column contributes its value as an output column and its variable
 * as an INTO target, and non-assignment columns are dropped. Each value may be adjusted for XML
 * implicit conversion, raw XML text storage, expansion of += and character-width truncation. Where
 * the pre-transform body has an assignment at the same column position, its variable and
 * expression are used. A SET ROWCOUNT limit of literal 1 adds null-ordering clauses and a LIMIT,
 * and warning decorations are attached for ignored row counts, one-by-one inserts and nested
 * queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;
using ComponentModel = System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [ComponentModel.Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [ComponentModel.Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSSelectWithLocalVariableAssignExpressionReplacer : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
    {
        /// <summary>
        /// Argument text for the not-supported warning raised when an assignment list holds a
        /// nested query.
        /// </summary>
        private const string NestedQueryInAssignmentList = "A NESTED QUERY IN THE ASSIGNMENT LIST OF A SELECT ... INTO";
        public override PriorityLevel SCPriority => PriorityLevel.Level1;

        /// <summary>
        /// Applies only in script migration, when the parent SELECT is not one for which
        /// ShouldTransformISqlSelectToAssign holds, and when at least one column is a
        /// local-variable assignment.
        /// </summary>
        protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext context)
        {
            var parentSelect = context.Parent as SqlSelect;
            var assignmentSelect = parentSelect != null && !parentSelect.ShouldTransformISqlSelectToAssign(context.ItemInstance);
            return context.ShouldMigrateToSnowScript && assignmentSelect && node.Columns.Any(column => column is TSqlLocalVariableAssignExpression);
        }

        protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx)
        {
            // Values and targets are filled in lockstep, so the n-th output column pairs with the
            // n-th INTO variable.
            var columns = new SequenceBuilder<SqlExpr, SqlComma>();
            var args = new SequenceBuilder<SqlArgumentBase, SqlComma>();
            var originalBody = ResolveOriginalSelectBody(ctx, node);
            // Set when a += cannot be expanded because of its FROM source, which later triggers
            // the one-by-one insert warning.
            var ewi = false;
            var originalSelect = ResolveOriginalSelect(ctx);

            // Only assignment columns are copied through; any other column is omitted from the
            // rebuilt select list.
            for (int i = 0; i < node.Columns.Count; i++)
            {
                if (node.Columns[i] is TSqlLocalVariableAssignExpression item)
                {
                    var expression = item.Expression;
                    string variableName = null;
                    if (item.Variable is ISqlName variableNameName)
                    {
                        variableName = variableNameName.GetName(NameFormat.Constant);
                        // The variable's stored string template is removed from the context, keyed
                        // by the name without its @, because this SELECT overwrites the variable.
                        ctx.VariableStringTemplates.Remove(NameManipulationUtils.RemoveAtCharacterFromName(variableNameName));
                    }
                    TSqlLocalVariableAssignExpression originalItem = null;
                    // The original column is matched purely by position, and only if it exists and
                    // is also an assignment; otherwise the transformed expression stands in for
                    // it.
                    if (originalBody is not null && i < originalBody.Columns.Count && originalBody.Columns[i] is TSqlLocalVariableAssignExpression originalColumn)
                    {
                        originalItem = originalColumn;
                    }
                    var valueTarget = originalItem?.Expression ?? expression;
                    expression = TSqlXmlImplicitConversion.WrapTransformedValue(expression, valueTarget, ctx, variableName);

                    // The width used for truncation is the assigned value for a plain =, is set
                    // below for a +=, and stays null in every other case.
                    SqlExpr resultWidth = null;
                    if (item.Operator.Kind == Transact.Sql.Ast.Operator.Assignment)
                    {
                        resultWidth = valueTarget;
                    }
                    if (originalItem is not null && originalItem.IsXmlRawTextSelectStore(ctx.ItemInstance))
                    {
                        expression = TSqlXmlRawTextStoreRendering.RenderAsText(expression, ctx);
                    }

                    // += is expanded only without an INTO clause, and with a FROM clause only when
                    // the function pattern is not a self-add-assignment function.
                    if (ExpandsAddAssignment(node, ctx) && item.Operator.Kind == Transact.Sql.Ast.Operator.AddAssignment)
                    {
                        var left = item.Variable;
                        if (left is not null)
                        {
                            var foldTarget = originalItem?.Variable ?? left;
                            var right = originalItem?.Expression ?? valueTarget;

                            // With a FROM clause, only character or numeric additions are
                            // expanded; any other case is left unexpanded and flagged.
                            if (node.FromClause is null || TSqlPlusSemantics.IsCharacterOrNumericAddAssignment(foldTarget, left, right, expression, originalSelect, ctx))
                            {
                                expression = TSqlPlusSemantics.BuildAddAssignment(foldTarget, left, right, expression, ctx, EwiProcessor, false);
                                if (!IsLoweredToRowLoop(ctx))
                                {
                                    // Outside a row loop, the width becomes the sum of target and
                                    // value; for example, @s += col is truncated against the width
                                    // of @s + col.
                                    resultWidth = Sql.Plus(foldTarget, right);
                                }
                            }
                            else
                            {
                                ewi = true;
                            }
                        }
                    }
                    // The storage name comes only from the original variable, so it is null when
                    // no original column matched.
                    var storageName = (originalItem?.Variable as ISqlName)?.GetName(NameFormat.Constant);
                    expression = TSqlCharacterStoreTruncation.WrapStoredValue(expression, resultWidth, storageName, ctx, originalSelect);

                    columns.Add(expression);
                    args.Add(Sql.Argument(item.Variable));
                }
            }
            var into = Sql.Into(args.Build());
            // A limit decorated on the transformed body wins over one on the original body.
            var rowcountLimit = GetRowcountLimit(node, originalBody, ctx);
            var isRowcountOne = TSqlSetRowcountUtils.IsLiteralLimitOne(rowcountLimit);
            var clauses = new List<SqlSelectBodyClause>(node.SelectBodyClauses);

            if (isRowcountOne)
            {
                // The clauses are rebuilt from the node's clauses with T-SQL null ordering, which
                // replaces the plain copy.
                clauses = TSqlRowLimitQualifyBuilder.WithTSqlNullOrderingOnClauses(node.SelectBodyClauses, ctx);
            }

            // Inside a string built for EXECUTE, INTO is added only if every assigned variable is
            // declared within that dynamic block.
            if (!ctx.IsStringForExecuteStatement || AssignsOnlyStringLocals(node, ctx))
            {
                clauses.Insert(0, into);
            }

            if (isRowcountOne)
            {
                // LIMIT is appended after all other clauses, while INTO always sits first.
                clauses.Add(Sf.Limit(rowcountLimit));
            }

            var selectBody = Sql.SelectBody(node.StartOptions, columns.Build(), Sequence.Create(clauses));
            // The row count is reported as ignored unless the row-dependent lowering counts the
            // picked row itself.
            if (isRowcountOne && !CountsPickedRow(ctx))
            {
                EwiProcessor.AddEwiDecoration(selectBody, ctx, IssueName.SetRowcount1Ignored);
            }
            if (ewi && !IsLoweredToRowLoop(ctx))
            {
                EwiProcessor.AddEwiDecoration(selectBody, ctx, IssueName.InsertOneByOne, args: [$"SELECT"]);
            }
            if (TSqlSelectAssignmentIntoSupport.HasNestedQueryInAssignments(node))
            {
                EwiProcessor.AddEwiDecoration(selectBody, ctx, IssueName.NotSupportedYet, args: [NestedQueryInAssignmentList]);
            }

            return selectBody;
        }

        /// <summary>
        /// Returns null when neither the transformed body nor the original body is a T-SQL body
        /// that carries a row-count decoration.
        /// </summary>
        private static SqlExpr GetRowcountLimit(SqlSelectBody node, SqlSelectBody originalBody, TSqlToSnowContext ctx)
        {
            if (node is TSqlSelectBody transformedBody
                && TSqlDecorations.GetRowcountLimit(transformedBody, ctx.ItemInstance) is { } transformedLimit)
            {
                return transformedLimit;
            }

            return originalBody is TSqlSelectBody originalTransactBody
                ? TSqlDecorations.GetRowcountLimit(originalTransactBody, ctx.ItemInstance)
                : null;
        }

        // The SELECT-assignment lowering owns the SET ROWCOUNT limit, so that
        // SET ROWCOUNT 1 is a valid behavior, not an ignored no-op.
        private static bool CountsPickedRow(TSqlToSnowContext ctx)
        {
            // All three must hold: the parent is a SELECT, it has a row counter, and it is lowered
            // as a row-dependent assignment.
            return ctx.Parent is SqlSelect originalSelect
                && TSqlDecorations.GetRowcountRowCounter(originalSelect, ctx.ItemInstance) is not null
                && TSqlDecorations.IsRowDependentSelectAssignment(originalSelect, ctx.ItemInstance);
        }

        private static bool ExpandsAddAssignment(SqlSelectBody node, TSqlToSnowContext ctx)
            => node.IntoClause is null && (
                node.FromClause is null
                || ctx.FunctionPattern is not { IsSelfAddAssignmentFunction: true });

        /// <summary>
        /// Outside a dynamic SQL string block, this always returns false.
        /// </summary>
        private static bool AssignsOnlyStringLocals(SqlSelectBody node, TSqlToSnowContext ctx)
        {
            if (!ctx.IsInsideDynamicSqlStringBlock)
            {
                return false;
            }

            // Names are compared without regard to case and without a leading @, combining
            // executed parameters (only when emitted as a block) with the block's declared locals.
            var declared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var executedParameters = ctx.ExecutedStringParameters;
            if (executedParameters?.IsEmittedAsBlock == true)
            {
                declared.UnionWith(executedParameters.Names.Select(name => name.TrimStart('@')));
            }

            foreach (var declaration in ctx.AnonymousBlockDeclarations ?? [])
            {
                if (declaration.Item is SqlLocalVariableDeclare localVariableDeclare)
                {
                    declared.UnionWith(localVariableDeclare.VariablesNames.Names.Select(name => name.GetName(NameFormat.NoDot)));
                }
            }

            // All is true on an empty sequence, so a body with no assignment columns counts as
            // assigning only declared locals.
            return node.Columns.OfType<TSqlLocalVariableAssignExpression>()
                .All(assignment => assignment.Variable is ISqlName variableName
                    && declared.Contains(NameManipulationUtils.RemoveAtCharacterFromName(variableName)));
        }

        private static bool IsLoweredToRowLoop(TSqlToSnowContext ctx)
            => ctx.Parent is SqlSelect originalSelect
                && TSqlDecorations.IsRowDependentSelectAssignment(originalSelect, ctx.ItemInstance);

        /// <summary>
        /// Prefers the SELECT extracted from an original statement, then an original SELECT, then
        /// the parent SELECT, and may return null.
        /// </summary>
        private static SqlSelect ResolveOriginalSelect(TSqlToSnowContext ctx)
        {
            if (ctx.OriginalNode is TSqlStat originalStat
                && TSqlSelectVariableAssignExpressionReplacer.TryGetSelect(originalStat, out var select))
            {
                return select;
            }

            return ctx.OriginalNode as SqlSelect ?? ctx.Parent as SqlSelect;
        }

        private static SqlSelectBody ResolveOriginalSelectBody(TSqlToSnowContext ctx, SqlSelectBody node)
        {
            if (ctx.OriginalNode is TSqlStat originalStat
                && TSqlSelectVariableAssignExpressionReplacer.TryGetSelect(originalStat, out var select))
            {
                return select.SelectBody;
            }

            if (ctx.OriginalNode is SqlSelect originalSelect)
            {
                return originalSelect.SelectBody;
            }

            if (ctx.GetOriginalNode() is SqlSelectBody originalBody)
            {
                return originalBody;
            }

            // The final fallback is the transformed node itself, in which case each column is
            // matched against itself.
            return node;
        }
    }
}
