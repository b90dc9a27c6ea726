/*
 * Represents a parsed DML LABEL statement as an immutable AST node. The node holds an optional
 * point operator, two keywords, a label identifier and an optional action node. Nodes are created
 * through the validating internal constructors or the emitter, and generic tree code reads them
 * through numbered slots. Copy, Replace and the nested Builder always produce new nodes rather
 * than changing an existing one. The nested Serializer writes the children in one fixed order and
 * reads them back in that same order. Error nodes made by the nested factory carry source text or
 * a location instead of members.
 */
using System;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using TdsEmit = Miberia.T12Data.Script.Ast.TdsEmit;
using TdsStat = Miberia.T12Data.Script.Ast.TdsStat;

namespace Miberia.T12Data.Script.Ast
{
  /// <summary>
  /// DML Label:  {.DML Label &lt;ident&gt; [&lt;TdsTPumpDmlLabelAction&gt;]}.
  /// </summary>
  [Category("TPUMP", true, false)]
  [GrammarElement("DML LABEL", true, false)]
  public class TdsTPumpDmlLabel : TdsStatWithPoint, ITPump
  {
    /// <summary>
    /// So it can be searched in the AST as a unique node.
    /// This value should never change for this node type.
    /// </summary>
    public const string NodeName = "TPumpDmlLabel";

    /// <summary>
    /// Cached NodeFactory, created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Node serialization Id. Shouldn't ever change.
    /// </summary>
    private const long uniqueKey = 639276723739340230L;
    /// <summary>
    /// MemberValidation rejects null for DML, Label and LabelName, while Point and Action are
    /// Option values that may be empty.
    /// </summary>
    public readonly TdsKeyword DML;
    public readonly TdsKeyword Label;
    public readonly TdsIdent LabelName;
    public readonly Option<TdsTPumpDmlLabelAction> Action;

    /// <summary>
    /// Throws ArgumentNullException naming the first null member, checked in the order DML, Label,
    /// LabelName. It returns true only so that it can run inside a constructor initializer
    /// expression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword dML, TdsKeyword label, TdsIdent labelName)
    {
      string error = null;

      if (dML == null) error = "DML";
      else if (label == null) error = "Label";
      else if (labelName == null) error = "LabelName";

      if (error != null) throw new ArgumentNullException(error, "TdsTPumpDmlLabel must not contain null members.");

      return true;
    }


    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always yields point.
    /// Validation therefore happens before any field is assigned, and the call then chains to the
    /// non-validating constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabel(Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsTPumpDmlLabelAction> action) : this(MemberValidation(dML, label, labelName) ? point : default, dML, label, labelName, action, 0) { }

    /// <summary>
    /// Runs the same validation as the constructor above but keeps the source location by chaining
    /// to the location-taking protected constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabel(Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsTPumpDmlLabelAction> action, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dML, label, labelName) ? point : default, dML, label, labelName, action) { }

    /// <summary>
    /// Assigns members without validation. The unused int parameter only separates this overload
    /// from the validating one, and the serializer calls it to rebuild stored nodes as read.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTPumpDmlLabel(Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsTPumpDmlLabelAction> action, int __filler) 
      : base(point, 0)
    {
      this.DML = dML;
      this.Label = label;
      this.LabelName = labelName;
      this.Action = action;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTPumpDmlLabel(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsTPumpDmlLabelAction> action)
      : base(ref locationInfo, point)
    {
      this.DML = dML;
      this.Label = label;
      this.LabelName = labelName;
      this.Action = action;
    }

    /// <summary>
    /// Error-node constructors leave every member null or empty. The overload below that takes only
    /// a LocationInfo always passes isError true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTPumpDmlLabel(ref LocationInfo locationInfo, bool isError) 
      : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsTPumpDmlLabel(Sequence<PlainAtom> text) 
      : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsTPumpDmlLabel(ref LocationInfo locationInfo) 
      : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTPumpDmlLabel(PlainAtom node) 
      : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.TPumpDmlLabel; } }

