/*
 * Models an immutable syntax-tree node for a column option made of an optional WITH keyword, a
 * projection keyword, a policy keyword and a policy name. The internal constructors first run
 * MemberValidation, so a null required child throws before anything is stored; they then delegate
 * to protected constructors that assign the readonly fields. The node exposes its children as four
 * ordered slots and rebuilds itself through SfEmit in Copy and Replace. The nested Serializer
 * writes and reads the children in that same slot order. The nested Builder tracks only the WITH
 * flag and the policy name and leaves both keywords to the emitter.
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
  public class SfColumnWithProjectionPolicy : SfCompound, ISqlColumnDefinitionOption
  {
    /// <summary>
    /// The only optional child, holding no keyword when WITH is absent; MemberValidation does not
    /// check it.
    /// </summary>
    public readonly Option<SqlKeyword/*!*/> With;
    public readonly SfKeyword/*!*/ Projection;
    public readonly SqlKeyword/*!*/ Policy;
    public readonly SqlName/*!*/ PolicyName;
#pragma warning disable 169
    public const string NodeName = "ColumnWithProjectionPolicy";
    /// <summary>
    /// Cached NodeFactory, created on the first read of the Factory property.
    /// </summary>
    static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    const long uniqueKey = 639276724022749907L;
    /// <summary>
    /// Checks Projection, then Policy, then PolicyName, and puts the first null one's name in the
    /// exception. It returns true only so that it can be called inside a constructor initializer;
    /// failure throws instead of returning false, so the ternary always passes with through.
    /// </summary>
    static bool MemberValidation(SfKeyword/*!*/ projection, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName) {
      String missingMember = projection == null ? "Projection" :
        policy == null ? "Policy" :
        policyName == null ? "PolicyName" : null;
      if (missingMember != null)
        throw new ArgumentNullException(missingMember, "SfColumnWithProjectionPolicy must not contain null members.");
      return true;
    }
