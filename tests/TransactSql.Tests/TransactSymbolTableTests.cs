// The T-SQL symbol table (181) filled from a parsed T-SQL script by its symbol loaders, the search delegates
// MEF exports under the contracts PartialSemanticAnalysis and FullSemanticAnalysis, as the T-SQL semantic
// analysis tasks (099 TSqlPartialSemanticAnalysisTask/TSqlFullSemanticAnalysisTask, through 125's
// SemanticAnalyzer) run them: a collector of TransformationVisitors walks the tree with a
// TSqlSymbolLoaderContext per pass, holding the table's scope loader and symbol resolver.
using System.ComponentModel.Composition.Hosting;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Store;
using Miberia.Transact.Loader;
using Miberia.Transact.Script.Parser;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Interfaces;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace TransactSql.Tests;

public sealed class TransactSymbolTableTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("tsql-symbols-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    /// <summary>The naming of SQL Server objects (what the assessment configuration gives in the program): up to server.database.schema.object, [bracketed] names.</summary>
    [System.ComponentModel.Composition.Export(typeof(IObjectNameConfiguration))]
    public sealed class TransactNames : ObjectNameConfiguration
    {
        public override int LanguageNamesLimitCount => 4;

        public override bool EnclosedQualifiedNamesAllowed => true;

        public override char QuotedIdentifiersCharacter => '[';
    }

    [Fact]
    public void LoadersRegisterTheTableAndTheProcedureThatReadsIt()
    {
        const string sql = """
            CREATE TABLE dbo.Orders (id INT, amount MONEY);
            GO
            CREATE PROCEDURE dbo.GetOrders AS
            BEGIN
              SELECT id, amount FROM dbo.Orders;
              EXEC dbo.LogCall;
            END
            """;
        IScriptParser parser = new TSqlScriptParser(null, isDynamicSqlContext: false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.Empty(source.Errors);
        var builder = source.ToBuilder();

        using var catalog = new AggregateCatalog(
            new AssemblyCatalog(typeof(Repository).Assembly),
            new AssemblyCatalog(typeof(FileSystemStorage).Assembly),
            new AssemblyCatalog(typeof(SqlSelect).Assembly),
            new AssemblyCatalog(typeof(Miberia.Transact.Sql.Ast.TSqlStat).Assembly),
            new AssemblyCatalog(typeof(Miberia.Common.SymbolTable.Scope).Assembly),
            new AssemblyCatalog(typeof(AnsiSymbolTable).Assembly),
            new AssemblyCatalog(typeof(TSqlSymbolTable).Assembly),
            new TypeCatalog(typeof(TransactNames)));
        using var container = new CompositionContainer(catalog);
        using var repository = new Repository(container, null, folder, null);
        var table = new TSqlSymbolTable(repository, null, null);
        table.Init();
        var visitors = new TransformationVisitors(container);

        foreach (var contract in new[] { "PartialSemanticAnalysis", "FullSemanticAnalysis" })
        {
            var context = new TSqlSymbolLoaderContext
            {
                SymbolResolver = (IAnsiSymbolResolver)table.CreateSymbolResolver(),
                SymbolTableLoader = (ITSqlScopeLoader)table.CreateScopeLoader(),
                ItemInstance = builder,
                ParentFileName = "script.sql",
            };
            context.EnableParentTracking();
            visitors.GetCollector<TSqlSymbolLoaderContext>(contract, Traversal.PreOrder).Execute(builder, context);
            Assert.True(context.Exceptions.IsEmpty, contract + ": " + string.Join("\n", context.Exceptions));
        }
        table.CompleteLoading();

        var resolver = (IAnsiSymbolResolver)table.CreateSymbolResolver();
        var orders = resolver.GetSymbol<ITableSymbol>("dbo.Orders");
        Assert.NotNull(orders);
        var amount = resolver.GetSymbol<IColumnSymbol>("dbo.Orders.amount");
        Assert.NotNull(amount);
        Assert.Same(orders, amount.Parent);

        // The procedure symbol carries the T-SQL facts its factory reads from the body: the result set
        // it sends, where each column comes from, and the procedure it executes.
        var procedure = Assert.IsAssignableFrom<ITSqlProcedureSymbol>(resolver.GetAnyOverload<IProcedureSymbol>("dbo.GetOrders"));
        Assert.Equal("GetOrders", ((ISqlSymbol)procedure).Name);
        Assert.Equal(["dbo.LogCall"], procedure.ExecutedProcedureNames);
        Assert.False(procedure.HasDynamicExecute);
        Assert.Equal(["id", "amount"], procedure.ResultSetColumnSources.Select(source => source.ParameterName));
        Assert.All(procedure.ResultSetColumnSources, source => Assert.Equal(["dbo.Orders"], source.ColumnNames));
    }
}
