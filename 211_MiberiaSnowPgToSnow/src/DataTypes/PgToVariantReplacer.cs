/*
 * Maps the untyped, Bit and Double types to VARIANT for the four exported conversions;
 * CreateTypeSize returns no size, so the generated VARIANT carries none whatever the source
 * declared.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.DataTypes;

[Export("Pg->Snow", typeof(ITypeReplaceDelegate))]
[Export("GP->Snow", typeof(ITypeReplaceDelegate))]
[Export("RS->Snow", typeof(ITypeReplaceDelegate))]
[Export("Nz->Snow", typeof(ITypeReplaceDelegate))]
public class PgToVariantReplacer : TypeReplaceDelegate
{
    public override IEnumerable<SqlType> TypesToReplace
    {
        get
        {
            yield return SqlType.UnknownType;
            yield return SqlType.Bit;
            yield return SqlType.Double;
        }
    }
    /// <summary>
    /// The source type and size are ignored.
    /// </summary>
    protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, Miberia.Snow.Common.ToSnowContext ctx)
    {
        return Sql.VariantType();
    }

    protected override SqlDataTypeSize CreateTypeSize(IType type, Miberia.Snow.Common.ToSnowContext context) => null!;
}
