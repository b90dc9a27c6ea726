/*
 * Sends serial data types to an injected data type mapper, leaving all other data types alone.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.VtToSnow.DataTypes;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtToAnotherDataTypeReplacer : SingleReplaceAstDelegate<SqlDataType, SqlDataType, VtToSnowContext>
{
    /// <summary>
    /// The four serial kinds that trigger mapping; a type missing from this set never reaches the
    /// mapper.
    /// </summary>
    private static readonly ISet<SqlType> TypesToReplace = new HashSet<SqlType>
    {
        SqlType.BIGSERIAL,
        SqlType.Serial,
        VtSqlTypes.ShortSerial,
        VtSqlTypes.SmallSerial
    };

    private readonly ISqlDataTypeMapper DataTypeMapper;

    [ImportingConstructor]
    public VtToAnotherDataTypeReplacer([Import("Vt->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
    {
        DataTypeMapper = dataTypeMapper;
    }

    protected override bool IsApplicable(SqlDataType node, VtToSnowContext context)
    {
        // Matches on the node's type value, so e.g. BIGSERIAL is mapped while BIGINT is not.
        return TypesToReplace.Contains(node.Value);
    }

    protected override SqlDataType NewNode(SqlDataType node, VtToSnowContext ctx)
    {
        // The mapper alone decides the resulting type; this class only filters which nodes reach
        // it.
        return DataTypeMapper.Transform(node, ctx);
    }
}
