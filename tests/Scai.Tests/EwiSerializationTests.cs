using System.Collections.Immutable;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Scai.Tests;

/// <summary>
/// The assessment's issue item (008 Ewi) written by its serializer delegate and read back.
/// </summary>
public sealed class EwiSerializationTests
{
    [Fact]
    public void Issue_code_survives_a_write_and_read_back()
    {
        // The comment position is written through the context, so the serializer is given a delegate for it.
        var serializer = new Serializer(new ISerializerDelegate[]
        {
            new Ewi.EwiSerializer(),
            new ValueSerializer<CommentPos>(0x54657374506f7320L, (v, ctx) => ctx.Writer.Write((int)v), ctx => (CommentPos)ctx.Reader.ReadInt32()),
        });
        var ewi = new Ewi(CommentPos.Above, IssueName.FunctionVariableReadFromItsOwnCte, "s1", "m1", 3, 4, 7L, [7L]) { Code = "SSC-EWI-0001", FileId = "a.sql" };

        using var stream = new MemoryStream();
        serializer.Serialize(ewi, serializer.CreateContext(stream));
        stream.Position = 0;
        var back = Assert.IsType<Ewi>(serializer.Deserialize(serializer.CreateContext(stream, write: false)));

        Assert.Equal("SSC-EWI-0001", back.Code);
        Assert.Equal("a.sql", back.FileId);
    }
}
