/*
 * Replaces HIERARCHYID through the shared type-replace flow with a simple data type named by the
 * T-SQL Hierarchyid alias keyword.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("TSql->Snow", typeof(ITypeReplaceDelegate))]
public class TSqlHierarchyIdDataTypeReplacer : TypeReplaceDelegate
{
    public override IEnumerable<SqlType> TypesToReplace =>
        new List<SqlType>() { SqlType.HierarchyId };

    protected override SqlDataType CreateType(
        IType type,
        SqlDataTypeSize? size,
        ToSnowContext ctx
    )
    {
        // The keyword is built by the T-SQL emitter, and the declared size, which is null when
        // there is none, is passed through unchanged.
        var returnType = TSqlEmit.Instance.TypeAliasKeyword(
            TSqlTypeAlias.Hierarchyid
        );
        return TypeReplaceDelegate.Sql.SimpleDataType(returnType, size);
    }
}
