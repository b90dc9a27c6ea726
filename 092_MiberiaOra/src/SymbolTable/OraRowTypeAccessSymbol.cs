/*
 * The symbol type for a %ROWTYPE reference. It stores its own name and key, plus the name of the
 * element whose row structure it takes. A nested MEF-exported serializer writes these values
 * together with the SqlType value. The parameterless constructor and private setters exist so that
 * the serializer can rebuild an instance.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using System.Diagnostics.CodeAnalysis;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.SymbolTable
{
  public class OraRowTypeAccessSymbol : IOraAccessSymbol
  {
    /// <summary>
    /// Value is always (SqlType)OraType.Record for symbols built here; serialization keeps whatever value is
    /// held.
    /// </summary>
    public OraRowTypeAccessSymbol(ISymbolKey key, string name, string referenceName)
    {
      this.Name = name;
      this.Key = key;
      this.ReferenceElement = referenceName;
      this.Value = (SqlType)OraType.Record;
    }
    /// <summary>
    /// Reserved for the serializer's CreateObject. Every property stays unset until Deserialize
    /// runs.
    /// </summary>
    private OraRowTypeAccessSymbol() { }

    public string Name { get; private set; }

    public ISymbolKey Key { get; private set; }

    public string ReferenceElement { get; private set; }

    public SqlType Value { get; private set; }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class OraRowTypeAccessSymbolSerializer : SerializerDelegate<OraRowTypeAccessSymbol>
    {
      /// <summary>
      /// This fixed number identifies the serializer for this type and must stay stable for stored
      /// data to be read back.
      /// </summary>
      public override long Key { get; } = 637916612683540886;

      protected override OraRowTypeAccessSymbol CreateObject(SerializerContext ctx)
      {
        return new OraRowTypeAccessSymbol();
      }

      protected override void Deserialize(OraRowTypeAccessSymbol node, SerializerContext ctx)
      {
        base.Deserialize(node, ctx);
        node.Name = (string)ctx.Read();
        node.Key = (ISymbolKey)ctx.Read();
        node.ReferenceElement = (string)ctx.Read();
        // Value is read back from a packed unsigned integer, which matches the WritePacked call in
        // Serialize.
        node.Value = (SqlType)ctx.ReadPacked();
      }

      protected override void Serialize(OraRowTypeAccessSymbol node, SerializerContext ctx)
      {
        ctx.Write(node.Name);
        ctx.Write(node.Key);
        ctx.Write(node.ReferenceElement);
        // The SqlType is cast to uint so it can be written in packed form. The field order Name,
        // Key, ReferenceElement, Value must match Deserialize.
        ctx.WritePacked((uint)node.Value);
      }
    }
  }
}
