/*
 * Defines the semicolon punctuator node. Its constructors pass Punctuator.SemiColon, together with
 * emit or atom metadata, to the PyPunctuator base. It reports a fixed AST type and a per-type node
 * index. A MEF-exported serializer, registered under a fixed key, recreates it as an empty
 * instance when reading.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
  public class PySemiColon : PyPunctuator
  {
#region Construction

    public PySemiColon() : base()
    {
    }

    internal PySemiColon(ref EmitMetadata md) : base(Punctuator.SemiColon, ref md)
    {
    }

    internal PySemiColon(ref AtomMetadata md) : base(Punctuator.SemiColon, ref md)
    {
    }
#endregion

    #region Identity
    private const long uniqueKey = 637836473844439766L;

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PyConstants.SemiColon; }
    }

    /// <summary>
    /// Computed once when the type is initialized, so every PySemiColon instance reports the same
    /// index.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex
    {
      get { return nodeIndex; }
    }
#endregion

#region Serialization
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    private class Serializer : PyPunctuator.Serializer
    {
      protected override PyPunctuator CreateObject(SerializerContext ctx)
      {
        return new PySemiColon();
      }

      public override long Key
      {
        get { return uniqueKey; }
      }
    }
#endregion
  }
}