#pragma warning restore 169
    /// <summary>
    /// The trailing 0 selects the protected field-assigning constructor after validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfColumnWithProjectionPolicy(Option<SqlKeyword/*!*/>/*!*/ with, SfKeyword/*!*/ projection, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName) : this(MemberValidation(projection, policy, policyName) ? with : default, projection, policy, policyName, 0) { }

    /// <summary>
    /// Same validation as the constructor above, but it keeps the source location and passes false
    /// to mark the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfColumnWithProjectionPolicy(Option<SqlKeyword/*!*/>/*!*/ with, SfKeyword/*!*/ projection, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(projection, policy, policyName) ? with : default, projection, policy, policyName) { }

    protected SfColumnWithProjectionPolicy(Option<SqlKeyword/*!*/>/*!*/ with, SfKeyword/*!*/ projection, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName, int __filler)
      : base(0)
    {
      this.With = with;
      this.Projection = projection;
      this.Policy = policy;
      this.PolicyName = policyName;
    }
    protected SfColumnWithProjectionPolicy(ref LocationInfo/*!*/ locationInfo, Option<SqlKeyword/*!*/>/*!*/ with, SfKeyword/*!*/ projection, SqlKeyword/*!*/ policy, SqlName/*!*/ policyName)
      : base(ref locationInfo, false)
    {
      this.With = with;
      this.Projection = projection;
      this.Policy = policy;
      this.PolicyName = policyName;
    }
    /// <summary>
    /// Leaves all four fields unassigned, so they hold their default values.
    /// </summary>
    protected SfColumnWithProjectionPolicy(ref LocationInfo/*!*/ locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Error-node constructors built from raw text or a location; NodeFactory uses these, and they
    /// set no children.
    /// </summary>
    protected internal SfColumnWithProjectionPolicy(Sequence<PlainAtom>/*!*/ text) : base(text) { }
    protected internal SfColumnWithProjectionPolicy(ref LocationInfo/*!*/ locationInfo) : base(ref locationInfo, true) { }
    protected SfColumnWithProjectionPolicy(PlainAtom node) : base(node) { }
    protected override int AstType { get { return SfConstants.ColumnWithProjectionPolicy; } }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The slot order 0 With, 1 Projection, 2 Policy, 3 PolicyName must match SlotCount and the
      // serializer's write order. Slot 0 delegates to the Option's own Fill, which handles the
      // empty case.
      switch (index) {
        case 0: return this.With.Fill(ref slot);
        case 1: return slot.Fill(this.Projection);
        case 2: return slot.Fill(this.Policy);
        case 3: return slot.Fill(this.PolicyName);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    protected override int SlotCount { get { return 4; } }
    public static Factory<SfColumnWithProjectionPolicy, SfColumnWithProjectionPolicy.Builder>/*!*/ Factory {
      get {
        if (factory == null) {
          factory = new NodeFactory();
        }
        return factory;
      }
    }
    /// <summary>
    /// A null argument keeps the current value. Passing with true installs the shared WITH keyword,
    /// and false empties it; for example, Copy(false) on WITH PROJECTION POLICY p yields PROJECTION
    /// POLICY p. Projection and Policy are always carried over, and TrackCopy links the new node to
    /// this one.
    /// </summary>
    public SfColumnWithProjectionPolicy Copy(bool? with = null, SqlName policyName = null, ICopyTrackerTokenSource/*?*/ trackerTokenSource = null)
    {
      var newNode = SfEmit.Instance.CreateColumnWithProjectionPolicy((with != null) ? (with.Value ? new Option<SqlKeyword/*!*/>((SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With) : Option.Empty) : this.With, this.Projection, this.Policy, policyName ?? this.PolicyName);
      this.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    /// <summary>
    /// Applies the replacer to each child in slot order and rebuilds the node through the emitter.
    /// </summary>
    protected override Compound/*!*/ Replace(ReplacerContext/*!*/ ctx)
    {
      return SfEmit.Instance.CreateColumnWithProjectionPolicy(
      ctx.Apply(this.With),
      ctx.Apply(this.Projection),
      ctx.Apply(this.Policy),
      ctx.Apply(this.PolicyName));
    }
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfColumnWithProjectionPolicy, SfColumnWithProjectionPolicy.Builder>
    {
      protected override SfColumnWithProjectionPolicy/*!*/ CreateErrorNode(ref LocationInfo/*!*/ location) { return new SfColumnWithProjectionPolicy(ref location); }
      protected override SfColumnWithProjectionPolicy/*!*/ CreateErrorNode(Sequence<PlainAtom>/*!*/ text) { return new SfColumnWithProjectionPolicy(text); }
      public override SfColumnWithProjectionPolicy.Builder CreateBuilder(SfColumnWithProjectionPolicy/*!*/ node) { return new SfColumnWithProjectionPolicy.Builder(node); }
    }
    [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfColumnWithProjectionPolicy>
    {
      public override long Key { get { return SfColumnWithProjectionPolicy.uniqueKey; } }
      /// <summary>
      /// The write order here must mirror the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(SfColumnWithProjectionPolicy/*!*/ node, SerializerContext/*!*/ ctx)
      {
        node.With.Serialize(ctx);
        ctx.Write(node.Projection);
        ctx.Write(node.Policy);
        ctx.Write(node.PolicyName);
      }
      /// <summary>
      /// Uses the filler constructor, so deserialized nodes skip MemberValidation.
      /// </summary>
      protected override SfColumnWithProjectionPolicy/*!*/ CreateObject(SerializerContext/*!*/ ctx)
      {
        return new SfColumnWithProjectionPolicy(
          Option<SqlKeyword/*!*/>.Read(ctx),
          (SfKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlName)ctx.Read(), 0);
      }
    }
    [ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<SfColumnWithProjectionPolicy>
    {
      /// <summary>
      /// Tri-state flag in which null means WITH was not set in this builder.
      /// </summary>
      bool? with;
      Member<SqlName> policyName;
      public Builder(SfColumnWithProjectionPolicy origin = null)
        : base(origin)
      {
        if (origin != null) {
          // The flag is only set when the origin has WITH, so an origin without it leaves null
          // rather than false; Copy then keeps the origin's empty With.
          if (origin.With.HasValue) this.with = origin.With.HasValue;
          this.policyName.Value = origin.PolicyName;
        }
      }
      public override int TypeId { get { return SfConstants.ColumnWithProjectionPolicy; } }
      /// <summary>WITH</summary>
      public bool? With { get { return with; } set { with = value; SetModified(); } }
      /// <summary>Gets or sets the node for slot 'PolicyName'</summary>
      public SqlName/*!*/ PolicyName { get { return policyName.Value; } set { policyName.SetValue(value ?? throw new ArgumentNullException("value", "PolicyName value can't be null."), this); } }
      /// <summary>
      /// Hands out a child builder for the policy name through the supplied factory; the built
      /// result is read back through policyName.GetValue().
      /// </summary>
      public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode/*!*/, TBuilder/*!*/>/*!*/ factory)
        where TNode : SqlName/*!*/ where TBuilder : BaseBuilder, IAstBuilder<TNode/*!*/>
      {
        return GetBuilder(factory, ref this.policyName);
      }
      public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode/*!*/>/*!*/ builder) where TNode : SqlName/*!*/
      {
        policyName.SetBuilder(builder, this);
      }
      /// <summary>
      /// Returns a proxy that reads and writes the policyName member by reference.
      /// </summary>
      public MemberProxy<SqlName>/*!*/ GetPolicyNameSlot()
      {
        return CreateMemberProxy<SfColumnWithProjectionPolicy.Builder, SqlName>(this,
          builder => ref builder.policyName
        );
      }
      /// <summary>
      /// With an origin, the builder copies it, overriding only WITH and the policy name. Without
      /// one, the emitter creates the node, and a missing member such as an unset PolicyName
      /// surfaces as an ArgumentNullException that is turned into a missing-member exception.
      /// </summary>
      protected override SfColumnWithProjectionPolicy/*!*/ BuildImpl()
      {
        if (this.Origin != null) {
          return Origin.Copy(this.with, this.policyName.GetValue(), CopyTrackerToken);
        }
        try {
          return SfEmit.Instance.ColumnWithProjectionPolicy(
            this.policyName.GetValue(),
            this.with, 
            base.Comments);
        } catch (ArgumentNullException x) {
          throw this.GetMissingMemberException(x);
        }
      }
    }
  }
}
