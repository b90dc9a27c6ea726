/*
 * Records the unique keys that an ALTER TABLE statement adds in the shared unique-key registry.
 * Visit first gathers constraint definitions from the statement's ADD elements. It then resolves
 * the altered table through the context's symbol resolver and passes each constraint that yields a
 * key to the registry.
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
    public class PgAlterTableUniqueKeysPreProcess : BaseSearchAstDelegate<SqlAlterTableStatement, PgToSnowPreProcessContext>
    {
        private readonly IPgUniqueKeyRegistry uniqueKeyRegistry;

        [ImportingConstructor]
        public PgAlterTableUniqueKeysPreProcess(IPgUniqueKeyRegistry uniqueKeyRegistry)
        {
            this.uniqueKeyRegistry = uniqueKeyRegistry;
        }

        protected override void Visit(SqlAlterTableStatement node, PgToSnowPreProcessContext ctx)
        {
            if (node.IsError) return;

            // Only ADD actions are read. Each added element is mapped to its constraint, and
            // elements that are not constraints map to null, which OfType then drops.
            var constraints = node.AlterTableAction.OfType<SqlAddTableElement>()
                .SelectMany(action => action.Elements)
                .Select(GetAddedConstraint)
                .OfType<SqlTableConstraintDefinition>()
                .ToList();

            if (constraints.Count == 0) return;

            var table = ctx.SymbolResolver.GetSymbol<ITableSymbol>(node.GetName());
            // A key cannot be attributed without a resolved table symbol, so nothing is
            // registered.
            if (table is null) return;

            foreach (var constraint in constraints)
            {
                var key = PgUniqueKeyDeclarations.FromTableConstraint(constraint, table, ctx.SymbolResolver);
                // A null result means the constraint produced no key to register.
                if (key is not null)
                    uniqueKeyRegistry.AddKey(ctx.SymbolResolver, table, key);
            }
        }

        private static SqlTableConstraintDefinition? GetAddedConstraint(SqlAddColumnElement element) => element switch
        {
            Miberia.Pg.Sql.Ast.PgAddColumnTableConstraint pgAdd => pgAdd.TableConstraint,
            SqlAddColumnTableElement { Element: SqlTableConstraintDefinition c } => c,
            _ => null
        };
    }
}
