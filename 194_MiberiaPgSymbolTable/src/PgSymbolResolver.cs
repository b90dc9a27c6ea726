/*
 * Resolves symbols against the root scope using the ANSI resolver. It adds pg_catalog as a
 * built-in schema, holds the default schema it was given, and provides checks for the different
 * function symbol kinds.
 */
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable.Interfaces;
using System.Collections.Generic;

namespace Miberia.Pg.SymbolTable
{
    public class PgSymbolResolver : AnsiSymbolResolver, IPgSymbolResolver
    {
        /// <summary>
        /// Each call returns a new one-element array.
        /// </summary>
        public override IEnumerable<string> BuiltInSchemas => new[] { "PG_CATALOG" };

        public PgSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, string defaultSchema, ILogger logger)
                : base(scope, repository, keyFactory, logger)
        {
            DefaultSchema = defaultSchema;
        }

        public override string DefaultSchema { get; }

        public bool IsTableValuedFunction(string name)
        {
            return IsType<ITableValuedFunction>(name, false);
        }

        public bool IsMultiStatTableValuedFunction(string name)
        {
            // The name must resolve as a table-valued function and also as the multi-statement
            // PostgreSQL kind, so single-statement table functions give false.
            return IsType<ITableValuedFunction>(name, false)
                    && IsType<PgMultiStatTableValuedFunctionSymbol>(name, false);
        }

        public bool IsScalarFunction(string name)
        {
            // Unlike the two table-valued checks, this one passes true as the second argument.
            return IsType<PgScalarFunctionSymbol>(name, true);
        }
    }
}
