/*
 * Removes NOCOMPRESS attributes through the base remove-node replacer, but only inside a column
 * definition.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using SqlColumnDefinition = Miberia.AnsiSql.AST.SqlColumnDefinition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNoCompressAttributeReplacer : BaseRemoveNodeReplacer<TdNoCompressAttribute, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Outside a column definition the attribute is left in place.
    /// </summary>
    protected override bool IsApplicable(TdNoCompressAttribute node, T12ToSnowReplacerContext context)
        => context.Parent is SqlColumnDefinition;
}
