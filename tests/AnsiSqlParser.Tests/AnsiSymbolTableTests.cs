// Tests of the ANSI symbol table (085): symbols loaded from stored entries by the built-in symbol
// providers, and symbols written and read back by their serializers, as the symbol repository does.
using System.Collections.Immutable;
using System.Reflection;
using System.Text.Json;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols.Providers;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Zenletia.Common.Serialization;

namespace AnsiSqlParser.Tests;

/// <summary>
/// Builds symbols from stored JSON entries through a type provider, and checks that symbols keep
/// their data through a serializer round trip.
/// </summary>
public class AnsiSymbolTableTests
{
    /// <summary>Reaches the provider's symbol creation for one stored entry.</summary>
    private sealed class TypeProvider : TypeSymbolProvider
    {
        /// <summary>
        /// The key comes from the entry's symbol name through the loader's key factory, and the
        /// protected CreateSymbol then builds the symbol.
        /// </summary>
        public IScopeSymbol Create(IData data, SymbolLoader loader)
            => CreateSymbol(data, loader.KeyFactory.CreateKey(data.GetSymbolName()), loader);
    }

    /// <summary>
    /// The serializer covers both the SQL and the common symbol assemblies, so that either kind of
    /// type can be written and read back.
    /// </summary>
    private static T RoundTrip<T>(T symbol)
    {
        var serializer = Serializer.ForAssemblies(typeof(SqlScope).Assembly, typeof(Scope).Assembly);
        using var stream = new MemoryStream();
        serializer.Serialize(symbol, serializer.CreateContext(stream));
        // The stream is rewound before reading, or the reader would start at the end of what was
        // written.
        stream.Position = 0;
        return (T)serializer.Deserialize(serializer.CreateContext(stream, write: false));
    }

    [Fact]
    public void BuiltInTypeEntryNamedAfterItselfIsACustomType()
    {
        var data = new JsonData(JsonDocument.Parse(
            """{ "SYMBOLTYPE": "TYPE", "NAME": "MY_TYPE", "SCHEMANAME": "SRC_SCHEMA" }""").RootElement);

        // The built-in symbol factory acts as the loader and supplies the key factory.
        var symbol = Assert.IsType<SqlTopLevelCustomTypeSymbol>(new TypeProvider().Create(data, new SqlBuiltInSymbolFactory()));

        Assert.NotNull(symbol.Kind);
        Assert.Equal(SqlType.UserDefined, symbol.Kind.Value);
        Assert.Equal("MY_TYPE", symbol.Kind.Name);
    }

    [Fact]
    public void InlineTableValuedFunctionKeepsItsParametersThroughTheSerializer()
    {
        var key = SqlSymbolKeyFactory.Instance.CreateKey("F");
        // The constructor is non-public, so it is reached through reflection with the key, the
        // name F, S, two parameter names, false and null.
        var function = (InlineTableValuedFunction)Activator.CreateInstance(
            typeof(InlineTableValuedFunction), BindingFlags.Instance | BindingFlags.NonPublic, null,
            [key, "F", "S", ImmutableList.Create("P1", "P2"), false, null], null)!;

        var restored = RoundTrip(function);

        Assert.Equal(["P1", "P2"], restored.ParametersNameList);
        Assert.Equal(2, restored.GetParameters(SqlSymbolKeyFactory.Instance).Count);
    }

    [Fact]
    public void BuiltInEmbeddedCustomTypeStaysBuiltInThroughTheSerializer()
    {
        var key = SqlSymbolKeyFactory.Instance.CreateKey("REC");
        var symbol = new SqlEmbeddedCustomTypeSymbol(key, "REC", new SqlSymbolType(SqlType.UserDefined, "REC"), isBuiltIn: true);

        // The built-in flag must survive the round trip, and not only the name and type.
        Assert.True(RoundTrip(symbol).IsBuiltInElement);
    }
}
