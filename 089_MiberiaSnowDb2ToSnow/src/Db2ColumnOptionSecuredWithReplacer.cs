/*
 * Records each DB2 SECURED WITH column option in the context's SecurityLabelAndNames map, keyed by
 * label and listing the names of the columns that carry it. Db2CreateTableReplacer clears this map
 * before a table's children and reads it afterwards.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2ColumnOptionSecuredWithReplacer : SingleReplaceAstDelegate<Db2ColumnOptionSecuredWith, Db2ColumnOptionSecuredWith, Db2ToSnowContext>
{
    #region ReplaceAstDelegate Members

    protected override Db2ColumnOptionSecuredWith NewNode(Db2ColumnOptionSecuredWith node, Db2ToSnowContext ctx)
    {
        string label = node.Secured.SecurityLabelName.GetName(NameFormat.TSql);
        // Assumes the option's parent is a column definition; any other parent makes this cast
        // throw.
        string columnName = ((SqlColumnDefinition)ctx.Parent).ColumnName.GetName(NameFormat.TSql);

        if (!ctx.SecurityLabelAndNames.ContainsKey(label))
        {
            ctx.SecurityLabelAndNames[label] = new List<string>();
        }

        ctx.SecurityLabelAndNames[label].Add(columnName);
        return null;
    }

    #endregion
}
