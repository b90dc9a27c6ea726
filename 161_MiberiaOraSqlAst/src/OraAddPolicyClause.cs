/*
 * Holds an immutable syntax node made of two required keywords, Add and Policy, plus an optional
 * OraPolicyClause, and exposes them to generic tree code as three numbered slots. Internal
 * constructors check the keywords for null, while the protected and error constructors skip that
 * check so that the factory and serializer can create error or rebuilt nodes. Copy, Replace and
 * the nested Builder never change a node: each produces a new one through OraEmit.Instance. The
 * Serializer writes the members in slot order and reads them back in the same order.
 */
#pragma warning disable

namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Runtime.CompilerServices;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;

    public class OraAddPolicyClause: OraCompound
    {
        /// <summary>
        /// Validation runs inside the chained constructor's argument list, so a null Add or Policy
        /// throws before the base constructor runs; the ternary's null branch is never reached
        /// because MemberValidation either throws or returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAddPolicyClause(SqlKeyword @add, SqlKeyword policy, Option<OraPolicyClause> policyClause): this
		    (
		        (MemberValidation(@add, policy) ? @add : null), policy, policyClause, 0)
		{
		}

        /// <summary>
        /// Add is checked first, so with both keywords null the exception names "Add"; the name
        /// passed is the member name, not the parameter name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @add, SqlKeyword policy)
        {
            var truant = @add == null ? "Add" : policy == null ? "Policy" : null;
            if (truant != null)
            {
                throw new System.ArgumentNullException(truant, "OraAddPolicyClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler argument only tells this unvalidated overload apart from the
        /// internal one with the same first three parameter types; the Serializer calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAddPolicyClause(SqlKeyword @add, SqlKeyword policy, Option<OraPolicyClause> policyClause, int __filler)
            : base(0)
        {
			Add = @add;
			Policy = policy;
			PolicyClause = policyClause;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAddPolicyClause(SqlKeyword @add, SqlKeyword policy, Option<OraPolicyClause> policyClause, ref LocationInfo locationInfo): this
            (
				ref locationInfo,
				(MemberValidation(@add, policy) ? @add : null), policy, policyClause)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAddPolicyClause(ref LocationInfo locationInfo, 
			SqlKeyword @add, SqlKeyword policy, Option<OraPolicyClause> policyClause)
            : base(ref locationInfo, false)
        {
			Add = @add;
			Policy = policy;
			PolicyClause = policyClause;
        }

        /// <summary>
        /// The error-node constructors below assign none of the three members, so Add and Policy
        /// stay null on error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAddPolicyClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAddPolicyClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAddPolicyClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAddPolicyClause(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.AddPolicyClause;
            }
        }

        /// <summary>
        /// Indexes follow declaration order, 0 Add, 1 Policy, 2 PolicyClause, and must agree with
        /// SlotCount; the optional clause fills its slot through Option's own Fill, and any other
        /// index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Add);
                case 1:
                    return slot.Fill(Policy);
                case 2:
                    return PolicyClause.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }


		public readonly SqlKeyword Add;

		public readonly SqlKeyword Policy;

		public readonly Option<OraPolicyClause> PolicyClause;

        public const string NodeName = "AddPolicyClause";

        /// <summary>
        /// Created on first access and cached in the static factory field; it makes error nodes and
        /// Builders for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraAddPolicyClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the clause can be swapped: null, the default, keeps the current PolicyClause, while
        /// any Option passed, even an empty one, is used; Add and Policy are reused unchanged, and
        /// TrackCopy links the new node to this one through the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraAddPolicyClause Copy(Option<OraPolicyClause>? policyClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateAddPolicyClause(Add, Policy, policyClause ?? PolicyClause);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Every member, including both keywords, goes through the replacer context before a fresh
        /// node is built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAddPolicyClause(ctx.Apply(Add),ctx.Apply(Policy),ctx.Apply(PolicyClause));
        }

        #region NodeFactoryTypeMembers
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAddPolicyClause, Builder>
        {
            protected override OraAddPolicyClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraAddPolicyClause(ref location);
            }

            protected override OraAddPolicyClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAddPolicyClause(text);
            }

            public override Builder CreateBuilder(OraAddPolicyClause node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraAddPolicyClause>
        {
            /// <summary>
            /// The Builder tracks only the policy clause; the keywords come from Origin when
            /// copying, or from OraEmit when building from scratch. An origin's clause is copied
            /// only when present.
            /// </summary>
            public Builder(OraAddPolicyClause origin = null): base(origin)
            {
                if (origin != null)
				{
					if(origin.PolicyClause.HasValue)
						policyClause.Value = origin.PolicyClause.Value ;
					
				}
            }

            public override int TypeId
            {
                get { return OraConstants.AddPolicyClause; }
            }

			private BaseBuilder.Member<OraPolicyClause> policyClause;

			public OraPolicyClause PolicyClause { 
	             get { return  policyClause.Value; }
			     set { policyClause.SetValue(value, this); }
			}

			public
			    TBuilder
			    GetPolicyClauseBuilder<TNode, TBuilder>
			    (IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : OraPolicyClause
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<OraPolicyClause, TNode, TBuilder>
				    (factory, ref policyClause);
			}

			public OraPolicyClause.Builder GetPolicyClauseBuilder() 
			{
			    return GetPolicyClauseBuilder<OraPolicyClause, OraPolicyClause.Builder>(OraPolicyClause.Factory);
			}

			public
			    void 
			    SetPolicyClauseBuilder<TNode>
			    (IAstBuilder<TNode> builder)
			    where TNode : OraPolicyClause
			{
				policyClause.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reaches the member field by reference, so edits made through it change
			/// this builder's stored clause.
			/// </summary>
			public
			    MemberProxy<OraPolicyClause>
			    GetPolicyClauseSlot()
			{
				return CreateMemberProxy<Builder, OraPolicyClause>
				(this, builder => ref builder.policyClause);
			}

            /// <summary>
            /// A nested builder, when set, wins over the stored value. With an Origin the result is
            /// a copy that keeps Origin's keywords; otherwise OraEmit builds a node with the
            /// builder's Comments, and an ArgumentNullException from it is rethrown as a
            /// missing-member exception.
            /// </summary>
            protected override OraAddPolicyClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(Option.New(policyClause.Builder?.Build() ?? policyClause.Value), CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.AddPolicyClause(policyClause.Builder?.Build() ?? policyClause.Value,Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
		#endregion

		#region ExportToken
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; its Key is the constant uniqueKey.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraAddPolicyClause>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Add, Policy, then PolicyClause; CreateObject reads in this order, relying on C#
			/// evaluating arguments left to right, so a reordering here must be mirrored there.
			/// </summary>
			protected override void WriteChildren(OraAddPolicyClause node, SerializerContext ctx)
			{
				ctx.Write(node.Add);
				ctx.Write(node.Policy);
				node.PolicyClause.Serialize(ctx);

			}

			protected override OraAddPolicyClause CreateObject(SerializerContext ctx)
			{
				// The __filler constructor skips null checks and records no location.
				return new OraAddPolicyClause((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),Option<OraPolicyClause>.Read(ctx), 0);
			}
		}

		#region UniqueKey
		private const long uniqueKey = 639276723779864549;
		#endregion
		#endregion
    }
}
