/*
 * Maps the Pg-specific unknown type to a text type built with no argument, and supplies no size,
 * so any source size is dropped.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.DataTypes;

[Export("Pg->Snow", typeof(ITypeReplaceDelegate))]
[Export("GP->Snow", typeof(ITypeReplaceDelegate))]
[Export("RS->Snow", typeof(ITypeReplaceDelegate))]
[Export("Nz->Snow", typeof(ITypeReplaceDelegate))]
public class PgUnknownDataTypeReplacer : TypeReplaceDelegate
{
    public override IEnumerable<SqlType> TypesToReplace
    {
        get
        {
            yield return (SqlType)Miberia.Pg.Sql.Ast.PgType.Unknown;
        }
    }

    protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, Miberia.Snow.Common.ToSnowContext ctx)
    {
        // The incoming type and size are not consulted; every match yields the same text type.
        return Sf.TextType(null!);
    }

    protected override SqlDataTypeSize CreateTypeSize(IType type, Miberia.Snow.Common.ToSnowContext context) => null!;
}
