// Tests of the javap parser (026 JavapParser over 021's Scala AST) on the listing javap writes for a class, as
// 006's dependency extraction reads it (new JavapParser(), Parse of the file's text).
using Snowflake.SnowConvert.Javap.Parser;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco.Buffers;

namespace PythonScala.Tests;

public class JavapParserTests
{
    private static SclSource Parse(string listing)
    {
        var source = new JavapParser().Parse("Greeter.javap", new StringBuffer(listing), CancellationToken.None);
        Assert.NotNull(source);
        return source;
    }

    [Fact]
    public void ClassListingBecomesAScalaClassWithItsMembers()
    {
        const string listing = "public class com.example.Greeter extends java.lang.Object {\n"
            + "  public com.example.Greeter();\n  public java.lang.String greet(java.lang.String);\n"
            + "  public static void main(java.lang.String[]);\n}\n";
        var source = Parse(listing);

        Assert.Empty(source.Errors);
        var unit = Assert.IsType<SclUnit>(source.Root);
        var names = unit.Descendants().OfType<SclIdent>().Select(i => i.Text).ToList();
        Assert.Contains("Greeter", names);
        Assert.Contains("greet", names);
        Assert.Contains("main", names);
    }

    [Fact]
    public void WrongListingGivesNoUnitInsteadOfThrowing()
    {
        // 006 skips such a file: the source holds no Scala unit (its root keeps only the comments).
        var source = Parse("public class { greet(;\n");

        Assert.IsNotType<SclUnit>(source.Root);
    }
}
