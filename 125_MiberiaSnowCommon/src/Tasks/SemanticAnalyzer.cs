using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.Common.Tasks
{
    /// <summary>
    /// Base task to gather abstract syntax according to the definition defined in an antlr file
    /// </summary>
    /// <typeparam name="TContext">The type of context to use to store parsed abstract data</typeparam>
    public abstract class SemanticAnalyzer<TContext> : SnowConvertCollector<TContext>
        where TContext : SqlSymbolLoaderContext, new()
    {
        private const long SymbolDecorationKey = 638236458594683520L; //bool - Store this item as symbol declaration.
        private const long ScopeSymbolDecorationKey = 638260390367452189L; //bool - Store this item as scope declaration symbol (not the scope itself).
        private const long ScopeDecorationKey = 638260397257532189L; //bool - Mark this item as scope.
        private const long OpenedScopeDecorationKey = 639201560207532789L; //bool - A scope has been opened.

        protected SemanticAnalyzer(
            TransformationVisitors transformationVisitors,
            ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider
            )
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        public bool ShouldNotifySymbolKey { get; set; }

        /// <summary>
        /// Gets or sets whether to clear the symbol-related decorations of the AST before executing the semantic analysis.
        /// </summary>
        public bool ClearDecorationsBeforeExecute { get; set; }

        protected override string ErrorMessage => @"Error when loading symbols from the file {0}, Error message: {1}";

        protected override bool Execute(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
        {
            if (ClearDecorationsBeforeExecute)
            {
                ClearSourceSymbolDecorations(builder);
            }
            return base.Execute(source, ref builder, lineOffset, columnOffset, cellId);
        }

        protected override TContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
        {
            var sqlSymbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver();
            sqlSymbolResolver.SourceFileName = source.GetItemName();

            TContext context = new TContext()
            {
                SymbolResolver = sqlSymbolResolver,
                SymbolTableLoader = (IAnsiScopeLoader)SymbolTable.CreateScopeLoader(),
                IsColumnNameAReservedWordInTargetSource = (string name) => SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(name),
                ParentFileName = source.GetItemName(),
                ItemInstance = builder,
                Logger = Logger,
                CurrentFileLocator = source.GetLocatorToken(),
                ShouldNotifySymbolKey = ShouldNotifySymbolKey
            };
            return context;
        }

        private static void ClearSourceSymbolDecorations(AstSourceBuilder builder)
        {
            builder.GetDecoration<bool>(SymbolDecorationKey).Clear();
            builder.GetDecoration<bool>(ScopeSymbolDecorationKey).Clear();
            builder.GetDecoration<bool>(ScopeDecorationKey).Clear();
            builder.GetDecoration<bool>(OpenedScopeDecorationKey).Clear();
        }
    }
}
