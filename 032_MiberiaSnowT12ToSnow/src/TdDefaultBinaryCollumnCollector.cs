/*
 * Counts binary-typed columns that carry a DEFAULT clause: each default attribute is traced to its
 * enclosing column definition, and that column's normalized type name is looked up in a fixed set.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDefaultBinaryCollumnCollector : TdBaseTableElementCollector<TdDefaultClauseAttribute>
    {
        protected override string Key => "BinaryTypeColumnsWithDefaultValue";

        /// <summary>
        /// The set uses the default case-sensitive comparer, so it matches only the upper-case
        /// names that GetName produces with the Upper flag.
        /// </summary>
        private static readonly HashSet<string> supportedTypes = new HashSet<string>
        {
            "BLOB",
            "BINARY LARGE OBJECT",
            "BYTE",
            "VARBYTE",
        };

        protected override bool IsApplicable(TdDefaultClauseAttribute node, TdPreConversionAssessmentContext ctx)
        {
            // Takes the first SqlColumnDefinition among the context's parents; a default with no
            // such parent gets null here and is not counted.
            var parentColumnDefinition = ctx.GetParents().FirstOrDefault(ctx, (context, x) => x is SqlColumnDefinition) as SqlColumnDefinition;
            if (base.IsApplicable(node, ctx) && parentColumnDefinition != null)
            {
                return supportedTypes.Contains(parentColumnDefinition.ColumnType.Value.GetName(NameFormat.NoDelimiters | NameFormat.Mixed | NameFormat.Upper));
            }
            return false;
        }        
    }
}
