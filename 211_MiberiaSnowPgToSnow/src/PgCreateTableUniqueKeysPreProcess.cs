/*
 * Records the unique keys declared inside a CREATE TABLE element list in the shared unique-key
 * registry. After resolving the table symbol, Visit walks the elements in order. Table-level
 * constraints go through FromTableConstraint and add at most one key each. Column definitions go
 * through FromColumnDefinition and may add several. Other element kinds are ignored.
 */
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgCreateTableUniqueKeysPreProcess : BaseSearchAstDelegate<SqlCreateTable, PgToSnowPreProcessContext>
    {
        private readonly IPgUniqueKeyRegistry uniqueKeyRegistry;

        [ImportingConstructor]
        public PgCreateTableUniqueKeysPreProcess(IPgUniqueKeyRegistry uniqueKeyRegistry)
        {
            this.uniqueKeyRegistry = uniqueKeyRegistry;
        }

        protected override void Visit(SqlCreateTable node, PgToSnowPreProcessContext ctx)
        {
            // Only element-list bodies carry constraints; other table sources, and errored
            // statements or element lists, are skipped.
            if (node.IsError || node.TableContentsSource.Value is not SqlTableElementList { IsError: false } elements) return;

            var table = ctx.SymbolResolver.GetSymbol<ITableSymbol>(node.TableName);
            // Registration needs the table symbol, so an unresolved table stops all processing.
            if (table is null) return;

            foreach (var item in elements.TableElements)
            {
                switch (item)
                {
                    case SqlTableConstraintDefinition constraint:
                        // A null result means the constraint declares no key to register.
                        var tableKey = PgUniqueKeyDeclarations.FromTableConstraint(constraint, table, ctx.SymbolResolver);
                        if (tableKey is not null) uniqueKeyRegistry.AddKey(ctx.SymbolResolver, table, tableKey);
                        break;

                    case SqlColumnDefinition columnDefinition:
                        // One column definition can yield more than one key, so every result is
                        // registered.
                        foreach (var columnKey in PgUniqueKeyDeclarations.FromColumnDefinition(columnDefinition, table, ctx.SymbolResolver))
                            uniqueKeyRegistry.AddKey(ctx.SymbolResolver, table, columnKey);
                        break;
                }
            }
        }
    }
}
