/*
 * Registers the XML type for replacement and always maps it to a VARIANT type, regardless of the
 * incoming type, size or context.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("TSql->Snow", typeof(ITypeReplaceDelegate))]
public class TSqlXmlDataTypeReplacerDelegate : TypeReplaceDelegate
{
    public override IEnumerable<SqlType> TypesToReplace
    {
        get
        {
            yield return SqlType.Xml;
        }
    }

    protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
    {
        return Sql.VariantType();
    }
}
