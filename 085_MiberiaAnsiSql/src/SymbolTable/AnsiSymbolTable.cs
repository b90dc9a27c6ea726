/*
 * Symbol table exported for the "Ansi" language, built over a shared repository and root scope.
 * Init and Resume mark the table valid and attach this table's type solver and analyzer to its key
 * factory before calling the base. Init then fills the root scope through a single scope loader:
 * first the built-in symbols, if enabled, and then the user-provided definitions, if a path is
 * set. Resolvers and loaders created here all get the same root scope, repository and key factory,
 * so they share the loaded symbols. Serialize writes the whole root scope to a JSON file.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;


namespace Miberia.AnsiSql.SymbolTable
{
    [Export("Ansi", typeof(ISqlSymbolTable))]
    public class AnsiSymbolTable : Common.SymbolTable.SymbolTable, ISqlSymbolTable
    {
        /// <summary>
        /// Taken from the runtime type, so a subclass in another assembly loads built-in symbols
        /// from its own assembly.
        /// </summary>
        private readonly Assembly assembly;
        private readonly SqlBuiltInSymbolFactory builtInSymbolFactory;
        private readonly UserProvidedSymbolLoader userProvidedSymbolLoader;

        [Import(AllowDefault = true)]
        protected ILogger logger;

        /// <summary>
        /// Scope serialization setting (default true) passed to the built-in and
        /// user-provided symbol loaders.
        /// </summary>
        public bool SerializeBuiltInSymbols { get; set; } = true;

        protected virtual SqlSymbolKeyFactory KeyFactory { get; } = SqlSymbolKeyFactory.Instance;

        protected virtual AnsiTypeSolver TypeSolver { get; } = AnsiTypeSolver.Instance;

        protected virtual SqlTypeAnalyzer TypeAnalyzer { get; } = new SqlTypeAnalyzer();

        protected virtual ILanguageMappings Mappings { get; } = new AnsiMappings();

        [ImportingConstructor]
        public AnsiSymbolTable(Repository repository, SqlBuiltInSymbolFactory factory,
            UserProvidedSymbolLoader userProvidedLoader) : base(repository)
        {
            this.assembly = this.GetType().Assembly;
            this.builtInSymbolFactory = factory;
            this.userProvidedSymbolLoader = userProvidedLoader;
            // Stays false until Init or Resume runs.
            this.IsValid = false;
        }

        public bool IsValid { get; private set; }

        public virtual string Language => "Ansi";

        /// <summary>
        /// Indicates whether the symbol table should load the built-in symbols
        /// during initialization.
        /// </summary>
        [Import("shouldLoadBuiltInSymbols", AllowDefault = true)]
        public bool ShouldLoadBuiltInSymbols { get; set; }

        /// <summary>
        /// Optional path to user-provided symbol definitions
        /// (tables, views, functions, procedures).
        /// Loaded after the built-in symbols.
        /// </summary>
        [Import("UserProvidedSymbolsPath", AllowDefault = true)]
        public string UserProvidedSymbolsPath { get; set; }

        /// <summary>
        /// Serializes all symbol scopes to a JSON file.
        /// </summary>
        /// <param name="path">Destination file path. Parent directories are created as needed.</param>
        public void Serialize(string path)
        {
            try
            {
                var rootScope = GetRootScope();

                var dir = Path.GetDirectoryName(path);
                // A bare file name gives an empty directory, so no directory is created and the
                // file is written relative to the working directory.
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // The serialized root scope is wrapped under a single "symbolTable" property.
                var payload = new { symbolTable = rootScope.Serialize(true) };
                var options = new JsonSerializerOptions { WriteIndented = true };
                File.WriteAllText(path, JsonSerializer.Serialize(payload, options));
            }
            catch (System.Exception ex)
            {
                // Any failure, including getting the root scope, is rethrown with the target path
                // in the message and the original exception kept as the inner exception.
                throw new System.InvalidOperationException(
                    $"Failed to serialize symbol table to {path}: {ex.Message}", ex);
            }
        }

        public override IScopeLoader CreateScopeLoader()
        {
            return new AnsiScopeLoader(this.Repository, this.RootScope, this.KeyFactory);
        }

        public override ISymbolResolver CreateSymbolResolver()
        {
            return new AnsiSymbolResolver(this.RootScope, this.Repository, this.KeyFactory, this.logger);
        }

        public override void Resume(ExceptionHandler exceptionHandler = default, CancellationToken cancellationToken = default)
        {
            this.IsValid = true;
            // Set before the base call, so keys built by the key factory use this table's type
            // rules.
            this.KeyFactory.TypeSolver = this.TypeSolver;
            this.KeyFactory.TypeAnalyzer = this.TypeAnalyzer;
            base.Resume(exceptionHandler, cancellationToken);
        }

        public override void Init()
        {
            this.IsValid = true;
            this.KeyFactory.TypeSolver = this.TypeSolver;
            this.KeyFactory.TypeAnalyzer = this.TypeAnalyzer;
            base.Init();

            // The cast requires an overriding CreateScopeLoader to return an IAnsiScopeLoader, or
            // Init throws InvalidCastException. Both loads below use this one loader, so user
            // definitions go into the same root scope as the built-ins.
            IAnsiScopeLoader ansiLoader = (IAnsiScopeLoader) this.CreateScopeLoader();

            // The import allows a default, so if nothing is supplied this is false and built-in
            // symbols are skipped.
            if (this.ShouldLoadBuiltInSymbols)
            {
                // Load built-in symbols
                this.builtInSymbolFactory.ScopeLoader = ansiLoader;
                this.builtInSymbolFactory.SerializeScopes = SerializeBuiltInSymbols;
                this.builtInSymbolFactory.LoadBuiltInSymbols(this.assembly);
            }

            if (!string.IsNullOrEmpty(this.UserProvidedSymbolsPath))
            {
                // Load user provided objects (tables, views, functions, procedures)
                this.userProvidedSymbolLoader.ScopeLoader = ansiLoader;
                // User-provided scopes follow the same serialization setting as the built-in ones.
                this.userProvidedSymbolLoader.SerializeScopes = SerializeBuiltInSymbols;
                this.userProvidedSymbolLoader.LoadUserProvidedSymbols(this.UserProvidedSymbolsPath);
            }
        }

        /// <summary>
        /// Does nothing here; subclasses can override it to act once loading is done.
        /// </summary>
        public virtual void CompleteLoading()
        {
        }

        internal Scope GetRootScope()
        {
            return this.RootScope;
        }
    }
}
