/*
 * Represents one parsed node of an Oracle SQL clause that has two optional children, an
 * unusable-before part and a beginning-with part, and connects it to the shared AST framework. The
 * children are exposed as slots 0 and 1 for generic traversal, and they are serialized and
 * deserialized in that same order. The node is rebuilt through OraEmit when a replacer or copy
 * runs. A nested Builder holds each child either as a finished value or as a nested builder, and
 * BuildImpl either copies its origin node or emits a new one. The factory uses the location-only
 * and text constructors to make error nodes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
  /// <summary>
  /// compound: ( ['UNUSABLE'] ['BEFORE'] ((<'SNAPSHOT'> [<OraBinaryNumber>]) | (<'MATERIALIZED'> <'ZONEMAP'>) | <'TABLE'>) ['BEGINNING'] [<'WITH'>] (((((<'NON'>) | (<'PARTITIONED'>)))* <'TABLE'>) <OraTableRef> | (<'AFTER'> ((<OraBinaryNumber>) | (<'APPLICATION'> <'EDITION'>))) | (<'NEVER'> <'SET'>)) | ( ((<'NO'> <'UNUSABLE'>) | (<'UNUSABLE'>)))
  /// </summary>
  public class OraUnusableEditionsClause : OraCompound, ISqlColumnDefinitionOption, ISql, ISqlDdlOption, ISqlViewSpecification, ISqlOrderSensitiveOption
  {

    #region Members
    /// <remarks>
    /// This field can be null.
    /// </remarks>
    public readonly Option<OraUnusableBefore> UnusableBefore;

    /// <remarks>
    /// This field can be null.
    /// </remarks>
    public readonly Option<OraUnusableBeginningWith> UnusableBeginningWith;

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation()
    {
      string member = 
          null;
      if ( member != null)
      {
        throw new ArgumentNullException(member, "OraUnusableEditionsClause must not contain null members.");
      }
      return true;
    }
    #endregion

    #region Constructors
    [ExcludeFromCodeCoverage]
    internal OraUnusableEditionsClause(Option<OraUnusableBefore> unusableBefore, Option<OraUnusableBeginningWith> unusableBeginningWith) : this(unusableBefore, unusableBeginningWith, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraUnusableEditionsClause(Option<OraUnusableBefore> unusableBefore, Option<OraUnusableBeginningWith> unusableBeginningWith, ref LocationInfo locationInfo) : this(ref locationInfo, unusableBefore, unusableBeginningWith) { }

    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "Reviewed.")]
    [ExcludeFromCodeCoverage]
    protected OraUnusableEditionsClause(Option<OraUnusableBefore> unusableBefore, Option<OraUnusableBeginningWith> unusableBeginningWith, int __filler)
       : 
          base(0)
    {
      // The Option values are stored exactly as received, so an empty Option is kept as an absent
      // child rather than rejected.
      this.UnusableBefore = unusableBefore;
      this.UnusableBeginningWith = unusableBeginningWith;
    }
    
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "Reviewed.")]
    [ExcludeFromCodeCoverage]
    protected OraUnusableEditionsClause(ref LocationInfo locationInfo, Option<OraUnusableBefore> unusableBefore, Option<OraUnusableBeginningWith> unusableBeginningWith)
      : base(ref locationInfo, false)
    {
      this.UnusableBefore = unusableBefore;
      this.UnusableBeginningWith = unusableBeginningWith;
    }

    /// <summary>
    /// Passes the caller's error flag through to the base and leaves both children at their default
    /// values.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "Reviewed.")]
    [ExcludeFromCodeCoverage]
    protected OraUnusableEditionsClause(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraUnusableEditionsClause(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Passes true as the error flag, giving an error node that has a location but no children;
    /// NodeFactory.CreateErrorNode calls this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraUnusableEditionsClause(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraUnusableEditionsClause(PlainAtom node)
      : base(node)
    {
    }
    #endregion

    #region Overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      [DebuggerStepThrough]
      get
      {
        // Must match Builder.TypeId, which returns the same constant, so a node and its builder
        // report the same type.
        return OraConstants.UnusableEditionsClause;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The slot order here (UnusableBefore = 0, UnusableBeginningWith = 1) must match
      // WriteChildren and CreateObject, and SlotCount must equal the number of cases.
      switch (index)
      {
        case 0: return this.UnusableBefore.Fill(ref slot);
        case 1: return this.UnusableBeginningWith.Fill(ref slot);
        // Any index other than 0 or 1, including a negative one, ends here.
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      [DebuggerStepThrough]
      get { return 2; }
    }

    public const string NodeName = "UnusableEditionsClause";

    /// <summary>
    /// Returned as the serializer's Key, so it has to stay unique among registered serializers.
    /// </summary>
    private const long uniqueKey = 639276723780847020;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraUnusableEditionsClause, Builder>
    {
      [DebuggerStepThrough]
      protected override OraUnusableEditionsClause CreateErrorNode(ref LocationInfo location) { return new OraUnusableEditionsClause(ref location); }

      [DebuggerStepThrough]
      protected override OraUnusableEditionsClause CreateErrorNode(Sequence<PlainAtom> text) { return new OraUnusableEditionsClause(text); }

      public override Builder CreateBuilder(OraUnusableEditionsClause node) { return new Builder(node); }
    }

    /// <summary>
    /// Created on the first read of Factory and reused on every later read.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static new Factory<OraUnusableEditionsClause, Builder> Factory
    {
      [DebuggerStepThrough]
      get
      {
        if (factory == null)
        {
          factory = new NodeFactory();
        }
        return factory;
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraUnusableEditionsClause>
    {
      public override long Key
      {
        [DebuggerStepThrough]
        get { return uniqueKey; }
      }

      protected override void WriteChildren(OraUnusableEditionsClause node, SerializerContext ctx)
      {
        // Write order is the read order in CreateObject; swapping these lines would make each
        // child deserialize into the other's slot.
        node.UnusableBefore.Serialize(ctx);
        node.UnusableBeginningWith.Serialize(ctx);
      }

      [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "Reviewed.")]
      [SuppressMessage("Microsoft.StyleCop.CSharp.LayoutRules", "SA1028:CodeMustNotContainTrailingWhitespace", Justification = "Reviewed.")]
      protected override OraUnusableEditionsClause CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so UnusableBefore is read before
        // UnusableBeginningWith, matching the write order. The filler overload is used, so the
        // result carries no location.
        return new OraUnusableEditionsClause(Option<OraUnusableBefore>.Read(ctx), Option<OraUnusableBeginningWith>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child passes through the replacer context before a new node is emitted, so
      // replacements inside either child are carried into the rebuilt clause.
      return OraEmit.Instance.CreateUnusableEditionsClause(ctx.Apply(this.UnusableBefore), ctx.Apply(this.UnusableBeginningWith));
    }
    #endregion

    #region Builder
#pragma warning restore 109, 114, 219, 429, 649, 693, 1591, 1998

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraUnusableEditionsClause>
    {
      public Builder(OraUnusableEditionsClause origin = null)
        : base(origin)
      {
        // Only children that have a value are copied in; an absent Option leaves the builder
        // member unset, and BuildImpl then finds neither a builder nor a value for it.
        if (origin != null)
        {
          if (origin.UnusableBefore.HasValue)
          {
            this.unusableBefore.Value = origin.UnusableBefore.Value;
          }
          if (origin.UnusableBeginningWith.HasValue)
          {
            this.unusableBeginningWith.Value = origin.UnusableBeginningWith.Value;
          }
        }
      }

      public override int TypeId
      {
        [DebuggerStepThrough]
        get { return OraConstants.UnusableEditionsClause; }
      }


      /// <summary>
      /// Holds either a finished child value or a nested builder; the property setter passes this
      /// builder as owner to SetValue.
      /// </summary>
      private BaseBuilder.Member<OraUnusableBefore> unusableBefore;
      public OraUnusableBefore UnusableBefore
      {
        [DebuggerStepThrough]
        get { return this.unusableBefore.Value; }
        [DebuggerStepThrough]
        set { this.unusableBefore.SetValue(value, this); }
      }
      [DebuggerStepThrough]
      public TBuilder GetUnusableBeforeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : OraUnusableBefore      where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // Returns the nested builder for this slot, using the factory when one is needed, so
        // callers can edit the child in place before the outer Build.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.unusableBefore);
      }
      [DebuggerStepThrough]
      public void SetUnusableBeforeBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : OraUnusableBefore{
        this.unusableBefore.SetBuilder(builder, this);
      }
      [DebuggerStepThrough]
      public MemberProxy<OraUnusableBefore> GetUnusableBeforeSlot()
      {
        // The ref-returning lambda lets the proxy read and write the builder's own member field,
        // not a copy of it.
        return CreateMemberProxy<Builder, OraUnusableBefore>(this, (Builder b) => ref b.unusableBefore);
      }

      private BaseBuilder.Member<OraUnusableBeginningWith> unusableBeginningWith;
      public OraUnusableBeginningWith UnusableBeginningWith
      {
        [DebuggerStepThrough]
        get { return this.unusableBeginningWith.Value; }
        [DebuggerStepThrough]
        set { this.unusableBeginningWith.SetValue(value, this); }
      }
      [DebuggerStepThrough]
      public TBuilder GetUnusableBeginningWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : OraUnusableBeginningWith      where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.unusableBeginningWith);
      }
      [DebuggerStepThrough]
      public void SetUnusableBeginningWithBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : OraUnusableBeginningWith{
        this.unusableBeginningWith.SetBuilder(builder, this);
      }
      [DebuggerStepThrough]
      public MemberProxy<OraUnusableBeginningWith> GetUnusableBeginningWithSlot()
      {
        return CreateMemberProxy<Builder, OraUnusableBeginningWith>(this, (Builder b) => ref b.unusableBeginningWith);
      }
      [DebuggerStepThrough]
      protected override OraUnusableEditionsClause BuildImpl()
      {
        if (this.Origin != null)
        {
          // With an origin, a nested builder's output wins over the stored value. For example, if
          // only GetUnusableBeforeBuilder was used, that builder's Build result replaces the first
          // child, while the second keeps the value copied in the constructor. Copy tracking uses
          // the builder's token.
          return this.Origin.Copy(unusableBefore: Option.New(this.unusableBefore.Builder?.Build() ?? this.unusableBefore.Value),
          unusableBeginningWith: Option.New(this.unusableBeginningWith.Builder?.Build() ?? this.unusableBeginningWith.Value),
          trackerTokenSource: this.CopyTrackerToken);
        }
        try
        {
          // Without an origin the node is emitted from plain values; this calls
          // UnusableEditionsClause on OraEmit, not CreateUnusableEditionsClause as Copy and
          // Replace do.
          return OraEmit.Instance.UnusableEditionsClause(
            this.unusableBefore.Builder?.Build() ?? this.unusableBefore.Value,
            this.unusableBeginningWith.Builder?.Build() ?? this.unusableBeginningWith.Value);
        }
        catch (ArgumentNullException ane)
        {
          // An ArgumentNullException from emission is turned into the exception that
          // GetMissingMemberException builds for this builder.
          throw this.GetMissingMemberException(ane);
        }
      }
    }
#pragma warning restore 109, 114, 219, 429, 649, 693, 1591, 1998
    #endregion

    #region Copy Factory
#pragma warning disable 109, 114, 219, 429, 649, 693, 1591, 1998

    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "Reviewed.")]
    [DebuggerStepThrough]
    [ExcludeFromCodeCoverage]
    public OraUnusableEditionsClause Copy(
          Option<OraUnusableBefore>? unusableBefore = null,
          Option<OraUnusableBeginningWith>? unusableBeginningWith = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = OraEmit.Instance.CreateUnusableEditionsClause(
          unusableBefore != null ? unusableBefore.Value : this.UnusableBefore, unusableBeginningWith != null ? unusableBeginningWith.Value : this.UnusableBeginningWith);
      // Records the link between this node and the copy through the given token source, which
      // defaults to null when no token is supplied.
      this.TrackCopy(result, trackerTokenSource);
   return result;
    }
#pragma warning restore 109, 114, 219, 429, 649, 693, 1591, 1998
    #endregion
  }
#pragma warning restore 109, 114, 219, 429, 649, 693, 1591, 1998
}
