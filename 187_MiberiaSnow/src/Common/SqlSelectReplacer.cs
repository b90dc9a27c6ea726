using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.Common;

/// <summary>
/// Replaces a select statement node
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlSelectReplacer : TopLevelQueryReplaceAstDelegate<SqlSelect, SqlSelect, ToSnowContext>
{
}
