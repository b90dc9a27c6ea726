/*
 * The symbol for a PL/SQL SUBTYPE declaration. It holds either a concrete SqlSymbolType or an
 * Oracle access symbol for a %TYPE or %ROWTYPE reference, depending on which internal constructor
 * built it. Value is set to OraType.Record by both constructors. A nested MEF-exported serializer
 * stores all five properties, including whichever of Type and AccessKind is null.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
  public class SubtypeSymbol : ISubtypeSymbol
  {
    /// <summary>
    /// Used for subtypes based on a concrete data type. AccessKind stays null here.
    /// </summary>
    internal SubtypeSymbol(ISymbolKey key, string name, SqlSymbolType type)
    {
      this.Key = key;
      this.Name = name;
      this.Value = (SqlType)OraType.Record;

      this.Type = type;
    }

    /// <summary>
    /// Used for %TYPE and %ROWTYPE subtypes. Type stays null here.
    /// </summary>
    internal SubtypeSymbol(ISymbolKey key, string name, IOraAccessSymbol accessKind)
    {
      this.Key = key;
      this.Name = name;
      this.Value = (SqlType)OraType.Record;

      this.AccessKind = accessKind;
    }

    /// <summary>
    /// Only the serializer creates an instance this way, and then fills in every property.
    /// </summary>
    private SubtypeSymbol() { }

    public SqlType Value
    {
      get;
      private set;
    }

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

    public SqlSymbolType Type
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
    protected class SubtypeSymbolSerializer : SerializerDelegate<SubtypeSymbol>
    {
      /// <summary>
      /// This fixed number identifies the serializer for this type and must stay stable for stored
      /// data to be read back.
      /// </summary>
      public override long Key => 638241772940457140;

      protected override SubtypeSymbol CreateObject(SerializerContext ctx)
      {
        return new SubtypeSymbol();
      }

      protected override void Deserialize(SubtypeSymbol node, SerializerContext ctx)
      {
        base.Deserialize(node, ctx);
        node.Name = (string)ctx.Read();
        node.Key = (ISymbolKey)ctx.Read();
        // Value is read back from packed form. The field order Name, Key, Value, Type, AccessKind
        // must match Serialize.
        node.Value = (SqlType)ctx.ReadPacked();
        node.Type = (SqlSymbolType)ctx.Read();
        node.AccessKind = (IOraAccessSymbol)ctx.Read();
      }

      protected override void Serialize(SubtypeSymbol node, SerializerContext ctx)
      {
        ctx.Write(node.Name);
        ctx.Write(node.Key);
        ctx.WritePacked((uint)node.Value);
        // Both Type and AccessKind are written even though one of them is null, so the reader can
        // always read the same five fields.
        ctx.Write(node.Type);
        ctx.Write(node.AccessKind);
      }
    }
  }
}
