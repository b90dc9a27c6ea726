/*
 * Holds a column option with an optional WITH keyword, a masking keyword, a policy keyword, a
 * policy name and an optional USING clause as a syntax-tree node with readonly children. Nodes
 * come from one of three places. The internal constructors null-check the three required members.
 * The serializer reads children back in the order it wrote them. The Builder edits the policy
 * name, the WITH flag and the USING clause, then either copies its origin or emits a new node.
 * GetSlot and SlotCount expose the five children by index, and Copy and Replace rebuild nodes
 * through SfEmit.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System;
using System.ComponentModel.Design;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
public class SfColumnWithMaskingPolicy : SfCompound, ISqlColumnDefinitionOption
{
    /// <summary>
    /// Empty when no WITH keyword is present; like UsingClause it is an Option and is not
    /// null-checked.
    /// </summary>
    public readonly Option<SqlKeyword> With;
    public readonly SfKeyword Masking;
    public readonly SqlKeyword Policy;
    public readonly SqlName PolicyName;
    public readonly Option<SqlUsing> UsingClause;
    public const string NodeName = "ColumnWithMaskingPolicy";
    static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    const long uniqueKey = 639276724022748455L;
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SfKeyword masking, SqlKeyword policy, SqlName policyName)
    {
        // Names the first null among Masking, Policy and PolicyName, checked in that order. For
        // example, with masking set but both policy and policyName null, the exception names
        // "Policy".
        string wrongArgument = (masking == null) ? "Masking" : (policy == null) ? "Policy" : (policyName == null) ? "PolicyName" : null;
        if (wrongArgument != null)
            throw new ArgumentNullException(wrongArgument, "SfColumnWithMaskingPolicy must not contain null members.");
        else
            return true;
    }

    [ExcludeFromCodeCoverage]
    internal SfColumnWithMaskingPolicy(Option<SqlKeyword> @with, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause) : this(MemberValidation(masking, policy, policyName) ? @with : default, masking, policy, policyName, usingClause, 0) { }

    [ExcludeFromCodeCoverage]
    internal SfColumnWithMaskingPolicy(Option<SqlKeyword> @with, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(masking, policy, policyName) ? @with : default, masking, policy, policyName, usingClause) { }

    /// <summary>
    /// Stores the children without validation; the unused __filler only tells this overload apart
    /// from the validating one, and the serializer builds nodes through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfColumnWithMaskingPolicy(Option<SqlKeyword> @with, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause, int __filler)
        : base(0)
    {
        this.With = @with;
        this.Masking = masking;
        this.Policy = policy;
        this.PolicyName = policyName;
        this.UsingClause = usingClause;
    }

    [ExcludeFromCodeCoverage]
    protected SfColumnWithMaskingPolicy(ref LocationInfo locationInfo, Option<SqlKeyword> @with, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause)
        : base(ref locationInfo, false)
    {
        this.With = @with;
        this.Masking = masking;
        this.Policy = policy;
        this.PolicyName = policyName;
        this.UsingClause = usingClause;
    }

    /// <summary>
    /// Leaves all five children at their defaults; isError is passed straight to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfColumnWithMaskingPolicy(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node from raw text, created by NodeFactory; its children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfColumnWithMaskingPolicy(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node at a location, passing isError true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfColumnWithMaskingPolicy(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfColumnWithMaskingPolicy(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SfConstants.ColumnWithMaskingPolicy; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slots 0 to 4 follow field order and match the order WriteChildren writes and
        // CreateObject reads; the two Option children fill the slot through their own Fill.
        switch (index)
        {
            case 0:
                return this.With.Fill(ref slot);
            case 1:
                return slot.Fill(this.Masking);
            case 2:
                return slot.Fill(this.Policy);
            case 3:
                return slot.Fill(this.PolicyName);
            case 4:
                return this.UsingClause.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        // Must equal the number of cases GetSlot handles; an index of 5 or more throws there.
        get { return 5; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SfColumnWithMaskingPolicy, SfColumnWithMaskingPolicy.Builder> Factory
    {
        // Created on first access and cached in the static field.
        get { return SfColumnWithMaskingPolicy.factory ?? (SfColumnWithMaskingPolicy.factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public SfColumnWithMaskingPolicy Copy(bool? with = default(bool?), SqlName policyName = null, Option<SqlUsing>? usingClause = default(Option<SqlUsing>?), ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The with flag has three states: null keeps this.With, true gives a WITH keyword and
        // false gives an empty Option. usingClause keeps the current clause only when null, so
        // passing an empty Option removes it. A null policyName keeps the current name, and
        // Masking and Policy can't be changed here.
        var result = SfEmit.Instance.CreateColumnWithMaskingPolicy(with.HasValue ? with.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty : this.With, this.Masking, this.Policy, policyName ?? this.PolicyName, usingClause.HasValue ? usingClause.Value : this.UsingClause);
        // Links the copy to this node through the given token source.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Every child, present or not, goes through the context, and a new node is emitted from
        // the results.
        return SfEmit.Instance.CreateColumnWithMaskingPolicy(ctx.Apply(this.With), ctx.Apply(this.Masking), ctx.Apply(this.Policy), ctx.Apply(this.PolicyName), ctx.Apply(this.UsingClause));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfColumnWithMaskingPolicy, SfColumnWithMaskingPolicy.Builder>
    {
        protected override SfColumnWithMaskingPolicy CreateErrorNode(ref LocationInfo location)
        {
            return new SfColumnWithMaskingPolicy(ref location);
        }

        protected override SfColumnWithMaskingPolicy CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfColumnWithMaskingPolicy(text);
        }

        public override SfColumnWithMaskingPolicy.Builder CreateBuilder(SfColumnWithMaskingPolicy node)
        {
            return new SfColumnWithMaskingPolicy.Builder(node);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<SfColumnWithMaskingPolicy>
    {
        public override long Key
        {
            get { return SfColumnWithMaskingPolicy.uniqueKey; }
        }

        protected override void WriteChildren(SfColumnWithMaskingPolicy node, SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject: With, Masking, Policy,
            // PolicyName, UsingClause.
            node.With.Serialize(ctx);
            ctx.Write(node.Masking);
            ctx.Write(node.Policy);
            ctx.Write(node.PolicyName);
            node.UsingClause.Serialize(ctx);
        }

        protected override SfColumnWithMaskingPolicy CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so children read back are not null-checked.
            return new SfColumnWithMaskingPolicy(Option<SqlKeyword>.Read(ctx), (SfKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlUsing>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfColumnWithMaskingPolicy>
    {
        /// <summary>
        /// Null means keep the origin's WITH when copying; the constructor sets it to true only
        /// when the origin has WITH, so an origin without it leaves this null.
        /// </summary>
        bool? with;
        BaseBuilder.Member<SqlName> policyName;
        BaseBuilder.Member<SqlUsing> usingClause;
        /// <summary>
        /// Seeds the members from origin. Masking and Policy have no member here, so a copy takes
        /// them from the origin.
        /// </summary>
        public Builder(SfColumnWithMaskingPolicy origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                if (origin.With.HasValue)
                    this.with = origin.With.HasValue;
                this.policyName.Value = origin.PolicyName;
                if (origin.UsingClause.HasValue)
                    this.usingClause.Value = origin.UsingClause.Value;
            }
        }

        public override int TypeId { get { return SfConstants.ColumnWithMaskingPolicy; } }
        public bool? With
        {
            get { return this.with; }
            set { this.with = value; this.SetModified(); }
        }

        public SqlName PolicyName
        {
            get { return this.policyName.Value; }
            // Rejects null because PolicyName is required, while the UsingClause setter accepts
            // null.
            set { this.policyName.SetValue(value ?? throw new ArgumentNullException("value", "PolicyName value can't be null."), this); }
        }

        public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.policyName); }
        public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.policyName.SetBuilder(builder, this); }

        /// <summary>
        /// Returns a proxy over the policyName member held by reference, so edits through it land
        /// in this builder.
        /// </summary>
        public MemberProxy<SqlName> GetPolicyNameSlot() { return CreateMemberProxy(this, builder => ref builder.policyName); }

        public SqlUsing UsingClause
        {
            get { return this.usingClause.Value; }
            set { this.usingClause.SetValue(value, this); }
        }

        public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref this.usingClause); }
        /// <summary>
        /// Takes the child builder from SqlUsing.Factory.
        /// </summary>
        public SqlUsing.Builder GetUsingClauseBuilder() { return this.GetUsingClauseBuilder(SqlUsing.Factory); }
        public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing { this.usingClause.SetBuilder(builder, this); }

        public MemberProxy<SqlUsing> GetUsingClauseSlot() { return CreateMemberProxy(this, builder => ref builder.usingClause); }

        protected override SfColumnWithMaskingPolicy BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(this.with, this.policyName.GetValue(), Option.New(this.usingClause.Builder?.Build() ?? this.usingClause.Value), this.CopyTrackerToken);

            try
            {
                // Without an origin, the node is emitted from the builder's members and its
                // Comments.
                return SfEmit.Instance.ColumnWithMaskingPolicy(this.policyName.GetValue(), this.with, this.usingClause.Builder?.Build() ?? this.usingClause.Value, this.Comments);
            }
            catch (ArgumentNullException e)
            {
                // Turns a null-argument failure from emitting into the builder's missing-member
                // exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
