/*
 * Represents the comma as a punctuator atom. Both metadata constructors pass Punctuator.Comma to
 * PyPunctuator, and the nested serializer reuses the base punctuator serializer with its own key,
 * creating a bare instance.
 */
namespace Miberia.Python.AST
{
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  using Zenletia.Common;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Zenletia.Common.AST;

  /// <summary>
  /// Models the Comma concrete atom.
  /// </summary>
  /// <seealso cref="PyPunctuator"/>
  public class PyComma : PyPunctuator
  {
    /// <summary>
    /// Used by the nested serializer, which creates the node without any metadata.
    /// </summary>
    private PyComma()
    {
    }

    internal PyComma(ref EmitMetadata md)
      : base(Punctuator.Comma, ref md)
    {
    }

    internal PyComma(ref AtomMetadata md)
      : base(Punctuator.Comma, ref md)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.Comma; }
    }

    /// <summary>
    /// Assigned once when the type initializes and shared by all commas.
    /// </summary>
    static readonly int nodeIndex = Atom.GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex
    {
      get { return nodeIndex; }
    }

    const long uniqueKey = 636625024530549240;

    [Export(typeof(ISerializerDelegate))]
    class Serializer : PyPunctuator.Serializer
    {
      protected override PyPunctuator CreateObject(SerializerContext ctx)
      {
        var node = new PyComma();
        return node;
      }

      public override long Key { get { return uniqueKey; } }
    }
  }
}
