/*
 * Removes a NAMED attribute from a column definition by returning null as its replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;
using SqlColumnDefinition = Miberia.AnsiSql.AST.SqlColumnDefinition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNamedAttributeReplacer : TdSingleReplaceAstDelegate<TdNamedAttribute, TdNamedAttribute, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdNamedAttribute node, T12ToSnowReplacerContext context)
        => context.Parent is SqlColumnDefinition;

    protected override TdNamedAttribute NewNode(TdNamedAttribute node, T12ToSnowReplacerContext ctx)
    {
        // A null result, not a new node, is what removes the attribute; no issue note is attached
        // here.
        return null;
    }
}
