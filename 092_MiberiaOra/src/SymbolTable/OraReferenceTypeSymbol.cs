/*
 * A local-scope symbol pairing a name and key with an Oracle access symbol that describes the type
 * being referenced. A nested MEF-exported serializer writes and reads the three properties. The
 * private constructor and private setters exist so the serializer can create an empty instance and
 * fill it in.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
  public class OraReferenceTypeSymbol : IOraReferenceTypeSymbol, ILocalScopeSymbol
  {
    public OraReferenceTypeSymbol(ISymbolKey key, string name, IOraAccessSymbol accessKind)
    {
      this.Name = name;
      this.AccessKind = accessKind;
      this.Key = key;
    }
    /// <summary>
    /// Used only by the nested serializer's CreateObject, before Deserialize sets the properties.
    /// </summary>
    private OraReferenceTypeSymbol() { }

    public string Name
    {
      get;
      private set;
    }

    public ISymbolKey Key
    {
      get;
      private set;
    }

    public IOraAccessSymbol AccessKind
    {
      get;
      private set;
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class OraReferenceTypeSymbolSerializer : SerializerDelegate<OraReferenceTypeSymbol>
    {
      /// <summary>
      /// This fixed number identifies the serializer for this type. Changing it would stop
      /// previously written data from matching this serializer.
      /// </summary>
      public override long Key => 343557194373044150;

      protected override OraReferenceTypeSymbol CreateObject(SerializerContext ctx)
      {
        return new OraReferenceTypeSymbol();
      }

      protected override void Deserialize(OraReferenceTypeSymbol node, SerializerContext ctx)
      {
        base.Deserialize(node, ctx);
        // Fields are read in the same order Serialize writes them: Name, Key, AccessKind.
        // Reordering either side alone would misassign the values.
        node.Name = (string)ctx.Read();
        node.Key = (ISymbolKey)ctx.Read();
        node.AccessKind = (IOraAccessSymbol)ctx.Read();
      }

      protected override void Serialize(OraReferenceTypeSymbol node, SerializerContext ctx)
      {
        ctx.Write(node.Name);
        ctx.Write(node.Key);
        ctx.Write(node.AccessKind);
      }
    }
  }
}
