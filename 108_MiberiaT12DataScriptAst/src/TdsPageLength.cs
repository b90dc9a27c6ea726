/*
 * Represents a PAGELENGTH statement node made of four children: an optional point operator and an
 * optional SET keyword passed to the TdsStatWithSet base, a required PageLength keyword, and an
 * optional literal Value. The constructors check that PageLength is not null before chaining.
 * GetSlot exposes the four children in order, and Serializer writes and reads them in that same
 * order. Copy builds a new node through TdsEmit.Instance with per-argument overrides for point,
 * set and Value, always keeping PageLength, and the base-class copy hooks route into it. Builder
 * holds nullable overrides and either copies an origin node or emits a new statement.
 */
using System; // for ArgumentNull exception

using System.Collections.Immutable;
using System.ComponentModel.Composition; // for Export attribute
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Script.Ast
{
  [GrammarElementAttribute("PAGELENGTH", true, false)]
  [CategoryAttribute("BTEQ", true, false)]
  public class TdsPageLength: TdsStatWithSet,  IBteqAst
  {
  
    /// <summary>
    /// Required: MemberValidation throws when it is null, using NodeName as the parameter name.
    /// </summary>
    public readonly TdsKeyword PageLength;
    /// <summary>
    /// Optional: an empty Option is allowed, and MemberValidation does not check it.
    /// </summary>
    public readonly Option<TdsLiteral> Value;
    public const string NodeName = "PageLength";
    private const long uniqueKey = 639276723738687257L;
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword pageLength)
    {
      string pageLengthKind = null;
      if (pageLength == null)
        pageLengthKind = NodeName;
  
      if (pageLengthKind != null)
      {
        throw new ArgumentNullException(pageLengthKind, "TdsPageLength must not contain null members.");
      }
  
      return true;
    }
  
    /// <summary>
    /// The validation call sits in the first argument, so a null pageLength throws before the base
    /// constructor runs; point is passed through unchanged because the call either returns true or
    /// throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsPageLength(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageLength, Option<TdsLiteral> value) : this(MemberValidation(pageLength) ? point : default, set, pageLength, value, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsPageLength(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageLength, Option<TdsLiteral> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pageLength) ? point : default, set, pageLength, value) { }

    /// <summary>
    /// The __filler argument only separates this overload from the internal one with the same
    /// leading parameters, and Serializer.CreateObject calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsPageLength(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageLength, Option<TdsLiteral> value,  int __filler):
      base(point, set, 0)
    {
      Debug.Assert(MemberValidation(pageLength));
      this.PageLength = pageLength;
      this.Value = value;
    }
  
    [ExcludeFromCodeCoverage]
    protected TdsPageLength(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageLength, Option<TdsLiteral> value) : 
      base(ref locationInfo, point, set)
    {
      Debug.Assert(MemberValidation(pageLength));
      this.PageLength = pageLength;
      this.Value = value;
    }
  
    /// <summary>
    /// This and the other error constructors below leave PageLength and Value unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsPageLength(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected internal TdsPageLength(Sequence<PlainAtom> text): base(text)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected internal TdsPageLength(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected TdsPageLength(PlainAtom node): base(node)
    {
    }
  
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.PageLength ; } }
  
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The slot order Point, Set, PageLength, Value matches SlotCount of 4 and the order that
      // Serializer writes, and any other index throws.
      switch (index)
      {
        case 0: return Point.Fill(ref slot);
        case 1: return Set.Fill(ref slot);
        case 2: return slot.Fill(this.PageLength);
        case 3: return Value.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
  
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }
  
    //
    // Code implementing specific Factory
    //
    [ExcludeFromCodeCoverage]
    private  class NodeFactory : Factory<TdsPageLength, Builder>
    {
      protected override TdsPageLength CreateErrorNode(ref LocationInfo location)
        {return new TdsPageLength(ref location);  }
      protected override TdsPageLength CreateErrorNode(Sequence<PlainAtom> text)
        {return new TdsPageLength(text);  }
      public override Builder CreateBuilder(TdsPageLength node)
        { return new Builder(node);}
    }
  
    private static NodeFactory factory = null;
    [ExcludeFromCodeCoverage]
    public static Factory<TdsPageLength, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
  
    /// <summary>
    /// Both overrides forward to Copy with the remaining arguments left at their defaults, so
    /// PageLength and Value are kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point: point, set: set, trackerTokenSource: trackerTokenSource);
    }
  
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point: point, trackerTokenSource: trackerTokenSource);
    }
  
    //
    // Code implementing class node Copy
    //
    [ExcludeFromCodeCoverage]
    public  TdsPageLength Copy(bool? point = default, bool? set = default, Option<TdsLiteral>? value = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Each bool? decides one child: null keeps this node's child, true inserts Operator.Point or
      // Keyword.Set, and false empties it. For example, Copy(set: false) on a node with SET keeps
      // Point and PageLength, drops SET, and keeps Value because value is null.
      var n = TdsEmit.Instance.CreatePageLength(point.HasValue ? (point.Value ? (Option<TdsOperator>)Operator.Point : Zenletia.Common.AST.Option.Empty) : this.Point, set.HasValue ? (set.Value ? (Option<TdsKeyword>)Keyword.Set : Zenletia.Common.AST.Option.Empty) : this.Set, this.PageLength, value.HasValue ? value.Value : this.Value);
  
      this.TrackCopy(n, trackerTokenSource);
      return n;
    }
  
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, PageLength included, passes through the replacer context before a new node is
      // emitted.
      return TdsEmit.Instance.CreatePageLength(ctx.Apply(this.Point), ctx.Apply(this.Set), ctx.Apply(this.PageLength), ctx.Apply(this.Value));
    }
  
    //
    // Code implementing class node Serializer class based on default ListSeDeSerializer class
    //
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<TdsPageLength>
    {
      public override long Key { get { return TdsPageLength.uniqueKey; } }
      protected override void WriteChildren(TdsPageLength node, SerializerContext ctx)
      {
        // This write order must match the read order in CreateObject, or values would be read back
        // into the wrong children.
        node.Point.Serialize(ctx);
        node.Set.Serialize(ctx);
        ctx.Write(node.PageLength);
        node.Value.Serialize(ctx);
      }
      protected override TdsPageLength CreateObject(SerializerContext ctx)
      {
        return new TdsPageLength(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsLiteral>.Read(ctx),  0);
      }
    }
  
    //
    // Code implementing class node Builder class based on default ConcreteNodeProvider class.
    //
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsPageLength>
    {
      public Builder(TdsPageLength origin = null) : base(origin)
      {
        if (origin != null)
        {
          // Only children that are present are recorded, as true. An absent Point or Set leaves
          // the field null, which Copy treats as keeping the origin's empty child.
          if (origin.Point.HasValue)
          {
            point = origin.Point.HasValue;
          }
          
          if (origin.Set.HasValue)
          {
            set = origin.Set.HasValue;
          }
          
          // The literal is unwrapped from the origin's Option, and an absent Value leaves the
          // field null.
          if (origin.Value.HasValue)
          {
            value = origin.Value.Value;
          }
        }
      }
  
      public override int TypeId { get { return TdsConstants.PageLength; } }
  
      //
      // Code implementing CompoundTextAttribute
      //
      private bool? point = null;
      public bool? Point
      {
        get { return point; }
        set
        {
          point = value;
          this.SetModified();
        }
      }
      
      private bool? set = null;
      public bool? Set
      {
        get { return set; }
        set
        {
          set = value;
          this.SetModified();
        }
      }
      
      /// <summary>
      /// Holds a plain literal rather than an Option, and BuildImpl converts it back when building.
      /// </summary>
      private TdsLiteral value = null;
      public TdsLiteral Value
      {
        get { return value; }
        set
        {
          this.value = value;
          this.SetModified();
        }
      }
      
      //
      // Code implementing Builder builder method
      //
      protected override TdsPageLength BuildImpl()
      {
        if (Origin != null)
        {
          // The converted Value is passed as a nullable that has a value, so it always replaces
          // the origin's Value, while a null point or set still keeps the origin's child.
          return Origin.Copy(point, set, ((Option<TdsLiteral>)this.value), this.CopyTrackerToken);
        }
        else
        {
          try
          {
            // Without an origin, the emitter receives the bool? overrides, the literal and the
            // builder's Comments, and no PageLength comes from the builder.
            return TdsEmit.Instance.PageLength(point, set, value, this.Comments);
          }
          catch (ArgumentNullException e)
          {
            // Any ArgumentNullException from the emitter is rethrown as the builder's
            // missing-member exception.
            throw GetMissingMemberException(e);
          }
        }
      }
    }
  }
}
