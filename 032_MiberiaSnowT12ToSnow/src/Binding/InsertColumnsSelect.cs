/*
 * Registers a high-priority binding-ignore delegate for T12 INSERT nodes that take a column list
 * and a SELECT. It changes only which expressions count as the insert's target values.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Binding;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class InsertColumnsSelect : InsertIntoValuesBindingIgnore<TdInsertColumnsSelect, T12PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override IEnumerable<SqlExpr> GetIntoValues(TdInsertColumnsSelect node)
        {
            // When the optional column-name sequence is present, those column names are the target
            // values. Otherwise the base class decides.
            return node.ColumnNamesSequence.HasValue
                ? node.ColumnNamesSequence.Value.ColumnNames
                : base.GetIntoValues(node);
        }
    }
}
