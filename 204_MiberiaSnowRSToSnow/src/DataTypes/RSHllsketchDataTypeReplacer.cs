using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.RSToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Maps HLLSKETCH to VARIANT in any data-type position: column definitions
/// inside CREATE TABLE, function parameters / return types, and cast targets.
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSHllsketchDataTypeReplacer : SingleReplaceAstDelegate<SqlSimpleDataType, SqlDataType, RSToSnowContext>
{
    /// <summary>
    /// Also exported for the Pg and GP pipelines, so changing it changes those conversions too.
    /// </summary>
    protected override bool IsApplicable(SqlSimpleDataType node, RSToSnowContext context)
        => node.Value.Equals((SqlType)RSType.Hllsketch);

    protected override SqlSimpleDataType NewNode(SqlSimpleDataType node, RSToSnowContext ctx)
        => Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant));
}
