/*
 * Scope loader for the Python symbol table that can also enter an existing child scope by name.
 * EndLoading does nothing.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    public class PyScopeLoader : ScopeLoader, IPyScopeLoader
    {
        internal PyScopeLoader(IScope scope, Repository repository, bool persistOnLoad = true) :
            base(repository, scope, persistOnLoad)
        { }

        public void EndLoading(IPyLoaderContext ctx)
        {
        }

        public bool OpenScope(IScope scope)
        {
            // The key is looked up only in the current scope. The scope is pushed and true
            // returned only if the symbol exists and is itself an IScope; otherwise the stack is
            // left unchanged and false is returned.
            var scopeKey = PySymbolKeyFactory.CreateKey(scope.Name);
            var symbol = CurrentScope.GetSymbol(scopeKey);
            if (symbol != null)
            {
                if (symbol is IScope scopeSymbol)
                {
                    this.scopeStack.Push(scopeSymbol);
                    return true;
                }
            }
            return false;
        }
    }
}
