// Added: the DB2 symbol table (namespaces Miberia.DB2.SymbolTable and Miberia.DB2.Loader) is used by the first
// commit (089: Db2ToSnowContext and Db2ToSnowPreProcessContext take Db2TypeSolver, the semantic-analysis tasks
// Db2SymbolLoaderContext and the ISqlSymbolTable imported as "DB2") but not held by it; written from those callers
// as the twin of the Vertica symbol table (184_MiberiaVt), with the ANSI scope loader and resolver.
using System.Collections.Generic;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.DB2.SymbolTable;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.DB2.SymbolTable
{
    [Export("DB2", typeof(ISqlSymbolTable))]
    public class Db2SymbolTable : AnsiSymbolTable
    {
        [ImportingConstructor]
        public Db2SymbolTable(Repository repository, Db2BuiltInSymbolFactory factory, Db2UserProvidedSymbolFactory userProvidedLoader)
            : base(repository, factory, userProvidedLoader)
        {
        }

        /// <summary>Matches the "DB2" contract of the export and of the tasks' imports.</summary>
        public override string Language => "DB2";

        protected override SqlTypeAnalyzer TypeAnalyzer => Db2TypeAnalyzer.Instance;

        protected override AnsiTypeSolver TypeSolver => Db2TypeSolver.Instance;
    }

    /// <summary>The built-in symbols: the ANSI ones and those the providers exported as "DB2" add.</summary>
    [Export]
    public class Db2BuiltInSymbolFactory : SqlBuiltInSymbolFactory
    {
        [ImportMany("DB2")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }

    /// <summary>The symbols the user provides, read as DB2.</summary>
    [Export]
    public class Db2UserProvidedSymbolFactory : UserProvidedSymbolLoader
    {
        [ImportMany("DB2")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }

    public class Db2TypeAnalyzer : SqlTypeAnalyzer
    {
        private Db2TypeAnalyzer()
        {
        }

        public static Db2TypeAnalyzer Instance { get; } = new Db2TypeAnalyzer();
    }

    public class Db2TypeSolver : AnsiTypeSolver
    {
        private Db2TypeSolver()
            : base(Db2TypeAnalyzer.Instance)
        {
        }

        public static Db2TypeSolver Instance { get; } = new Db2TypeSolver();
    }
}

namespace Miberia.DB2.Loader
{
    /// <summary>The symbol loader context of the DB2 semantic analysis.</summary>
    public class Db2SymbolLoaderContext : SqlSymbolLoaderContext
    {
        public Db2SymbolLoaderContext(ExceptionHandler exceptionHandler)
            : base(Db2TypeSolver.Instance, Db2TypeAnalyzer.Instance, exceptionHandler) { }

        public Db2SymbolLoaderContext() : base(Db2TypeSolver.Instance, Db2TypeAnalyzer.Instance, null) { }
    }
}
