// Tests of the Python parser (001 PythonParser over 168's Python AST) as the program runs it: 169's Jupyter
// parser and the SMA loaders create new PythonParser(parserParams) and call Parse(name, buffer, token).
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Parsers.Coco.Buffers;

namespace PythonScala.Tests;

public class PythonParserTests
{
    /// <summary>
    /// Null parameters; the name only labels the source. NotNull fails here if the parser gives no
    /// source at all.
    /// </summary>
    private static PySource Parse(string code)
    {
        var parser = new PythonParser(null);
        var source = parser.Parse("script.py", new StringBuffer(code), CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    /// <summary>
    /// Casts the node's printer service to the concrete PrettyPrinter, so any subtree, whether one
    /// decorator or the whole program, prints on its own.
    /// </summary>
    private static string Print(IAst node) => ((PrettyPrinter)node.Services.PrettyPrinter).Print(node);

    [Fact]
    public void ImportsDecoratedFunctionClassAndSparkChainBuildTheProgramAndWriteBack()
    {
        // Five top-level statements: two imports, a decorated def, a class and an expression
        // chain. The blank lines and the "# the sales" comment add no statement.
        const string code = "import os\nfrom pyspark.sql import functions as F\n\n@udf\ndef add(a, b=1):\n    return a + b\n\n"
            + "class Job(Base):\n    name = 'etl'\n\n# the sales\ndf.select('a', F.col('b')).filter(df.a > 1)\n";
        var source = Parse(code);

        Assert.Empty(source.Errors);
        var program = Assert.IsType<PyProgram>(source.Root);
        Assert.Equal(5, program.Stats.Count);
        // Each import sits inside a PySimpleStat as its first child; the plain and from forms give
        // different node types.
        Assert.IsType<PyImportName>(Assert.IsType<PySimpleStat>(program.Stats[0]).Children().First());
        Assert.IsType<PyImportFromDotName>(Assert.IsType<PySimpleStat>(program.Stats[1]).Children().First());

        var function = Assert.IsType<PyFuncDef>(program.Stats[2]);
        Assert.Equal("add", function.Name.Text);
        // Decorators is read through Value; exactly one decorator, printed alone as "@udf".
        var decorator = Assert.Single(function.Decorators.Value.Decorator);
        Assert.Equal("@udf", Print(decorator));
        // The function's block holds one simple statement, and it is the return.
        Assert.IsType<PyReturn>(function.Block.Children().OfType<PySimpleStat>().Single().Children().First());

        var type = Assert.IsType<PyClassDef>(program.Stats[3]);
        Assert.Equal("Job", type.Name.Text);

        // The first PyPrimaryAtomElem in the last statement is the whole chain; its tail calls, in
        // order, carry the method names as their first PyName.
        var chain = Assert.IsType<PySimpleStat>(program.Stats[4]).Descendants().OfType<PyPrimaryAtomElem>().First();
        Assert.Equal(new[] { "select", "filter" }, chain.Tail.OfType<PyTailFuncCall>().Select(t => t.Descendants().OfType<PyName>().First().Text));

        // The printer writes the program back as written: its lines, blank lines and indentation (the end of the
        // last line is no token).
        Assert.Equal(code, Print(source.Root) + "\n");
    }

    [Fact]
    public void PositionalOnlyParametersAreAllKept()
    {
        // The "/" marks a as positional-only.
        const string code = "def add(a, /):\n    return a\n";
        var source = Parse(code);

        Assert.Empty(source.Errors);
        var slash = Assert.Single(source.Root.Descendants().OfType<PySlashNoDefault>());
        // The parameters before the slash are kept in ParamsNoDefault: exactly one, named a.
        // Printing gives the source back unchanged.
        Assert.Equal("a", Assert.Single(slash.ParamsNoDefault).Descendants().OfType<PyName>().First().Text);
        Assert.Equal(code, Print(source.Root) + "\n");
    }

    [Fact]
    public void WrongTextIsReportedAtTheFailedTokenAndKeptInTheTree()
    {
        const string code = "def broken(:\n    pass\nx = 1\n";
        var source = Parse(code);

        // One error for the whole text; the root is marked as an error, yet printing still returns
        // every line, including the two after the failed one.
        var error = Assert.Single(source.Errors);
        Assert.Contains("FAILED TOKEN: ':' at line 1, column 12", error.ToString());
        Assert.True(source.Root.IsError);
        Assert.Equal(code, Print(source.Root) + "\n");
    }
}
