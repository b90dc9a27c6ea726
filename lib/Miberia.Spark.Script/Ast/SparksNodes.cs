// Added: the Spark script AST (Miberia.Spark.Script.Ast, not in the first commit), written from its callers:
// SparksUnit (the unit 091's SparksUnitReplacer is exported for, DbxsUnit's base) and SparksSource (what
// SparksParser, and 208's DbxsParser over it, make). A Spark script is a Hive script whose statements are
// Spark SQL, so its nodes are the Hive script nodes (176), and Hive script visitors and converters take them.
using Miberia.Hv.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;

namespace Miberia.Spark.Script.Ast;

/// <summary>The root node of a Spark script: its statements.</summary>
public class SparksUnit : HvsUnit
{
    public SparksUnit(Sequence<IScriptStat> stats)
        : base(stats, 0)
    {
    }
}

/// <summary>A parsed Spark script; its builder and serializer keep it a Spark source (its language picks the converter).</summary>
public class SparksSource : HvsSource
{
    public SparksSource(in AstSourceMetadata md, Compound root)
        : base(in md, root)
    {
    }

    protected internal SparksSource(HvsSourceInstance builder)
        : base(builder)
    {
    }

    public override string Language => "Spark";

    protected override RepositoryItemBuilder CreateBuilder() => new Instance(this);

    private sealed class Instance(SparksSource source) : HvsSourceInstance(source)
    {
        protected override AstSource CreateSource() => new SparksSource(this);
    }

    [Export(typeof(ISerializerDelegate))]
    private sealed class Serializer : Serializer<SparksSource>
    {
        public override long Key => 639327960000000001L;

        protected override SparksSource CreateObject(SerializerContext ctx) => new SparksSource(default, null);

        protected override void SerializeSourceImpl(SparksSource node, SerializerContext ctx)
        {
        }

        protected override void DeserializeSourceImpl(SparksSource node, SerializerContext ctx)
        {
        }
    }
}
