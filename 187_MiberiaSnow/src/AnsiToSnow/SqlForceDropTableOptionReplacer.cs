using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;
/// <summary>
///   <para>
///     <see cref="SqlForceDropTableOption"/> is a custom node that represents the additional FORCE clause in DROP TABLE statement.
///     This node does not have a direct semantic equivalent to Snow, so it needs to be removed.
///   </para>
/// </summary>
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class SqlForceDropTableOptionReplacer : BaseRemoveNodeReplacer<SqlForceDropTableOption, ToSnowContext>
{
}
