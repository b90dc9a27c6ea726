// Tests of the decoding of a notebook cell's JSON string into source text (041 JsonUtils.JsonDecode), as 107's
// CsvParser decodes a Databricks command.
using Snowflake.SnowConvert.Json.AST;

namespace PythonScala.Tests;

public class NotebookSourceDecodeTests
{
    [Fact]
    public void EmptyLiteralAtTheStartIsClosedAndTheNextLineBreakDecoded()
    {
        // The cell starts with '' (041 GetUntilCloseQuote took its closing quote as escaped, so the literal ran on and
        // the \n after it stayed as text).
        Assert.Equal("''.join(x)\r\nprint(1)", JsonUtils.JsonDecode("\"''.join(x)\\nprint(1)\""));
    }
}
