/*
 * Wraps a script tree as an AstSource whose root is the Compound passed in, and reports the
 * language name and OrasLanguageServices.Instance as its services. OrasSourceInstance is its
 * builder. It is made either from a name and encoding or from an existing source, and CreateSource
 * passes the builder itself to the OrasSource constructor. The serializer adds no
 * language-specific data: both of its source hooks are empty.
 */
#pragma warning disable
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Script.Ast
{
  public class OrasSource : AstSource
  {
    private const long uniqueKey = 639276724018065548L;

    /// <summary>
    /// The metadata reaches the base; the root argument becomes the source's root.
    /// </summary>
    internal OrasSource(in AstSourceMetadata md,
      Compound root) : base(in md)
    {
      this.Root = root;
    }

    internal OrasSource(OrasSourceInstance builder)
      : base(builder)
    {
    }

    /// <summary>
    /// Parameterless constructor, used only by the serializer's CreateObject.
    /// </summary>
    private OrasSource()
    {
    }

    public override string Language => "Oracle";

    public Compound ScriptContent => this.Root;

    public override LanguageServices Services => OrasLanguageServices.Instance;

    protected override RepositoryItemBuilder CreateBuilder()
    {
      return new OrasSourceInstance(this);
    }

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : AstSource.Serializer<OrasSource>
    {
      protected override OrasSource CreateObject(SerializerContext ctx)
      {
        return new OrasSource();
      }

      protected override void DeserializeSourceImpl(OrasSource node, SerializerContext ctx)
      {
      }

      protected override void SerializeSourceImpl(OrasSource node, SerializerContext ctx)
      {
      }

      public override long Key
      {
        get { return uniqueKey; }
      }
    }
  }

  public class OrasSourceInstance : AstSourceBuilder
  {
    public OrasSourceInstance(string name, System.Text.Encoding encoding)
      : base(name, encoding)
    {
    }

    internal OrasSourceInstance(OrasSource source)
      : base(source)
    {
      // When a builder is made from an existing source through CreateBuilder, it keeps that
      // source's root.
      this.root = source.ScriptContent;
    }

    private Compound root;


    protected override AstSource CreateSource()
    {
      return new OrasSource(this);
    }
  }
}
