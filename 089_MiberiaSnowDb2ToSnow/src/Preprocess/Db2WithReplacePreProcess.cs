/*
 * For each WITH REPLACE node whose direct parent is a CREATE TABLE, this sets the OR REPLACE
 * decoration on that table's start node in the current item instance, so ShouldBeOrReplaceTable
 * then returns true for it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Db2ToSnow.Decorations;

namespace Miberia.Snow.Db2ToSnow.Preprocess
{
    /// <summary>
    /// Pre process to mark CREATE TABLE statements with WITH REPLACE as OR REPLACE tables.
    /// </summary>
#nullable enable
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class Db2WithReplacePreProcess : BaseSearchAstDelegate<Db2WithReplace, Db2ToSnowPreProcessContext>
    {

        protected override void Visit(Db2WithReplace node, Db2ToSnowPreProcessContext context)
        {
            // WITH REPLACE under any other parent is ignored.
            if (context.Parent is not SqlCreateTable createTable)
                return;

            // The flag is stored under context.ItemInstance, so readers must pass that same
            // instance to see it.
            createTable.TableStart.MarkAsOrReplaceTable(context.ItemInstance);
        }
    }
#nullable disable
}
