// The Oracle symbol table (092) filled from a parsed Oracle script by its symbol loaders, the search
// delegates MEF exports under the contracts PartialSemanticAnalysis and FullSemanticAnalysis, as the Oracle
// semantic analysis tasks (186 OraPartialSemanticAnalysisTask/OraFullSemanticAnalysisTask, through 125's
// SemanticAnalyzer) run them: a collector of TransformationVisitors walks the tree with an
// OraSymbolLoaderContext per pass, holding the table's scope loader and symbol resolver.
using System.ComponentModel.Composition.Hosting;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Store;
using Miberia.Ora.Loader;
using Miberia.Ora.Script.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Ora.SymbolTable.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace OracleSql.Tests;

/// <summary>
/// xUnit creates a new instance for each test and calls Dispose afterwards, so each test gets its
/// own temporary folder and it is removed when the test ends.
/// </summary>
public sealed class OracleSymbolTableTests : IDisposable
{
    /// <summary>
    /// This folder is passed to each Repository below.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("ora-symbols-").FullName;

    /// <summary>
    /// The recursive delete also removes whatever was written under the folder during the test.
    /// </summary>
    public void Dispose() => Directory.Delete(folder, recursive: true);

    /// <summary>The naming of Oracle objects: schema.object, "quoted" names.</summary>
    [System.ComponentModel.Composition.Export(typeof(IObjectNameConfiguration))]
    public sealed class OracleNames : ObjectNameConfiguration
    {
        public override int LanguageNamesLimitCount => 2;

        public override bool EnclosedQualifiedNamesAllowed => false;

        /// <summary>
        /// Quoted identifiers are delimited by double quotes.
        /// </summary>
        public override char QuotedIdentifiersCharacter => '"';
    }

    [Fact]
    public void LoadersRegisterTheTableAndThePackageWithItsProcedure()
    {
        // The package body's UPDATE refers to the emp table created in the same script.
        const string sql = """
            CREATE TABLE emp (empno NUMBER, sal NUMBER);
            CREATE OR REPLACE PACKAGE emp_pkg AS
              PROCEDURE raise_all(p_pct IN NUMBER);
            END emp_pkg;
            /
            CREATE OR REPLACE PACKAGE BODY emp_pkg AS
              PROCEDURE raise_all(p_pct IN NUMBER) IS
              BEGIN
                UPDATE emp SET sal = sal * (1 + p_pct / 100);
              END raise_all;
            END emp_pkg;
            /
            """;
        // Parsed as in the script tests. Errors must be empty before any loader runs on the tree.
        var source = new ScriptParser(null, false).Parse("script.sql", sql, CancellationToken.None);
        Assert.Empty(source.Errors);
        // The loaders walk and receive this builder, not source.Root.
        var builder = source.ToBuilder();

        // Each assembly of the stack is scanned so the container can find its exports. OracleNames
        // is added as a single type to supply the IObjectNameConfiguration export.
        using var catalog = new AggregateCatalog(
            new AssemblyCatalog(typeof(Repository).Assembly),
            new AssemblyCatalog(typeof(FileSystemStorage).Assembly),
            new AssemblyCatalog(typeof(SqlSelect).Assembly),
            new AssemblyCatalog(typeof(OraCreatePackage).Assembly),
            new AssemblyCatalog(typeof(Miberia.Common.SymbolTable.Scope).Assembly),
            new AssemblyCatalog(typeof(AnsiSymbolTable).Assembly),
            new AssemblyCatalog(typeof(OraSymbolTable).Assembly),
            new TypeCatalog(typeof(OracleNames)));
        // The using declarations dispose the repository, then the container, then the catalog at
        // the end of the method, in reverse order of creation.
        using var container = new CompositionContainer(catalog);
        using var repository = new Repository(container, null, folder, null);
        // Init runs before any scope loader or resolver is created from the table.
        var table = new OraSymbolTable(repository, null, null);
        table.Init();
        // The collectors are built from the exports found in this container.
        var visitors = new TransformationVisitors(container);

        // The partial pass runs before the full pass. Each pass gets its own context, and the
        // assertion message names the contract so a failure shows which pass broke.
        foreach (var contract in new[] { "PartialSemanticAnalysis", "FullSemanticAnalysis" })
        {
            // A new resolver and scope loader are taken from the same table for each pass, so
            // nothing held by the first pass's context object reaches the second.
            var context = new OraSymbolLoaderContext
            {
                SymbolResolver = (IAnsiSymbolResolver)table.CreateSymbolResolver(),
                SymbolTableLoader = (IOraScopeLoader)table.CreateScopeLoader(),
                ItemInstance = builder,
                ParentFileName = "script.sql",
            };
            // Parent tracking is switched on before Execute, so it is in force for the whole walk.
            context.EnableParentTracking();
            // In pre-order a node is visited before its children, so the package statement is seen
            // before the procedure inside it.
            visitors.GetCollector<OraSymbolLoaderContext>(contract, Traversal.PreOrder).Execute(builder, context);
            // Exceptions gathered in the context are checked after each pass.
            Assert.True(context.Exceptions.IsEmpty, contract + ": " + string.Join("\n", context.Exceptions));
        }
        // CompleteLoading runs once, after both passes and before any lookup.
        table.CompleteLoading();

        // A new resolver is taken after loading ends.
        var resolver = (IAnsiSymbolResolver)table.CreateSymbolResolver();
        var emp = resolver.GetSymbol<ITableSymbol>("emp");
        Assert.NotNull(emp);
        var sal = resolver.GetSymbol<IColumnSymbol>("emp.sal");
        Assert.NotNull(sal);
        // Assert.Same requires the column's Parent to be the very table symbol that was looked up,
        // not just an equal one.
        Assert.Same(emp, sal.Parent);

        // Specification and body share one package symbol, which keeps the specification node it was
        // loaded from.
        var package = Assert.IsType<OraPackageSymbol>(resolver.GetSymbol<IOraPackageSymbol>("emp_pkg"));
        // PackageName holds the bare name.
        Assert.Equal("emp_pkg", package.PackageName);
        // The spec node is returned even though the body was loaded in the same passes, later in
        // the script.
        var spec = Assert.IsType<OraCreatePackage>(package.GetSpecNode());
        Assert.Equal("emp_pkg", spec.PackageStart.GetPackageName().GetName(NameFormat.SimpleQualified));

        // The procedure is found by its package-qualified name. Its ObjectQualifiedName adds the
        // parameter types, here "(NUMBER)" for the single IN NUMBER parameter.
        var procedure = Assert.IsType<PlProcedureSymbol>(resolver.GetSymbol<IProcedureSymbol>("emp_pkg.raise_all"));
        Assert.Equal("emp_pkg.raise_all(NUMBER)", procedure.ObjectQualifiedName);
        // The symbol refers to the procedure in the package body, not the declaration in the spec.
        Assert.Equal(ElementKind.CreatePackageBodyProcedure, procedure.ReferencedElementKind);
        Assert.Equal(["p_pct"], procedure.ParametersNameList);
    }

