/*
 * Post-processes a DB2 unit's reduced statement list so that table elements recorded for a CREATE
 * TABLE are split out into trailing ALTER TABLE statements. When the context flag is off, the list
 * is returned as is. Otherwise statements are copied in order, and each terminated CREATE TABLE
 * with an element list is looked up in a per-item decoration keyed by the table node. If that
 * lookup yields elements, the table is re-emitted as CREATE OR REPLACE, keeping its name, options,
 * scope and issue decorations, and one ALTER TABLE per recorded element follows it. If it yields
 * none, the original statement is kept.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.DB2.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using System.Linq;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Db2ToSnow.Utils;

namespace Miberia.Snow.Db2ToSnow;

[Export]
public class Db2IdentityColumnConverter : BaseIdentityColumnConverter
{
    /// <summary>
    /// Fixed key under which the item instance stores the per-table element lists that
    /// ProcessAlterTable reads.
    /// </summary>
    private const long AlterTableDecorationKey = 637393831586627005L;

    [ImportingConstructor]
    public Db2IdentityColumnConverter() { }

    public IEnumerable<IScriptStat> AddSequenceStatAndModifyCreateTable(Db2sUnit node, IEnumerable<IScriptStat> reducedStatements, Db2ToSnowContext ctx)
    {
        if (!ctx.ShouldAddCreateSequenceOrAlterTable)
        {
            return reducedStatements;
        }
        var finalStatements = new List<IScriptStat>();
        UnitStatementsProcessing(ctx, reducedStatements, finalStatements);
        return finalStatements;
    }

    private void UnitStatementsProcessing(Db2ToSnowContext ctx, IEnumerable<IScriptStat> reducedStats, List<IScriptStat> finalStatements)
    {
        foreach (var stat in reducedStats)
        {
            UnitTableProcessing(stat, finalStatements, ctx);
        }
    }

    private void UnitTableProcessing(IScriptStat stat, List<IScriptStat> finalStatements, Db2ToSnowContext ctx)
    {
        if (IsValidCreateTable(stat, out SqlCreateTable createTable)
            && createTable.TableContentsSource.Value is SqlTableElementList elementList)
        {
            SqlCreateTable.Builder createTableBuilder = new SqlCreateTable.Builder(createTable);
            // Keeps the original table scope only when the start node is a SqlCreateTableStart,
            // and never carries IF NOT EXISTS over.
            createTableBuilder.TableStart = SqlEmit.Instance.CreateTableStart(SqlEmit.Instance.OrReplace(), createTable.TableStart is not SqlCreateTableStart createTableStart ? default(SqlTableScope?) : createTableStart.TableScope.Value, default(SqlIfNotExists?));
            // Placeholder contents, replaced with the element list in AddProcessedStatements
            // before Build.
            createTableBuilder.TableContentsSource = SqlEmit.Instance.TableElementList();
            createTableBuilder.TableName = createTable.TableName;
            createTableBuilder.CreateTableOptions = createTable.CreateTableOptions;

            // A copy of the original elements, passed on unchanged as the rebuilt table's
            // contents.
            List<ISqlTableElement> elementListWithoutIdCol = elementList.TableElements.ToList();
            List<IScriptStat> statementsBeforeCreateTable = new List<IScriptStat>();
            List<IScriptStat> statementsAfterCreateTable = new List<IScriptStat>();

            // Must run before AddProcessedStatements, because the ALTER statements it gathers
            // decide whether the table is rebuilt at all.
            ProcessAlterTable(statementsAfterCreateTable, createTable, ctx);
            AddProcessedStatements(stat, createTable, ctx, finalStatements, statementsBeforeCreateTable, createTableBuilder, ref elementListWithoutIdCol, statementsAfterCreateTable);

            return;
        }

        finalStatements.Add(stat);
    }

    private void ProcessAlterTable(List<IScriptStat> statements, SqlCreateTable table, Db2ToSnowContext ctx)
    {
        // A table with no entry leaves the list null and produces no ALTER statements.
        ctx.ItemInstance.GetDecoration<List<ISqlTableElement>>(AlterTableDecorationKey).TryGetValue(table, out var alterTableStatements);
        if (alterTableStatements is null)
        {
            return;
        }
        var sqlEmitter = Miberia.AnsiSql.AST.SqlEmit.Instance;
        foreach (var alterTableStatement in alterTableStatements)
        {
            var sqlAlterTableStatement = CreateAlterTable(table, sqlEmitter, alterTableStatement);
            statements.Add(CreateStatSColonFromQuery(sqlAlterTableStatement));
        }
    }

    private void AddProcessedStatements(IScriptStat stat, SqlCreateTable createTable, Db2ToSnowContext ctx, List<IScriptStat> finalStatements, List<IScriptStat> beforeStatements, SqlCreateTable.Builder createTableBuilder, ref List<ISqlTableElement> elementList, List<IScriptStat> afterStatements)
    {
        // The before list stays empty in this class, so whether the table is rebuilt depends only
        // on the ALTER statements.
        if (beforeStatements.Any() || afterStatements.Any())
        {
            beforeStatements.ForEach(item =>
            {
                finalStatements.Add(item);
            });
            createTableBuilder.TableContentsSource =
                SqlEmit.Instance.TableElementList(elementList);
            var builtSqlCreateTable = createTableBuilder.Build();
            // Issues attached to the original node are copied so that they still appear on the
            // rebuilt statement.
            foreach (var ewi in AssessmentDecorations.GetDecorationEwis(createTable, ctx.ItemInstance))
            {
                AssessmentDecorations.SetDecorationEwi(builtSqlCreateTable, ctx.ItemInstance, ewi);
            }
            finalStatements.Add(CreateStatSColonFromQuery(builtSqlCreateTable));
            afterStatements.ForEach(item =>
            {
                finalStatements.Add(item);
            });
            return;
        }
        finalStatements.Add(stat);
    }


    private Db2sStatWithTermination CreateStatSColonFromQuery(IScriptTopLevelElement query) =>
                Db2sEmit.Instance.StatWithTermination(query, true);

    private bool IsValidCreateTable(IScriptStat stat, out SqlCreateTable createTable)
    {
        createTable = null;
        // Matches only terminated statements whose inner statement is a CREATE TABLE; everything
        // else passes through unchanged.
        if (stat is Db2sStatWithTermination
                {
                    Stat: SqlCreateTable table
                })
        {
            createTable = table;
            return true;
        }

        return false;
    }
}
