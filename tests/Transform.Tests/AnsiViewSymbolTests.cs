// The view symbols the ANSI loaders (085) make from CREATE VIEW, loaded as in AnsiSymbolTableTests.
using System.ComponentModel.Composition.Hosting;
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Store;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace Transform.Tests;

/// <summary>
/// Uses the same setup and the same two loader passes as AnsiJoinedSelectTests; only the script and
/// the final checks differ.
/// </summary>
public sealed class AnsiViewSymbolTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("ansi-views-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    [Fact]
    public void ViewSymbolKeepsTheTableItSelectsFrom()
    {
        // The table is created before the view, so t1 already exists when the view's SELECT is
        // loaded.
        const string sql = "CREATE TABLE t1 (id INT);\nCREATE VIEW v1 AS SELECT id FROM t1;";
        IScriptParser parser = new AnsisParser(null, false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.Empty(source.Errors);
        // The loader passes walk the builder made from the parsed source, not the source itself.
        var builder = source.ToBuilder();

        using var catalog = new AggregateCatalog(
            new AssemblyCatalog(typeof(Repository).Assembly),
            new AssemblyCatalog(typeof(FileSystemStorage).Assembly),
            new AssemblyCatalog(typeof(SqlSelect).Assembly),
            new AssemblyCatalog(typeof(Miberia.Common.SymbolTable.Scope).Assembly),
            new AssemblyCatalog(typeof(AnsiSymbolTable).Assembly),
            new TypeCatalog(typeof(AnsiSymbolTableTests.AnsiNames)));
        using var container = new CompositionContainer(catalog);
        // The repository keeps its storage in this instance's temporary folder, which Dispose
        // removes.
        using var repository = new Repository(container, null, folder, null);
        var table = new AnsiSymbolTable(repository, null, null);
        table.Init();
        var visitors = new TransformationVisitors(container);
        foreach (var contract in new[] { "PartialSemanticAnalysis", "FullSemanticAnalysis" })
        {
            // Each context names script.sql as its parent file and points at the shared builder.
            var context = new AnsiSymbolLoaderContext
            {
                SymbolResolver = (IAnsiSymbolResolver)table.CreateSymbolResolver(),
                SymbolTableLoader = (IAnsiScopeLoader)table.CreateScopeLoader(),
                ItemInstance = builder,
                ParentFileName = "script.sql",
            };
            context.EnableParentTracking();
            visitors.GetCollector<AnsiSymbolLoaderContext>(contract, Traversal.PreOrder).Execute(builder, context);
            // An empty exception list is required after each pass, not only after the last one.
            Assert.True(context.Exceptions.IsEmpty, contract + ": " + string.Join("\n", context.Exceptions));
        }
        table.CompleteLoading();

        // A new resolver is created after loading is complete, and the view is looked up by its
        // unqualified name.
        var view = ((IAnsiSymbolResolver)table.CreateSymbolResolver()).GetSymbol<IViewSymbol>("v1");
        Assert.NotNull(view);
        // The view symbol records the table its SELECT reads from under the name as written in the
        // script, "t1".
        Assert.Equal("t1", view.ReferenceTableName);
    }
}
