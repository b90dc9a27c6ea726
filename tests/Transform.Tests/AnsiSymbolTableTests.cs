// The ANSI symbol table (085) filled by its symbol loaders, the search delegates MEF exports under the
// contracts PartialSemanticAnalysis and FullSemanticAnalysis, as the semantic analysis tasks run them: a
// collector of TransformationVisitors walks a parsed script with a loader context per pass.
using System.ComponentModel.Composition.Hosting;
using Miberia.Ansi.Script.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Store;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace Transform.Tests;

public sealed class AnsiSymbolTableTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("ansi-symbols-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    /// <summary>The naming of ANSI objects (what the assessment configuration gives in the program): up to database.schema.object, "quoted" names.</summary>
    [System.ComponentModel.Composition.Export(typeof(IObjectNameConfiguration))]
    public sealed class AnsiNames : ObjectNameConfiguration
    {
        public override int LanguageNamesLimitCount => 3;

        public override bool EnclosedQualifiedNamesAllowed => false;

        public override char QuotedIdentifiersCharacter => '"';
    }

    [Fact]
    public void LoadersFillTheTableAndTheSelectColumnResolves()
    {
        const string sql = "CREATE TABLE t1 (id INT, name VARCHAR(10));\nSELECT name FROM t1;";
        IScriptParser parser = new AnsisParser(null, false);
        var source = parser.Parse("script.sql", sql, CancellationToken.None);
        Assert.Empty(source.Errors);
        var builder = source.ToBuilder();

        using var catalog = new AggregateCatalog(
            new AssemblyCatalog(typeof(Repository).Assembly),
            new AssemblyCatalog(typeof(FileSystemStorage).Assembly),
            new AssemblyCatalog(typeof(SqlSelect).Assembly),
            new AssemblyCatalog(typeof(Miberia.Common.SymbolTable.Scope).Assembly),
            new AssemblyCatalog(typeof(AnsiSymbolTable).Assembly),
            new TypeCatalog(typeof(AnsiNames)));
        using var container = new CompositionContainer(catalog);
        using var repository = new Repository(container, null, folder, null);
        var table = new AnsiSymbolTable(repository, null, null);
        table.Init();
        var visitors = new TransformationVisitors(container);

        foreach (var contract in new[] { "PartialSemanticAnalysis", "FullSemanticAnalysis" })
        {
            var context = new AnsiSymbolLoaderContext
            {
                SymbolResolver = (IAnsiSymbolResolver)table.CreateSymbolResolver(),
                SymbolTableLoader = (IAnsiScopeLoader)table.CreateScopeLoader(),
                ItemInstance = builder,
                ParentFileName = "script.sql",
            };
            context.EnableParentTracking();
            visitors.GetCollector<AnsiSymbolLoaderContext>(contract, Traversal.PreOrder).Execute(builder, context);
            Assert.True(context.Exceptions.IsEmpty, contract + ": " + string.Join("\n", context.Exceptions));
        }
        table.CompleteLoading();

        var resolver = (IAnsiSymbolResolver)table.CreateSymbolResolver();
        var t1 = resolver.GetSymbol<ITableSymbol>("t1");
        Assert.NotNull(t1);
        var column = resolver.GetSymbol<IColumnSymbol>("t1.name");
        Assert.NotNull(column);
        Assert.Equal("name", column.Name);
        Assert.Equal(SqlType.Varchar, column.Type.Value);

        // The SELECT is a scope of its own, in which the column it names resolves to the table's.
        var select = source.Root.DescendentCompounds().OfType<SqlSelect>().Single();
        Assert.True(select.IsScope(builder));
        var inSelect = (IAnsiSymbolResolver)table.CreateSymbolResolver();
        Assert.Null(inSelect.GetSymbol<IColumnSymbol>("name"));
        // It stands in its file's scope (085's file loader), opened first, as the converter opens the file unit's.
        Assert.True(source.Root.IsScope(builder) && inSelect.OpenScope(source.Root.GetScopeKey(builder)));
        Assert.True(select.GetScopeKey(builder) is { } key ? inSelect.OpenScope(key) : inSelect.OpenScope());
        var selected = inSelect.GetSymbol<IColumnSymbol>("name");
        Assert.Same(column, selected);
        Assert.Same(t1, selected.Parent);
    }
}
