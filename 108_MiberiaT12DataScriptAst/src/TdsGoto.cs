/*
 * Represents a parsed BTEQ GOTO statement as a syntax node with readonly children: an optional
 * leading point operator, the GOTO keyword, an optional label name and an optional label. The
 * constructors check the keyword for null before the base constructor runs. GetSlot exposes the
 * four children by index, and the Serializer writes and reads them in that same order. Copy,
 * Replace and the nested Builder each make new nodes through TdsEmit instead of changing this one.
 * The Builder holds editable values and either copies its origin with those edits or emits a fresh
 * node.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
namespace Miberia.T12Data.Script.Ast {
  [Category("BTEQ", true, false)]
  [GrammarElement("GOTO", true, false)]
  public class TdsGoto : TdsStatWithPoint, IBteqAst {
    /**
     *  Child Properties 
     */
    public readonly TdsKeyword Goto;
    /// <summary>
    /// Optional, so a GOTO node may carry neither a LabelName nor a Label; an empty Option still
    /// fills slot 2 and is serialized as empty.
    /// </summary>
    public readonly Option<TdsIdent> LabelName;
    public readonly Option<TdsLabel> Label;
    public const string NodeName = "Goto";
    /**
     *  Constructors and Factories 
     */
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword goto_) {
      // When the keyword is null, the exception names the node name as the argument, not the
      // parameter name.
      string argName = goto_ == null ? TdsGoto.NodeName : null;
      if (argName != null) {
        throw new System.ArgumentNullException(argName, @"TdsGoto must not contain null members.");
      }
      // Returns only true and otherwise throws, so it can sit inside a constructor initializer's
      // conditional and run before the base constructor.
      return true;
    }
    /// <summary>
    /// The conditional always yields point; it exists to force MemberValidation before chaining.
    /// The trailing 0 then picks the protected overload that takes no location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsGoto(Option<TdsOperator> point, TdsKeyword goto_, Option<TdsIdent> labelName, Option<TdsLabel> label) : this(MemberValidation(goto_) ? point : default, goto_, labelName, label, 0) { }

    /// <summary>
    /// Same pattern as the overload above, but forwards the location info to the location-aware
    /// protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsGoto(Option<TdsOperator> point, TdsKeyword goto_, Option<TdsIdent> labelName, Option<TdsLabel> label, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(goto_) ? point : default, goto_, labelName, label) { }

    /// <summary>
    /// __filler only tells this overload apart from the internal one with the same first four
    /// parameters and is never stored. No null check runs here, so the Serializer's direct call
    /// skips MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsGoto(
                  Option<TdsOperator> point,
                  TdsKeyword goto_,
                  Option<TdsIdent> labelName,
                  Option<TdsLabel> label,
                  int __filler)
                  :
                  base(point, 0) {
      this.Goto = goto_;
      this.LabelName = labelName;
      this.Label = label;
    }

    [ExcludeFromCodeCoverage]
    protected TdsGoto(
                  ref LocationInfo locationInfo,
                  Option<TdsOperator> point,
                  TdsKeyword goto_,
                  Option<TdsIdent> labelName,
                  Option<TdsLabel> label)
                  :
                  base(ref locationInfo, point) {
      this.Goto = goto_;
      this.LabelName = labelName;
      this.Label = label;
    }

    [ExcludeFromCodeCoverage]
    protected TdsGoto(ref LocationInfo locationInfo, bool isError) : base(
                                                                     ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsGoto(
                  Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// NodeFactory uses this to build an error node for a location; it passes true as the error
    /// flag and leaves Goto, LabelName and Label unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsGoto(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdsGoto(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.Goto; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // The slot order is 0 Point, 1 Goto, 2 LabelName, 3 Label. It must stay in step with
      // SlotCount and with the Serializer's write and read order.
      switch (index) {
        case 0: return this.Point.Fill(ref slot);
        case 1: return slot.Fill(this.Goto);
        case 2: return this.LabelName.Fill(ref slot);
        case 3: return this.Label.Fill(ref slot);
        default: throw new System.ArgumentException(@"Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    /// <summary>
    /// Creates the factory on first access and reuses it afterwards; new hides the base class's
    /// Factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<TdsGoto, Builder> Factory { get { return TdsGoto.factory ?? (TdsGoto.factory = new NodeFactory()); } }
    private static NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsGoto, Builder> {
      protected override TdsGoto CreateErrorNode(ref LocationInfo location) {
        return new TdsGoto(ref location);
      }

      protected override TdsGoto CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdsGoto(text);
      }

      public override Builder CreateBuilder(TdsGoto node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsGoto> {
      public override long Key { get { return TdsGoto.uniqueKey; } }
      protected override void WriteChildren(TdsGoto node, SerializerContext ctx) {
        // Writes the children in slot order. CreateObject reads them back in exactly this
        // sequence, so the two methods must change together.
        node.Point.Serialize(ctx);
        ctx.Write(node.Goto);
        node.LabelName.Serialize(ctx);
        node.Label.Serialize(ctx);
      }

      protected override TdsGoto CreateObject(SerializerContext ctx) {
        return new TdsGoto(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsIdent>.Read(ctx), Option<TdsLabel>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// The Serializer returns this as its Key, which identifies TdsGoto records in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723738594678L;

    /// <summary>
    /// Passes null for labelName and label, so only the point operator can differ in the copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource? trackerTokenSource) { bool? pointValue = point; ICopyTrackerTokenSource? tokenSource = trackerTokenSource; return this.Copy(pointValue, null, null, tokenSource); }

    [ExcludeFromCodeCoverage]
    public TdsGoto Copy(
      bool? point = null,
      Option<TdsIdent>? labelName = null,
      Option<TdsLabel>? label = null,
    ICopyTrackerTokenSource? trackerTokenSource = null) {
      // A null point keeps the current Point, true inserts Operator.Point and false removes it.
      // For example, Copy(point: false) gives an empty Point with the same keyword, LabelName and
      // Label. The keyword always carries over because Copy has no parameter for it.
      var result = TdsEmit.Instance.CreateGoto(
        point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty : this.Point,
      this.Goto,
      labelName.HasValue ? labelName.Value : this.LabelName,
      label.HasValue ? label.Value : this.Label);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Every child, the keyword included, passes through ctx.Apply, and a new node is created
      // even when nothing changes.
      return TdsEmit.Instance.CreateGoto(
      ctx.Apply(this.Point),
      ctx.Apply(this.Goto),
      ctx.Apply(this.LabelName),
      ctx.Apply(this.Label));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsGoto> {
      public Builder(TdsGoto? origin = null) : base(origin) {
        if (origin != null) {
          if (origin.Point.HasValue) {
            // Stores true when the origin has a point. An absent point leaves null, which Copy
            // reads as "keep", so the built node matches the origin either way.
            this.point = origin.Point.HasValue;
          }
          if (origin.LabelName.HasValue) {
            this.labelName = origin.LabelName.Value;
          }
          if (origin.Label.HasValue) {
            // The label goes into the Member's Value, so a nested builder can replace it later.
            this.label.Value = origin.Label.Value;
          }
        }
      }

      public override int TypeId { get { return TdsConstants.Goto; } }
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
      private TdsIdent? labelName;
      /**
       *  Child Properties 
       */
      public TdsIdent? LabelName {
        get { return this.labelName; }
        set {
          this.labelName = value;
          this.SetModified();
        }
      }
      /// <summary>
      /// Holds either a label value or a builder for one; BuildImpl prefers the builder's output
      /// over the stored value.
      /// </summary>
      private Member<TdsLabel> label;
      /**
       *  Child Properties 
       */
      public TdsLabel? Label {
        get { return this.label.Value; }
        // Unlike the other setters, which call SetModified directly, this one hands the builder
        // itself to SetValue.
        set { this.label.SetValue(value, this); }
      }

      public TBuilder GetLabelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : TdsLabel
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref label);
      }

      public void SetLabelBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : TdsLabel {
        this.label.SetBuilder(builder, this);
      }

      public MemberProxy<TdsLabel> GetLabelSlot() {
        // The proxy reaches the label member by reference, so edits through it act on this
        // builder's own storage.
        return CreateMemberProxy(this, static builder => ref builder.label);
      }

      protected override TdsGoto BuildImpl() {
        // With an origin the build is a Copy: null fields keep the origin's children, and the
        // origin's keyword is always reused. Comments are passed only on the fresh-node path
        // below.
        if (this.Origin != null) {
          return
          this.Origin.Copy(
          point: this.point,
          labelName: this.labelName,
          label: this.label.Builder?.Build() ?? this.label.Value,
          trackerTokenSource: this.CopyTrackerToken);
        } else {
          // When TdsEmit rejects a missing required member, it is rethrown as the builder's
          // missing-member exception instead of a bare ArgumentNullException.
          try {
            return TdsEmit.Instance.Goto(
            point: this.point,
            labelName: this.labelName,
            label: this.label.Builder?.Build() ?? this.label.Value,
            comments: this.Comments);
          } catch (System.ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
        }
      }
    }
  }
}
