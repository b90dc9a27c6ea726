/*
 * Models a compound node with three mandatory children in fixed order: an asterisked identifier
 * chain, a dot operator and a pointer punctuator. Validating constructors throw
 * ArgumentNullException naming the first null child, while the filler constructor used during
 * deserialization assigns children unchecked. Slot indexes, serializer write order and serializer
 * read order all follow that same sequence. Copy, Replace and the Builder create new nodes through
 * the SqlEmit instance. Copy and the Builder only let a caller change the identifier chain; a
 * fresh Builder build passes just the chain and comments to the emitter.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{

	/// <content>
	/// provides definitions for the <see cref="SqlIdentifierPeriodAsterisk"/>(<see cref="SqlConstants.IdentifierPeriodAsterisk"/>) class. It is part of the <link AnsiSqlGrammarAst.Ast.root, Ansi sql generated Ast></link>.
	/// </content>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class SqlIdentifierPeriodAsterisk : SqlCompound
	{
		/// <summary>Name of the SqlIdentifierPeriodAsterisk node type.</summary>
		public const string NodeName = "IdentifierPeriodAsterisk";

		/// <summary>
		/// Backing field for the Factory property, which creates a NodeFactory on first access and
		/// then reuses it.
		/// </summary>
		private static NodeFactory factory=null;

		/// <summary>
        /// Factory of current <see cref="SqlIdentifierPeriodAsterisk"/> node .
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SqlIdentifierPeriodAsterisk, SqlIdentifierPeriodAsterisk.Builder> Factory => factory ?? (factory = new NodeFactory());

		#region RuleAPI
		
		/// <summary>
		/// Slot 0, and the only child that Copy and the Builder let a caller replace.
		/// </summary>
		public readonly SqlAsteriskedIdentifierChain AsteriskedIdent;
		/// <summary>
		/// Slot 1; Copy always carries it over from the current node.
		/// </summary>
		public readonly SqlOperator Dot;
		/// <summary>
		/// Slot 2; Copy always carries it over from the current node.
		/// </summary>
		public readonly SqlPunctuator Pointer;

		#endregion # RuleAPI 

		#region Constructors

		/// <summary>
        /// Constructs a SqlIdentifierPeriodAsterisk ast node.
		/// </summary>
        /// <param name="asteriskedIdent">
        /// (SqlAsteriskedIdentifierChain) Cardinality: Mandatory
        /// </param>
        /// <param name="dot">
        /// (SqlOperator) Cardinality: Mandatory
        /// </param>
        /// <param name="pointer">
        /// (SqlPunctuator) Cardinality: Mandatory
        /// </param>        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlIdentifierPeriodAsterisk(SqlAsteriskedIdentifierChain asteriskedIdent, SqlOperator dot, SqlPunctuator pointer)
            : this(MemberValidation(asteriskedIdent, dot, pointer) ? asteriskedIdent : null, dot, pointer, 0)
		{
		}

        /// <summary>
        /// Tests the children in the order AsteriskedIdent, Dot, Pointer, so when Dot and Pointer
        /// are both null the exception names "Dot". It returns true or throws, which makes the
        /// conditional in the constructor initializers always pass asteriskedIdent through
        /// unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlAsteriskedIdentifierChain asteriskedIdent, SqlOperator dot, SqlPunctuator pointer)
		{
            var nameOfMemberWithNullValue = asteriskedIdent is null ? "AsteriskedIdent"
                                         : dot is null ? "Dot"
                                         : pointer is null ? "Pointer"
                                         : null;
            if (nameOfMemberWithNullValue != null)
            {
                throw new ArgumentNullException(nameOfMemberWithNullValue, $"SqlIdentifierPeriodAsterisk must not contain null members.");
            }
			return true;
		}

		#region Low level constructors
        
        /// <summary>
        /// Assigns all three children without validation. The int argument only tells this overload
        /// apart, and CreateObject in the serializer passes 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIdentifierPeriodAsterisk(SqlAsteriskedIdentifierChain asteriskedIdent, SqlOperator dot, SqlPunctuator pointer, int __filler)
            : base(0)
        {
            AsteriskedIdent = asteriskedIdent;
            Dot = dot;
            Pointer = pointer;
        }
        
        /// <summary>
        /// Validating variant that also takes a source location. It forwards to the location
        /// constructor below, which sets the base error flag to false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlIdentifierPeriodAsterisk(SqlAsteriskedIdentifierChain asteriskedIdent, SqlOperator dot, SqlPunctuator pointer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(asteriskedIdent, dot, pointer) ? asteriskedIdent : null, dot, pointer)
        {
        }
        
        /// <summary>
        /// Stores the three children after the base records the location as a non-error node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIdentifierPeriodAsterisk(ref LocationInfo locationInfo, SqlAsteriskedIdentifierChain asteriskedIdent, SqlOperator dot, SqlPunctuator pointer)
            : base(ref locationInfo, false)
        {
            AsteriskedIdent = asteriskedIdent;
            Dot = dot;
            Pointer = pointer;
        }
        
        /// <summary>
        /// The constructors from here down build error nodes whose children all stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIdentifierPeriodAsterisk(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

        /// <summary>
        /// Called by NodeFactory.CreateErrorNode when only raw text is available.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlIdentifierPeriodAsterisk(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        /// <summary>
        /// Called by NodeFactory.CreateErrorNode for a location, and always passes true as the
        /// error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlIdentifierPeriodAsterisk(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIdentifierPeriodAsterisk(PlainAtom node)
			: base(node)
		{
		}

        #endregion
        #endregion

        #region ISql methods
		
        /// <summary>
        ///   Gets an integer value that uniquely identifies
        ///   the Ast type of the current node (SqlConstants.IdentifierPeriodAsterisk)
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.IdentifierPeriodAsterisk;

        /// <summary>
        /// Index 0 fills the slot with AsteriskedIdent, 1 with Dot and 2 with Pointer; any other
        /// index throws ArgumentException. SlotCount below must stay at 3 and follow this order.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            if (index == 0) return slot.Fill(this.AsteriskedIdent);
            if (index == 1) return slot.Fill(this.Dot);
            if (index == 2) return slot.Fill(this.Pointer);
        	throw new ArgumentException("Index out of bounds");
		}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Serialization
		/// <summary>
		/// Serializes and deserializes <see cref="SqlIdentifierPeriodAsterisk"/> instances
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal partial class Serializer : CompoundSerializer<SqlIdentifierPeriodAsterisk>
		{
			/// <summary>
			/// Returned through Key to identify this serializer among the exported
			/// ISerializerDelegate parts.
			/// </summary>
			const long uniqueKey = 639276723486288338L;

            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes AsteriskedIdent, then Dot, then Pointer; CreateObject must read them back in
            /// exactly this order.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlIdentifierPeriodAsterisk node, SerializerContext ctx)
			{
                ctx.Write(node.AsteriskedIdent);
                ctx.Write(node.Dot);
                ctx.Write(node.Pointer);
            }
            /// <summary>
            /// Each value read is cast to the child type expected at its position, so a stream
            /// written in a different order fails with InvalidCastException. Null children pass
            /// through the unvalidated filler constructor unchanged.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlIdentifierPeriodAsterisk CreateObject(SerializerContext ctx)
                => new SqlIdentifierPeriodAsterisk((SqlAsteriskedIdentifierChain)ctx.Read(),(SqlOperator)ctx.Read(),(SqlPunctuator)ctx.Read(), 0);
        }
		#endregion

		#region Factories

		#region NodeFactory
        /// <summary>
        /// Supplies error nodes and builders to the generic Factory base. Both CreateErrorNode
        /// overloads use the error constructors, which leave every child null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIdentifierPeriodAsterisk, SqlIdentifierPeriodAsterisk.Builder>
		{
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlIdentifierPeriodAsterisk CreateErrorNode(ref LocationInfo location)
			{
				return new SqlIdentifierPeriodAsterisk(ref location);
			}
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlIdentifierPeriodAsterisk CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlIdentifierPeriodAsterisk(text);
			}
            /// <summary>
            /// Wraps the node as the builder's origin, so that BuildImpl produces its result
            /// through Copy.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlIdentifierPeriodAsterisk node)
				=> new Builder(node);
		}

		#endregion

        #region Copy
		/// <summary>
		/// Creates a copy of the current node 
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlIdentifierPeriodAsterisk Copy(SqlAsteriskedIdentifierChain asteriskedIdent = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // A null argument keeps the current chain, and Dot and Pointer are always reused. For
            // example, Copy(chain) gives a new node that differs from this one only in slot 0.
            var copy = SqlEmit.Instance.CreateIdentifierPeriodAsterisk(asteriskedIdent ?? this.AsteriskedIdent, this.Dot, this.Pointer);
            // Registers the new node with the optional token source through TrackCopy before it is
            // returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
		}
        #endregion

        #region Replace

        #region protected methods
        /// <summary>
        /// Runs the replacer context over each child in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateIdentifierPeriodAsterisk(ctx.Apply(this.AsteriskedIdent), ctx.Apply(this.Dot), ctx.Apply(this.Pointer));
        }
        #endregion

        #endregion

        #endregion
    }

	#region Builder

	/// <content>
	/// Provides a class definition for a <see cref="SqlIdentifierPeriodAsterisk.Builder" />.
	/// </content>
    public partial class SqlIdentifierPeriodAsterisk : SqlCompound
    {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIdentifierPeriodAsterisk>
        {
        
            /// <summary>
            /// Given an origin, preloads only AsteriskedIdent. Dot and Pointer have no builder
            /// members and reach the result only through Origin.Copy.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SqlIdentifierPeriodAsterisk origin=null)
            : base(origin)
            {
                if(origin is not null)
                {
                    asteriskedIdent.Value = origin.AsteriskedIdent;
                }
            }
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId { get => SqlConstants.IdentifierPeriodAsterisk; }
            private Member<SqlAsteriskedIdentifierChain> asteriskedIdent;
            /// <summary>
            /// The setter throws ArgumentNullException naming AsteriskedIdent on null, so the
            /// member cannot be cleared through it.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SqlAsteriskedIdentifierChain AsteriskedIdent { get => asteriskedIdent.Value; set => asteriskedIdent.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(AsteriskedIdent)} value can't be null."), this); }
            /// <summary>
            /// Returns a child builder for the chain, created by the given factory through the base
            /// GetBuilder helper on the chain member.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetAsteriskedIdentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsteriskedIdentifierChain where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref asteriskedIdent);
            /// <summary>
            /// Convenience overload that uses SqlAsteriskedIdentifierChain.Factory, so the caller
            /// gets that type's own Builder.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SqlAsteriskedIdentifierChain.Builder GetAsteriskedIdentBuilder() 
            => this.GetAsteriskedIdentBuilder(SqlAsteriskedIdentifierChain.Factory);
            /// <summary>
            /// Attaches a child builder for the chain in place of a finished node.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetAsteriskedIdentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsteriskedIdentifierChain 
            => this.asteriskedIdent.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the chain member as a proxy; the static lambda returns a ref to the field,
            /// so the proxy works directly on this builder's storage.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SqlAsteriskedIdentifierChain> GetAsteriskedIdentSlot()
            => CreateMemberProxy(this, static builder => ref builder.asteriskedIdent);
            /// <summary>
            /// With an origin, returns a copy that keeps the origin's Dot and Pointer and uses the
            /// current chain. Without one, emits a node from the chain and the collected Comments
            /// only.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlIdentifierPeriodAsterisk BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(asteriskedIdent.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.IdentifierPeriodAsterisk(asteriskedIdent.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Rethrows any ArgumentNullException from the emitter as the base class's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }

    #endregion

}
