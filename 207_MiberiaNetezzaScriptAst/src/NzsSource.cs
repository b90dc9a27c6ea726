// Added: NzsSource, the parsed Netezza script that the script parser (055's NzsParser) hands to the repository,
// is not held by the first commit; written on the pattern of its twin PgsSource (048), with only the members
// the parser and the repository use.
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;

namespace Miberia.Netezza.Script.Ast;

/// <summary>The parsed script: its root is a <see cref="NzsUnit"/> (or a commented root when nothing parsed).</summary>
public class NzsSource : AstSource
{
    private const long uniqueKey = 639277017483376001L;

    internal NzsSource(in AstSourceMetadata md, Compound root) : base(in md)
    {
        Root = root;
    }

    internal NzsSource(NzsSourceInstance builder) : base(builder)
    {
    }

    private NzsSource()
    {
    }

    /// <summary>The builder copies this source; the sources the conversion edits are rebuilt from it.</summary>
    protected override RepositoryItemBuilder CreateBuilder() => new NzsSourceInstance(this);

    public override string Language => "Netezza";

    public override LanguageServices Services => NzsLanguageServices.Instance;

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<NzsSource>
    {
        public override long Key => uniqueKey;

        protected override NzsSource CreateObject(SerializerContext ctx) => new NzsSource();

        protected override void SerializeSourceImpl(NzsSource node, SerializerContext ctx)
        {
        }

        protected override void DeserializeSourceImpl(NzsSource node, SerializerContext ctx)
        {
        }
    }
}

/// <summary>Builder of <see cref="NzsSource"/>, starting from an existing source.</summary>
public class NzsSourceInstance : AstSourceBuilder
{
    public NzsSourceInstance(NzsSource source) : base(source)
    {
    }

    protected override AstSource CreateSource() => new NzsSource(this);
}
