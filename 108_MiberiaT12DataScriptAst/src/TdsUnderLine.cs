/*
 * Represents the BTEQ UNDERLINE statement as a syntax node. Its members are the point operator,
 * SET keyword and ON/OFF keyword inherited from TdsStatWithOnOrOFF, plus a required UNDERLINE
 * keyword and optional trailing parameters. New nodes come from TdsEmit, reached directly, through
 * Copy or Replace, or through the nested Builder, whose BuildImpl goes back through Copy when it
 * started from an existing node. GetSlot exposes the five children in a fixed order 0 to 4, and
 * the Serializer writes and reads them in that same order, so these lists must change together.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Miberia.T12Data.Script.Ast.TdsConstants;


namespace Miberia.T12Data.Script.Ast {
  using Sql;
using SnowFlake.Common.Script.Ast;


  [GrammarElementAttribute("UNDERLINE"), CategoryAttribute("BTEQ")]
  public class TdsUnderLine : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement {

    #region Properties

    /// <summary>
    /// Required keyword; the validating internal constructors throw ArgumentNullException when it
    /// is null, and the attribute places it after the inherited Set member.
    /// </summary>
    [AfterAttribute("Set")] public TdsKeyword UnderLine;
    /// <summary>
    /// Optional trailing parameters; an empty Option means the statement has none.
    /// </summary>
    [LastAttribute] public Option<TdsUnderLineParameters> Parameters;

    #endregion

    #region Builders and Validation

    public const string NodeName = "UnderLine";

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
      TdsKeyword underLine
      )
    {
      // Only UnderLine is checked; the inherited optional members are not, and the exception's
      // parameter name is NodeName rather than a member name.
      var errorMemberName =
        underLine == null ? NodeName :
        null;
      if (errorMemberName != null)
        throw new ArgumentNullException(errorMemberName, "TdsUnderLine must not contain null members.");
      return true;
    }

    #endregion

    #region Constructors

    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional only serves to run the
    /// null check inside the constructor initializer; point always passes through unchanged, and
    /// the trailing 0 selects the filler overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsUnderLine(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword underLine, Option<TdsKeyword> onOrOff, Option<TdsUnderLineParameters> parameters) : this(MemberValidation(underLine) ? point : default, set, underLine, onOrOff, parameters, 0) { }

    /// <summary>
    /// Same check, but delegates to the location-aware overload so the node keeps its source
    /// position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsUnderLine(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword underLine, Option<TdsKeyword> onOrOff, Option<TdsUnderLineParameters> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(underLine) ? point : default, set, underLine, onOrOff, parameters) { }

    /// <summary>
    /// Unvalidated overload reached from the validating constructor and from
    /// Serializer.CreateObject; the __filler argument only separates its signature from the
    /// internal constructor with the same leading parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsUnderLine(
      Option<TdsOperator> point,
      Option<TdsKeyword> set,
      TdsKeyword underLine,
      Option<TdsKeyword> onOrOff,
      Option<TdsUnderLineParameters> parameters,
      int __filler
    )
      : base(point, set, onOrOff, 0)
    {
      
      this.UnderLine = underLine;
      this.Parameters = parameters;
    }

    [ExcludeFromCodeCoverage]
    protected TdsUnderLine(
      ref LocationInfo locationInfo,
      Option<TdsOperator> point,
      Option<TdsKeyword> set,
      TdsKeyword underLine,
      Option<TdsKeyword> onOrOff,
      Option<TdsUnderLineParameters> parameters
    )
      : base(ref locationInfo, point, set, onOrOff)
    {
      
      this.UnderLine = underLine;
      this.Parameters = parameters;
    }

    /// <summary>
    /// Builds a node with no members set, flagged as an error or not by isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsUnderLine(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsUnderLine(
      Sequence<PlainAtom> text
    )
      : base(text)
    {
    }

    /// <summary>
    /// Used by NodeFactory for error nodes at a location; passes true as the error flag and sets no
    /// members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsUnderLine(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsUnderLine(PlainAtom node)
      : base(node)
    {
    }

    #endregion

    #region IAst implementation

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.UnderLine; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indices follow the statement's source order and must agree with SlotCount and the
      // Serializer's write order; any other index throws.
      switch (index)
      {
        case 0: return Point.Fill(ref slot);
        case 1: return Set.Fill(ref slot);
        // UnderLine is a plain member, so the slot is filled directly rather than through an
        // Option.
        case 2: return slot.Fill(UnderLine);
        case 3: return OnOrOff.Fill(ref slot);
        case 4: return Parameters.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    #endregion

    #region Factory

    /// <summary>
    /// Created on first access to Factory and reused by later calls.
    /// </summary>
    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TdsUnderLine, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// These base-class copy hooks forward to Copy, passing null for every member the base type
    /// does not name, including parameters, so this node's current values for those members are
    /// kept.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point: point, set: set, onOrOff: onOrOff, parameters: null, trackerTokenSource: trackerTokenSource);
    }
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point: point, set: set, onOrOff: null, parameters: null, trackerTokenSource: trackerTokenSource);
    }
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point: point, set: null, onOrOff: null, parameters: null, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>
    /// Each bool? argument works the same way: null keeps the current member, true puts in the
    /// canonical token, false clears it. For example, Copy(set: false) yields the same statement
    /// without SET, while Copy() reproduces it as is. UnderLine is always carried over, and
    /// parameters, when given, replaces Parameters wholesale.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsUnderLine Copy(
      bool? point = null,
      bool? set = null,
      bool? onOrOff = null,
      Option<TdsUnderLineParameters>? parameters = null,
      ICopyTrackerTokenSource trackerTokenSource = null
      )
    {
      var result = TdsEmit.Instance.CreateUnderLine(
        point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty) : Point,
        set.HasValue ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty) : Set,
        UnderLine,
        onOrOff.HasValue ? (onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : (Option<TdsKeyword>)Option.Empty) : OnOrOff,
        parameters.HasValue ? parameters.Value : Parameters
        );
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node with the replacer context applied to every child, in slot order.
      return TdsEmit.Instance.CreateUnderLine(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(UnderLine), ctx.Apply(OnOrOff), ctx.Apply(Parameters));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdsUnderLine, Builder>
    {

      protected override TdsUnderLine CreateErrorNode(ref LocationInfo location)
      {
        return new TdsUnderLine(ref location);
      }

      protected override TdsUnderLine CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsUnderLine(text);
      }

      public override TdsUnderLine.Builder CreateBuilder(TdsUnderLine node)
      {
        return new TdsUnderLine.Builder(node);
      }
    }

    #endregion

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsUnderLine>
    {
      public override long Key { get { return TdsUnderLine.uniqueKey; } }
      /// <summary>
      /// CreateObject reads the children back in this same order, so the two methods must change
      /// together.
      /// </summary>
      protected override void WriteChildren(TdsUnderLine node, SerializerContext ctx)
      {
        node.Point.Serialize(ctx);
        node.Set.Serialize(ctx);
        ctx.Write(node.UnderLine);
        node.OnOrOff.Serialize(ctx);
        node.Parameters.Serialize(ctx);
      }
      protected override TdsUnderLine CreateObject(SerializerContext ctx)
      {
        // Goes through the filler constructor, which does not call MemberValidation.
        return new TdsUnderLine(
          point: Option<TdsOperator>.Read(ctx),
          set: Option<TdsKeyword>.Read(ctx),
          underLine: (TdsKeyword)ctx.Read(),
          onOrOff: Option<TdsKeyword>.Read(ctx),
          parameters: Option<TdsUnderLineParameters>.Read(ctx),
          __filler: 0
        );
      }
    }

    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    const long uniqueKey = 639276723738823517;

    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsUnderLine>
    {

      /// <summary>
      /// When editing an existing node, each optional flag is set to true only if origin had that
      /// member; absent members stay null, which Copy reads as "keep the origin's value".
      /// Parameters is seeded with the origin's value when present.
      /// </summary>
      public Builder(TdsUnderLine origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          if (origin.Point.HasValue) this.point = origin.Point.HasValue;
          if (origin.Set.HasValue) this.set = origin.Set.HasValue;
          if (origin.OnOrOff.HasValue) this.onOrOff = origin.OnOrOff.HasValue;
          if (origin.Parameters.HasValue) this.parameters.Value = origin.Parameters.Value;
        }
      }

      public override int TypeId { get { return TdsConstants.UnderLine; } }

      /// <summary>
      /// Null means unset: with an origin it keeps the existing member, otherwise it is passed to
      /// TdsEmit as is.
      /// </summary>
      Boolean? point;

      public Boolean? Point { get { return point; } set { point = value; SetModified(); } }

      Boolean? set;

      public Boolean? Set { get { return set; } set { set = value; SetModified(); } }

      Boolean? onOrOff;

      public Boolean? OnOrOff { get { return onOrOff; } set { onOrOff = value; SetModified(); } }

      Member<TdsUnderLineParameters> parameters;

      /// <summary>
      /// Shared by all Builder instances and created on the first GetParametersSlot call; it yields
      /// a reference to the parameters field.
      /// </summary>
      static MemberAccessor<TdsUnderLineParameters, Builder> s_member_accessor_Parameters;

      public TdsUnderLineParameters Parameters { get { return parameters.Value; }set { parameters.SetValue(value, this); } }

      /// <summary>
      /// Returns a nested builder held in the parameters member, so edits made through it are
      /// picked up by BuildImpl.
      /// </summary>
      public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdsUnderLineParameters
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref parameters);
      }

      public TdsUnderLineParameters.Builder GetParametersBuilder()
      {
        return this.GetParametersBuilder(TdsUnderLineParameters.Factory);
      }

      public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdsUnderLineParameters
      {
        parameters.SetBuilder(builder, this);
      }

      public MemberProxy<TdsUnderLineParameters> GetParametersSlot()
      {
        return CreateMemberProxy(
          this,
          s_member_accessor_Parameters ??
          (s_member_accessor_Parameters = new MemberAccessor<TdsUnderLineParameters, Builder>(builder => ref builder.parameters))
        );
      }

      /// <summary>
      /// For Parameters, output from a nested builder takes precedence over a directly set value.
      /// </summary>
      protected override TdsUnderLine BuildImpl()
      {
        // When started from a node, builds by copying it so untouched members and copy tracking
        // carry over; Parameters is always passed, wrapped in an Option.
        if (this.Origin != null)
        {
          return Origin.Copy(
            this.Point,
            this.Set,
            this.OnOrOff,
            Option.New<TdsUnderLineParameters>(this.parameters.Builder?.Build() ?? this.parameters.Value)
,
            this.CopyTrackerToken
          );
        }
        // Without an origin the node is emitted from scratch with the builder's comments, and an
        // ArgumentNullException for a missing required member is rethrown as the builder's
        // missing-member exception.
        try
        {
          return TdsEmit.Instance.UnderLine(
            this.Point,
            this.Set,
            this.OnOrOff,
            this.parameters.Builder?.Build() ?? this.parameters.Value
,
            this.Comments
          );
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }

    #endregion
  }
}
