/*
 * Models a truncate-table option made of a continue-or-restart keyword node followed by an
 * identity keyword, and is typed as an ISqlTruncateTableOption. Construction, null validation,
 * slot order and serialization follow the same two-child sequence throughout. The Builder stores
 * the first keyword as a ContinueRestartKeyword enum value taken from the node's Kind, not as a
 * node. Copy turns such a value back into a node through SqlEmit.Instance.ContinueRestartKeyword.
 * The identity keyword is never changed by Copy or the Builder.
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
	/// provides definitions for the <see cref="SqlIdentityColumnRestartOption"/>(<see cref="SqlConstants.IdentityColumnRestartOption"/>) class. It is part of the <link AnsiSqlGrammarAst.Ast.root, Ansi sql generated Ast></link>.
	/// </content>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class SqlIdentityColumnRestartOption : SqlCompound , ISqlTruncateTableOption
	{
		/// <summary>Name of the SqlIdentityColumnRestartOption node type.</summary>
		public const string NodeName = "IdentityColumnRestartOption";

		/// <summary>
		/// Backing field for the Factory property, which creates a NodeFactory on first access and
		/// then reuses it.
		/// </summary>
		private static NodeFactory factory=null;

		/// <summary>
        /// Factory of current <see cref="SqlIdentityColumnRestartOption"/> node .
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SqlIdentityColumnRestartOption, SqlIdentityColumnRestartOption.Builder> Factory => factory ?? (factory = new NodeFactory());

		#region RuleAPI
		
		/// <summary>
		/// Slot 0. The Builder reads only its Kind, cast to ContinueRestartKeyword, and never keeps
		/// the node itself.
		/// </summary>
		public readonly SqlContinueRestartKeyword Keyw;
		/// <summary>
		/// Slot 1; Copy always reuses the current node.
		/// </summary>
		public readonly SqlKeyword Identity;

		#endregion # RuleAPI 

		#region Constructors

		/// <summary>
        /// Constructs a SqlIdentityColumnRestartOption ast node.
		/// </summary>
        /// <param name="keyw">
        /// (SqlContinueRestartKeyword) Cardinality: Mandatory
        /// </param>
        /// <param name="identity">
        /// (SqlKeyword) Cardinality: Mandatory
        /// </param>        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlIdentityColumnRestartOption(SqlContinueRestartKeyword keyw, SqlKeyword identity)
            : this(MemberValidation(keyw, identity) ? keyw : null, identity, 0)
		{
		}

        /// <summary>
        /// Tests Keyw before Identity, so when both are null the exception names "Keyw". It returns
        /// true or throws, which lets the constructor initializers call it while always passing
        /// keyw through.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlContinueRestartKeyword keyw, SqlKeyword identity)
		{
            var nameOfMemberWithNullValue = keyw is null ? "Keyw"
                                         : identity is null ? "Identity"
                                         : null;
            if (nameOfMemberWithNullValue != null)
            {
                throw new ArgumentNullException(nameOfMemberWithNullValue, $"SqlIdentityColumnRestartOption must not contain null members.");
            }
			return true;
		}

		#region Low level constructors
        
        /// <summary>
        /// Assigns both children without validation. The int argument only tells this overload
        /// apart, and the serializer's CreateObject passes 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIdentityColumnRestartOption(SqlContinueRestartKeyword keyw, SqlKeyword identity, int __filler)
            : base(0)
        {
            Keyw = keyw;
            Identity = identity;
        }
        
        /// <summary>
        /// Validating variant with a source location. It chains to the location constructor below,
        /// which sets the base error flag to false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlIdentityColumnRestartOption(SqlContinueRestartKeyword keyw, SqlKeyword identity, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyw, identity) ? keyw : null, identity)
        {
        }
        
        /// <summary>
        /// Stores both children after the base records the location as a non-error node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIdentityColumnRestartOption(ref LocationInfo locationInfo, SqlContinueRestartKeyword keyw, SqlKeyword identity)
            : base(ref locationInfo, false)
        {
            Keyw = keyw;
            Identity = identity;
        }
        
        /// <summary>
        /// The constructors from here down build error nodes whose Keyw and Identity stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIdentityColumnRestartOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode when only raw text is available.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlIdentityColumnRestartOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a location; always passes true as the error
        /// flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlIdentityColumnRestartOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

        /// <summary>
        /// Error-node constructor built from a single atom.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIdentityColumnRestartOption(PlainAtom node)
			: base(node)
		{
		}

        #endregion
        #endregion

        #region ISql methods
		
        /// <summary>
        ///   Gets an integer value that uniquely identifies
        ///   the Ast type of the current node (SqlConstants.IdentityColumnRestartOption)
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.IdentityColumnRestartOption;

        /// <summary>
        /// Index 0 fills the slot with Keyw and index 1 with Identity; any other index throws
        /// ArgumentException. SlotCount must stay at 2 to match.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            if (index == 0) return slot.Fill(this.Keyw);
            if (index == 1) return slot.Fill(this.Identity);
        	throw new ArgumentException("Index out of bounds");
		}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Serialization
		/// <summary>
		/// Serializes and deserializes <see cref="SqlIdentityColumnRestartOption"/> instances
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal partial class Serializer : CompoundSerializer<SqlIdentityColumnRestartOption>
		{
			/// <summary>
			/// Returned through Key to identify this serializer among the exported
			/// ISerializerDelegate parts.
			/// </summary>
			const long uniqueKey = 639276723486289498L;

            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Keyw then Identity; CreateObject casts the values it reads in that same
            /// order.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SqlIdentityColumnRestartOption node, SerializerContext ctx)
			{
                ctx.Write(node.Keyw);
                ctx.Write(node.Identity);
            }
            /// <summary>
            /// Rebuilds through the unvalidated filler constructor, so null children read from the
            /// stream are not rejected here.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlIdentityColumnRestartOption CreateObject(SerializerContext ctx)
                => new SqlIdentityColumnRestartOption((SqlContinueRestartKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
        }
		#endregion

		#region Factories

		#region NodeFactory
        /// <summary>
        /// Feeds the generic Factory base with error nodes from the error constructors and with
        /// builders wrapping existing nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIdentityColumnRestartOption, SqlIdentityColumnRestartOption.Builder>
		{
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlIdentityColumnRestartOption CreateErrorNode(ref LocationInfo location)
			{
				return new SqlIdentityColumnRestartOption(ref location);
			}
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlIdentityColumnRestartOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlIdentityColumnRestartOption(text);
			}
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SqlIdentityColumnRestartOption node)
				=> new Builder(node);
		}

		#endregion

        #region Copy
		/// <summary>
		/// Creates a copy of the current node 
		/// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlIdentityColumnRestartOption Copy(ContinueRestartKeyword? keyw = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // When keyw is null, the existing Keyw node is reused. Otherwise a new keyword node is
            // built from the enum value with a default second argument, even when the value equals
            // the current kind; for example, Copy(k) always produces a fresh Keyw node for k.
            var copy = SqlEmit.Instance.CreateIdentityColumnRestartOption(keyw is null ? this.Keyw : SqlEmit.Instance.ContinueRestartKeyword(keyw.Value, default), this.Identity);
            // Passes the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
		}
        #endregion

        #region Replace

        #region protected methods
        /// <summary>
        /// Runs the replacer context over Keyw and then Identity, and builds a fresh option node
        /// from the results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateIdentityColumnRestartOption(ctx.Apply(this.Keyw), ctx.Apply(this.Identity));
        }
        #endregion

        #endregion

        #endregion
    }

	#region Builder

	/// <content>
	/// Provides a class definition for a <see cref="SqlIdentityColumnRestartOption.Builder" />.
	/// </content>
    public partial class SqlIdentityColumnRestartOption : SqlCompound , ISqlTruncateTableOption
    {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIdentityColumnRestartOption>
        {
        
            /// <summary>
            /// Given an origin, takes the keyword's Kind cast to the enum. Without an origin, keyw
            /// starts as default(ContinueRestartKeyword).
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(SqlIdentityColumnRestartOption origin=null)
            : base(origin)
            {
                if(origin is not null)
                {
                    keyw = (ContinueRestartKeyword)origin.Keyw.Kind;
                }
            }
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId { get => SqlConstants.IdentityColumnRestartOption; }
            private ContinueRestartKeyword keyw;
            /// <summary>
            /// The setter reads Origin and discards the result, then stores the value and calls
            /// SetModified. Being an enum, the value needs no null check.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public ContinueRestartKeyword Keyw { get => keyw; set { _ = Origin; this.keyw = value; SetModified(); } }
            /// <summary>
            /// With an origin, keyw converts to a non-null nullable value, so Copy always builds a
            /// new Keyw node from the enum instead of reusing the origin's node. Without an origin,
            /// the option is emitted from the enum value and Comments only.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlIdentityColumnRestartOption BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(keyw, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.IdentityColumnRestartOption(keyw, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Rethrows any ArgumentNullException raised while emitting as the base class's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }
    }

    #endregion

}
