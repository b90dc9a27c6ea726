/*
 * Scala source node for the shared AST store: it reports the language "Scala" and the Scala
 * language services, exposes its root as an SclUnit, and builds through SclSourceInstance. A
 * nested serializer, exported to MEF as ISerializerDelegate, creates empty SclSource objects under
 * its own key.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclSource: AstSource
{
    private const long uniqueKey = 637605671045592718;

    internal SclSource(in AstSourceMetadata md, Compound root)
        : base(in md)
    { }

    internal SclSource(SclSourceInstance builder)
        : base(builder)
    { }

    private SclSource()
    { }

    /// <summary>
    /// Null when the root is not an SclUnit, since the cast uses as.
    /// </summary>
    public SclUnit Unit => Root as SclUnit;
    
    public override string Language => "Scala";

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : AstSource.Serializer<SclSource>, ISerializerDelegate
    {
        protected override SclSource CreateObject(SerializerContext ctx)
            => new SclSource();

        protected override void SerializeSourceImpl(SclSource node, SerializerContext ctx)
        {}

        protected override void DeserializeSourceImpl(SclSource node, SerializerContext ctx)
        {}

        public override long Key => SclSource.uniqueKey;
    }

    protected override RepositoryItemBuilder CreateBuilder()
        => new SclSourceInstance(this);

    public override LanguageServices Services => SclLanguageServices.Instance;
}
