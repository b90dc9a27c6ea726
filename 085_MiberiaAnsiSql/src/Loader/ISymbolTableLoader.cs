using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Tools.Composition;

namespace Miberia.AnsiSql.Loader
{
    /// <summary>
    /// Context contract consumed by the symbol table builders. Exposes the
    /// loader's scope/symbol state and the shared SQL symbol factory.
    /// </summary>
    public interface ISymbolTableLoader : IExtensibleAstDelegateContext {
        /// <summary>
        /// Scope loader through which builders look up and create symbols.
        /// </summary>
        IAnsiScopeLoader SymbolTableLoader { get; set; }

        /// <summary>
        /// Resolver builders use to find existing symbols.
        /// </summary>
        IAnsiSymbolResolver SymbolResolver { get; set; }

        /// <summary>
        /// Shared factory that creates and registers DDL symbols.
        /// </summary>
        SymbolTable.ISqlSymbolFactory Factory { get; }
    }

    /// <summary>
    /// Contract names of the symbol loaders.
    /// </summary>
    public static class SymbolLoaderContractNames {
        /// <summary>
        /// Contract names used to pick a loader export by depth of analysis.
        /// </summary>
        public const string PartialSemanticAnalysis = "PartialSemanticAnalysis";
        public const string FullSemanticAnalysis = "FullSemanticAnalysis";
    }
}
