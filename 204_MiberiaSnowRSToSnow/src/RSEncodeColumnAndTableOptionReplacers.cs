namespace Miberia.Snow.RSToSnow;


using Miberia.Snow.Common;

using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;

/// <summary>
/// Handles Redshift ENCODE column attribute (e.g., "ENCODE BYTEDICT", "ENCODE delta32k").
/// Snowflake manages column compression automatically, so ENCODE attributes are removed.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSEncodeColumnReplacer : BaseRemoveNodeReplacer<RSEncodeColumnAttribute, RSToSnowContext>
{
}

/// <summary>
/// Handles Redshift ENCODE table option (e.g., "ENCODE ZSTD", "ENCODE AUTO").
/// This is a table-level option that defines default compression for new columns.
/// Snowflake manages column compression automatically, so this option is removed.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSEncodeTableOptionReplacer : BaseRemoveNodeReplacer<RSEncodeTableOption, RSToSnowContext>
{
}
