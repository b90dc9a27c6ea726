/*
 * Represents an SSIS expression source as an AstSource whose language name and services come from
 * SsisExprLanguageServices and whose root is read back as an SsisExprProg. A nested serializer,
 * exported through MEF as an ISerializerDelegate, recreates instances through the private empty
 * constructor. CreateBuilder hands the source to SsisExprSourceBuilder for editing.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
namespace Snowflake.SnowConvert.SsisExpr.AST;
public class SsisExprSource: AstSource
{

    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    protected class Serializer: AstSource.Serializer<SsisExprSource>
    {
        protected override SsisExprSource CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SsisExprSource();
        }

        /// <summary>
        /// Both hooks are empty, so this subclass writes and reads no fields of its own.
        /// </summary>
        protected override void SerializeSourceImpl(SsisExprSource node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
        }

        protected override void DeserializeSourceImpl(SsisExprSource node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
        }
        public override long Key => uniqueKey;
    }


    private const long uniqueKey = 639276723397427277L;

    private SsisExprSource()
    {
    }

    internal SsisExprSource(SsisExprSourceBuilder builder): base(builder)
    {
    }

    internal SsisExprSource(string name, Zenletia.Common.AST.Compound root): base(name, null, null, root)
    {
    }

    internal SsisExprSource(in AstSourceMetadata md, Zenletia.Common.AST.Compound program): base(md)
    {
    }

    internal SsisExprSource(in AstSourceMetadata md): base(md)
    {
    }

    public override string Language => SsisExprLanguageServices.Instance.Name;

    public override LanguageServices Services => SsisExprLanguageServices.Instance;

    /// <summary>
    /// Null when there is no root or the root is not an SsisExprProg, because the as cast yields
    /// null instead of throwing.
    /// </summary>
    public SsisExprProg? Unit => Root as SsisExprProg;

    protected override RepositoryItemBuilder CreateBuilder()
    {
        return new SsisExprSourceBuilder(this);
    }
}
