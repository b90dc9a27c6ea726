/*
 * Defines an immutable syntax-tree node for an optional WITH keyword, the Aggregation and Policy
 * keywords and a policy name, usable as a create-table option or a view specification. Nodes come
 * from the internal constructors, which reject null required members, from the serializer, from
 * the error constructors, or from the Builder. GetSlot exposes the children by index in source
 * order, and the serializer writes and reads them in that same order. The Builder holds only the
 * editable parts, the WITH flag and the policy name, and either copies its origin node or asks
 * SfEmit for a new one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;



using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	// With aggregation policy
	[ExcludeFromCodeCoverage]
	public class SfWithAggregationPolicy : SfCompound,
			ISqlCreateTableOption,
			ISqlViewSpecification {
		/// <summary>
		/// Being an Option, a missing WITH is an empty value rather than null, so MemberValidation
		/// does not check it.
		/// </summary>
		public readonly Option<SqlKeyword> With;	// optional member
		public readonly SfKeyword Aggregation;
		public readonly SqlKeyword Policy;
		public readonly SqlName PolicyName;
		public const string NodeName = "WithAggregationPolicy";

		#region Creation and Initialization Functions
		
		/// <summary>
		/// Set on first read of the Factory property and then shared by every instance.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// Returns true so it can sit inside a this(...) initializer; it reports the first null in
		/// the order Aggregation, Policy, PolicyName, so with policy and policyName both null the
		/// exception names "Policy".
		/// </summary>
		private static bool MemberValidation(SfKeyword aggregation,
				SqlKeyword policy,
				SqlName policyName) { 
			string nullName= 
				aggregation==null? "Aggregation"
			: policy==null? "Policy"
			: policyName==null? "PolicyName"
			: null;

			if (nullName!=null) 
				throw new ArgumentNullException(nullName,
					"SfWithAggregationPolicy must not contain null members.");
			return true; 
		} 

		/// <summary>
		/// MemberValidation returns true or throws, so the default branch is never taken; the
		/// trailing 0 selects the overload without location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfWithAggregationPolicy(Option<SqlKeyword> with, SfKeyword aggregation, SqlKeyword policy, SqlName policyName) : this(MemberValidation(aggregation, policy, policyName) ? with : default, aggregation, policy, policyName, 0) { }

		/// <summary>
		/// Runs the same validation, then chains to the overload that stores the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfWithAggregationPolicy(Option<SqlKeyword> with, SfKeyword aggregation, SqlKeyword policy, SqlName policyName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aggregation, policy, policyName) ? with : default, aggregation, policy, policyName) { }

		/// <summary>
		/// __filler only tells this overload apart and is ignored; members are stored without null
		/// checks, which is why the serializer can use it directly.
		/// </summary>
		protected SfWithAggregationPolicy(Option<SqlKeyword> with,
				SfKeyword aggregation,
				SqlKeyword policy,
				SqlName policyName,
				int __filler) : base(0) {
			this.With = with;
			this.Aggregation = aggregation;
			this.Policy = policy;
			this.PolicyName = policyName;

		}

		/// <summary>
		/// Passes false so the node is not marked as an error node.
		/// </summary>
		protected SfWithAggregationPolicy(ref LocationInfo locationInfo,
				Option<SqlKeyword> with,
				SfKeyword aggregation,
				SqlKeyword policy,
				SqlName policyName) : base(ref locationInfo, false) {
			this.With = with;
			this.Aggregation = aggregation;
			this.Policy = policy;
			this.PolicyName = policyName;

		}
		protected SfWithAggregationPolicy(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError) { }
		/// <summary>
		/// Builds a node from raw text and leaves every member unset; NodeFactory uses it for error
		/// nodes.
		/// </summary>
		protected internal SfWithAggregationPolicy(Sequence<PlainAtom> text) : base(text) { }

		// special constructor for error node creation
		protected internal SfWithAggregationPolicy(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected SfWithAggregationPolicy(PlainAtom node) : base(node) { }
		#endregion
		protected override int AstType { get { return SfConstants.WithAggregationPolicy; } }

		/// <summary>
		/// The index order here must match WriteChildren and CreateObject; any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0: return With.Fill(ref slot);
			case 1: return slot.Fill(Aggregation);
			case 2: return slot.Fill(Policy);
			case 3: return slot.Fill(PolicyName);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		protected override int SlotCount { get { return 4; } }

		public static Factory<SfWithAggregationPolicy, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		} 

		/// <summary>
		/// A null argument keeps the current value; with true sets the WITH keyword and false
		/// removes it, so Copy(false) on a node with WITH gives the same name without WITH.
		/// Aggregation and Policy are always taken from this node.
		/// </summary>
		public SfWithAggregationPolicy Copy(bool? with = null,
				SqlName policyName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var newNode= SfEmit.Instance.CreateWithAggregationPolicy(with==null? this.With
					: with==true? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.With : (Option<SqlKeyword>) Option.Empty,
					this.Aggregation,
					this.Policy,
					policyName ?? this.PolicyName);
			// Hands the new node and the optional token source to TrackCopy before returning it.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Rebuilds through SfEmit with every child passed through ctx.Apply, in slot order.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) {
			return SfEmit.Instance.CreateWithAggregationPolicy(ctx.Apply(With),
				ctx.Apply(Aggregation),
				ctx.Apply(Policy),
				ctx.Apply(PolicyName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfWithAggregationPolicy, Builder> {
			protected override SfWithAggregationPolicy CreateErrorNode(ref LocationInfo location) {
				return new SfWithAggregationPolicy(ref location);
			}
			protected override SfWithAggregationPolicy CreateErrorNode(Sequence<PlainAtom> text) {
				return new SfWithAggregationPolicy(text);
			}

			public override  Builder CreateBuilder(SfWithAggregationPolicy node) {
				return new Builder(node);
			}
		}
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfWithAggregationPolicy> {

			/// <summary>
			/// Returns the class constant uniqueKey.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// With writes itself because it may be empty; the others go through ctx.Write.
			/// </summary>
			protected override void WriteChildren(SfWithAggregationPolicy node, SerializerContext ctx) {
				node.With.Serialize(ctx);
				ctx.Write(node.Aggregation);
				ctx.Write(node.Policy);
				ctx.Write(node.PolicyName);
			}

			/// <summary>
			/// Reads in the order WriteChildren wrote; the filler constructor means no null check
			/// runs and no location is set.
			/// </summary>
			protected override SfWithAggregationPolicy CreateObject(SerializerContext ctx) {
				return new SfWithAggregationPolicy(
					Option<SqlKeyword>.Read(ctx),
					(SfKeyword) ctx.Read(),
					(SqlKeyword) ctx.Read(),
					(SqlName) ctx.Read(),
					0);
			}
			public Serializer() { }
		}
		#endregion Serializer
		const long uniqueKey= 639276724022755262L;
        #region SfWithAggregationPolicy Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfWithAggregationPolicy> {
			/// <summary>
			/// Null means not set; the constructor only ever sets it to true, so an origin without
			/// WITH leaves it null and Copy keeps the origin's empty With.
			/// </summary>
			private bool? with;
			private BaseBuilder.Member<SqlName> policyName;

			public Builder(SfWithAggregationPolicy origin = null)
					: base(origin) {
				if (origin != null) {
					if (origin.With.HasValue) 
						@with = origin.With.HasValue;
					// Aggregation and Policy are not stored because BuildImpl never passes them.
					policyName.Value = origin.PolicyName;
					// Aggregation is a fixed SfKeyword;
					// Policy is a fixed SqlKeyword;
				}
			}


			public override  int TypeId { get { return SfConstants.WithAggregationPolicy; } }

			public bool? With { get {return with;}
				set { @with = value; SetModified(); }
			}

			// Aggregation is a fixed SfKeyword;
			// Policy is a fixed SqlKeyword;
			public SqlName PolicyName { get {return policyName.Value;}
				// A null name is rejected at once instead of at build time.
				set { policyName.SetValue(value ?? throw new ArgumentNullException("value", "PolicyName value can't be null."), this); }
			}

			


			/// <summary>
			/// Returns a nested builder for the policy name made by the given factory and held in
			/// the policyName member.
			/// </summary>
			public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode: SqlName 
					where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.policyName);
			}

			public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode: SqlName {
				this.policyName.SetBuilder(builder, this);
			}


			/// <summary>
			/// The lambda returns a reference to the field, so the proxy reads and writes the
			/// builder's own member.
			/// </summary>
			public MemberProxy<SqlName> GetPolicyNameSlot() {
				return CreateMemberProxy(this, _ => ref _.policyName);
			}

			/// <summary>
			/// With an origin, the node is copied with the CopyTrackerToken; without one, SfEmit
			/// builds a fresh node with the gathered Comments.
			/// </summary>
			protected override SfWithAggregationPolicy BuildImpl() {
				if (this.Origin != null)
					return this.Origin.Copy(
						this.With,
					
						policyName.GetValue(),  CopyTrackerToken);
				// An ArgumentNullException, such as one from never setting PolicyName, is turned
				// into a missing-member error.
				try {
					return SfEmit.Instance.WithAggregationPolicy(policyName.GetValue(),
								this.With, Comments);
				} catch (ArgumentNullException x) {
					throw GetMissingMemberException(x);
				}
			}
		}
		#endregion SfWithAggregationPolicy Builder 

	} // SfWithAggregationPolicy <SfCompound>

} //Miberia.SnowFlake.Sql.Ast 
