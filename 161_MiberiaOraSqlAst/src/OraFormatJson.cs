/*
 * Defines an immutable syntax-tree node made of one required keyword, Format, and two optional
 * keywords, Json and Oson. The public constructors reject a default Format, while the protected
 * ones only assign the fields. The node exposes its children as three slots in the fixed order
 * Format, Json, Oson, and the serializer writes and reads them in that same order. The Builder
 * tracks each optional keyword only as a nullable flag, and then either copies its origin node
 * with those flags or asks OraEmit to create a fresh node.
 */
#pragma warning disable

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
  /// <remarks>
  /// This node is the result of a transformation for the syntax of oracle nodes.
  /// </remarks>
  public partial class OraFormatJson: OraCompound
  {
    /// <summary>Represents the child <c>Format</c>.</summary>
    public readonly Miberia.AnsiSql.AST.SqlKeyword Format;
    /// <summary>Represents the child <c>Json</c>.</summary>
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Json;
    /// <summary>Represents the child <c>Oson</c>.</summary>
    public readonly Zenletia.Common.AST.Option<OraKeyword> Oson;

    /// <summary>A constant representing the name for this type of node.</summary>
    public const string NodeName = "FormatJson";

    /// <summary>Creates an non-error instance of the <see cref="OraFormatJson"/> class.</summary>
    [ExcludeFromCodeCoverage]
    internal OraFormatJson(Miberia.AnsiSql.AST.SqlKeyword format, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> json, Zenletia.Common.AST.Option<OraKeyword> oson):
        this(MemberValidation(format) ?format:null, json, oson, 0)
    {
    }

    /// <summary>
    /// Throws ArgumentNullException naming "Format" when format equals its default value. Otherwise
    /// it returns true, so the ?: in the internal constructors always passes format through
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword format)
    {
      // Only Format is checked, because Json and Oson are Option wrappers that may legitimately be
      // empty.
      var memberName =
        default(Miberia.AnsiSql.AST.SqlKeyword) == format? "Format": 
        null;
      if(memberName!=null)
        throw new ArgumentNullException(memberName, "OraFormatJson must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int parameter gives this constructor a signature distinct from the validating
    /// internal one. The serializer calls it directly, so deserialized nodes bypass
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraFormatJson(Miberia.AnsiSql.AST.SqlKeyword format, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> json, Zenletia.Common.AST.Option<OraKeyword> oson, int __filler): base(0)
    {
      Format = format;
      Json = json;
      Oson = oson;
    }

    /// <summary>Creates an non-error instance of the <see cref="OraFormatJson"/> class.</summary>
    [ExcludeFromCodeCoverage]
    internal OraFormatJson(Miberia.AnsiSql.AST.SqlKeyword format, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> json, Zenletia.Common.AST.Option<OraKeyword> oson, ref Zenletia.Common.AST.LocationInfo locationInfo):
        this(ref locationInfo, MemberValidation(format) ?format:null, json, oson)
    {
    }

    /// <summary>
    /// Passing false to the base constructor marks the node as a non-error node that carries a
    /// source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraFormatJson(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword format, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> json, Zenletia.Common.AST.Option<OraKeyword> oson): base(ref locationInfo, false)
    {
      Format = format;
      Json = json;
      Oson = oson;
    }

/// <summary>Creates an error instance of the <see cref="OraFormatJson"/> class.</summary>
    [ExcludeFromCodeCoverage]
    protected OraFormatJson(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Creates an error node from raw text. NodeFactory uses it when a parse fails.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraFormatJson(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
    {
    }

    /// <summary>
    /// Creates an error node that carries only a location; the base constructor receives isError
    /// true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraFormatJson(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraFormatJson(Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.FormatJson;} }

    /// <summary>
    /// Index 0 is Format, 1 is Json and 2 is Oson; this order must stay consistent with SlotCount
    /// and with WriteChildren.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(Format);
        // The Option types do their own filling, so an empty Json or Oson is handled by
        // Option.Fill rather than by slot.Fill.
        case 1: return Json.Fill(ref slot);
        case 2: return Oson.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3;} }

    /// <summary>Holds the singleton instance for this node's factory.</summary>
    private static NodeFactory factory;

    /// <summary>Provides access to a <see cref="Factory{TNode, TBuilder}"/> able to create this type of node.</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraFormatJson, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>Provides a method to create a copy of this node, replacing some of its members with updated versions.</summary>
    [ExcludeFromCodeCoverage]
    public OraFormatJson Copy(bool? json = null, bool? oson = null, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      // Format is always kept. For each flag, null keeps the current option, true puts in the
      // matching keyword and false empties it. For example, Copy(json: false) on a node holding
      // both options yields the same Format and Oson with Json empty.
      var copy = OraEmit.Instance.CreateFormatJson(Format, (json.HasValue? (json.Value? (Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Json: (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty): Json), (oson.HasValue? (oson.Value? (OraKeyword)Keyword.Oson: (Zenletia.Common.AST.Option<OraKeyword>)Zenletia.Common.AST.Option.Empty): Oson));
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override  Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Applies the replacer context to each child in slot order and rebuilds the node through
      // OraEmit.
      return OraEmit.Instance.CreateFormatJson(ctx.Apply(Format), ctx.Apply(Json), ctx.Apply(Oson));
    }
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraFormatJson, Builder>
    {
      protected override OraFormatJson CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new OraFormatJson(ref location); }
      protected override OraFormatJson CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new OraFormatJson(text);}
      public override Builder CreateBuilder(OraFormatJson node) { return new Builder(node); }
    }

    private const long uniqueKey = 639276723779732941L;

    [ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1812: Class is APPARENTLY never instantiated", Justification = "Instantiated using reflection.")]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<OraFormatJson>
    {
      public override long Key { get { return OraFormatJson.uniqueKey; } }

      protected override void WriteChildren(OraFormatJson node, SerializerContext ctx)
      {
          // Format is written first and the two options follow; CreateObject reads them back in
          // exactly this order.
          ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Format);
          node.Json.Serialize(ctx);
          node.Oson.Serialize(ctx);
      }

      protected override OraFormatJson  CreateObject(SerializerContext ctx)
      {
        // Calls the filler constructor, so the read Format is not checked for a default value
        // here.
        return new OraFormatJson(
          (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
          Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
          Zenletia.Common.AST.Option<OraKeyword>.Read(ctx),
          0
        );
      }
    }

    /// <summary>Represents a builder for the <see cref="OraFormatJson"/> class.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder: Zenletia.Common.AST.CompoundBuilder<OraFormatJson>
    {
      /// <summary>
      /// The flags are set only when the origin holds the option, so they become true. An absent
      /// option leaves the flag null, which Copy treats as keeping the origin's empty option.
      /// </summary>
      public Builder(OraFormatJson origin = null)
      : base(origin)
      {
        if (origin != null)
        {
          if (origin.Json.HasValue)
          {
              this.json = origin.Json.HasValue;
          }
          if (origin.Oson.HasValue)
          {
              this.oson = origin.Oson.HasValue;
          }
        }
      }



      public override int TypeId { get{ return OraConstants.FormatJson; }}

      private bool? json;
      public bool? Json
      {
        get { return json; }
        // Every assignment calls SetModified, even when the value is unchanged.
        set { json = value; this.SetModified(); }
      }

      private bool? oson;
      public bool? Oson
      {
        get { return oson; }
        set { oson = value; this.SetModified(); }
      }

      protected override OraFormatJson BuildImpl()
      {
        // With an origin, the builder copies it, so null flags keep the origin's children and the
        // origin's Format is reused.
        if(Origin != null)
          return Origin.Copy(json, oson, CopyTrackerToken);
        try
        {
          // Without an origin, OraEmit builds the node from the flags and the collected comments.
          // An ArgumentNullException raised for a missing member is converted by
          // GetMissingMemberException.
          return OraEmit.Instance.FormatJson(json, oson, Comments);
        }
        catch(ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}

#pragma warning restore
