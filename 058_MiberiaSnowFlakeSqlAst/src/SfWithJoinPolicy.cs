/*
 * Models a Snowflake clause as an immutable syntax-tree node: an optional WITH keyword, the JOIN
 * and POLICY keywords, and a policy name. Valid nodes come from SfEmit or the validating internal
 * constructors, and deserialized nodes come from the Serializer. The nested factory produces error
 * nodes that hold no members. GetSlot exposes the four children in a fixed order, and both Replace
 * and the Serializer follow that order. The nested Builder edits only the WITH flag and the policy
 * name, so building from an existing node goes through Copy and keeps that node's JOIN and POLICY
 * keywords.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    #nullable enable
    
    /// <summary>
    /// The implemented interfaces let this node appear as a create-table option or property, a DDL
    /// option, or a view specification.
    /// </summary>
    public class SfWithJoinPolicy : SfCompound
        , ISqlCompound
        , ISqlCreateTableOption
        , ISqlCreateTableProperty
        , ISqlDdlOption
        , ISqlViewSpecification
    {
        public const string NodeName = "WithJoinPolicy";
        private static NodeFactory? factory;
        /// <summary>
        /// Empty when WITH is not written; this is the only member a valid node may lack.
        /// </summary>
        public readonly Option<SqlKeyword> With;
        /// <summary>
        /// Join, Policy and PolicyName are nullable because the error-node constructors leave them
        /// unset.
        /// </summary>
        public readonly SqlKeyword? Join;
        public readonly SqlKeyword? Policy;
        public readonly SqlName? PolicyName;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276724022757907L;
        
        /// <summary>
        /// Returns true only so it can sit inside a constructor-chaining expression, which makes
        /// the check run before any field is assigned. It tests Join, then Policy, then PolicyName
        /// and reports the first null one; for example, a null join and a null policyName produce
        /// an ArgumentNullException naming "Join". With is not checked, since an empty Option is
        /// valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword? join, SqlKeyword? policy, SqlName? policyName)
        {
            var name =
                join is null ? "Join"
                : policy is null ? "Policy"
                : policyName is null ? "PolicyName"
                : null;
            
            if (!(name is null)) {
                throw new System.ArgumentNullException(name, "SfWithJoinPolicy must not contain null members.");
            }
            
            return true;
        }
        
        // Constructors
        [ExcludeFromCodeCoverage]
        internal SfWithJoinPolicy(Option<SqlKeyword> with, SqlKeyword join, SqlKeyword policy, SqlName policyName) : this(MemberValidation(join, policy, policyName) ? with : default, join, policy, policyName, 0) { }

        /// <summary>
        /// The ternary always yields with, because MemberValidation either returns true or throws.
        /// This overload also keeps the source location and passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfWithJoinPolicy(Option<SqlKeyword> with, SqlKeyword join, SqlKeyword policy, SqlName policyName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(join, policy, policyName) ? with : default, join, policy, policyName) { }

        /// <summary>
        /// The unused __filler parameter only separates this overload from the validating one; it
        /// skips MemberValidation and is the one the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfWithJoinPolicy(Option<SqlKeyword> with, SqlKeyword join, SqlKeyword policy, SqlName policyName, int __filler)
            : base(0)
        {
            this.With = with;
            this.Join = join;
            this.Policy = policy;
            this.PolicyName = policyName;
        }
        
        /// <summary>
        /// Same assignments as the filler constructor, but it records the location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfWithJoinPolicy(ref LocationInfo locationInfo, Option<SqlKeyword> with, SqlKeyword join, SqlKeyword policy, SqlName policyName)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.Join = join;
            this.Policy = policy;
            this.PolicyName = policyName;
        }
        
        /// <summary>
        /// This and the following constructors assign no members, so Join, Policy and PolicyName
        /// stay null in the nodes they create.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfWithJoinPolicy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfWithJoinPolicy(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// The factory uses this one for error nodes at a location; it always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfWithJoinPolicy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfWithJoinPolicy(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.WithJoinPolicy;
        
        /// <summary>
        /// Indices 0 to 3 map to With, Join, Policy and PolicyName; this mapping must agree with
        /// SlotCount, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // With is an Option and fills the slot itself, so an absent WITH can still occupy
                // slot 0.
                case 0: return With.Fill(ref slot);
                case 1: return slot.Fill(Join);
                case 2: return slot.Fill(Policy);
                case 3: return slot.Fill(PolicyName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        
        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfWithJoinPolicy, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current value: with true inserts the WITH keyword, false drops
        /// it, and null keeps this.With, while a null policyName keeps PolicyName. Join and Policy
        /// are always carried over. For example, Copy(with: false) on a node that has WITH yields
        /// the same clause without WITH. The copy is then registered through TrackCopy with the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWithJoinPolicy Copy(bool? with = default, SqlName? policyName = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var copy = SfEmit.Instance.CreateWithJoinPolicy(with is true ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : (with is false ? (Option<SqlKeyword>)Option.Empty : this.With), Join!, Policy!, policyName ?? PolicyName!);
            
            TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }
        
        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply; the readonly fields leave this node
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateWithJoinPolicy(
                with: ctx.Apply(With),
                join: ctx.Apply(Join),
                policy: ctx.Apply(Policy),
                policyName: ctx.Apply(PolicyName));
        }
        
        // Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfWithJoinPolicy, Builder>
        {
            protected override SfWithJoinPolicy CreateErrorNode(ref LocationInfo location)
            {
                return new SfWithJoinPolicy(ref location);
            }
            
            protected override SfWithJoinPolicy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfWithJoinPolicy(text);
            }
            
            public override Builder CreateBuilder(SfWithJoinPolicy node)
            {
                return new Builder(node);
            }
        }
        
        // Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfWithJoinPolicy>
        {
            public override long Key => uniqueKey;
            
            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(SfWithJoinPolicy node, SerializerContext ctx)
            {
                node.With.Serialize(ctx);
                ctx.Write(node.Join);
                ctx.Write(node.Policy);
                ctx.Write(node.PolicyName);
            }
            
            /// <summary>
            /// Calls the filler constructor, so deserialized nodes skip MemberValidation; a cast
            /// throws InvalidCastException if the stream holds another node type at that position.
            /// </summary>
            protected override SfWithJoinPolicy CreateObject(SerializerContext ctx)
            {
                return new SfWithJoinPolicy(
                    with: Option<SqlKeyword>.Read(ctx),
                    join: (SqlKeyword)ctx.Read(),
                    policy: (SqlKeyword)ctx.Read(),
                    policyName: (SqlName)ctx.Read(),
                    0);
            }
        }
        
        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfWithJoinPolicy>
        {
            /// <summary>
            /// Tri-state, matching Copy: null keeps the origin's WITH, true adds it, false removes
            /// it.
            /// </summary>
            private bool? with;
            public SqlName? PolicyName
            {
                get
                {
                    return policyName.Value;
                }
                
                set
                {
                    // Rejects null at the setter, so this property cannot clear the name.
                    policyName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PolicyName value can't be null."), this);
                }
            }
            private Member<SqlName> policyName;
            
            public Builder(SfWithJoinPolicy? origin = default)
                : base(origin)
            {
                // With is set to true only when the origin has WITH; otherwise it stays null,
                // which Copy reads as keeping the origin's empty With. The policy name is stored
                // directly into the member instead of going through the setter.
                if (origin is not null)
                {
                    if (origin.With.HasValue)
                        with = origin.With.HasValue;
                    this.policyName.Value = origin.PolicyName!;
                }
            }
            
            public override int TypeId => SfConstants.WithJoinPolicy;
            public bool? With
            {
                get
                {
                    return with;
                }
                
                set
                {
                    with = value;
                    SetModified();
                }
            }
            public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref policyName);
            }
            
            public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                policyName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetPolicyNameSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's member in place.
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.policyName);
            }
            
            /// <summary>
            /// With an origin, building is a Copy: JOIN and POLICY come from the origin, and the
            /// copy is tracked with CopyTrackerToken. Without an origin, SfEmit creates the node
            /// from the name, the WITH flag and the builder's comments, and any
            /// ArgumentNullException from that call is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SfWithJoinPolicy BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        with,
                        policyName.GetValue()!,
                        CopyTrackerToken);
                }
                
                try
                {
                    return SfEmit.Instance.WithJoinPolicy(
                        policyName.GetValue()!,
                        with,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
