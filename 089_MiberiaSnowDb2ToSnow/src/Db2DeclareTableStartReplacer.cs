using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Db2ToSnow.Decorations;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.Db2ToSnow;

/// <summary>
/// Replacer for the table start of ansi sql. This will allow to:
/// - Insert OR REPLACE into the top level declare table statement.
/// </summary>
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2DeclareTableStartReplacer : SingleReplaceAstDelegate<SqlDeclareTableStart, SqlCreateTableStart, Db2ToSnowContext>
{
    /// <summary>
    /// Level10 makes this run at that set priority so DECLARE becomes CREATE before other
    /// table-start handling.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Level10;

    protected override SqlCreateTableStart NewNode(SqlDeclareTableStart node, Db2ToSnowContext ctx)
    {
        // OR REPLACE is added only when the declare statement is marked for it on the current
        // item.
        var orReplace = node.ShouldBeOrReplaceTable(ctx.ItemInstance)
            ? Sql.OrReplace()
            : null;

        return Sql.CreateTableStart(orReplace, node.TableScope.Value);
    }
}
