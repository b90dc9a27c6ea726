/*
 * Represents one BTEQ script in the test registry as a symbol-table scope named after the script.
 * It carries the script's identifier, key, paths, binding sets and I/O entries, and is a leaf that
 * code-unit test visitors reach through Accept.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

internal class BteqScriptTest : Scope, IScopeSymbol, ICodeUnitTest
{
    public BteqScriptTest(
        string id,
        ISymbolKey key,
        string scriptName,
        string? artifactsPath = null,
        string? sourceScriptPath = null,
        ICollection<ScriptBindings>? scriptBindings = null,
        ICollection<ScriptIoEntry>? scriptIo = null
    )
        : base(scriptName)
    {
        Key = key;
        Id = id;
        ArtifactsPath = artifactsPath;
        SourceScriptPath = sourceScriptPath;
        // Null collections become empty lists, so readers never see null ScriptBindings or
        // ScriptIo.
        ScriptBindings = scriptBindings ?? new List<ScriptBindings>();
        ScriptIo = scriptIo ?? new List<ScriptIoEntry>();
    }

    public ISymbolKey Key { get; }

    public string Id { get; }

    public string? ArtifactsPath { get; }

    public string SymbolTypeName => "script";

    protected override bool NeedsStorage => false;

    public string? SourceScriptPath { get; }

    public ICollection<ScriptBindings> ScriptBindings { get; }

    public ICollection<ScriptIoEntry> ScriptIo { get; }

    /// <summary>
    /// Builds a new instance that holds the same collection objects, not copies of them.
    /// </summary>
    public BteqScriptTest AsTarget() =>
        new(Id, Key, ScopeName, ArtifactsPath, SourceScriptPath, ScriptBindings, ScriptIo);

    ICodeUnitTest ICodeUnitTest.AsTarget() => AsTarget();

    public T Accept<T>(ICodeUnitTestVisitor<T> visitor) => visitor.Visit(this);

    /// <summary>
    /// Bindings whose Name is null or empty produce no slot.
    /// </summary>
    public IEnumerable<string> GetTestCaseSlotNames() =>
        ScriptBindings
            .Select(b => b.Name ?? string.Empty)
            .Where(n => n.Length > 0);
}
