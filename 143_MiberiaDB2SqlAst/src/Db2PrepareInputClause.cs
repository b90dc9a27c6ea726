/*
 * Models a DB2 PrepareInputClause node with an Input keyword and an Into child, stored as public
 * readonly fields. The internal constructors validate both children and then chain to protected
 * ones, while the error-node constructors leave the fields unset. Tree walkers see the two
 * children as indexed slots, and the Serializer writes and reads them in the same order. Copy and
 * the Builder can only replace Into, and the Input keyword is always taken from an existing node.
 * Db2Emit creates the new nodes, and the lazily created NodeFactory supplies error nodes and
 * builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2PrepareInputClause : Db2Compound
    {
        public const String NodeName = "PrepareInputClause";

        private static NodeFactory factory;

        /// <summary>
        /// The Serializer reports this value as its Key.
        /// </summary>
        private const Int64 uniqueKey = 639276723740692153L;

        #region Input
		/// <summary>
		/// Set only by the member constructors; error-node constructors leave it null.
		/// </summary>
		public readonly SqlKeyword Input;
        #endregion Input

        #region Into
		/// <summary>
		/// Set only by the member constructors; error-node constructors leave it null.
		/// </summary>
		public readonly SqlInto Into;
        #endregion Into

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Db2PrepareInputClause"/> class with the memebers
		/// specified as parameters.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="into">The into.</param>
        [ExcludeFromCodeCoverage]
        internal Db2PrepareInputClause(SqlKeyword input, SqlInto into)
            : this(MemberValidation(input, into) ? input : null, into, 0)
        {}

        /// <summary>
        /// Checks Input before Into and reports only the first null. It returns true so that the
        /// constructor initializer can use it in a ternary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword input, SqlInto into)
        {
            var nullMember =
                input == null ? "Input" :
                into == null ? "Into" : null;

            if(nullMember != null)
                throw new ArgumentNullException(nullMember, "Db2PrepareInputClause must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the validating one. It assigns the
        /// fields without checks, so the Serializer can use it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PrepareInputClause(SqlKeyword input, SqlInto into, int __filler)
            : base(0)
        {
            // Return value initialization
			this.Input = input;
			this.Into = into;
        }
        #endregion Constructors

        #region Protected Constructors
        /// <summary>
        /// Validates both members, then chains to the constructor that also stores the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2PrepareInputClause(SqlKeyword input, SqlInto into, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(input, into) ? input : null, into)
        {}

        /// <summary>
        /// Passes false as the error flag, because this constructor is used for well-formed nodes
        /// with members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PrepareInputClause(ref LocationInfo locationInfo, SqlKeyword input, SqlInto into)
            : base(ref locationInfo, false)
        {
            // Return value initialization
			this.Input = input;
			this.Into = into;
        }

        [ExcludeFromCodeCoverage]
        protected Db2PrepareInputClause(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal Db2PrepareInputClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always creates an error node; NodeFactory uses this overload for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2PrepareInputClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError : true)
        { }

        [ExcludeFromCodeCoverage]
        protected Db2PrepareInputClause(PlainAtom node)
            : base(node)
        { }
        #endregion Protected Constructors

        #region Db2Compound Required Stuff
        /// <summary>
        /// Matches the Builder's TypeId, so builders and nodes agree on the type.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override Int32 AstType { get { return Db2Constants.PrepareInputClause; } }

        /// <summary>
        /// Gets the slot specified by the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="slot">The slot.</param>
        /// <returns>Returns -1. It indicates it has no loop on the specified index. Otherwise the index of the first loop.</returns>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Slot 0 is Input and slot 1 is Into, the same order the Serializer uses; SlotCount
            // must stay at 2.
            switch(index)
            {
                case 0: return slot.Fill(this.Input);
                case 1: return slot.Fill(this.Into);
                
                default:
                    // Any index other than 0 or 1 is rejected.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 2; } }

        #endregion Db2Compound Required Stuff

        #region Factories
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2PrepareInputClause, Builder>
        {
            protected override Db2PrepareInputClause CreateErrorNode(ref LocationInfo location)
            {
                return new Db2PrepareInputClause(ref location);
            }

            protected override Db2PrepareInputClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2PrepareInputClause(text);
            }

            public override Builder CreateBuilder(Db2PrepareInputClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2PrepareInputClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Only Into can be replaced; null keeps the current Into, and Input always comes from this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2PrepareInputClause Copy(SqlInto into = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = Db2Emit.Instance.CreatePrepareInputClause(this.Input, (into ?? this.Into));
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreatePrepareInputClause(ctx.Apply(this.Input), ctx.Apply(this.Into));
        }
        #endregion Factories

        #region Serializer
        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2PrepareInputClause>
        {
            public override Int64 Key { get { return uniqueKey; } }
            protected override void WriteChildren(Db2PrepareInputClause node, SerializerContext ctx)
            {
                ctx.Write(node.Input);
                ctx.Write(node.Into);
            }
            /// <summary>
            /// Reads Input then Into and uses the filler constructor, so restored nodes skip the
            /// null checks.
            /// </summary>
            protected override Db2PrepareInputClause CreateObject(SerializerContext ctx)
            {
                return new Db2PrepareInputClause(
                    (SqlKeyword)ctx.Read(),
                    (SqlInto)ctx.Read(), 0);
            }
        }
        #endregion Serializer

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2PrepareInputClause>
        {
            /// <summary>
            /// Holds either a finished SqlInto or a nested builder. The builder keeps no Input, so
            /// without an origin the keyword is left to Db2Emit.
            /// </summary>
            private Member<SqlInto> into;

            /// <summary>
            /// With an origin, the builder starts from the origin's Into; otherwise Into stays
            /// unset until it is assigned.
            /// </summary>
            public Builder(Db2PrepareInputClause origin = null) : base(origin)
            {
                if (origin != null)
                {
					this.into.Value = origin.Into;
                }
            }

            public override Int32 TypeId => Db2Constants.PrepareInputClause;

            public SqlInto Into
            {
                get { return this.into.Value; }
                // Null is rejected at once, so a missing Into can only come from never setting it.
                set { this.into.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Into value can't be null."), this); }
            }

            public TBuilder GetIntoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlInto where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref into);
            }

            /// <summary>
            /// A shortcut that gets the nested builder through the standard SqlInto factory.
            /// </summary>
            public SqlInto.Builder GetIntoBuilder()
            {
                return GetIntoBuilder(SqlInto.Factory);
            }

            public void SetIntoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlInto
            {
                this.into.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the into member by reference, so writes through the proxy change
            /// this builder.
            /// </summary>
            public MemberProxy<SqlInto> GetIntoSlot()
            {
                return CreateMemberProxy(this, _ => ref _.into);
            }
            /// <summary>
            /// A nested builder, if one was set, takes precedence over the stored value and is
            /// built first.
            /// </summary>
            protected override Db2PrepareInputClause BuildImpl()
            {
                // With an origin, the result is a Copy that keeps the origin's Input and uses the
                // builder's copy-tracking token.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        (this.into.Builder == null ? 
                            this.into.Value : this.into.Builder.Build()), this.CopyTrackerToken);
                
                try
                {
                    // Without an origin, only Into and the comments are passed to Db2Emit.
                    return Db2Emit.Instance.PrepareInputClause(
                        (this.into.Builder == null ? 
                            this.into.Value : this.into.Builder.Build()), this.Comments);
                }
				catch (ArgumentNullException ex)
                {
                    // A missing Into that Db2Emit rejects is rethrown as a missing-member error
                    // built by GetMissingMemberException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
}