    [Fact]
    public void SynonymsForEachOtherStillGiveARealObjectName()
    {
        // Each synonym points at the other, so following the targets never reaches a table.
        const string sql = """
            CREATE SYNONYM syn_a FOR syn_b;
            CREATE SYNONYM syn_b FOR syn_a;
            """;
        var source = new ScriptParser(null, false).Parse("script.sql", sql, CancellationToken.None);
        Assert.Empty(source.Errors);
        var builder = source.ToBuilder();

        using var catalog = new AggregateCatalog(
            new AssemblyCatalog(typeof(Repository).Assembly),
            new AssemblyCatalog(typeof(FileSystemStorage).Assembly),
            new AssemblyCatalog(typeof(SqlSelect).Assembly),
            new AssemblyCatalog(typeof(OraCreatePackage).Assembly),
            new AssemblyCatalog(typeof(Miberia.Common.SymbolTable.Scope).Assembly),
            new AssemblyCatalog(typeof(AnsiSymbolTable).Assembly),
            new AssemblyCatalog(typeof(OraSymbolTable).Assembly),
            new TypeCatalog(typeof(OracleNames)));
        using var container = new CompositionContainer(catalog);
        using var repository = new Repository(container, null, folder, null);
        var table = new OraSymbolTable(repository, null, null);
        table.Init();
        var visitors = new TransformationVisitors(container);
        // Unlike the previous test, this loop does not assert that Exceptions is empty after each
        // pass.
        foreach (var contract in new[] { "PartialSemanticAnalysis", "FullSemanticAnalysis" })
        {
            var context = new OraSymbolLoaderContext
            {
                SymbolResolver = (IAnsiSymbolResolver)table.CreateSymbolResolver(),
                SymbolTableLoader = (IOraScopeLoader)table.CreateScopeLoader(),
                ItemInstance = builder,
                ParentFileName = "script.sql",
            };
            context.EnableParentTracking();
            visitors.GetCollector<OraSymbolLoaderContext>(contract, Traversal.PreOrder).Execute(builder, context);
        }
        table.CompleteLoading();

        // The cycle stops where it closes instead of following the chain without end.
        var resolver = (IAnsiSymbolResolver)table.CreateSymbolResolver();
        // Starting from syn_a, the chain goes to syn_b and then back to syn_a. The lookup returns
        // syn_b, the last name before the cycle closes.
        var synonym = Assert.IsType<SqlSynonymSymbol>(resolver.GetSymbol<ISqlSynonymSymbol>("syn_a"));
        Assert.Equal("syn_b", synonym.GetRealObjectName());
    }
}
