/*
 * An immutable syntax node for the sample option of a collect-using clause: an optional system
 * keyword, an optional no keyword, a required sample keyword, an optional numeric literal, an
 * optional percent keyword and the inherited for-current option. New instances come through
 * TdEmit, from Copy, Replace and the Builder. The same child order is kept by the field
 * attributes, the six slots, Replace and the Serializer. The Builder holds the keyword members as
 * nullable flags that Copy turns into the shared keyword or an empty option, and a lazily created
 * NodeFactory supplies builders and error nodes.
 */
using System;


using System.Collections.Immutable;

using System.Xml.Serialization;
using System.Xml.Schema;

using System.Resources;


using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;





namespace Miberia.T12Data.Sql.Ast
{
  #region Nodes

  

  #region TdCollectUsingSampleOption

  public class TdCollectUsingSampleOption:TdCollectUsingOptions{
    /// <summary>
    /// Node Factory for <see cref="TdCollectUsingSampleOption"/> objects.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdCollectUsingSampleOption, Builder> Factory {
      // The factory is created on the first read and cached in the static field declared at the
      // end of the class.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Routes the base class's generic copy to Copy, passing only forCurrent and the tracker source
    /// so every other member keeps its current value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdCollectUsingOptions CopyCollectUsingOptions(Option<TdForCurrent>? forCurrent, ICopyTrackerTokenSource trackerTokenSource) {
      return Copy(forCurrent: forCurrent, trackerTokenSource: trackerTokenSource);
    }
    public const string NodeName = "CollectUsingSampleOption";
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdKeyword sample) {
      if (sample == null) { throw new ArgumentNullException("Sample", "TdCollectUsingSampleOption must not contain null members."); }
      return true;
    }

    /// <summary>
    /// The ternary always yields system, because MemberValidation either throws or returns true. It
    /// exists to force the null check before chaining. The trailing 0 selects the filler overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCollectUsingSampleOption(Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword sample, Option<SqlLiteral> number, Option<SqlKeyword> percent, Option<TdForCurrent> forCurrent) : this(MemberValidation(sample) ? system : default, no, sample, number, percent, forCurrent, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdCollectUsingSampleOption(Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword sample, Option<SqlLiteral> number, Option<SqlKeyword> percent, Option<TdForCurrent> forCurrent, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sample) ? system : default, no, sample, number, percent, forCurrent) { }

    /// <summary>
    /// The __filler parameter only separates this overload from the validating one with the same
    /// members. It does no null check, so callers such as the Serializer must supply a Sample
    /// themselves.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdCollectUsingSampleOption(Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword sample, Option<SqlLiteral> number, Option<SqlKeyword> percent, Option<TdForCurrent> forCurrent,  int __filler) : base(forCurrent,0) {
      this.System = system;
      this.No = no;
      this.Sample = sample;
      this.Number = number;
      this.Percent = percent;
    }

    [ExcludeFromCodeCoverage]
    protected TdCollectUsingSampleOption(ref LocationInfo locationInfo,Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword sample, Option<SqlLiteral> number, Option<SqlKeyword> percent, Option<TdForCurrent> forCurrent) : base(ref locationInfo,forCurrent) {
      this.System = system;
      this.No = no;
      this.Sample = sample;
      this.Number = number;
      this.Percent = percent;
    }
    [ExcludeFromCodeCoverage]
    protected TdCollectUsingSampleOption(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo,isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdCollectUsingSampleOption(Sequence<PlainAtom> text) : base(text) {}

    /// <summary>
    /// Builds an error node at a location, passing true as the error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdCollectUsingSampleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdCollectUsingSampleOption(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return TdConstants.CollectUsingSampleOption;}}

    /// <summary>
    /// The slot order is System, No, Sample, Number, Percent, ForCurrent. Sample is filled directly
    /// because it is not an option. Any index outside 0 to 5 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return System.Fill(ref slot);
        case 1: return No.Fill(ref slot);
        case 2: return slot.Fill(Sample);
        case 3: return Number.Fill(ref slot);
        case 4: return Percent.Fill(ref slot);
        case 5: return ForCurrent.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");}}

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 6;}}

    #region Children
    /// <summary>
    /// The First and After attributes chain the children into the same order as GetSlot and the
    /// Serializer.
    /// </summary>
    [FirstAttribute]
    public readonly Option<SqlKeyword> System;
    [AfterAttribute("System")]
    public readonly Option<SqlKeyword> No;
    [AfterAttribute("No")]
    public readonly TdKeyword Sample;
    [AfterAttribute("Sample")]
    public readonly Option<SqlLiteral> Number;
    [AfterAttribute("Number")]
    public readonly Option<SqlKeyword> Percent;

    #endregion

    #region TdCollectUsingSampleOptionTdCollectUsingSampleOptionBuilder

    /// <summary>
    /// The copy method should be used in a context were the validation information of the builder is not required.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCollectUsingSampleOption Copy(bool? system = null, bool? no = null, Option<SqlLiteral>? number = null, bool? percent = null, Option<TdForCurrent>? forCurrent = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null argument keeps this node's member. For a flag, true substitutes the shared keyword
      // and false clears it to empty. For example, Copy(percent: false) returns a node equal to
      // this one but with no Percent. Sample is always carried over unchanged.
      var rewritedTarget = TdEmit.Instance.CreateCollectUsingSampleOption(
        system.HasValue ? (system.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.System : Option.Empty) : this.System,
      no.HasValue ? (no.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.No : Option.Empty) : this.No,
        this.Sample,
        number.HasValue ? number.Value : this.Number,
      percent.HasValue ? (percent.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Percent : Option.Empty) : this.Percent,
        forCurrent.HasValue ? forCurrent.Value : this.ForCurrent
      );
      // Records the new node as a copy of this one through the given tracker token source, if any.
      TrackCopy(rewritedTarget, trackerTokenSource);
      return rewritedTarget;
    }
    /// <summary>
    /// Builder for TdCollectUsingSampleOption nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCollectUsingSampleOption> {
      #region Constructors
      /// <summary>
      /// Flags are set to true only for members the origin actually has, so absent members stay
      /// null. When Copy later sees null, it keeps the origin's value, which is empty anyway.
      /// </summary>
      public Builder(TdCollectUsingSampleOption origin = null) : base(origin) {
        #region Copy Origin
        if (origin != null) {
          if (origin.System.HasValue) { this.system = origin.System.HasValue; }
          if (origin.No.HasValue) { this.no = origin.No.HasValue; }
          if (origin.Number.HasValue) { this.number = origin.Number.Value; }
          if (origin.Percent.HasValue) { this.percent = origin.Percent.HasValue; }
          if (origin.ForCurrent.HasValue) { this.forCurrent.Value = origin.ForCurrent.Value; }
        }
        #endregion
      }
      #endregion

      #region Properties
      public override int TypeId {
        get {
          return TdConstants.CollectUsingSampleOption;
        }
      }

      #region SystemFlag
      private bool? system;
      public bool? System {
        get { return this.system; }
        set { this.system = value; SetModified(); }
      }
      #endregion
      #region NoFlag
      private bool? no;
      public bool? No {
        get { return this.no; }
        set { this.no = value; SetModified(); }
      }
      #endregion
      #region SampleMember
      #endregion

      #region Number
      private SqlLiteral number;
      public SqlLiteral Number {
        get { return this.number; }
        set { this.number = value; SetModified(); }
      }
      #endregion

      #region Percent
      private bool? percent;
      public bool? Percent {
        get { return this.percent; }
        set { this.percent = value; SetModified(); }
      }
      #endregion

      #region ForCurrent
      /// <summary>
      /// Member can hold either a finished node or a nested builder, set through
      /// SetForCurrentBuilder or GetForCurrentBuilder.
      /// </summary>
      private Member<TdForCurrent> forCurrent;
      public TdForCurrent ForCurrent {
        get { return this.forCurrent.Value; }
        set { this.forCurrent.SetValue(value, this); }
      }
      public TBuilder GetForCurrentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdForCurrent where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.forCurrent);
      }

      public void SetForCurrentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdForCurrent {
        this.forCurrent.SetBuilder(builder, this);
      }

      #endregion

      #region Slots
      /// <summary>
      /// Returns a proxy bound by reference to the forCurrent member, so changes through the proxy
      /// land on this builder.
      /// </summary>
      public MemberProxy<TdForCurrent> GetForCurrentSlot() { return CreateMemberProxy(this, cvs => ref cvs.forCurrent); }
      #endregion

      #endregion

      #region Build
      /// <summary>
      /// With an origin, it delegates to Copy, so unset flags fall back to the origin's members and
      /// the copy is tracked with this builder's token. Without an origin, it calls TdEmit directly
      /// and turns a null-argument failure into a missing-member exception.
      /// </summary>
      protected override TdCollectUsingSampleOption BuildImpl() {
        if (this.Origin != null) return Origin.Copy( system, no, number, percent, Option.New(ForCurrent), CopyTrackerToken);
        try { return TdEmit.Instance.CollectUsingSampleOption( system, no, number, percent, ForCurrent, Comments); }
        catch(ArgumentNullException e) { throw this.GetMissingMemberException(e); }
      }
      #endregion
    }
    #endregion

    #region Replace

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Applies the replacer context to every child in slot order and builds a fresh node from the
      // results.
      return TdEmit.Instance.CreateCollectUsingSampleOption(ctx.Apply(System), ctx.Apply(No), ctx.Apply(Sample), ctx.Apply(Number), ctx.Apply(Percent), ctx.Apply(ForCurrent));
    }
    #endregion

    #region NodeFactory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdCollectUsingSampleOption, Builder> {
      /// <summary>
      /// Both overloads produce error nodes: one from a source location, one from raw atom text.
      /// </summary>
      protected override TdCollectUsingSampleOption CreateErrorNode(ref LocationInfo location) {
        return new TdCollectUsingSampleOption(ref location);
      }

      protected override TdCollectUsingSampleOption CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdCollectUsingSampleOption(text);
      }

      public override Builder CreateBuilder(TdCollectUsingSampleOption node) {
        return new Builder(node);
      }
    }
    #endregion
    #region Serializer
    /// <summary>
    /// The export lets a composition container discover this serializer as an ISerializerDelegate.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdCollectUsingSampleOption> {
      /// <summary>
      /// Identifies this node type in serialized data; it must stay stable for stored data to read
      /// back.
      /// </summary>
      public override long Key {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order must match the read order in CreateObject exactly.
      /// </summary>
      protected override void WriteChildren(TdCollectUsingSampleOption node, SerializerContext ctx) {
        node.System.Serialize(ctx);
        node.No.Serialize(ctx);
        ctx.Write(node.Sample);
        node.Number.Serialize(ctx);
        node.Percent.Serialize(ctx);
        node.ForCurrent.Serialize(ctx);
      }

      /// <summary>
      /// Reads the members in the order WriteChildren wrote them. It uses the filler constructor,
      /// so the null check on Sample is skipped.
      /// </summary>
      protected override TdCollectUsingSampleOption CreateObject(SerializerContext ctx) {
        return new TdCollectUsingSampleOption(
          Option<SqlKeyword>.Read(ctx),
          Option<SqlKeyword>.Read(ctx),
          (TdKeyword)ctx.Read(),
          Option<SqlLiteral>.Read(ctx),
          Option<SqlKeyword>.Read(ctx),
          Option<TdForCurrent>.Read(ctx),
          0
        );
      }
    }
    #endregion
    #region Fields

    /// <summary>
    /// Filled lazily by the Factory property.
    /// </summary>
    private static NodeFactory factory = null;
    private const long uniqueKey = 639276723623969164;
    #endregion
  }
  #endregion
  #endregion
}
