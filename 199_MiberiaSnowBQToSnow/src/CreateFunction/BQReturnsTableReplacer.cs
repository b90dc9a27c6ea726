/*
 * Converts a BigQuery RETURNS TABLE<...> type into a returns data type wrapping a TABLE type, but
 * only while the translator is inside a FUNCTION code unit. The original column definitions are
 * reused unchanged, placed in a comma-separated table element list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.CreateFunction
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQReturnsTableReplacer : SingleReplaceAstDelegate<BQReturnsTable, SqlReturnsDataType, BQToSnowContext>
    {
        private static readonly HashSet<string> SupportedContainingTopLevelTypes = new HashSet<string>
        {
            "FUNCTION",
        };

        protected override bool IsApplicable(BQReturnsTable node, BQToSnowContext context)
        {
            // HasCodeUnits is tested first, so GetCurrentCodeUnit is never called on an empty
            // hierarchy.
            return context.CodeUnitInformationHierarchy.HasCodeUnits() &&
                   SupportedContainingTopLevelTypes.Contains(context.CodeUnitInformationHierarchy.GetCurrentCodeUnit().Type);
        }

        protected override SqlReturnsDataType NewNode(BQReturnsTable node, BQToSnowContext ctx)
        {
            var columnDeclaration = Sequence.Create<ISqlTableElement, SqlComma>(node.ColumnDeclaration.Select(ColumnDefinitionToTableElementMapper));
            var tableElementList = Sql.TableElementList(columnDeclaration);
            var tableTypeColumnDefinition = Sql.TableTypeColumnDefinition(tableElementList);
            var tableType = Sql.TableType(tableTypeColumnDefinition);
            return Sql.ReturnsDataType(tableType);
        }

        /// <summary>
        /// Identity mapping that only widens each column definition to ISqlTableElement so
        /// Sequence.Create can build the typed sequence.
        /// </summary>
        private static ISqlTableElement ColumnDefinitionToTableElementMapper(SqlColumnDefinition columnDefinition)
        {
            return columnDefinition;
        }
    }
}
