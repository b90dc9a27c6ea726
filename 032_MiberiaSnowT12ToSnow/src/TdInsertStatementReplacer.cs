/*
 * Rewrites INSERT INTO statements from the T12 syntax tree into the Snow target form. Before
 * children are visited, BeforeChildren registers the target table name and checks whether the
 * target is a view; the referenced table's name is kept in the per-node context for
 * ReplaceTopLevel. IsApplicable admits only three body shapes. ReplaceTopLevel dispatches to one
 * transform per shape, each of which copies the statement around a rebuilt body. Afterwards it
 * reports any modifier dropped between the original and the result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using SelveDor.Lineage;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System.ComponentModel.Composition;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.AnsiSql.AST.SqlInsertStatement,
    Miberia.AnsiSql.AST.SqlInsertStatement,
    Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext,
    Miberia.Snow.T12ToSnow.InsertContextStruct>;
using static Miberia.T12Data.Sql.Ast.TdExpressionSequence;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported under the "T12-&gt;SqlSnow" contract as an IExtensibleAstDelegate, so composition
    /// discovers this replacer alongside the other delegates for that contract.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdInsertStatementReplacer : TdBaseTopLevelQueryAstDelegate<
        SqlInsertStatement,
        SqlInsertStatement,
        InsertContextStruct>
    {
        /// <summary>
        /// Supplied by the importing constructor; BeforeChildren records each insert's target name
        /// in it.
        /// </summary>
        internal readonly IKnownTableNamesHelper KnownTableNamesHelper;

        public override PriorityLevel SCPriority => PriorityLevel.Maximum_Level;


        [ImportingConstructor]
        public TdInsertStatementReplacer(
            [Import(AllowDefault = true)] IKnownTableNamesHelper knownTableNamesHelper
            ) : base()
        {
            KnownTableNamesHelper = knownTableNamesHelper;
        }

        /// <summary>
        /// The view lookup must finish before base.BeforeChildren runs, because ReplaceTopLevel
        /// later reads localCtx.TableReferenceName. The helper is given null when the body is not
        /// an into-body or the target is not a plain name.
        /// </summary>
        protected override void BeforeChildren(SqlInsertStatement node, T12ToSnowReplacerContext ctx, ref InsertContextStruct localCtx)
        {
            KnownTableNamesHelper.AddKnownTableName((node.Body as SqlInsertIntoBody)?.InsertionTarget is SqlInsertionTargetName target ? target.InsertionTarget : null, ctx);
            localCtx.TableReferenceName = GetTableReference(node, ctx);
            base.BeforeChildren(node, ctx, ref localCtx);
        }

        protected override bool IsApplicable(SqlInsertStatement node, T12ToSnowReplacerContext context, out InsertContextStruct localCtx)
        {
            // The base check runs first and also produces localCtx through its out parameter, so
            // the local context is set even when this method returns false.
            if (!base.IsApplicable(node, context, out localCtx))
            {
                return false;
            }

            // Only the column-list SELECT, the column-list VALUES and the bare VALUES forms are
            // accepted; every other body is left to other delegates.
            if (node.Body is SqlInsertIntoBody ib
                && ib.InsertBody.Value is
                    TdInsertColumnsSelect or
                    TdInsertColumnsValuesSequence or
                    TdInsertValuesSequence)
                return true;
            return false;
        }

        protected override bool ReplaceTopLevel(SqlInsertStatement node, T12ToSnowReplacerContext ctx, ref InsertContextStruct localCtx, out SqlInsertStatement result)
        {
            // The cast relies on IsApplicable having accepted only SqlInsertIntoBody bodies.
            SqlInsertIntoBody originalIntoBody = (SqlInsertIntoBody)node.Body;

            // A non-empty TableReferenceName means the target resolved to a view, so the insert is
            // redirected to the view's reference table instead of the original target.
            var insertionTarget = !String.IsNullOrEmpty(localCtx.TableReferenceName) ?
                SetTableReferenceForView(ctx, localCtx.TableReferenceName) :
                originalIntoBody.InsertionTarget;

            // Comments attached to the INTO keyword are carried onto the new target, since the
            // rebuilt body emits its own keywords.
            insertionTarget = CommentUtils.PreserveKeywordComments(originalIntoBody.Into.Value, insertionTarget);
            var insertBody = originalIntoBody.InsertBody.Value;
            // Both conditions must hold: the statement binds an untyped record field, and the
            // values are select-list values. Either transform below may then switch to a SELECT
            // form.
            bool valuesBindUntypedRecordField = node.ValuesBindUntypedRecordField(ctx.ItemInstance) && TdForLoopRecordField.AreSelectListValues(TdForLoopRecordField.ValuesOf(insertBody));

            // The default arm handles TdInsertValuesSequence, the only remaining shape
            // IsApplicable allows.
            result = insertBody switch
            {
                TdInsertColumnsSelect entry => TransformIfTdInsertColumnsSelect(node, originalIntoBody, entry, ctx, insertionTarget),
                TdInsertColumnsValuesSequence entry => TransformIfTdInsertColumnsValuesSequence(node, originalIntoBody, entry, ctx, insertionTarget, valuesBindUntypedRecordField),
                _ => TransformInsertWithTdInsertValuesSequence(node, originalIntoBody, ctx, insertionTarget, valuesBindUntypedRecordField),
            };

            // Compares the original node with the rewritten one, so it has to run after the result
            // is built.
            TdIsolatedLoadingDiagnostics.ReportDroppedModifier(EwiProcessor, node, result, ctx);

            return true;
        }

        /// <summary>
        /// A null sequence yields false because null == true is false. An empty sequence yields
        /// true because All is vacuously true.
        /// </summary>
        private bool AreAllExprSlqEql(Sequence<SqlExpr, SqlComma>? sequence)
        {
            return sequence?.All(x => x is SqlEql) == true;
        }

        /// <summary>
        /// Splits each "column = value" pair into a column list and a value list. For example,
        /// VALUES (a = 1, b = 2) becomes the columns (a, b) with the values (1, 2).
        /// </summary>
        private SqlInsertValuesConstructor CreateColumnsWithValuesExpr(TdInsertValuesSequence? body)
        {
            List<SqlExpr> valuesColumnList = [];

            List<SqlExpr> valuesColumns = [];

            if (body != null)
            {
                // The cast in the foreach expects every expression to be SqlEql, which
                // AreAllExprSlqEql checks before this method is called.
                foreach (SqlEql sqlExpr in body.ValuesSequence.Expressions)
                {
                    valuesColumnList.Add(sqlExpr.Right);
                    valuesColumns.Add(sqlExpr.Left);
                }
            }

            return Sql.InsertValuesConstructor(Sql.InsertColumnList(valuesColumns), null, true, valuesColumnList, true, null);
        }

        /// <summary>
        /// Marks each column-name expression so the binder does not bind it; a null sequence is
        /// ignored.
        /// </summary>
        private void DecorateColumnNames(IEnumerable<SqlExpr> sequence, T12ToSnowReplacerContext ctx)
        {
            if (sequence == null) return;

            foreach (var expr in sequence)
            {
                Decorations.SetDecorationDontBind(expr, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Returns the reference table of the view named by the insert target, or null when the
        /// target is not a plain name, has no qualified name, or does not resolve to a view symbol.
        /// </summary>
        private string? GetTableReference(SqlInsertStatement insert, T12ToSnowReplacerContext ctx)
        {
            if ((insert.Body as SqlInsertIntoBody)?.InsertionTarget != null)
            {
                var targetName = ((insert.Body as SqlInsertIntoBody)?.InsertionTarget as SqlInsertionTargetName)?.InsertionTarget.GetName(NameFormat.FullQualifiedName);
                if (!string.IsNullOrEmpty(targetName))
                {
                    try
                    {
                        IViewSymbol? symbol = ctx.GetSymbol<IViewSymbol>(targetName);
                        if (symbol != null)
                        {
                            return symbol.ReferenceTableName;
                        }
                    }
                    catch (InvalidCastException)
                    {
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// The reference table string is turned into a name and then requalified by TdNameProvider,
        /// using the context's custom schema, database and qualification settings.
        /// </summary>
        private SqlInsertionTarget SetTableReferenceForView(T12ToSnowReplacerContext ctx, string tableReferenceName)
        {
            SqlName name = CommonUtils.EmitSqlName(
                 tableReferenceName
            );

            name = new TdNameProvider(ctx.CustomSchemaName, ctx.CustomDatabaseName, ctx.CustomSchemaNameFromTag, ctx.UseExistingNameQualification, ctx.DisplaceDatabaseAsSchema).GetNewName(name, false);

            return Sql.InsertionTargetName(
                name);
        }

        /// <summary>
        /// Keeps the INSERT ... (columns) SELECT shape and only marks the column names as unbound
        /// before copying the entry.
        /// </summary>
        private SqlInsertStatement TransformIfTdInsertColumnsSelect(SqlInsertStatement originalNode, SqlInsertIntoBody originalIntoBody, TdInsertColumnsSelect entry, T12ToSnowReplacerContext ctx, SqlInsertionTarget insertionTarget)
        {
            DecorateColumnNames(entry.ColumnNamesSequence.Value?.ColumnNames, ctx);


            return originalNode.Copy(
                Sql.InsertStartKeyword(),
                originalIntoBody.Copy(
                    true,
                    insertionTarget,
                    entry.Copy(
                        null,
                        null,
                        null,
                        ctx),
                    ctx
                ),
            ctx);
        }
        /// <summary>
        /// Columns and values are paired by position. A JSON-typed column gets its value wrapped as
        /// PARSE_JSON(value), which forces a SELECT form. For example, INSERT INTO t (j, n) VALUES
        /// ('{}', 1) with j typed Json becomes INSERT INTO t (j, n) SELECT PARSE_JSON('{}'), 1.
        /// </summary>
        private SqlInsertStatement TransformIfTdInsertColumnsValuesSequence(SqlInsertStatement originalNode, SqlInsertIntoBody originalIntoBody, TdInsertColumnsValuesSequence entry, T12ToSnowReplacerContext ctx, SqlInsertionTarget insertionTarget, bool valuesBindUntypedRecordField)
        {
            var columns = entry.ColumnNamesSequence.ColumnNames.ToArrayList();
            var values = entry.ValuesSequence.Expressions.ToArrayList();
            bool requireSelectClause = valuesBindUntypedRecordField;
            for (var i = 0; i < columns.Count; i++)
            {
                var datatype = TdTypeSolver.Instance.GetType(columns[i], key => ctx.SymbolResolver.GetSymbol(key));
                if (datatype != null && datatype.Name.Equals("Json", StringComparison.OrdinalIgnoreCase))
                {
                    requireSelectClause = true;
                    var originalValue = values[i];
                    values[i] = Sql.FunctionExpr(Sql.SingleNameExpr("PARSE_JSON"),
                            Sql.ArgumentList(
                                new List<SqlArgumentBase>() {
                                    Sql.Argument(originalValue)
                                }));
                }
                // Any single value that InsertValuesUtils says cannot stay in a VALUES list also
                // switches the whole insert to SELECT.
                if (InsertValuesUtils.ShouldInsertWithSelectClause(values[i], ctx.UdfManager))
                {
                    requireSelectClause = true;
                }
            }
            if (requireSelectClause)
            {
                var selectExpressions = Td.InsertColumnsSelect(Sql.Select(Sql.SelectBody(null, values, null)), entry.ColumnNamesSequence);

                return originalNode.Copy(Sql.InsertStartKeyword(),
                    originalIntoBody.Copy(
                        true,
                        insertionTarget,
                        selectExpressions,
                        ctx
                    ), ctx);
            }

            // Column names are marked unbound only on the plain VALUES path; the SELECT path
            // passes the original column sequence through unchanged.
            DecorateColumnNames(entry.ColumnNamesSequence.ColumnNames, ctx);
            return originalNode.Copy(Sql.InsertStartKeyword(), originalIntoBody.Copy(
                    true,
                    insertionTarget,
                    entry.Copy(null, null, ctx),
                    ctx
                ), ctx);
        }

        private SqlInsertStatement TransformInsertWithTdInsertValuesSequence(SqlInsertStatement originalNode, SqlInsertIntoBody originalIntoBody, T12ToSnowReplacerContext ctx, SqlInsertionTarget insertionTarget, Boolean valuesBindUntypedRecordField)
        {
            var tdInsertValuesSequenceBody = originalIntoBody.InsertBody.Value is TdInsertValuesSequence entry ? entry : null;
            // With no column list, a body made entirely of "column = value" pairs gains an
            // explicit column list. Otherwise the values are emitted as a plain VALUES list
            // without columns.
            SqlInsertValuesConstructor insertValues = AreAllExprSlqEql(tdInsertValuesSequenceBody?.ValuesSequence.Expressions) ? CreateColumnsWithValuesExpr(tdInsertValuesSequenceBody) : Sql.InsertValuesConstructor(null, null, true, tdInsertValuesSequenceBody?.ValuesSequence?.Expressions, true, null);
            SqlInsertIntoValues finalInsertValues = insertValues;
            // For record-field binding, the same columns and values are re-emitted as an INSERT
            // ... SELECT subquery instead of a VALUES list.
            if (valuesBindUntypedRecordField)
            {
                var columnsAndValues = (ISqlInsertColumnsAndValues)insertValues;
                finalInsertValues = Sql.InsertValuesSubQuery(
                    Sql.Select(
                            Sql.SelectBody(null!, columnsAndValues.GetValues(), null!)
                        ), columnsAndValues.GetColumnList(), null, null);
            }

            return originalNode
                .Copy(Sql.InsertStartKeyword(),
                    originalIntoBody.Copy(
                        true,
                        insertionTarget,
                        finalInsertValues,
                        ctx
                    ),
            ctx);
        }
    }
}
