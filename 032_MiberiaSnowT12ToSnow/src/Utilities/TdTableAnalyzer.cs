/*
 * Treats CREATE TABLE as temporary only when its T12 table start has a volatile table scope. The
 * scope can come from either of two attribute shapes; any other shape gives false.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    public class TdTableAnalyzer : SqlTableAnalyzer
    {
        public override bool IsTemporaryTable(SqlCreateTable table) =>
            table.TableStart is TdCreateTableStart start && HasVolatileOption(start);

        private bool HasVolatileOption(TdCreateTableStart start)
        {
            // Both attribute shapes expose TableScope. Any other attribute yields null, which then
            // fails the volatile type test.
            SqlTableScope tableScope = start.Attributes.Value switch
            {
                TdCreateTableOptionScope optionScope => optionScope.TableScope.Value,
                TdCreateTableScopeOption scopeOption => scopeOption.TableScope.Value,
                _ => null,
            };

            return tableScope is TdVolatileTableScope;
        }
    }
}
