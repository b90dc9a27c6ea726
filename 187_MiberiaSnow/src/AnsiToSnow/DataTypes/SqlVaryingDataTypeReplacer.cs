/*
 * Maps varying-length character and binary types to VARCHAR or NVARCHAR aliases taken from
 * Mappings, keeping the given size. The one exception is CHARACTER VARYING above 8388608, which is
 * clamped to that maximum.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

[Export(typeof(ITypeReplaceDelegate))]
public class SqlVaryingDataTypeReplacer : TypeReplaceDelegate
{
    private const int MaxBinaryTypePrecision = 8388608;
    protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
    {
        SqlDataTypeSize maxSize = Sql.DataTypeSize(Sql.LiteralPrecision(MaxBinaryTypePrecision));

        // Example: CHARACTER VARYING(10000000) exceeds 8388608 and becomes VARCHAR(8388608), while
        // VARCHAR(10000000) keeps its size because only CharacterVarying is checked; a missing
        // size makes the comparison false.
        if (type.Value == SqlType.CharacterVarying && type.GetSize()?.Precision > MaxBinaryTypePrecision)
        {
            return Sql.CharacterVaryingType(Sql.TypeAliasKeyword(Mappings[type.Value]),
                maxSize);
        }

        return Sql.CharacterVaryingType(Sql.TypeAliasKeyword(Mappings[type.Value]),
            size);
    }

    protected override IDictionary<SqlType, SqlTypeAlias> Mappings { get; } =
        ImmutableDictionary.Create<SqlType, SqlTypeAlias>()
            .Add(SqlType.NChar, SqlTypeAlias.NVarchar)
            .Add(SqlType.NationalCharacterVarying, SqlTypeAlias.NVarchar)
            .Add(SqlType.Varbinary, SqlTypeAlias.Varchar)
            .Add(SqlType.CharacterVarying, SqlTypeAlias.Varchar)
            .Add(SqlType.Varchar, SqlTypeAlias.Varchar)
            ;

}
