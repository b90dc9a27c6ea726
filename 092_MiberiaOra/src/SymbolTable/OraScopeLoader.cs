/*
 * Adds Oracle behaviour to the ANSI scope loader. Unqualified top-level objects that share a key
 * with a built-in element get a shadow symbol for that built-in in the root scope, and columns are
 * registered as lazily evaluated Oracle expression symbols.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    public class OraScopeLoader : AnsiScopeLoader, IOraScopeLoader
    {
        internal protected OraScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory) : base(repository, scope, keyFactory)
        {}

        /// <summary>
        /// Makes the repository the loader was built with available to outside callers.
        /// </summary>
        public Repository LoaderRepository => repository;

        public override bool AddTopLevelObject(IScopeSymbol scope, string databaseName, string? schemaName)
        {
            // The base result is returned unchanged; the shadow symbol is added only after a
            // successful base add.
            var res = base.AddTopLevelObject(scope, databaseName, schemaName);
            // All four conditions must hold: the add succeeded, no schema was given, the new scope
            // is not itself a built-in DDL element, and the root scope already holds a built-in
            // DDL symbol under the same key.
            if (res && string.IsNullOrEmpty(schemaName)
                && (scope is not IDdlSymbol scopeDdl || !scopeDdl.IsBuiltInElement)
                && RootScope.GetSymbol(scope.Key) is IDdlSymbol builtIn
                && builtIn.IsBuiltInElement)
            {
                RootScope.AddSymbol(new OraBuiltInShadowSymbol(builtIn));
            }

            return res;
        }

        public override void AddColumn(string columnName, ICompound referenceExpression, IScope? parent = null)
        {
            // The key comes from the loader's key factory, and without an explicit parent the
            // column is attached to the current scope converted with ToScope.
            var symbol = new LazyColumnOraExpressionSymbol(
                KeyFactory.CreateKey(columnName),
                columnName,
                referenceExpression,
                parent ?? CurrentScope.ToScope());

            AddSymbol(symbol);
        }
    }
}
