// Tests of the Jupyter notebook parser (169 JupyterParser over 094's notebook AST) through its entry point as the
// program calls it (new JupyterParser(scala params, python params).Parse(name, buffer, token)): each cell's source
// is parsed in the notebook's language.
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Jupyter.Parser;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.Parser;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Parsers.Coco.Buffers;

namespace PythonScala.Tests;

/// <summary>
/// Each test builds a small notebook as JSON text and parses it through the parser's public entry
/// point.
/// </summary>
public class JupyterParserTests
{
    /// <summary>
    /// Both parameter arguments are null: no Scala or Python parameters are given, and only the
    /// last test passes Scala ones.
    /// </summary>
    private static JsonSource Parse(string code)
        => new JupyterParser(null, null).Parse("sales.ipynb", new StringBuffer(code), CancellationToken.None);

    /// <summary>
    /// Builds an nbformat 4 notebook with a markdown cell first and a code cell second whose one
    /// source line is codeLine. The line is spliced in raw, so it must not hold a double quote or
    /// backslash. The language name "python" is what the last test replaces.
    /// </summary>
    private static string Notebook(string codeLine) => "{\n \"cells\": [\n"
        + "  {\"cell_type\": \"markdown\", \"metadata\": {}, \"source\": [\"# Sales\"]},\n"
        + "  {\"cell_type\": \"code\", \"metadata\": {}, \"outputs\": [], \"source\": [\"" + codeLine + "\"]}\n"
        + " ],\n \"metadata\": {\"language_info\": {\"name\": \"python\"}},\n \"nbformat\": 4,\n \"nbformat_minor\": 5\n}\n";

    [Fact]
    public void CodeCellIsParsedAsPythonAndMarkdownCellIsKept()
    {
        var source = Parse(Notebook("df = spark.read.csv('sales.csv').groupBy('region').count()"));

        Assert.Empty(source.Errors);
        var nodes = source.Root.Descendants().ToList();
        // One node per cell kind, and a PyProgram below them shows that the code cell's text was
        // parsed as Python.
        Assert.Single(nodes.OfType<JupyterCodeCell>());
        Assert.Single(nodes.OfType<JupyterMarkdownCell>());
        Assert.Contains(nodes, n => n is PyProgram);
    }

    [Fact]
    public void CodeCellWithASyntaxErrorIsReportedNotThrown()
    {
        // The unclosed "((" makes the cell's Python invalid.
        var source = Parse(Notebook("df = spark.read.csv('sales.csv').groupBy(("));

        // One error is reported, and the code cell is still in the tree after its parse failed.
        Assert.Single(source.Errors);
        Assert.Single(source.Root.Descendants().OfType<JupyterCodeCell>());
    }

    [Fact]
    public void NotebookTypeIsKeptThroughTheBinarySerializer()
    {
        var source = Parse(Notebook("print(1)"));
        // The serializer covers the JSON, notebook and Python AST assemblies, whose node types the
        // parsed tree holds.
        var serializer = Serializer.ForAssemblies(typeof(JsonSource).Assembly, typeof(JupyterCodeCell).Assembly, typeof(PyProgram).Assembly);

        using var stream = new MemoryStream();
        serializer.Serialize(source, serializer.CreateContext(stream));
        // Rewinds so the read starts at the first byte written.
        stream.Position = 0;
        // A context with write: false reads back from the same stream.
        var back = Assert.IsType<JsonSource>(serializer.Deserialize(serializer.CreateContext(stream, write: false)));

        // The notebook type set by the parser is still on the root after the round trip.
        Assert.Equal(Snowflake.SnowConvert.Json.NotebookType.Jupyter, back.NotebookType);
    }

    /// <summary>
    /// Minimal Scala parameters: the default timeout is TimeSpan.Zero, and the error customization
    /// returns the messages unchanged.
    /// </summary>
    private sealed class ScalaParams : IScalaParserParams
    {
        public TimeSpan Timeout => default;
        public System.IO.Abstractions.IFileSystem FileSystem => null;
        public Microsoft.Extensions.Logging.ILogger Logger => null;
        public Func<ImmutableArray<string>, ImmutableArray<string>> ParsingErrorCustomization => m => m;
    }

    [Fact]
    public void ScalaErrorCellNumberStartsAgainForEachNotebook()
    {
        // Changing the language name sends the code cell to the Scala parser with an unclosed
        // "((".
        var code = Notebook("val totals = sales.groupBy((").Replace("\"python\"", "\"scala\"");
        var parser = new JupyterParser(new ScalaParams(), null);
        // The same parser instance parses two notebooks, and only the second result is checked.
        parser.Parse("first.ipynb", new StringBuffer(code), CancellationToken.None);
        var source = parser.Parse("second.ipynb", new StringBuffer(code), CancellationToken.None);

        // The code cell is the notebook's second cell, so "at cell 2!" shows the count restarted
        // for the second notebook instead of going on from the first notebook's cells.
        Assert.Contains(source.Errors, e => e.Text.Contains("at cell 2!"));
    }
}
