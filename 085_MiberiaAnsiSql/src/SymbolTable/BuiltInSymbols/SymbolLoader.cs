/*
 * Dispatches symbol data items to providers chosen by each item's symbol type, and builds SQL
 * types from string values. Readers and providers arrive through MEF imports. On the first lookup
 * the providers are put in a dictionary keyed by Type, together with any NonAnsiProviders a
 * subclass supplies. Providers call back into the loader for its ScopeLoader, KeyFactory and
 * IsBuiltIn, for type building, and through CreateSymbol for nested items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

public abstract class SymbolLoader
{
    [Import(AllowDefault = true)]
    public ILogger logger { get; set; }
    public IAnsiScopeLoader ScopeLoader { get; set; }
    /// <summary>
    /// Passed to CloseScope each time a scope symbol finishes loading.
    /// </summary>
    public bool SerializeScopes { get; set; } = true;

    /// <summary>
    /// ScopeSymbolProvider makes each symbol key from the item's name through this factory.
    /// </summary>
    public virtual SqlSymbolKeyFactory KeyFactory { get; } = SqlSymbolKeyFactory.Instance;
    /// <summary>
    /// Providers pass this into the symbols they build, and ScopeSymbolProvider flags scopes
    /// IsProvided when it is false.
    /// </summary>
    public abstract bool IsBuiltIn { get; }
    [ImportMany(AllowRecomposition = true)]
    protected IEnumerable<IFileReader> Readers { get; set; }
    [ImportMany(AllowRecomposition = true)]
    protected IEnumerable<ISymbolProvider> Providers { get; set; }
    protected Dictionary<string, ISymbolProvider> ProvidersDictionary { get; set; }

    /// <summary>
    /// Fills in a precision or a scale that is missing when the other one is given.
    /// </summary>
    private const long UndefinedSize = -1;
    protected virtual IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }

    /// <summary>
    /// Returns false when no provider handles the item's type, in which case the item is not used.
    /// </summary>
    public bool CreateSymbol(IData data)
    {
        var provider = GetProvider(data.GetSymbolType());
        provider?.CreateSymbol(data, this);
        return provider != null;
    }

    public virtual SqlSymbolType CreateSqlSymbolType(string stringType, IData symbolData)
        => CreateSqlSymbolType<SqlType>(stringType, symbolData);

    /// <summary>
    /// Tries T and then SqlType, both ignoring case; an empty or unmatched type string gives null.
    /// Example: a matching type with PRECISION "20" and no SCALE gets precision 20 and scale -1.
    /// </summary>
    protected SqlSymbolType CreateSqlSymbolType<T>(string stringType, IData symbolData) where T : struct
    {
        var typeString = symbolData.GetValue(stringType);
        if (string.IsNullOrEmpty(typeString))
        {
            return null;
        }

        var precision = ParseSize(symbolData.GetValue("PRECISION"));
        var scale = ParseSize(symbolData.GetValue("SCALE"));
        if (Enum.TryParse<T>(typeString, ignoreCase: true, out var dataTypeType))
        {
            return CreateSizedType((SqlType)(object)dataTypeType, typeString, dataTypeType.ToString(), precision, scale);
        }
        if (Enum.TryParse<SqlType>(typeString, ignoreCase: true, out var type))
        {
            return CreateSizedType(type, typeString, type.ToString(), precision, scale);
        }

        return null;
    }

    private static SqlSymbolType CreateSizedType(
        SqlType type,
        string declaredName,
        string fallbackName,
        long? precision,
        long? scale
    )
    {
        // When a size is given, the type keeps the spelling found in the data; when neither is
        // given, it takes the enum member's own name.
        if (precision.HasValue || scale.HasValue)
        {
            return new SqlSymbolType(type, declaredName, precision ?? UndefinedSize, scale ?? UndefinedSize);
        }

        return new SqlSymbolType(type, fallbackName);
    }

    /// <summary>
    /// Empty, missing or non-numeric text gives null, so it counts as absent rather than as zero.
    /// </summary>
    private static long? ParseSize(string value)
    {
        if (long.TryParse(value, out var size))
        {
            return size;
        }

        return null;
    }

    /// <summary>
    /// Gets the symbol provider associated with the given type.
    /// </summary>
    /// <param name="type">The type of symbol to process</param>
    /// <returns>The provider that handles the specified type, or null if no provider handles it</returns>
    private ISymbolProvider GetProvider(string type)
    {
        // Built once, on the first lookup. Keys use ordinal, case-sensitive matching, and two
        // providers with the same Type make ToDictionary throw here.
        if (ProvidersDictionary is null)
        {
            ProvidersDictionary = Providers.ToDictionary(provider => provider.Type, provider => provider);

            SetupNonAnsiSymbolProviders(ProvidersDictionary);
        }

        return ProvidersDictionary.TryGetValue(type, out var provider) ? provider : null;
    }

    private void SetupNonAnsiSymbolProviders(Dictionary<string, ISymbolProvider> providersDictionary)
    {
        if (NonAnsiProviders is null)
        {
            return;
        }

        foreach (var provider in NonAnsiProviders)
        {
            // Add throws if a non-ANSI provider repeats a Type that is already present.
            providersDictionary.Add(provider.Type, provider);
        }
    }

    protected IFileReader GetReader(string extension)
    {
        // Rebuilt on every call. The lookup ignores case, and duplicate reader extensions throw.
        return Readers.ToDictionary(reader => reader.Extension, reader => reader, StringComparer.OrdinalIgnoreCase).GetValueOrDefault(extension);
    }
}
