/*
 * Builds and searches a tree of scopes that group code units for test generation. Child scopes are
 * created on demand by key under a lock. Routines are added as CodeUnitWithSignatureTest scopes
 * filled with ProcedureParameter symbols, and BTEQ scripts are added as BteqScriptTest leaves.
 * DeepFindSymbol searches nested CodeUnitScope children depth first, and EnumerateCodeUnitTests
 * flattens the tree into the test leaves it holds.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

internal partial class CodeUnitScope : Scope
{
    private readonly Lock scopeLock;

    public ISymbolKey Key { get; }

    protected override bool NeedsStorage => false;

    /// <summary>
    /// Double-checked lookup: the unlocked GetSymbol serves the common hit cheaply.
    /// LockAndCreateScope then repeats the lookup under the lock, so two threads asking for the
    /// same missing key do not both add a scope.
    /// </summary>
    public ISymbol GetOrAddSymbol(ISymbolKey key)
    {
        var existing = GetSymbol(key);
        return existing is not null ? existing : LockAndCreateScope(key);
    }

    private ISymbol LockAndCreateScope(ISymbolKey key)
    {
        using var scopeLocking = scopeLock.EnterScope();
        var existing = GetSymbol(key);
        return existing ?? CreateScope(key);
    }

    private ISymbol CreateScope(ISymbolKey key)
    {
        var newScope = new CodeUnitScope(key);
        // Registers the new child through this scope's builder.
        ToBuilder(false).AddSymbol(newScope);
        return newScope;
    }

    public void AddBteqScript(
        CodeUnit codeUnit,
        SqlSymbolKeyFactory keyFactory,
        string scriptName,
        string? sourceScriptPath = null,
        ICollection<ScriptBindings>? scriptBindings = null,
        ICollection<ScriptIoEntry>? scriptIo = null,
        string? artifactsPath = null
    )
    {
        // A null CodeUnit Id is stored as an empty string. The key is built from the script name,
        // so lookups must use that name.
        var bteq = new BteqScriptTest(
            codeUnit.Id ?? string.Empty,
            keyFactory.CreateKey(scriptName),
            scriptName,
            artifactsPath,
            sourceScriptPath,
            scriptBindings,
            scriptIo
        );
        ToBuilder(false).AddSymbol(bteq);
    }

    public void AddCodeUnit(
        CodeUnit codeUnit,
        SignatureSymbolKey signatureKey,
        SqlSymbolKeyFactory keyFactory,
        IEnumerable<(string Name, SqlType Type, ParameterModeKind Mode, string DataType, string SourceRoutinePath, bool IsOffValueType, bool IsArrayParameter, string RegistryOrder)> parameters,
        ObjectType objectType = ObjectType.Procedure,
        bool isTableValued = false,
        int arrayResultSetCount = 0,
        bool emitsDatabaseTokens = false
    )
    {
        var codeUnitScope = CodeUnitWithSignatureTest.Create(
            objectType, codeUnit, signatureKey, isTableValued, arrayResultSetCount, emitsDatabaseTokens);
        var builder = codeUnitScope.ToBuilder(false);
        // Each parameter's position in the input becomes its ordinal index, so the caller's order
        // matters; for example, the third tuple gets index 2.
        foreach (var p in parameters.Select((p, i) => (
            p.Name, p.Type, p.Mode, p.DataType, p.SourceRoutinePath, p.IsOffValueType, p.IsArrayParameter, p.RegistryOrder, Index: i)))
        {
            var symbolKey = keyFactory.CreateKey(p.Name);
            // The SQL type's enum name serves as the type text, with size fixed at 0,0.
            var symbolType = new SqlSymbolType(p.Type, p.Type.ToString(), new SqlSymbolTypeSize(0, 0));
            builder.AddSymbol(
                new ProcedureParameter(
                    symbolKey,
                    p.Name,
                    symbolType,
                    p.Mode,
                    p.Index,
                    p.DataType,
                    p.SourceRoutinePath,
                    p.IsOffValueType,
                    p.IsArrayParameter,
                    p.RegistryOrder
                )
            );
        }
        // The routine scope is attached to this scope only after all its parameters have been
        // added.
        ToBuilder(false).AddSymbol(codeUnitScope);
    }

    public ISymbol? DeepFindSymbol(ISymbolKey symbolKey, CancellationToken cancellationToken = default)
    {
        // Depth first: each CodeUnitScope child is asked directly before its descendants, and the
        // first match wins. Named scopes of any other type are skipped.
        foreach (var namedScope in GetNamedScopes())
        {
            if (namedScope is CodeUnitScope childScope)
            {
                var directHit = childScope.GetSymbol(symbolKey, cancellationToken: cancellationToken);
                if (directHit is not null)
                {
                    return directHit;
                }

                var deepHit = childScope.DeepFindSymbol(symbolKey, cancellationToken);
                if (deepHit is not null)
                {
                    return deepHit;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Test leaves are yielded as they are, nested CodeUnitScope children are expanded recursively,
    /// and any other named scope contributes nothing.
    /// </summary>
    public IEnumerable<ICodeUnitTest> EnumerateCodeUnitTests() =>
        GetNamedScopes().SelectMany(scope => scope switch
        {
            ICodeUnitTest leaf => [leaf],
            CodeUnitScope nested => nested.EnumerateCodeUnitTests(),
            _ => Enumerable.Empty<ICodeUnitTest>(),
        });
}
