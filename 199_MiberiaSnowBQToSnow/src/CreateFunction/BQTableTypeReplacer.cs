/*
 * Converts a BigQuery TABLE type inside a FUNCTION code unit into a TABLE type with the same
 * column definitions and marks it with the BQEwi616 EWI.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.CreateFunction
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTableTypeReplacer : SingleReplaceAstDelegate<BQTableType, SqlTableType, BQToSnowContext>
    {
        private const string FunctionCodeUnitType = "FUNCTION";

        protected override bool IsApplicable(BQTableType node, BQToSnowContext context)
        {
            // The null-conditional makes a missing current code unit compare unequal to FUNCTION,
            // so the replacer does not apply outside any code unit.
            return context.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.Type == FunctionCodeUnitType;
        }

        protected override SqlTableType NewNode(BQTableType node, BQToSnowContext ctx)
        {
            var columnDefinitions = Sequence.Create<ISqlTableElement, SqlComma>(node.ColumnDeclaration.Select(ColumnDefinitionToTableElementMapper));
            var tableElementList = Sql.TableElementList(columnDefinitions);
            var tableTypeColumnDefinition = Sql.TableTypeColumnDefinition(tableElementList);
            var tableType = Sql.TableType(tableTypeColumnDefinition);
            // The EWI is attached to the new node, so it travels with the replacement rather than
            // with the source node.
            EwiProcessor.AddEwiDecoration(tableType, ctx, IssueName.BQEwi616_TableGenericRepaced);
            return tableType;
        }

        private static ISqlTableElement ColumnDefinitionToTableElementMapper(SqlColumnDefinition columnDefinition)
        {
            return columnDefinition;
        }
    }
}
