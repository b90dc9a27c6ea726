/*
 * Builder for Scala sources: created by name and encoding or from an existing source, it produces
 * SclSource objects.
 */
using Zenletia.Common.AST;
using System.Text;
namespace Snowflake.SnowConvert.Scala.AST;

public class SclSourceInstance: AstSourceBuilder
{
    public SclSourceInstance(string name, Encoding encoding)
        : base(name, encoding)
    { }

    internal SclSourceInstance(AstSource source)
        : base(source)
    { }

    protected override AstSource CreateSource() => new SclSource(this);
}
