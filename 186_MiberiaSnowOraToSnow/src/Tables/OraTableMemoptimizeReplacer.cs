namespace Miberia.Snow.OraToSnow.Tables;

using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

/// <summary>
/// Provides functionality for removing <see cref="OraTableMemoptimize"/> nodes from the AST during Ora-to-Snow table conversions.
/// <para>
/// The <c>MEMOPTIMIZE FOR READ</c> clause is an Oracle memory optimization hint that has no equivalent in Snowflake,
/// so it is removed.
/// </para>
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraTableMemoptimizeReplacer : BaseRemoveNodeReplacer<OraTableMemoptimize, OraToSnowContext>
{
}
