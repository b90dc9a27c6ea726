/*
 * Defines the Oracle syntax-tree node for a MULTISET keyword followed by a parenthesised subquery,
 * with four children kept in a fixed order: Multiset, LeftPunctuator, SubQuery and
 * RightPunctuator. The internal constructors validate that no child is null before they delegate,
 * while the protected ones assign without checks for the serializer and error paths. GetSlot,
 * Copy, Replace and the serializer all walk the same four children, so their order must stay in
 * step. The nested Builder collects children one at a time and then either copies an origin node
 * or emits a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraCastMultiset : SqlEmptyMultiset, IOraAst
    {
        public const string NodeName = "CastMultiset";
        /// <summary>
        /// The attribute names LeftPunctuator, the child that sits just before SubQuery in the slot
        /// and serializer order.
        /// </summary>
        [After("LeftPunctuator")]
        public readonly SqlSubQuery SubQuery;

        /// <summary>
        /// Returned by the nested serializer's Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723779801953L;

        #region Initialization

        /// <summary>
        /// The constructors read this field so the class's static initializer, which reads
        /// OraLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;

        #endregion

        #region Constructors
        #region Full Member Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null child throws before the
        /// base constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCastMultiset(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, SqlSubQuery subQuery, SqlRbOrRbT rightPunctuator)
			: this (
				MemberValidation(multiset, leftPunctuator, subQuery, rightPunctuator) ? multiset : null,
				leftPunctuator, 
				subQuery, 
				rightPunctuator, 
				0
			)
        {
        }
        
        [ExcludeFromCodeCoverage] 
        static private bool MemberValidation(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, SqlSubQuery subQuery, SqlRbOrRbT rightPunctuator)
        {
			// Only the first null child is reported, checked in slot order; a null LeftPunctuator
			// with a valid Multiset gives the parameter name "LeftPunctuator".
			var nullMemberName = multiset == null ? "Multiset" : leftPunctuator == null ? "LeftPunctuator" : subQuery == null ? "SubQuery" : rightPunctuator == null ? "RightPunctuator" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "OraCastMultiset must not contain null members.");
			// Returning true lets callers use the check inside a conditional expression, which
			// always yields the real multiset.
			return true;
        }

        /// <summary>
        /// The unused int parameter gives this unchecked constructor a signature distinct from the
        /// validating one; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCastMultiset(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, SqlSubQuery subQuery, SqlRbOrRbT rightPunctuator, int __filler)
			: base (multiset, leftPunctuator, rightPunctuator, 0)
		{
			_ = InitToken; 
			SubQuery = subQuery;
		}
        #endregion
        #region Location Constructors
        [ExcludeFromCodeCoverage]
        internal OraCastMultiset(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, SqlSubQuery subQuery, SqlRbOrRbT rightPunctuator, ref LocationInfo locationInfo)
			: this (
				ref locationInfo, 
				MemberValidation(multiset, leftPunctuator, subQuery, rightPunctuator) ? multiset : null,
				leftPunctuator, 
				subQuery, 
				rightPunctuator
			)
        {
        }
        
        [ExcludeFromCodeCoverage]
		protected OraCastMultiset(ref LocationInfo locationInfo, SqlKeyword multiset, SqlLbOrLbT leftPunctuator, SqlSubQuery subQuery, SqlRbOrRbT rightPunctuator)
			: base (ref locationInfo, multiset, leftPunctuator, rightPunctuator)
		{
			_ = InitToken; 
			SubQuery = subQuery;
		}
        #endregion
        #region Serialization Constructors
        /// <summary>
        /// Passes the error flag through and leaves SubQuery unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected OraCastMultiset(ref LocationInfo locationInfo, bool isError)
			: base (ref locationInfo, isError)
		{
			_ = InitToken;
		}
        
		[ExcludeFromCodeCoverage]
		protected internal OraCastMultiset(Sequence<PlainAtom> text)
			: base (text)
		{
			_ = InitToken;
		}
		#endregion
		#region Error Constructors
		/// <summary>
		/// Error nodes carry only a location and no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCastMultiset(ref LocationInfo locationInfo)
			: base (ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
		#endregion
		#region Clone Constructors
        [ExcludeFromCodeCoverage]
		protected OraCastMultiset(PlainAtom node)
			: base (node)
		{
			_ = InitToken;
		}
		#endregion
		#endregion
		#region Accesors
        /// <summary>
        /// The type id must agree with Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.CastMultiset; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            switch (index)
            {
                case 0: return slot.Fill(Multiset);
                case 1: return slot.Fill(LeftPunctuator);
                case 2: return slot.Fill(SubQuery);
                case 3: return slot.Fill(RightPunctuator);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion
		#region Factory
        [ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraCastMultiset, OraCastMultiset.Builder>
		{
			protected override OraCastMultiset CreateErrorNode(ref LocationInfo location) 
			{
				return new OraCastMultiset(ref location);
			}

			protected override OraCastMultiset CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCastMultiset(text);
			}

			public override Builder CreateBuilder(OraCastMultiset node)
			{
				return new Builder(node);
			}
		}

        static NodeFactory factory;
        
        [ExcludeFromCodeCoverage] 
        public static Factory<OraCastMultiset, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        /// <summary>
        /// A null argument keeps this node's current child, so Copy cannot clear a member, and
        /// Multiset is always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCastMultiset Copy(
            SqlLbOrLbT leftPunctuator = null,
            SqlSubQuery subQuery = null,
            SqlRbOrRbT rightPunctuator = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            var newCompound = OraEmit.Instance.CreateCastMultiset(
                multiset: Multiset,
                leftPunctuator: leftPunctuator ?? LeftPunctuator,
                subQuery: subQuery ?? SubQuery,
                rightPunctuator: rightPunctuator ?? RightPunctuator
            );
            // Links the new node to this one through the given tracker token source.
            TrackCopy(newCompound, trackerTokenSource);
            return newCompound;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every child including Multiset goes through the replacer context.
            return OraEmit.Instance.CreateCastMultiset(
				multiset: ctx.Apply(Multiset),               
				leftPunctuator: ctx.Apply(LeftPunctuator),               
				subQuery: ctx.Apply(SubQuery),               
				rightPunctuator: ctx.Apply(RightPunctuator)             
            );
        }

        [ExcludeFromCodeCoverage] 
        public override LanguageServices Services 
        {
            get { return OraLanguageServices.Instance; }
        }
                
		#region Serializer
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCastMultiset>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject, or the casts there will
			/// fail.
			/// </summary>
			protected override void WriteChildren(OraCastMultiset node, SerializerContext ctx)
			{
				ctx.Write(node.Multiset);
				ctx.Write(node.LeftPunctuator);
				ctx.Write(node.SubQuery);
				ctx.Write(node.RightPunctuator);
			}

			protected override OraCastMultiset CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so deserialized children are not null-checked.
				return new OraCastMultiset(
					(SqlKeyword) ctx.Read(),
					(SqlLbOrLbT) ctx.Read(),
					(SqlSubQuery) ctx.Read(),
					(SqlRbOrRbT) ctx.Read(),
					0
				);
			}
		}
		#endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCastMultiset>
        {
			/// <summary>
			/// Multiset has no builder member; a node built from an origin keeps the origin's
			/// keyword through Copy.
			/// </summary>
			Member<SqlLbOrLbT> leftPunctuator;
			Member<SqlSubQuery> subQuery;
			Member<SqlRbOrRbT> rightPunctuator;

            /// <summary>
            /// Starting from an origin seeds all three members with its children.
            /// </summary>
            public Builder(OraCastMultiset origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					leftPunctuator.Value = origin.LeftPunctuator;
					subQuery.Value = origin.SubQuery;
					rightPunctuator.Value = origin.RightPunctuator;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.CastMultiset; }
            }

			public SqlLbOrLbT LeftPunctuator 
			{
			    get { return leftPunctuator.Value; }
			    set 
			    {
				    // Null is rejected here, so a member can only be left unset, never set back to
				    // null.
				    leftPunctuator.SetValue (
					    value ?? throw new ArgumentNullException(nameof(value), "LeftPunctuator value can't be null."),
					    this
					);
			    }
			}

			public TBuilder GetLeftPunctuatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLbOrLbT
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for the member; the same pattern repeats for SubQuery
				// and RightPunctuator.
				return GetBuilder(factory, ref leftPunctuator);
			}

			public void SetLeftPunctuatorBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLbOrLbT
			{
				leftPunctuator.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLbOrLbT> GetLeftPunctuatorSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes the
				// builder's own member.
				return CreateMemberProxy(this, (Builder b) => ref b.leftPunctuator);
			}

			public SqlSubQuery SubQuery 
			{
			    get { return subQuery.Value; }
			    set 
			    {
				    subQuery.SetValue (
					    value ?? throw new ArgumentNullException(nameof(value), "SubQuery value can't be null."),
					    this
					);
			    }
			}

			public TBuilder GetSubQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSubQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref subQuery);
			}

			public void SetSubQueryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSubQuery
			{
				subQuery.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSubQuery> GetSubQuerySlot()
			{
				return CreateMemberProxy(this, (Builder b) => ref b.subQuery);
			}

			public SqlRbOrRbT RightPunctuator 
			{
			    get { return rightPunctuator.Value; }
			    set 
			    {
				    rightPunctuator.SetValue (
					    value ?? throw new ArgumentNullException(nameof(value), "RightPunctuator value can't be null."),
					    this
					);
			    }
			}

			public TBuilder GetRightPunctuatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlRbOrRbT
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref rightPunctuator);
			}

			public void SetRightPunctuatorBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlRbOrRbT
			{
				rightPunctuator.SetBuilder(builder, this);
			}

			public MemberProxy<SqlRbOrRbT> GetRightPunctuatorSlot()
			{
				return CreateMemberProxy(this, (Builder b) => ref b.rightPunctuator);
			}

            /// <summary>
            /// With an origin, members still unset come back as null from GetValue, and Copy then
            /// keeps the origin's children for them.
            /// </summary>
            protected override OraCastMultiset BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                       leftPunctuator.GetValue(),
                       subQuery.GetValue(),
                       rightPunctuator.GetValue(),
                       CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // A new node gets the builder's comments; any ArgumentNullException from
                        // this call is rethrown through GetMissingMemberException.
                        return OraEmit.Instance.CastMultiset(
                           leftPunctuator.GetValue(),
                           subQuery.GetValue(),
                           rightPunctuator.GetValue(),
                           Comments
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