    /// <summary>
    /// Exposes children by position: 0 point, 1 DML, 2 Label, 3 LabelName, 4 action. Optional
    /// members fill the slot through their Option, and any index outside 0 to 4 throws, consistent
    /// with SlotCount 5.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return Point.Fill(ref slot);
        case 1: return slot.Fill((Atom) DML);
        case 2: return slot.Fill((Atom) Label);
        case 3: return slot.Fill((Atom) LabelName);
        case 4: return Action.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    /// <summary>
    /// Returns the cached factory, building it on first access.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdsTPumpDmlLabel, Builder> Factory 
    {
      get
      {
        return factory != null ? factory : (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Lets base-class code change only the point: labelName and action are passed as null so that
    /// Copy keeps the current ones.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, null, null, trackerTokenSource);
    }

    /// <summary>
    /// Builds a new node through the emitter, keeping DML and Label and replacing only what the
    /// caller supplies. For point, null keeps the current Point, true yields Operator.Point and
    /// false yields an empty Option. A null labelName or action keeps the current value, so
    /// Copy(false) returns the same statement without its point. TrackCopy then receives the new
    /// node and trackerTokenSource.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabel Copy(bool? point = null, TdsIdent labelName = null, Option<TdsTPumpDmlLabelAction>? action = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var ret = TdsEmit.Instance.CreateTPumpDmlLabel((point.HasValue ? (point.Value ? Option.New<TdsOperator>((TdsOperator) Operator.Point) : Option.Empty) : this.Point), (this.DML), (this.Label), (labelName == null ? this.LabelName : labelName), ((action.HasValue ? action.Value : this.Action)));
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }


    /// <summary>
    /// Passes every member, including the keywords, through ctx.Apply and creates a new node from
    /// the results via the emitter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateTPumpDmlLabel(
            ctx.Apply<TdsOperator>(Point), 
            ctx.Apply<TdsKeyword>(DML), 
            ctx.Apply<TdsKeyword>(Label), 
            ctx.Apply<TdsIdent>(LabelName), 
            ctx.Apply<TdsTPumpDmlLabelAction>(Action));

    }

    /// <summary>
    /// Supplies error nodes built from a location or from raw text, and builders that start from an
    /// existing node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTPumpDmlLabel, Builder>
    {
      protected override TdsTPumpDmlLabel CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTPumpDmlLabel(ref location);
      }

      protected override TdsTPumpDmlLabel CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTPumpDmlLabel(text);
      }

      public override Builder CreateBuilder(TdsTPumpDmlLabel node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Exported as ISerializerDelegate so that composition can discover it. Key identifies this
    /// node type in serialized data.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTPumpDmlLabel>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes Point, DML, Label, LabelName and Action in that order. CreateObject reads them back
      /// in the same order, so reordering either side breaks round trips.
      /// </summary>
      protected override void WriteChildren(TdsTPumpDmlLabel node, SerializerContext ctx)
      {
        node.Point.Serialize(ctx);
        ctx.Write(node.DML);
        ctx.Write(node.Label);
        ctx.Write(node.LabelName);
        node.Action.Serialize(ctx);
      }

      /// <summary>
      /// Uses the unvalidated constructor, so a stored node is rebuilt without null checks on its
      /// members.
      /// </summary>
      protected override TdsTPumpDmlLabel CreateObject(SerializerContext ctx)
      {
        return new TdsTPumpDmlLabel(
            Option<TdsOperator>.Read(ctx),
            (TdsKeyword) ctx.Read(),
            (TdsKeyword) ctx.Read(),
            (TdsIdent) ctx.Read(),
            Option<TdsTPumpDmlLabelAction>.Read(ctx),
            0);
      }
    }

    /// <summary>
    /// Builder class for ''TdsTPumpDmlLabel'' node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTPumpDmlLabel>
    {
      /// <summary>
      /// point records whether a point is wanted, with null meaning unchanged. action holds either
      /// a finished action node or a nested builder for one.
      /// </summary>
      private bool? point;
      private TdsIdent labelName;
      private BaseBuilder.Member<TdsTPumpDmlLabelAction> action;
      /// <summary>
      /// When starting from an origin, point becomes true only if the origin has a point and stays
      /// null otherwise. The origin's action value is copied only if it is present.
      /// </summary>
      public Builder(TdsTPumpDmlLabel origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Point.HasValue) this.point = origin.Point.HasValue;
          this.labelName = origin.LabelName;
          if (origin.Action.HasValue) this.action.Value = origin.Action.Value;
        }
      }
      public override int TypeId { get { return TdsConstants.TPumpDmlLabel; } }
      public bool? Point 
      { 
        get 
        { 
          return this.point; 
        } 
        set 
        {
          this.point = value;
          this.SetModified();
        }
      }
      public TdsIdent LabelName 
      { 
        get 
        { 
          return this.labelName; 
        } 
        set 
        {
          // A null label name is refused only for builders with no origin. With an origin, a null
          // name makes Copy keep the origin's name.
          if (this.Origin == null && value == null) throw new ArgumentNullException("value", "LabelName value can't be null.");
          this.labelName = value;
          this.SetModified();
        }
      }
      public TdsTPumpDmlLabelAction Action 
      { 
        get 
        { 
          return this.action.Value; 
        } 
        set 
        {
          this.action.SetValue(value, this);
        }
      }
      /// <summary>
      /// Returns a typed builder for the action slot via the base builder helper, which works on
      /// the action field by reference.
      /// </summary>
      public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
        where TNode : TdsTPumpDmlLabelAction 
        where TBuilder : BaseBuilder, IAstBuilder<TNode> 
      {
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdsTPumpDmlLabelAction, TNode, TBuilder>(factory, ref this.action);
      }
      public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder) 
        where TNode : TdsTPumpDmlLabelAction 
      {
        this.action.SetBuilder((IAstBuilder<TdsTPumpDmlLabelAction>) builder, this);
      }

      public MemberProxy<TdsTPumpDmlLabelAction> GetActionSlot()
      {
        // The ref-returning lambda lets the proxy read and write the action field in place.
        return CreateMemberProxy<Builder, TdsTPumpDmlLabelAction>(this, x => ref x.action);
      }

      /// <summary>
      /// An origin is rebuilt through Copy with the recorded changes, and a nested action builder,
      /// when set, is built and takes priority over the stored action value. Without an origin, the
      /// emitter creates a fresh node with Comments. A missing required member then surfaces as the
      /// exception from GetMissingMemberException rather than as a bare ArgumentNullException.
      /// </summary>
      protected override TdsTPumpDmlLabel BuildImpl()
      {
        if (this.Origin != null)
          return this.Origin.Copy(point, labelName, Option.New<TdsTPumpDmlLabelAction>(((IBuilder<TdsTPumpDmlLabelAction>) this.action.Builder)?.Build() ?? this.action.Value), this.CopyTrackerToken);
        try
        {
          return TdsEmit.Instance.TPumpDmlLabel(labelName, point, ((IBuilder<TdsTPumpDmlLabelAction>) this.action.Builder)?.Build() ?? this.action.Value, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
