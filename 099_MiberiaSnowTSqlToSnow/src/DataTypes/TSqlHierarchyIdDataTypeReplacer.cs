using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("TSql->Snow", typeof(ITypeReplaceDelegate))]
public class TSqlHierarchyIdDataTypeReplacer : TypeReplaceDelegate
{
    public override IEnumerable<SqlType> TypesToReplace =>
        new List<SqlType>() { SqlType.HierarchyidType };

    protected override SqlDataType CreateType(
        IType type,
        SqlDataTypeSize? size,
        ToSnowContext ctx
    )
    {
        // The type is renamed to the hierarchyid alias, and the declared size is passed on
        // unchanged.
        var returnType = TypeReplaceDelegate.Sql.TypeAliasKeyword(
            SqlTypeAlias.Hierarchyid
        );
        return TypeReplaceDelegate.Sql.SimpleDataType(returnType, size);
    }
}
