/*
 * Defines the syntax-tree node for a Sybase byte-order-mark scan option made of three keywords
 * followed by an ON/OFF keyword, together with its factory, binary serializer and builder. Parsed
 * children go through validating constructors, are exposed as four numbered slots for tree
 * walking, and can be rebuilt by Copy, Replace or the Builder. Copy, Replace and the Builder all
 * create new nodes through SyEmit rather than calling the constructors directly. The Builder holds
 * only the ON/OFF choice as an enum value, so every other keyword comes from the origin node or
 * from the emitter.
 */
using System;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Sybase.Sql.Ast
{
  public class SyByteOrderMark: Miberia.AnsiSql.AST.SqlCompound, ISyScanOption
  {
    /// <summary>
    /// The name of the node as it appears in the XML
    /// </summary>
    public const string NodeName = "ByteOrderMark";
    /// <summary>
    /// Set once by the static constructor from SyLanguageServices.InitToken and read by every
    /// instance constructor.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node kind in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723919657794L;

    /// <summary>
    /// The four children are kept in source order, and GetSlot and the Serializer use the same
    /// order.
    /// </summary>
    public readonly SyKeyword Byte;
    public readonly SqlKeyword Order;
    public readonly TSqlKeyword Mark;
    public readonly SqlOnOffKeyword OnOff;
    #region Constructor and Children

    /// <summary>
    /// Calls MemberValidation inside the constructor initializer so null children are rejected
    /// before the protected constructor runs; the ternary always yields byte_ because validation
    /// either returns true or throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SyByteOrderMark(SyKeyword byte_, SqlKeyword order, TSqlKeyword mark, SqlOnOffKeyword onOff) : this(MemberValidation(byte_, order, mark, onOff) ? byte_ : null, order, mark, onOff, 0)
    {
    }

    /// <summary>
    /// Returns true only so it can sit inside a constructor initializer; the checks run in child
    /// order, so if both Order and Mark are null the exception names "Order".
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SyKeyword byte_, SqlKeyword order, TSqlKeyword mark, SqlOnOffKeyword onOff)
    {
      var __invalidChildName = 
        byte_ == null ? "Byte" : 
        order == null ? "Order" : 
        mark == null ? "Mark" : 
        onOff == null ? "OnOff" :
        null;
      if (__invalidChildName != null)
        throw new System.ArgumentNullException(__invalidChildName, "SyByteOrderMark must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int parameter only keeps this signature apart from the validating one; this path
    /// does no null check, and the Serializer calls it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SyByteOrderMark(SyKeyword byte_, SqlKeyword order, TSqlKeyword mark, SqlOnOffKeyword onOff, int __filler) : base(0)
    {
      _ = InitToken;
      this.Byte = byte_;
      this.Order = order;
      this.Mark = mark;
      this.OnOff = onOff;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SyByteOrderMark(SyKeyword byte_, SqlKeyword order, TSqlKeyword mark, SqlOnOffKeyword onOff, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(byte_, order, mark, onOff) ? byte_ : null, order, mark, onOff)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SyByteOrderMark(ref LocationInfo locationInfo, SyKeyword byte_, SqlKeyword order, TSqlKeyword mark, SqlOnOffKeyword onOff)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Byte = byte_;
      this.Order = order;
      this.Mark = mark;
      this.OnOff = onOff;
    }

    /// <summary>
    /// These constructors leave all four children null; NodeFactory builds its error nodes with the
    /// overloads that take text or a location, the latter passing isError true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SyByteOrderMark(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SyByteOrderMark(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SyByteOrderMark(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SyByteOrderMark(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SyConstants.ByteOrderMark;
      }
    }

    /// <summary>
    /// Slot indices 0 to 3 map to Byte, Order, Mark and OnOff, and SlotCount must equal the number
    /// of cases; any other index throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(Int32 index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          return slot.Fill(this.Byte);
        case 1:
          return slot.Fill(this.Order);
        case 2:
          return slot.Fill(this.Mark);
        case 3:
          return slot.Fill(this.OnOff);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 4;
      }
    }
    #endregion

    #region Factory
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SyByteOrderMark, Builder>
    {
      protected override SyByteOrderMark CreateErrorNode(ref LocationInfo location)
      {
        return new SyByteOrderMark(ref location);
      }
      protected override SyByteOrderMark CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SyByteOrderMark(text);
      }
      public override Builder CreateBuilder(SyByteOrderMark node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SyByteOrderMark, Builder> Factory
    {
      get
      {
        // Created on first access and cached in the static field.
        return factory ?? (factory = new NodeFactory());
      }
    }
    #endregion

    #region Copy
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SyByteOrderMark Copy(OnOffKeyword? onOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Only OnOff can be replaced: a null argument reuses the existing keyword instance,
      // otherwise a new keyword with empty Comments is emitted, while Byte, Order and Mark are
      // reused as they are.
      var __newNode = SyEmit.Instance.CreateByteOrderMark(this.Byte, this.Order, this.Mark, (onOff == null) ? this.OnOff : SqlEmit.Instance.OnOffKeyword(onOff.Value, new Comments()));
      this.TrackCopy(__newNode, trackerTokenSource);
      return __newNode;
    }
    #endregion
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child is passed through the replacer context and the node is rebuilt from the
      // results.
      return SyEmit.Instance.CreateByteOrderMark(ctx.Apply(this.Byte), ctx.Apply(this.Order), ctx.Apply(this.Mark), ctx.Apply(this.OnOff));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return SyLanguageServices.Instance; }
    }

    static SyByteOrderMark()
    {
      InitToken = SyLanguageServices.InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SyByteOrderMark>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SyByteOrderMark node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject, or children are cast to the
        // wrong keyword types.
        ctx.Write(node.Byte);
        ctx.Write(node.Order);
        ctx.Write(node.Mark);
        ctx.Write(node.OnOff);
      }

      protected override SyByteOrderMark CreateObject(SerializerContext ctx)
      {
        // Uses the non-validating constructor, so a null child read from the stream is not
        // rejected here.
        return new SyByteOrderMark(
          (SyKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (TSqlKeyword)ctx.Read(),
          (SqlOnOffKeyword)ctx.Read(),
          0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SyByteOrderMark>
    {
      public Builder(SyByteOrderMark origin = null): base(origin)
      {
        if (origin != null)
        {
          // Only the ON/OFF kind is kept, cast from the keyword's Kind; the other keywords come
          // from Origin at build time.
          this.onOff = (OnOffKeyword)origin.OnOff.Kind;
        }
      }
      public override int TypeId
      {
        get { return SyConstants.ByteOrderMark; }
      }
      OnOffKeyword onOff;

      public OnOffKeyword OnOff
      {
        get
        {
          return this.onOff;
        }
        set
        {
          var origin = this.Origin;
          this.onOff = value;
          base.SetModified();
        }
      }


      protected override SyByteOrderMark BuildImpl()
      {
        var origin = base.Origin;
        if (origin != null)
        {
          // The enum converts to a non-null nullable, so Copy always emits a fresh OnOff keyword
          // with empty Comments, even when the value is unchanged.
          return origin.Copy(this.onOff, CopyTrackerToken);
        }
        try
        {
          // With no origin, the whole node is emitted from the ON/OFF value and the builder's
          // Comments; an ArgumentNullException from the emitter is turned into the builder's
          // missing-member exception.
          return SyEmit.Instance.ByteOrderMark(this.onOff, this.Comments);
        }
        catch(System.ArgumentNullException __e)
        {
          throw base.GetMissingMemberException(__e);
        }
      }
    }
  }
}
