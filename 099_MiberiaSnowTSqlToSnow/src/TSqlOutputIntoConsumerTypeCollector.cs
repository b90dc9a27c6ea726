using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Records a numeric variable consuming the output of an INSERT ... OUTPUT when the OUTPUT
    /// clause routes its rows into a table variable that declares a numeric column. The clause sits
    /// attached to the <see cref="SqlInsertIntoBody"/> while the target is still in scope, so the
    /// column list and the target's declared types resolve together here.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlOutputIntoConsumerTypeCollector
        : IntegerConsumerCollectorBase<SqlOutputClause>
    {
        [ImportingConstructor]
        public TSqlOutputIntoConsumerTypeCollector(
            ITestbedMiningStore store,
            IMigrationDataService migrationDataService,
            IColumnOriginResolver originResolver)
            : base(store, migrationDataService, originResolver)
        {
        }

        protected sealed override void EnterNodeLogic(SqlOutputClause node, PreConversionAssessmentContext ctx)
        {
            // Outside a mineable object, or without a symbol resolver, nothing can be typed or
            // recorded.
            if (!ctx.IsMineableObjectScope || ctx.SymbolResolver is not { } resolver)
                return;
            // Both the owning INSERT target and an INTO table variable are required: the items
            // resolve against the first and take their type from the second.
            if (OwningInsertTarget(node, ctx) is not { } insertTarget ||
                TSqlOutputClauseReader.ReadIntoTarget(node) is not { } intoTarget)
                return;

            var inserted = node.ColumnList.ToList();
            // OUTPUT items pair with INTO columns by position; extra items or extra INTO columns
            // beyond the shorter list are ignored.
            var columnCount = Math.Min(inserted.Count, intoTarget.Columns.Count);
            for (int i = 0; i < columnCount; i++)
            {
                var targetColumn = intoTarget.Columns[i].GetName(NameFormat.CaseInsensitive);

                if (TSqlOutputClauseReader.ReadItem(inserted[i]) is not
                    { Kind: TSqlOutputItemKind.InsertedColumn, Value: ISqlName sourceColumn })
                    continue; // not an inserted column - no typed column to borrow

                // The target variable is the authority on the type: the same name declared numeric
                // there and non-numeric by an inner-scope step elsewhere must not align on name
                // alone.
                if (TSqlTableVariableResolution.ColumnType(
                        intoTarget.Table, targetColumn, resolver) is not { } integerType)
                    continue;

                // OUTPUT items resolve against the inserted rows, i.e. against the target table.
                if (MiningResolution.ResolveInsertTargetColumn(
                        insertTarget, sourceColumn.GetName(NameFormat.CaseInsensitive), resolver)
                        is not { } intColumn)
                    continue;

                // The consumer is labelled as tableVariable.column, with the variable name kept
                // exactly as written.
                AddIntegerConsumer(
                    ctx,
                    intColumn,
                    integerType,
                    intoTarget.Table.GetName(NameFormat.Exact) + "." + targetColumn);
            }
        }

        // The parent chain relationship is exact: the clause must sit directly under the INSERT body.
        private static ISqlName OwningInsertTarget(SqlOutputClause node, PreConversionAssessmentContext ctx)
        {
            // Only the nearest ancestor other than the clause itself is checked; any other parent
            // means the clause is not owned by an INSERT body.
            foreach (var parent in ctx.GetParents())
            {
                if (ReferenceEquals(parent, node))
                    continue;
                // The target is taken from the context's current INSERT, which holds only while
                // the clause sits directly under that body.
                return parent is SqlInsertIntoBody ? ctx.CurrentInsertTarget?.TargetName : null;
            }

            return null;
        }
    }
}
