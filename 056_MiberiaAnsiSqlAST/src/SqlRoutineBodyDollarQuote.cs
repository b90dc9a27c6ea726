using Zenletia.Common.AST;
using System;
using System.Linq;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// AST node for defining SQL routine body</summary>
    public class SqlRoutineBodyDollarQuote : SqlRoutineBodyOptions, ISqlRoutineBodyBoundary
    {
        #region Constants and Fields

        /// <summary>The name of the syntax node.</summary>
        public const string NodeName = "RoutineBodyDollarQuote";

        /// <summary>The DoubleDollarSign</summary>
        public readonly SqlPunctuator DoubleDollarSign;

        /// <summary>The Statements</summary>
        public readonly Sequence<ISqlStatement> Statements;

        /// <summary>The DoubleDollarSign2</summary>
        public readonly SqlPunctuator DoubleDollarSign2;

        #endregion

        public Sequence<ISqlStatement> GetStatements()
        { return this.Statements; }

        #region virtual constructors

        /// <summary>
        ///   Constructor. Use it with caution!</summary>
        /// <param name="doubleDollarSign">The <see cref="DoubleDollarSign" /> member.</param>
        /// <param name="statements">The <see cref="Statements" /> member.</param>
        /// <param name="doubleDollarSign2">The <see cref="DoubleDollarSign2" /> member.</param>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRoutineBodyDollarQuote(SqlPunctuator doubleDollarSign, Sequence<ISqlStatement> statements, SqlPunctuator doubleDollarSign2)
            : this(MemberValidation(doubleDollarSign, statements, doubleDollarSign2) ?
				              doubleDollarSign : default(SqlPunctuator), statements, doubleDollarSign2, 0) { }

        /// <summary>
        ///   Member Validation</summary>
        /// <exception cref="System.ArgumentNullException">DoubleDollarSign -or- Statements -or- DoubleDollarSign2</exception>
        /// <param name="doubleDollarSign">The <see cref="DoubleDollarSign" /> member.</param>
        /// <param name="statements">The <see cref="Statements" /> member.</param>
        /// <param name="doubleDollarSign2">The <see cref="DoubleDollarSign2" /> member.</param>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator doubleDollarSign, Sequence<ISqlStatement> statements, SqlPunctuator doubleDollarSign2)
        {
            // Members are checked in field order and the first null one is named. With both
            // markers null, for example, the exception names DoubleDollarSign.
            var name = (null == doubleDollarSign) ? "DoubleDollarSign" :
                      (null == statements) ? "Statements" :
                      (null == doubleDollarSign2) ? "DoubleDollarSign2" :
                       null;


            if (null == name)
                return true;
            // The exception's parameter name is the member name, not a constructor parameter name.
            throw new ArgumentNullException(name, "SqlRoutineBodyDollarQuote must not contain null members.");
        }
        #endregion virtual constructors

        #region Constructors

        #region protected constructors

        /// <summary>
        /// The int parameter only separates this overload from the validating internal one. Members
        /// are stored unchecked.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRoutineBodyDollarQuote(SqlPunctuator doubleDollarSign, Sequence<ISqlStatement> statements, SqlPunctuator doubleDollarSign2, int __filler)
            : base(0)
        {

            this.DoubleDollarSign = doubleDollarSign;
            this.Statements = statements;
            this.DoubleDollarSign2 = doubleDollarSign2;
        }

        /// <summary>
        /// MemberValidation sits inside the chained-constructor arguments because a constructor
        /// initializer cannot run statements first. It either returns true, which passes
        /// doubleDollarSign through, or throws, so this path never builds a node with a null
        /// member.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRoutineBodyDollarQuote(SqlPunctuator doubleDollarSign, Sequence<ISqlStatement> statements, SqlPunctuator doubleDollarSign2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(doubleDollarSign, statements, doubleDollarSign2) ?
				              doubleDollarSign : default(SqlPunctuator), statements, doubleDollarSign2) { }

        /// <summary>
        /// Passing false marks this as a regular, non-error node at the given location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRoutineBodyDollarQuote(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlPunctuator doubleDollarSign, Sequence<ISqlStatement> statements, SqlPunctuator doubleDollarSign2)
            : base(ref locationInfo, false)
        {

            this.DoubleDollarSign = doubleDollarSign;
            this.Statements = statements;
            this.DoubleDollarSign2 = doubleDollarSign2;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRoutineBodyDollarQuote(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// The factory uses this to build an error node from raw text. The members keep their
        /// defaults.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRoutineBodyDollarQuote(Sequence<PlainAtom> text)
            : base(text)
        { /* nothing to do */ }
        #endregion

        #region private constructors

        /// <summary>
        /// Always builds an error node. The factory uses it, and all three members keep their
        /// defaults.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRoutineBodyDollarQuote(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRoutineBodyDollarQuote(PlainAtom node) : base(node) { }
        #endregion

        #endregion Constructors

        #region Properties

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match Builder.TypeId.
            get { return SqlConstants.RoutineBodyDollarQuote; }

        }

        #endregion

        #region Methods

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow field order: 0 is the opening marker, 1 the statements and 2 the
            // closing marker. Any other index throws. Keep this in step with SlotCount and the
            // serializer.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.DoubleDollarSign);
                case 1:
                    // The sequence fills the slot itself instead of going through slot.Fill.
                    return Statements.Fill(ref slot);
                case 2:
                    return slot.Fill(this.DoubleDollarSign2);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Copy/Transformation

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlRoutineBodyDollarQuote Copy(Sequence<ISqlStatement> statements = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the statements can be replaced; both dollar-quote markers always come from this
            // node. Null keeps the current statements, so Copy cannot remove them.
            SqlRoutineBodyDollarQuote result = SqlEmit.Instance.CreateRoutineBodyDollarQuote(this.DoubleDollarSign, statements ?? this.Statements, this.DoubleDollarSign2);


            // trackerTokenSource may be null, as it is by default.
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Replace passes both markers through ctx as well as the statements, whereas Copy
            // keeps the markers fixed.
            return SqlEmit.Instance.CreateRoutineBodyDollarQuote(ctx.Apply(this.DoubleDollarSign), ctx.Apply(this.Statements), ctx.Apply(this.DoubleDollarSign2));
        }
        #endregion Copy/Transformation

        #region Factory

        /// <summary>
        ///   Singleton used for creation</summary>
        private static NodeFactory factory;

        /// <summary>
        ///    Factory Class for creation</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRoutineBodyDollarQuote, Builder>
        {
            protected override SqlRoutineBodyDollarQuote CreateErrorNode(ref LocationInfo location) { return new SqlRoutineBodyDollarQuote(ref location); }
            protected override SqlRoutineBodyDollarQuote CreateErrorNode(Sequence<PlainAtom> text) { return new SqlRoutineBodyDollarQuote(text); }
            public override Builder CreateBuilder(SqlRoutineBodyDollarQuote node) { return new Builder(node); }
        }

        /// <summary>
        ///   Gets the Factory singleton.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<SqlRoutineBodyDollarQuote, Builder> Factory =>
                                   factory ?? (factory = new NodeFactory());

        #endregion

        #region Serialization
        /// <summary>
        /// The unique key used for serialization, based on the node's full name.
        /// </summary>
        private const long uniqueKey = 639276723486381730L;
        /// <summary>
        ///   <code>Serializer</code> class, for serializing an deserializing instances.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : SqlRoutineBodyOptions.CompoundSerializer<SqlRoutineBodyDollarQuote>
        {
            /// <summary>
            /// The unique key used for serialization, based on the node's full name.
            /// </summary>
            public override long Key => SqlRoutineBodyDollarQuote.uniqueKey;

            /// <summary>
            ///   Writes the children nodes from the <paramref name="node" /> to the <paramref name="ctx">SerializerContext</paramref>.</summary>
            /// <param name="node">   The node instance.</param>
            /// <param name="ctx">    The <code>SerializerContext</code> to write to.</param>
            protected override void WriteChildren(SqlRoutineBodyDollarQuote node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order must match CreateObject: opening marker, statements, closing
                // marker.
                ctx.Write(node.DoubleDollarSign);
                node.Statements.Serialize(ctx);
                ctx.Write(node.DoubleDollarSign2);
            }
            /// <summary>
            ///   Creates an instance of <code>SqlRoutineBodyDollarQuote</code> from an <code>ctx</code>.</summary>
            /// <param name="ctx">    The <code>SerializerContext</code> from which to read.</param>
            /// <returns>
            ///   An instance of <code>SqlRoutineBodyDollarQuote</code>.</returns>
            protected override SqlRoutineBodyDollarQuote CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in WriteChildren order through the filler constructor, so deserialized
                // members get no null check.
                return new SqlRoutineBodyDollarQuote((SqlPunctuator)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        /// <summary>
        ///   Builder for nodes of type <code>SqlRoutineBodyDollarQuote</code>.</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlRoutineBodyDollarQuote>
        {
            #region Constructors
            /// <summary>
            ///   Initializes a new instance of the <code>Builder</code> class for
            ///   the specified origin.</summary>
            /// <param name="origin">The <code>SqlRoutineBodyDollarQuote</code> to build from or revert to. May be <code>null</code>.</param>
            public Builder(SqlRoutineBodyDollarQuote origin = null) : base(origin)
            {
                // Only the statements are taken from the origin. The builder holds no markers, so
                // an origin-based build copies them from the origin.
                if (null != origin)
                {
                    this.statements = origin.Statements;
                }
            }
            #endregion

            #region Properties/Members

            /// <summary>
            ///   Gets the type identifier of the node to be built.</summary>
            public override int TypeId => SqlConstants.RoutineBodyDollarQuote;

            #region Statements

            /// <summary>
            ///   Gets the <see cref="SequenceBuilder{ISqlStatement}" /> for the <see cref="Statements"/>
            ///   member of the <see cref="SqlRoutineBodyDollarQuote" /> to be built.</summary>
            /// <remarks>
            ///   This property lazily initializes the <see cref="Sequence{ISqlStatement}" />.</remarks>
            /// <exception cref="System.InvalidOperationException">
            ///   The member <see cref="Statements" /> was already initialize.
            ///   This property must be used before a call to any other member setter or builder.-or-
            ///   The <see cref="Builder" /> was constructed with the same <see cref="SqlRoutineBodyDollarQuote" />
            ///   from which the members where initialized.</exception>
            public SequenceBuilder<ISqlStatement> StatementsBuilder
            {
                // Created on first access from the current statements. From then on, Build prefers
                // the builder's result over the statements field.
                get => this.statementsBuilder ?? (this.statementsBuilder = CreateSequenceBuilder(this.statements));
            }

            /// <summary>
            ///   Gets or sets the <code>statements</code> <see cref="Sequence{ISqlStatement}" />.</summary>
            public Sequence<ISqlStatement> Statements
            {
                get => this.statements;
                set
                {
                    // Setting Statements discards any sequence builder. Edits made earlier through
                    // StatementsBuilder are lost, and the new value is what gets built.
                    this.statements = value;
                    this.SetModified();
                    this.statementsBuilder = null;
                }
            }
            #endregion Statements
            #endregion Properties/Visitor

            #region Build
            /// <summary>
            /// Builds an instance of type <code>SqlRoutineBodyDollarQuote</code>.
            /// <remarks>
            /// If the builder was constructed with an origin and no members were changed,
            /// the origin instance is returned.</remarks></summary>
            protected override SqlRoutineBodyDollarQuote BuildImpl()
            {
                // With an origin, Copy keeps the origin's markers and takes the builder's
                // statements: the sequence builder's result if one exists, otherwise the plain
                // value.
                if (null != this.Origin)
                    return this.Origin.Copy(statements: this.statementsBuilder?.Build() ?? this.statements, trackerTokenSource: base.CopyTrackerToken);

                // Without an origin, only the statements and the builder's comments reach SqlEmit.
                // An ArgumentNullException from it is rethrown as a missing-member error.
                try { return SqlEmit.Instance.RoutineBodyDollarQuote(this.statementsBuilder?.Build() ?? this.statements, base.Comments); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
            #endregion Build

            #region Fields
            /// <summary>
            ///   The builder for the member <see cref="Miberia.AnsiSql.AST.SqlRoutineBodyDollarQuote.Statements">Statements</see>.</summary>
            private Sequence<ISqlStatement> statements;
            /// <summary>
            ///   The builder for the sequence <see cref="Miberia.AnsiSql.AST.SqlRoutineBodyDollarQuote.Statements">Statements</see>.</summary>
            private SequenceBuilder<ISqlStatement> statementsBuilder;
            #endregion Fields

            #region Constructor


            #endregion
        }
        #endregion Builder

    }


}
