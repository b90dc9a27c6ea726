/*
 * Maps DATETIME2, SMALLDATETIME and DATETIMEOFFSET through the shared type-replace flow.
 * TypesToReplace exposes the keys of Mappings, and CreateType calls the factory stored for the
 * node's type and wraps what it returns in a date/time data type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("TSql->Snow", typeof(ITypeReplaceDelegate))]
public class TSqlDateTimeTypeReplacerDelegate : TypeReplaceDelegate
{
    public override IEnumerable<SqlType> TypesToReplace => Mappings.Keys;

    protected override SqlDataType CreateType(IType type, SqlDataTypeSize? size, ToSnowContext ctx)
    {
        // The indexer is safe for every type that TypesToReplace advertises, because both come
        // from the same dictionary.
        var sqlSize = Mappings[type.Value](size);
        return TypeReplaceDelegate.Sql.DateTimeType(sqlSize);
    }

    /// <summary>
    /// None of the factories reads the size argument, so DATETIME2(3) and DATETIME2 give the same
    /// result.
    /// </summary>
    private IDictionary<
        SqlType,
        Func<SqlDataTypeSize?, SqlDateTime>
    > Mappings { get; } =
        ImmutableDictionary
            .Create<SqlType, Func<SqlDataTypeSize?, SqlDateTime>>()
            .Add(SqlType.DateTime2, (size) => TypeReplaceDelegate.Sql.DateTimeDataType())
            .Add(SqlType.SmallDateTime, (_) => TypeReplaceDelegate.Sql.DateTimeDataType())
            .Add(SqlType.DateTimeOffset, (_) => TypeReplaceDelegate.Sql.TimestampLTZ());
}
