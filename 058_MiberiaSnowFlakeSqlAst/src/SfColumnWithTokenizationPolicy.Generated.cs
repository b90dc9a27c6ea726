/*
 * Models an immutable syntax-tree node for a column option made of an optional WITH keyword, a
 * tokenization keyword, a policy keyword, a policy name and an optional USING clause. The internal
 * constructors run MemberValidation over the three required children before delegating to
 * protected constructors that assign the readonly fields, while the two optional children go
 * unchecked. The node exposes five ordered slots, and the nested Serializer writes and reads the
 * children in that order. Copy and Replace rebuild the node through SfEmit. The nested Builder
 * tracks the WITH flag, the policy name and the USING clause, and it can take either finished
 * child nodes or nested child builders.
 */
using System;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Xml.Serialization;
namespace Miberia.SnowFlake.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public class SfColumnWithTokenizationPolicy : SfCompound, ISqlColumnDefinitionOption
  {
    /// <summary>
    /// Optional and holds no keyword when WITH is absent.
    /// </summary>
    public readonly Option<SqlKeyword/*!*/> With;
    public readonly SfKeyword/*!*/ Tokenization;
    public readonly SqlKeyword/*!*/ Policy;
    public readonly SqlName/*!*/ PolicyName;
    /// <summary>
    /// Optional and holds no value when the option has no USING clause.
    /// </summary>
    public readonly Option<SqlUsing/*!*/> UsingClause;
#pragma warning disable 169
    public const string NodeName = "ColumnWithTokenizationPolicy";
    static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    const long uniqueKey = 639276724022751417L;
    /// <summary>
    /// Checks Tokenization, Policy and PolicyName in that order and names the first null one in the
    /// exception. It returns true only so that it can be called inside a constructor initializer;
    /// failure throws.
    /// </summary>
    static bool MemberValidation(SfKeyword/*!*/ tokenization, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName) {
      String missingMember = tokenization == null ? "Tokenization" :
        policy == null ? "Policy" :
        policyName == null ? "PolicyName" : null;
      if (missingMember != null)
        throw new ArgumentNullException(missingMember, "SfColumnWithTokenizationPolicy must not contain null members.");
      return true;
    }
#pragma warning restore 169
    /// <summary>
    /// After validation, the trailing 0 selects the protected field-assigning constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfColumnWithTokenizationPolicy(Option<SqlKeyword/*!*/>/*!*/ with, SfKeyword/*!*/ tokenization, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName, Option<SqlUsing/*!*/>/*!*/ usingClause) : this(MemberValidation(tokenization, policy, policyName) ? with : default, tokenization, policy, policyName, usingClause, 0) { }

    /// <summary>
    /// Keeps the source location and passes false to mark the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfColumnWithTokenizationPolicy(Option<SqlKeyword/*!*/>/*!*/ with, SfKeyword/*!*/ tokenization, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName, Option<SqlUsing/*!*/>/*!*/ usingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tokenization, policy, policyName) ? with : default, tokenization, policy, policyName, usingClause) { }

    protected SfColumnWithTokenizationPolicy(Option<SqlKeyword/*!*/>/*!*/ with, SfKeyword/*!*/ tokenization, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName, Option<SqlUsing/*!*/>/*!*/ usingClause, int __filler)
      : base(0)
    {
      this.With = with;
      this.Tokenization = tokenization;
      this.Policy = policy;
      this.PolicyName = policyName;
      this.UsingClause = usingClause;
    }
    protected SfColumnWithTokenizationPolicy(ref LocationInfo/*!*/ locationInfo, Option<SqlKeyword/*!*/>/*!*/ with, SfKeyword/*!*/ tokenization, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName, Option<SqlUsing/*!*/>/*!*/ usingClause)
      : base(ref locationInfo, false)
    {
      this.With = with;
      this.Tokenization = tokenization;
      this.Policy = policy;
      this.PolicyName = policyName;
      this.UsingClause = usingClause;
    }
    /// <summary>
    /// Assigns no children, so every field keeps its default value.
    /// </summary>
    protected SfColumnWithTokenizationPolicy(ref LocationInfo/*!*/ locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Error-node constructors used by NodeFactory; they carry raw text or a location and no
    /// children.
    /// </summary>
    protected internal SfColumnWithTokenizationPolicy(Sequence<PlainAtom>/*!*/ text) : base(text) { }
    protected internal SfColumnWithTokenizationPolicy(ref LocationInfo/*!*/ locationInfo) : base(ref locationInfo, true) { }
    protected SfColumnWithTokenizationPolicy(PlainAtom node) : base(node) { }
    protected override int AstType { get { return SfConstants.ColumnWithTokenizationPolicy; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The slot order must match SlotCount and the serializer's order. Slots 0 and 4 are Options
      // that fill themselves, so they can handle being empty.
      switch (index) {
        case 0: return this.With.Fill(ref slot);
        case 1: return slot.Fill(this.Tokenization);
        case 2: return slot.Fill(this.Policy);
        case 3: return slot.Fill(this.PolicyName);
        case 4: return this.UsingClause.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    protected override int SlotCount { get { return 5; } }
    public static Factory<SfColumnWithTokenizationPolicy, SfColumnWithTokenizationPolicy.Builder>/*!*/ Factory {
      get {
        if (factory == null) {
          factory = new NodeFactory();
        }
        return factory;
      }
    }
    /// <summary>
    /// Every argument left null keeps the current value. For usingClause, any non-null Option
    /// replaces the current clause, including an empty one, so passing an empty Option drops USING.
    /// WITH works as in the projection-policy node: true installs the shared keyword, and false
    /// removes it.
    /// </summary>
    public SfColumnWithTokenizationPolicy Copy(bool? with = null, SqlName policyName = null, Option<SqlUsing/*!*/>/*!*/? usingClause = null, ICopyTrackerTokenSource/*?*/ trackerTokenSource = null)
    {
      var newNode = SfEmit.Instance.CreateColumnWithTokenizationPolicy((with != null) ? (with.Value ? new Option<SqlKeyword/*!*/>((SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With) : Option.Empty) : this.With, this.Tokenization, this.Policy, policyName ?? this.PolicyName, (usingClause != null) ? usingClause.Value : this.UsingClause);
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    /// <summary>
    /// Applies the replacer to all five children in slot order, optional ones included.
    /// </summary>
    protected override Compound/*!*/ Replace(ReplacerContext/*!*/ ctx)
    {
      return SfEmit.Instance.CreateColumnWithTokenizationPolicy(
      ctx.Apply(this.With),
      ctx.Apply(this.Tokenization),
      ctx.Apply(this.Policy),
      ctx.Apply(this.PolicyName),
      ctx.Apply(this.UsingClause));
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfColumnWithTokenizationPolicy, SfColumnWithTokenizationPolicy.Builder>
    {
      protected override SfColumnWithTokenizationPolicy/*!*/ CreateErrorNode(ref LocationInfo/*!*/ location) { return new SfColumnWithTokenizationPolicy(ref location); }
      protected override SfColumnWithTokenizationPolicy/*!*/ CreateErrorNode(Sequence<PlainAtom>/*!*/ text) { return new SfColumnWithTokenizationPolicy(text); }
      public override SfColumnWithTokenizationPolicy.Builder CreateBuilder(SfColumnWithTokenizationPolicy/*!*/ node) { return new SfColumnWithTokenizationPolicy.Builder(node); }
    }
    [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfColumnWithTokenizationPolicy>
    {
      public override long Key { get { return SfColumnWithTokenizationPolicy.uniqueKey; } }
      /// <summary>
      /// UsingClause is written last, and CreateObject must read it last.
      /// </summary>
      protected override void WriteChildren(SfColumnWithTokenizationPolicy/*!*/ node, SerializerContext/*!*/ ctx)
      {
        node.With.Serialize(ctx);
        ctx.Write(node.Tokenization);
        ctx.Write(node.Policy);
        ctx.Write(node.PolicyName);
        node.UsingClause.Serialize(ctx);
      }
      /// <summary>
      /// Builds through the filler constructor, so deserialized nodes bypass MemberValidation.
      /// </summary>
      protected override SfColumnWithTokenizationPolicy/*!*/ CreateObject(SerializerContext/*!*/ ctx)
      {
        return new SfColumnWithTokenizationPolicy(
          Option<SqlKeyword/*!*/>.Read(ctx),
          (SfKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlName)ctx.Read(),
          Option<SqlUsing/*!*/>.Read(ctx), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<SfColumnWithTokenizationPolicy>
    {
      /// <summary>
      /// Null means WITH was not set in this builder.
      /// </summary>
      bool? with;
      Member<SqlName> policyName;
      /// <summary>
      /// Holds either a finished SqlUsing or a nested builder for one.
      /// </summary>
      Member<SqlUsing/*?*/> usingClause;
      public Builder(SfColumnWithTokenizationPolicy origin = null)
        : base(origin)
      {
        if (origin != null) {
          if (origin.With.HasValue) this.with = origin.With.HasValue;
          this.policyName.Value = origin.PolicyName;
          // The clause is copied only when the origin has one, so an origin without USING leaves
          // the member unset.
          if (origin.UsingClause.HasValue) this.usingClause.Value = origin.UsingClause.Value;
        }
      }
      public override int TypeId { get { return SfConstants.ColumnWithTokenizationPolicy; } }
      /// <summary>WITH</summary>
      public bool? With { get { return with; } set { with = value; SetModified(); } }
      /// <summary>Gets or sets the node for slot 'PolicyName'</summary>
      public SqlName/*!*/ PolicyName { get { return policyName.Value; } set { policyName.SetValue(value ?? throw new ArgumentNullException("value", "PolicyName value can't be null."), this); } }
      public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode/*!*/, TBuilder/*!*/>/*!*/ factory)
        where TNode : SqlName/*!*/ where TBuilder : BaseBuilder, IAstBuilder<TNode/*!*/>
      {
        return GetBuilder(factory, ref this.policyName);
      }
      public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode/*!*/>/*!*/ builder) where TNode : SqlName/*!*/
      {
        policyName.SetBuilder(builder, this);
      }
      public MemberProxy<SqlName>/*!*/ GetPolicyNameSlot()
      {
        return CreateMemberProxy<SfColumnWithTokenizationPolicy.Builder, SqlName>(this,
          builder => ref builder.policyName
        );
      }
      /// <summary>Gets or sets the node for slot 'UsingClause'</summary>
      public SqlUsing UsingClause { get { return usingClause.Value; } set { usingClause.SetValue(value, this); } }
      /// <summary>
      /// Obtains a child builder for the USING clause through the given factory. The overload below
      /// uses SqlUsing's own factory.
      /// </summary>
      public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder>/*!*/ factory)
        where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.usingClause);
      }
      public SqlUsing.Builder/*!*/ GetUsingClauseBuilder()
      {
        return GetUsingClauseBuilder<SqlUsing, SqlUsing.Builder>(SqlUsing.Factory);
      }
      /// <summary>
      /// Attaches an existing builder, and BuildImpl builds it when this node is built.
      /// </summary>
      public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode/*!*/>/*!*/ builder) where TNode : SqlUsing
      {
        usingClause.SetBuilder(builder, this);
      }
      /// <summary>
      /// Returns a proxy that reads and writes the usingClause member by reference.
      /// </summary>
      public MemberProxy<SqlUsing/*!*/>/*!*/ GetUsingClauseSlot()
      {
        return CreateMemberProxy<SfColumnWithTokenizationPolicy.Builder, SqlUsing>(this,
          builder => ref builder.usingClause
        );
      }
      /// <summary>
      /// Prefers the nested builder's result for USING and falls back to the stored value.
      /// </summary>
      protected override SfColumnWithTokenizationPolicy/*!*/ BuildImpl()
      {
        if (this.Origin != null) {
          // Option.New is always a non-null argument to Copy, so even when nothing was set in the
          // builder, this path replaces the origin's USING clause with the builder's value instead
          // of keeping it.
          return Origin.Copy(this.with, this.policyName.GetValue(), Option.New(((IBuilder<SqlUsing>)usingClause.Builder)?.Build() ?? usingClause.Value), CopyTrackerToken);
        }
        // Without an origin, the emitter creates the node, and an ArgumentNullException from a
        // missing required member is turned into a missing-member exception.
        try {
          return SfEmit.Instance.ColumnWithTokenizationPolicy(
            this.policyName.GetValue(),
            this.with, 
            ((IBuilder<SqlUsing>)usingClause.Builder)?.Build() ?? usingClause.Value, 
            base.Comments);
        } catch (ArgumentNullException x) {
          throw this.GetMissingMemberException(x);
        }
      }
    }
  }
}
