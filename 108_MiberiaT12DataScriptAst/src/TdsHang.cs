/*
 * Represents a parsed BTEQ HANG statement as a syntax node with an optional leading point
 * operator, the HANG keyword and an optional literal N. Construction checks the keyword for null
 * before the base constructor runs. GetSlot and the Serializer both walk the three children in the
 * same order. Copy, Replace and the nested Builder create new nodes through TdsEmit. The Builder
 * either copies its origin with edited values or emits a fresh node carrying its comments.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
namespace Miberia.T12Data.Script.Ast {
  [Category("BTEQ", true, false)]
  [GrammarElement("HANG", true, false)]
  public class TdsHang : TdsStatWithPoint, IBteqAst {
    /**
     *  Child Properties 
     */
    public TdsKeyword Hang;
    /// <summary>
    /// Optional; when empty it still occupies slot 2 and is serialized as an empty Option.
    /// </summary>
    public readonly Option<TdsLiteral> N;
    public const string NodeName = "Hang";
    /**
     *  Constructors and Factories 
     */
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword hang) {
      // When the keyword is null, the exception names NodeName as the argument, not the parameter.
      string argName = hang == null ? TdsHang.NodeName : null;
      if (argName != null) {
        throw new System.ArgumentNullException(argName, @"TdsHang must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes point
    /// through; it only forces the null check ahead of chaining.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsHang(Option<TdsOperator> point, TdsKeyword hang, Option<TdsLiteral> n) : this(MemberValidation(hang) ? point : default, hang, n, 0) { }

    /// <summary>
    /// Same check as above, then forwards the location info to the location-aware protected
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsHang(Option<TdsOperator> point, TdsKeyword hang, Option<TdsLiteral> n, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(hang) ? point : default, hang, n) { }

    /// <summary>
    /// The int parameter only selects this overload and is never stored. The Serializer calls this
    /// constructor directly, which bypasses MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsHang(
                  Option<TdsOperator> point,
                  TdsKeyword hang,
                  Option<TdsLiteral> n,
                  int __filler)
                  :
                  base(point, 0) {
      this.Hang = hang;
      this.N = n;
    }

    [ExcludeFromCodeCoverage]
    protected TdsHang(
                  ref LocationInfo locationInfo,
                  Option<TdsOperator> point,
                  TdsKeyword hang,
                  Option<TdsLiteral> n)
                  :
                  base(ref locationInfo, point) {
      this.Hang = hang;
      this.N = n;
    }

    [ExcludeFromCodeCoverage]
    protected TdsHang(ref LocationInfo locationInfo, bool isError) : base(
                                                                      ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsHang(
                  Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Error node for a location, with Hang and N left unset; NodeFactory creates it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsHang(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsHang(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.Hang; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 is Point, 1 is Hang and 2 is N. SlotCount must stay 3, and the Serializer must use
      // the same order.
      switch (index) {
        case 0: return this.Point.Fill(ref slot);
        case 1: return slot.Fill(this.Hang);
        case 2: return this.N.Fill(ref slot);
        default: throw new System.ArgumentException(@"Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// Built on first read and cached in the static field below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<TdsHang, Builder> Factory { get { return TdsHang.factory ?? (TdsHang.factory = new NodeFactory()); } }
    private static NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsHang, Builder> {
      protected override TdsHang CreateErrorNode(ref LocationInfo location) {
        return new TdsHang(ref location);
      }

      protected override TdsHang CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdsHang(text);
      }

      public override Builder CreateBuilder(TdsHang node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsHang> {
      public override long Key { get { return TdsHang.uniqueKey; } }
      protected override void WriteChildren(TdsHang node, SerializerContext ctx) {
        // This order must mirror CreateObject: point option, then keyword, then the N option.
        node.Point.Serialize(ctx);
        ctx.Write(node.Hang);
        node.N.Serialize(ctx);
      }

      protected override TdsHang CreateObject(SerializerContext ctx) {
        return new TdsHang(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsLiteral>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// The Serializer returns this as its Key, which identifies TdsHang records in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723738596848L;

    /// <summary>
    /// Passes null for n, so only the point operator can differ in the copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource? trackerTokenSource) { bool? pointValue = point; ICopyTrackerTokenSource? tokenSource = trackerTokenSource; return this.Copy(pointValue, null, tokenSource); }

    [ExcludeFromCodeCoverage]
    public TdsHang Copy(
      bool? point = null,
      Option<TdsLiteral>? n = null,
    ICopyTrackerTokenSource? trackerTokenSource = null) {
      // A null point keeps the current Point, true sets Operator.Point and false clears it. A null
      // n keeps N, and the Hang keyword is always reused.
      var result = TdsEmit.Instance.CreateHang(
        point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty : this.Point,
      this.Hang,
      n.HasValue ? n.Value : this.N);
      // Hands the new node and the optional token source to TrackCopy before returning it.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Every child, the keyword included, is mapped through ctx.Apply before a new node is
      // created.
      return TdsEmit.Instance.CreateHang(
      ctx.Apply(this.Point),
      ctx.Apply(this.Hang),
      ctx.Apply(this.N));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsHang> {
      public Builder(TdsHang? origin = null) : base(origin) {
        if (origin != null) {
          if (origin.Point.HasValue) {
            // Records true for a present point. An absent point stays null, which Copy reads as
            // "keep", giving the same result.
            this.point = origin.Point.HasValue;
          }
          if (origin.N.HasValue) {
            this.n = origin.N.Value;
          }
        }
      }

      public override int TypeId { get { return TdsConstants.Hang; } }
      private bool? point;
      /**
       *  Child Properties 
       */
      public bool? Point {
        get { return this.point; }
        set {
          this.point = value;
          this.SetModified();
        }
      }
      private TdsLiteral? n;
      /**
       *  Child Properties 
       */
      public TdsLiteral? N {
        get { return this.n; }
        set {
          this.n = value;
          this.SetModified();
        }
      }



      /// <summary>
      /// With an origin, unset fields fall back to the origin's values through Copy. Without one,
      /// TdsEmit.Hang builds a new node and attaches the builder's Comments, and an
      /// ArgumentNullException becomes a missing-member exception.
      /// </summary>
      protected override TdsHang BuildImpl() {
        if (this.Origin != null) {
          return
          this.Origin.Copy(
          point: this.point,
          n: this.n,
          trackerTokenSource: this.CopyTrackerToken);
        } else {
          try {
            return TdsEmit.Instance.Hang(
            point: this.point,
            n: this.n,
            comments: this.Comments);
          } catch (System.ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
        }
      }
    }
  }
}
