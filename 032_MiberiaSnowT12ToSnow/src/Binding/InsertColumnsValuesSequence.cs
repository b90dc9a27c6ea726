/*
 * Registers a high-priority binding-ignore delegate for T12 INSERT nodes that take a column list
 * and a VALUES sequence.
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
    public class InsertColumnsValuesSequence : InsertIntoValuesBindingIgnore<TdInsertColumnsValuesSequence, T12PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// The column-name sequence is read directly, with no fallback to the base implementation,
        /// so the node is expected to carry it.
        /// </summary>
        protected override IEnumerable<SqlExpr> GetIntoValues(TdInsertColumnsValuesSequence node)
            => node.ColumnNamesSequence.ColumnNames;
    }
}
