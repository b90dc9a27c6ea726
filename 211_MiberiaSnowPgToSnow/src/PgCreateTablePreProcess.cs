/*
 * Tracks the current CREATE TABLE and PostgreSQL table inheritance. BeforeChildren stores the
 * simple-qualified table name in ctx.CurrentObjectName so nested column pre-processes can
 * attribute data to that table, and AfterChildren clears it again. Visit reads the INHERITS option
 * and registers each parent-to-child pair with the optional TablesInformationHelper.
 */
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgCreateTablePreprocess : BaseSearchAstDelegate<SqlCreateTable, PgToSnowPreProcessContext>
    {
        private readonly TablesInformationHelper TablesInformationHelper;

        [ImportingConstructor]
        public PgCreateTablePreprocess([Import(AllowDefault = true)] TablesInformationHelper tablesInformationHelper)
        {

            TablesInformationHelper = tablesInformationHelper;

        }

        protected override void BeforeChildren(SqlCreateTable node, PgToSnowPreProcessContext ctx)
        {
            ctx.CurrentObjectName = node.TableName.GetName(NameFormat.SimpleQualified);
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlCreateTable node, PgToSnowPreProcessContext ctx)
        {
            // Clearing the name stops column definitions outside this table from being recorded
            // against it.
            ctx.CurrentObjectName = null;
            base.BeforeChildren(node, ctx);
        }

        protected override void Visit(SqlCreateTable node, PgToSnowPreProcessContext ctx)
        {

            var baseTables = GetBaseTablesList(node);
            var childTable = node.TableName.GetName(NameFormat.SimpleQualified);

            foreach (var parentTable in baseTables)
            {
                // The helper is imported with AllowDefault and may be null, in which case
                // inheritance is not recorded.
                TablesInformationHelper?.AddTableInherited(parentTable, childTable);
            }
        }


        private ImmutableList<string> GetBaseTablesList(SqlCreateTable node)
        {
            // Only the first INHERITS option is read, and a table without one yields an empty
            // list, so Visit registers nothing. Example: INHERITS (a, b) on table c yields two
            // pairs, a to c and b to c.
            var inheritsOption = node.CreateTableOptions
                .FirstOrDefault(option => option is PgInherits);

            if (inheritsOption is PgInherits pgInherits)
            {
                var tables = pgInherits.TableNames
                    .Select(tableName => tableName.GetName(NameFormat.SimpleQualified));

                return ImmutableList.ToImmutableList(tables);
            }

            return ImmutableList.Create<string>();
        }
    }
}
