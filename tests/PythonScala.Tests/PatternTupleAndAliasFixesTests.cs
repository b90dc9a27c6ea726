// Tests of a Python mapping pattern's commas (001 PythonParser), a Scala tuple type's name (021 over 088's
// ScalaParser) and a Scala type alias written and read back by the binary serializer (016), as the program
// parses and stores them.
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Zenletia.Common.Serialization;
using Zenletia.Parsers.Coco.Buffers;

namespace PythonScala.Tests;

/// <summary>
/// Each case parses or builds one construct and checks the one property that names it or survives
/// storage.
/// </summary>
public class PatternTupleAndAliasFixesTests
{
    [Fact]
    public void TrailingCommaOfMappingPatternWithItemsIsKeptAsTrailingComma()
    {
        // The mapping pattern holds one item and then a comma before its closing brace.
        var source = new PythonParser(null).Parse("script.py", new StringBuffer("match x:\n    case {'a': 1,}:\n        pass\n"), CancellationToken.None);

        Assert.Empty(source.Errors);
        var pattern = Assert.Single(source.Root.Descendants().OfType<PyMappingPattern>());
        // With an item present, the trailing comma is kept in Comma2 and Comma stays empty.
        Assert.True(pattern.ItemsPattern.HasValue);
        Assert.False(pattern.Comma.HasValue);
        Assert.True(pattern.Comma2.HasValue);
    }

    [Fact]
    public void TupleTypeWithGenericElementCountsItsElements()
    {
        // Reuses the Scala tests' Parse, so the same parser and file name apply.
        var source = ScalaParserTests.Parse("object M {\n  val pair: (Map[String, Int], Int) = null\n}\n");

        Assert.Empty(source.Errors);
        var tuple = Assert.Single(source.Root.Descendants().OfType<SclSimpleTypeTypes>());
        // The first element has its own comma inside Map[String, Int], yet the name is Tuple2.
        // That inner comma is not counted as an element separator, and the spaces after commas are
        // dropped.
        Assert.Equal("Tuple2[Map[String,Int],Int]", tuple.GetName());
    }

    [Fact]
    public void TypeAliasKeepsItsTypeFullNameThroughTheBinarySerializer()
    {
        // The symbol is built directly, not loaded from source; TypeFullName is set by the
        // initializer, apart from the constructor's names.
        var alias = new SclTypeAliasSymbol("Ids", "app.Ids", "app", "app", Origin.Source, null) { TypeFullName = "scala.Seq[Int]" };
        // The serializer covers the Scala symbol table assembly and the assembly that holds Scope.
        var serializer = Serializer.ForAssemblies(typeof(SclTypeAliasSymbol).Assembly, typeof(Snowflake.Common.SymbolTable.Scope).Assembly);

        using var stream = new MemoryStream();
        serializer.Serialize(alias, serializer.CreateContext(stream));
        stream.Position = 0;
        var back = Assert.IsType<SclTypeAliasSymbol>(serializer.Deserialize(serializer.CreateContext(stream, write: false)));

        // Both the constructor's full name and the initializer's type name come back.
        Assert.Equal("app.Ids", back.FullName);
        Assert.Equal("scala.Seq[Int]", back.TypeFullName);
    }
}
