/*
 * The symbol type for a %TYPE reference. It has the same shape as the row-type access symbol: a
 * name, a key, the referenced element's name and a SqlType value. A nested MEF-exported serializer
 * writes and reads these values in a fixed order.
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
  public class OraTypeAccessSymbol : IOraAccessSymbol
  {
    public OraTypeAccessSymbol(ISymbolKey key, string name, string referenceName)
    {
      this.Name = name;
      this.Key = key;
      this.ReferenceElement = referenceName;
      // The value is set to OraType.Record here too, so this class and the row-type symbol differ
      // only by their class, not by Value.
      this.Value = (SqlType)OraType.Record;
    }
    /// <summary>
    /// Parameterless constructor used only by the serializer. The properties are filled afterwards
    /// in Deserialize.
    /// </summary>
    private OraTypeAccessSymbol() { }

    public string Name { get; private set; }

    public ISymbolKey Key { get; private set; }

    public string ReferenceElement { get; private set; }

    public SqlType Value { get; private set; }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    protected class OraTypeAccessSymbolSerializer : SerializerDelegate<OraTypeAccessSymbol>
    {
      /// <summary>
      /// This fixed number identifies the serializer for this type and is distinct from the
      /// row-type serializer's number.
      /// </summary>
      public override long Key { get; } = 637916612865112997;

      protected override OraTypeAccessSymbol CreateObject(SerializerContext ctx)
      {
        return new OraTypeAccessSymbol();
      }

      protected override void Deserialize(OraTypeAccessSymbol node, SerializerContext ctx)
      {
        base.Deserialize(node, ctx);
        node.Name = (string)ctx.Read();
        node.Key = (ISymbolKey)ctx.Read();
        node.ReferenceElement = (string)ctx.Read();
        // Value is read as a packed unsigned integer and cast back to SqlType. The field order
        // matches Serialize.
        node.Value = (SqlType)ctx.ReadPacked();
      }

      protected override void Serialize(OraTypeAccessSymbol node, SerializerContext ctx)
      {
        ctx.Write(node.Name);
        ctx.Write(node.Key);
        ctx.Write(node.ReferenceElement);
        ctx.WritePacked((uint)node.Value);
      }
    }
  }
}
