/*
 * Removes a data type size node whose precision is the MAX argument, handing it to the base
 * remove-node replacer. This applies to the listed source dialects; sizes with any other precision
 * are kept.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
public class SqlDataTypeSizeReplacer : BaseRemoveNodeReplacer<SqlDataTypeSize, ToSnowContext>
{
    protected override bool IsApplicable(SqlDataTypeSize node, ToSnowContext context)
    {
        return node.Precision.Value is SqlMaxArgument;
    }
}
