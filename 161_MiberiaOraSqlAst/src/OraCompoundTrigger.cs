/*
 * Represents a compound trigger statement as an immutable syntax node with four required members
 * (the COMPOUND and TRIGGER keywords, the timing-point sections and END) and two optional ones
 * (the declaration section and the trailing trigger name). Nodes come from internal constructors
 * that null-check the required members before storing them, or from the nested Builder, which
 * either copies an origin node through Copy or emits a fresh node through OraEmit. GetSlot,
 * SlotCount and the Serializer all walk the six members in the same fixed order. NodeFactory
 * produces member-less error nodes from a location or from raw text.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{

/// <summary>
/// CREATE [ OR REPLACE ] TRIGGER trigger_name 
///   COMPOUND TRIGGER [ trigger_declarations ]
///     [ SECTION [ BEFORE STATEMENT [ single_pl_sql_compiletion_unit ] ; ]
///       [ BEFORE [ EACH ROW ] [ single_pl_sql_compiletion_unit ] ; ]
///       [ AFTER [ EACH ROW ] [ single_pl_sql_compiletion_unit ] ; ]
///       [ AFTER STATEMENT [ single_pl_sql_compiletion_unit ] ; ] ]
///   END ; 
/// </summary>
public class OraCompoundTrigger : SqlTriggeredStatement, IOraAst
  {
    public const string NodeName = "CompoundTrigger";
    public readonly OraKeyword Compound_;
    public readonly SqlKeyword Trigger;
    public readonly Option<SqlStat> DeclareSection;
    public readonly Sequence<OraTimingPointSection> TimingSection;
    public readonly SqlKeyword End_;
    public readonly Option<SqlName> TriggerName;
    protected override int AstType { get { return OraConstants.CompoundTrigger; } }
    private static readonly Nil InitToken = OraLanguageServices.InitToken;
    /// <summary>
    /// Validation runs inside the chained constructor argument, so the null check happens before
    /// any field is assigned; MemberValidation either returns true, which passes compound_ through
    /// unchanged, or throws.
    /// </summary>
    internal OraCompoundTrigger(OraKeyword compound_, SqlKeyword trigger, Option<SqlStat> declareSection,
      Sequence<OraTimingPointSection> timingSection, SqlKeyword end_, Option<SqlName> triggerName) : this(MemberValidation(compound_,trigger,timingSection,end_)?compound_:default, trigger, declareSection, timingSection, end_, triggerName, 0)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword compound_, SqlKeyword trigger, Sequence<OraTimingPointSection> timingSection, SqlKeyword end_)
    {
      // Only the first null member is reported, checked in the order compound_, trigger,
      // timingSection, end_. For example, with compound_ set and both trigger and end_ null, the
      // exception names "Trigger". DeclareSection and TriggerName are Options and are not checked.
      var _memberName = compound_ is null ? "Compound_" : trigger is null ? "Trigger" : timingSection is null ? "TimingSection" : end_ is null ? "End_" : default;
      if (_memberName != null) {
        throw new System.ArgumentNullException(_memberName, "OraCompoundTrigger must not contain null members.");
      } else {
        return true;
      }
    }
    /// <summary>
    /// The unused int parameter only separates this unvalidated overload from the validating one
    /// with the same members. The Serializer calls it with 0, so deserialized nodes skip the null
    /// check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCompoundTrigger(OraKeyword compound_, SqlKeyword trigger, Option<SqlStat> declareSection,
      Sequence<OraTimingPointSection> timingSection, SqlKeyword end_, Option<SqlName> triggerName, int __filler)
      : base(0)
    {
      var _initStatics = InitToken;
      Compound_ = compound_;
      Trigger = trigger;
      DeclareSection = declareSection;
      TimingSection = timingSection;
      End_ = end_;
      TriggerName = triggerName;
    }
    /// <summary>
    /// Same validate-then-chain pattern as the first internal constructor, but it also records
    /// source location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCompoundTrigger(OraKeyword compound_, SqlKeyword trigger, Option<SqlStat> declareSection,
      Sequence<OraTimingPointSection> timingSection, SqlKeyword end_, Option<SqlName> triggerName,
      ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(compound_,trigger,timingSection,end_)?compound_:default, trigger, declareSection, timingSection, end_, triggerName)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCompoundTrigger(ref LocationInfo locationInfo, OraKeyword compound_, SqlKeyword trigger,
      Option<SqlStat> declareSection, Sequence<OraTimingPointSection> timingSection, SqlKeyword end_,
      Option<SqlName> triggerName)
      : base(ref locationInfo, false)
    {
      var _initStatics = InitToken;
      Compound_ = compound_;
      Trigger = trigger;
      DeclareSection = declareSection;
      TimingSection = timingSection;
      End_ = end_;
      TriggerName = triggerName;
    }
    /// <summary>
    /// Used for nodes with no members; isError is passed straight to the base constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCompoundTrigger(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      var _initStatics = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraCompoundTrigger(Sequence<PlainAtom> text) : base(text)
    {
      var _initStatics = InitToken;
    }
    /// <summary>
    /// Always builds an error node, because isError is fixed to true; NodeFactory uses it for error
    /// nodes created from a location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal OraCompoundTrigger(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      var _initStatics = InitToken;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCompoundTrigger(PlainAtom node) : base(node)
    {
      var _initStatics = InitToken;
    }
    /// <summary>
    /// Slot indices follow declaration order, 0 through 5, and must stay in step with SlotCount.
    /// Optional and sequence members fill the slot themselves instead of going through slot.Fill.
    /// Any index outside 0–5, such as 6, throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0:
          return slot.Fill(Compound_);
        case 1:
          return slot.Fill(Trigger);
        case 2:
          return DeclareSection.Fill(ref slot);
        case 3:
          return TimingSection.Fill(ref slot);
        case 4:
          return slot.Fill(End_);
        case 5:
          return TriggerName.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraCompoundTrigger, Builder>
    {
      protected override OraCompoundTrigger CreateErrorNode(ref LocationInfo location)
      {
        return new OraCompoundTrigger(ref location);
      }
      protected override OraCompoundTrigger CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraCompoundTrigger(text);
      }
      public override Builder CreateBuilder(OraCompoundTrigger node)
      {
        return new Builder(node);
      }
    }
    private static NodeFactory factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraCompoundTrigger>
    {
      public override long Key { get { return uniqueKey; } }
      private const long uniqueKey = 639276723778950573L;
      /// <summary>
      /// The write order here must match the read order in CreateObject exactly, because the reads
      /// are positional.
      /// </summary>
      protected override void WriteChildren(OraCompoundTrigger node, SerializerContext ctx)
      {
        ctx.Write(node.Compound_);
        ctx.Write(node.Trigger);
        node.DeclareSection.Serialize(ctx);
        node.TimingSection.Serialize(ctx);
        ctx.Write(node.End_);
        node.TriggerName.Serialize(ctx);
      }
      protected override OraCompoundTrigger CreateObject(SerializerContext ctx)
      {
        // Calls the unvalidated constructor, so a stream that holds null required members produces
        // a node without throwing.
        return new OraCompoundTrigger(
          (OraKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          Option<SqlStat>.Read(ctx),
          Sequence<OraTimingPointSection>.Read(ctx),
          (SqlKeyword)ctx.Read(),
          Option<SqlName>.Read(ctx),
          0
        );
      }
    }
    /// <summary>
    /// A null Option argument keeps the current member, while a supplied Option, even an empty one,
    /// replaces it. A null timingSection likewise keeps TimingSection. The keywords cannot be
    /// changed and are always taken from this node. TrackCopy links the new node to this one using
    /// the optional token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraCompoundTrigger Copy(Option<SqlStat>? declareSection = default, Sequence<OraTimingPointSection> timingSection = default, Option<SqlName>? triggerName = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var result = OraEmit.Instance.CreateCompoundTrigger(
        Compound_,
        Trigger,
        declareSection.HasValue?declareSection.Value:DeclareSection,
        timingSection??TimingSection,
        End_,
        triggerName.HasValue?triggerName.Value:TriggerName);
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    /// <summary>
    /// Unlike Copy, this passes every member through the replacer context, including the keywords,
    /// so a replacer can swap any child.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateCompoundTrigger(
        ctx.Apply(Compound_),
        ctx.Apply(Trigger),
        ctx.Apply(DeclareSection),
        ctx.Apply(TimingSection),
        ctx.Apply(End_),
        ctx.Apply(TriggerName));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraCompoundTrigger>
    {
      /// <summary>
      /// Only the three editable members are seeded from the origin. The keywords are never held by
      /// the builder; they reach the result through Copy on the origin, or are supplied by OraEmit
      /// when there is no origin.
      /// </summary>
      public Builder(OraCompoundTrigger origin = default) : base(origin)
      {
        if(origin is not null) {
          if(origin.DeclareSection.HasValue)
            this.declareSection.Value = origin.DeclareSection.Value;
          this.timingSection = origin.TimingSection;
          if(origin.TriggerName.HasValue)
            this.triggerName.Value = origin.TriggerName.Value;
        }
      }
      public override int TypeId { get { return OraConstants.CompoundTrigger; } }
      private BaseBuilder.Member<SqlStat> declareSection;
      public Miberia.AnsiSql.AST.SqlStat DeclareSection { get { return this.declareSection.Value; } set { this.declareSection.SetValue(value, this); } }
      public TBuilder GetDeclareSectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlStat where TBuilder:BaseBuilder,IAstBuilder<TNode>
      { return GetBuilder(factory, ref this.declareSection); }
      public void SetDeclareSectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlStat
      { this.declareSection.SetBuilder(builder, this); }
      public MemberProxy<SqlStat> GetDeclareSectionSlot()
      { return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.declareSection); }
      private Zenletia.Common.AST.SequenceBuilder<OraTimingPointSection> timingSectionBuilder;
      public Zenletia.Common.AST.SequenceBuilder<OraTimingPointSection> TimingSectionBuilder
      {
        // The sequence builder is created lazily from the current timingSection the first time it
        // is read. Once it exists, BuildImpl prefers its output over the stored sequence.
        get { return timingSectionBuilder is null?timingSectionBuilder = CreateSequenceBuilder(timingSection):timingSectionBuilder; }
      }

      private Zenletia.Common.AST.Sequence<OraTimingPointSection> timingSection;
      public Zenletia.Common.AST.Sequence<OraTimingPointSection> TimingSection
      {
        get { return timingSection; }
        // Clearing the cached sequence builder keeps an older builder's contents from overriding
        // the newly assigned sequence at build time.
        set
        {
          timingSection = value;
          SetModified();
          this.timingSectionBuilder = default;
        }
      }
      private BaseBuilder.Member<SqlName> triggerName;
      public Miberia.AnsiSql.AST.SqlName TriggerName { get { return this.triggerName.Value; } set { this.triggerName.SetValue(value, this); } }
      public TBuilder GetTriggerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlName where TBuilder:BaseBuilder,IAstBuilder<TNode>
      { return GetBuilder(factory, ref this.triggerName); }
      public void SetTriggerNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName
      { this.triggerName.SetBuilder(builder, this); }
      public MemberProxy<SqlName> GetTriggerNameSlot()
      { return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.triggerName); }
      /// <summary>
      /// For each member, the output of its child builder, if one is set, wins over the stored
      /// value. With an origin, the result is a Copy that keeps the origin's keywords and registers
      /// CopyTrackerToken. Without one, OraEmit builds a fresh node and attaches the builder's
      /// Comments.
      /// </summary>
      protected override OraCompoundTrigger BuildImpl()
      {
        if(this.Origin is not null)
          return this.Origin.Copy(declareSection: Option.New(this.declareSection.Builder?.Build()??declareSection.Value), timingSection: timingSectionBuilder?.Build()??timingSection, triggerName: Option.New(this.triggerName.Builder?.Build()??triggerName.Value), trackerTokenSource: CopyTrackerToken);
        try
        {
          return OraEmit.Instance.CompoundTrigger(
            declareSection.Builder?.Build()??declareSection.Value,
            timingSectionBuilder?.Build()??timingSection,
            triggerName.Builder?.Build()??triggerName.Value,
            this.Comments
          );
        }
        catch(ArgumentNullException ex)
        {
          // An ArgumentNullException from emitting a node with a missing required member is turned
          // into the builder's own missing-member exception.
          throw this.GetMissingMemberException(ex);
        }
      }
    }

    /// <summary>
    /// The factory is created on first access and reused after that.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OraCompoundTrigger, Builder> Factory { get { return factory??(factory = new NodeFactory()); } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
  }
}
