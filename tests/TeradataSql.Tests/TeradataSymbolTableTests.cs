// The Teradata symbol table (063) filled from a parsed Teradata script by its symbol loaders, the search
// delegates MEF exports under the contracts PartialSemanticAnalysis and FullSemanticAnalysis, as the
// Teradata semantic analysis tasks (032 TdPartialSemanticAnalysisTask/TdFullSemanticAnalysisTask, through
// 125's SemanticAnalyzer) run them: a collector of TransformationVisitors walks the tree with a
// TdSymbolLoaderContext per pass, holding the table's scope loader and symbol resolver; the Teradata
// symbol factory records the table's primary index.
using System.ComponentModel.Composition.Hosting;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Store;
using Miberia.T12Data.Loader;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.SymbolTable;
using Miberia.T12Data.SymbolTable.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace TeradataSql.Tests;

/// <summary>
/// xUnit makes a new instance for each test and calls Dispose after it, so each test gets its own
/// folder, which is then removed.
/// </summary>
public sealed class TeradataSymbolTableTests : IDisposable
{
    /// <summary>
    /// The repository created in the test keeps its files under this folder.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("td-symbols-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    /// <summary>The naming of Teradata objects: database.object, "quoted" names.</summary>
    [System.ComponentModel.Composition.Export(typeof(IObjectNameConfiguration))]
    public sealed class TeradataNames : ObjectNameConfiguration
    {
        public override int LanguageNamesLimitCount => 2;

        public override bool EnclosedQualifiedNamesAllowed => false;

        public override char QuotedIdentifiersCharacter => '"';
    }

    [Fact]
    public void LoadersRegisterTheTableWithItsColumnsAndPrimaryIndex()
    {
        const string sql = """
            CREATE MULTISET TABLE sales.orders (
              order_id INTEGER NOT NULL,
              amount DECIMAL(12,2)
            ) PRIMARY INDEX (order_id);
            """;
        var source = new TdsParser(null, false).Parse("orders.sql", sql, CancellationToken.None);
        Assert.True(source.Errors.Count == 0, string.Join(Environment.NewLine, source.Errors));
        // The visitors walk this builder form of the tree, not the parsed root.
        var builder = source.ToBuilder();

        // MEF composes the repository, storage, AST, symbol table and loader parts from these
        // assemblies. The TypeCatalog adds the nested TeradataNames export for
        // IObjectNameConfiguration.
        using var catalog = new AggregateCatalog(
            new AssemblyCatalog(typeof(Repository).Assembly),
            new AssemblyCatalog(typeof(FileSystemStorage).Assembly),
            new AssemblyCatalog(typeof(SqlSelect).Assembly),
            new AssemblyCatalog(typeof(Miberia.T12Data.Sql.Ast.TdMultiSet).Assembly),
            new AssemblyCatalog(typeof(Miberia.Common.SymbolTable.Scope).Assembly),
            new AssemblyCatalog(typeof(AnsiSymbolTable).Assembly),
            new AssemblyCatalog(typeof(TdSymbolTable).Assembly),
            new TypeCatalog(typeof(TeradataNames)));
        using var container = new CompositionContainer(catalog);
        using var repository = new Repository(container, null, folder, null);
        var table = new TdSymbolTable(repository, null, null);
        // Init runs before any resolver or scope loader is taken from the table.
        table.Init();
        var visitors = new TransformationVisitors(container);

        // Partial runs before Full. Each pass gets a fresh context with its own resolver and scope
        // loader, all drawn from the same table.
        foreach (var contract in new[] { "PartialSemanticAnalysis", "FullSemanticAnalysis" })
        {
            var context = new TdSymbolLoaderContext
            {
                SymbolResolver = (IAnsiSymbolResolver)table.CreateSymbolResolver(),
                SymbolTableLoader = (ITdScopeLoader)table.CreateScopeLoader(),
                ItemInstance = builder,
                ParentFileName = "orders.sql",
            };
            context.EnableParentTracking();
            // The collector gathers the visitors exported under the contract and runs them
            // pre-order over the builder.
            visitors.GetCollector<TdSymbolLoaderContext>(contract, Traversal.PreOrder).Execute(builder, context);
            // Loader failures are collected in the context instead of thrown, so they are listed
            // in the failure message.
            Assert.True(context.Exceptions.IsEmpty, contract + ": " + string.Join("\n", context.Exceptions));
        }
        // CompleteLoading is called only after both passes, before the table is queried.
        table.CompleteLoading();

        var resolver = (ITdSymbolResolver)table.CreateSymbolResolver();
        var orders = resolver.GetSymbol<ITableSymbol>("sales.orders");
        Assert.NotNull(orders);
        var amount = resolver.GetSymbol<IColumnSymbol>("sales.orders.amount");
        Assert.NotNull(amount);
        // The column's Parent must be the very same table symbol the resolver returned, not an
        // equal copy.
        Assert.Same(orders, amount.Parent);

        var symbol = Assert.IsAssignableFrom<SqlTableSymbol>(orders);
        Assert.Equal(["order_id"], symbol.PrimaryIndexColumns);
        // The PRIMARY INDEX is written without UNIQUE, so the index columns are recorded and the
        // flag stays false.
        Assert.False(symbol.IsUniquePrimaryIndex);
    }
}
