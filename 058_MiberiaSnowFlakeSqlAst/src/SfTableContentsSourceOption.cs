/*
 * Models one Snowflake CREATE TABLE option as an immutable node that wraps a single
 * SqlTableContentsSource child and plugs it into the shared compound-node machinery. The
 * validating constructors reject a null child. The protected overloads skip that check, and the
 * serializer and the error-node factory use them. GetSlot and SlotCount expose the child to
 * generic tree walkers, and Copy and Replace rebuild the node through SfEmit.Instance. The
 * Serializer writes and reads the child in slot order. The Builder collects an edited child, and
 * BuildImpl then either copies its origin or emits a fresh node.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using ArtAst = Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{

    /// <sumary>
    /// Represents the AST node for TableContentsSourceOption
    /// </sumary>
    public class SfTableContentsSourceOption
        : SqlCompound, ISqlCreateTableOption,  ISqlCreateTableProperty,  ISqlDdlOption,  ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ISfAst
    {
        /// <summary>
        /// The only child, exposed as slot 0. It is assigned once in a constructor and never
        /// changed afterwards, so edits go through Copy, Replace or the Builder.
        /// </summary>
        public readonly SqlTableContentsSource AsSubqueryClause;

        /// <summary>
        /// Cached copy of SfLanguageServices.InitToken; each instance constructor reads it, so the
        /// static constructor below has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Reading a static field of SfLanguageServices runs that type's static initialization
        /// before this class is first used.
        /// </summary>
        static SfTableContentsSourceOption()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        #region Constructors
        /// <sumary>
        /// Initializes a new instance of the <see cref="SfTableContentsSourceOption"/> class.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        internal SfTableContentsSourceOption(SqlTableContentsSource asSubqueryClause)
            : this(MemberValidation(asSubqueryClause) ? asSubqueryClause : null, 0) { }

        /// <summary>
        /// Checks that none of the members are null.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlTableContentsSource asSubqueryClause)
        {
            // Runs inside the constructor-chaining argument, so a null child throws
            // ArgumentNullException (parameter name AsSubqueryClause) before the base constructor
            // executes.
            string missingMember = (asSubqueryClause is null ? nameof(AsSubqueryClause) : null);
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, $"{nameof(SfTableContentsSourceOption)} must not contain null members.");
            // Only reached when the child is present, so the calling ternary always forwards the
            // argument unchanged.
            return true;
        }

        /// <sumary>
        /// Initializes a new instance of the <see cref="SfTableContentsSourceOption"/> class.
        /// </sumary>
        [ExcludeFromCodeCoverage]
        protected SfTableContentsSourceOption(SqlTableContentsSource asSubqueryClause, int __filler)
            :base(0)
        {
            // The int parameter is unused; it only separates this unvalidated overload from the
            // internal one with the same child. Serializer.CreateObject calls it, so a child read
            // from a stream is stored without the null check.
            _ = InitToken;
            this.AsSubqueryClause = asSubqueryClause;
        }

        /// <sumary>
        /// Creates a new instance of the <see cref="SfTableContentsSourceOption"/> class with location information.;
        /// </sumary>
        [ExcludeFromCodeCoverage]
        internal SfTableContentsSourceOption(SqlTableContentsSource asSubqueryClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(asSubqueryClause) ? asSubqueryClause : null) {

        }

        /// <summary>
        /// Location-aware counterpart of the constructor above; the base receives isError false,
        /// marking a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTableContentsSourceOption(ref LocationInfo locationInfo, SqlTableContentsSource asSubqueryClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.AsSubqueryClause = asSubqueryClause;
        }
        /// <summary>
        /// Keeps the given error flag and location but assigns no child, so AsSubqueryClause stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTableContentsSourceOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
            // No self assignments needed
        }
        /// <summary>
        /// Error node built from raw source text, used by NodeFactory.CreateErrorNode; the child is
        /// left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTableContentsSourceOption(Sequence<PlainAtom> text)
            :base(text)
        {
            _ = InitToken;
            // No self assignments needed
        }
        /// <summary>
        /// Error node at a location: passes isError true to the base and leaves the child null;
        /// NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTableContentsSourceOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
            // No self assignments needed
        }
        /// <summary>
        /// Wraps a single PlainAtom through the base constructor; no child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTableContentsSourceOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
            // No self assignments needed
        }
        #endregion // Constructors

        #region Protected Methods
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.TableContentsSourceOption;

        /// <summary>
        /// Maps slot indexes to children for generic traversal. Index 0 is AsSubqueryClause, and
        /// any other index, negatives included, throws ArgumentException, consistent with SlotCount
        /// of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(AsSubqueryClause);
                default: throw new ArgumentException("Index out of bounds");
            }
       }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion // Protected Methods

        #region Factory
        /// <summary>
        /// Backing cache for Factory: the first read creates a NodeFactory, and later reads return
        /// that same instance.
        /// </summary>
        static Factory<SfTableContentsSourceOption, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SfTableContentsSourceOption, Builder> Factory
            => factory ?? (factory = new NodeFactory());


        /// <summary>
        /// Supplies error nodes through the error constructors and wraps an existing node in a
        /// Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfTableContentsSourceOption, Builder> {
            protected override SfTableContentsSourceOption CreateErrorNode(ref LocationInfo location)
              => new SfTableContentsSourceOption(ref location);
            protected override SfTableContentsSourceOption CreateErrorNode(Sequence<PlainAtom> text)
              => new SfTableContentsSourceOption(text);
            public override Builder CreateBuilder(SfTableContentsSourceOption node) => new Builder(node);
        }
        #endregion // Factory

        #region Copy
        [ExcludeFromCodeCoverage]
        public SfTableContentsSourceOption Copy(
            SqlTableContentsSource asSubqueryClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null

            ) {
            // A null argument means keep the current child, so Copy() with no arguments yields a
            // node with the same child; Copy cannot clear it. TrackCopy then links the result to
            // this node through the optional token source.
            var result = SfEmit.Instance.CreateTableContentsSourceOption(
                asSubqueryClause	?? this.AsSubqueryClause	);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Passes the child through the replacer context and emits a new node from whatever it
        /// returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateTableContentsSourceOption(
                ctx.Apply(this.AsSubqueryClause		));
        }
        #endregion Copy

        #region LanguageServices
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;
        #endregion // LanguageServices

        #region Serializer
        /// <summary>
        /// Exported as ISerializerDelegate for MEF composition; Key ties this delegate to the node
        /// type in a serialized stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfTableContentsSourceOption>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SfTableContentsSourceOption node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back from the same position, so
                // Write and Read calls must stay in matching order.
                ctx.Write(node.AsSubqueryClause);
            }
            protected override SfTableContentsSourceOption CreateObject(SerializerContext ctx)
            {
                // Casts the read value to SqlTableContentsSource, so a value of another type
                // throws InvalidCastException; a null is stored as is, because this constructor
                // skips validation.
                return new SfTableContentsSourceOption(((SqlTableContentsSource)ctx.Read()), 0);
            }
        }

        const long uniqueKey = 639276724022833664;
        #endregion // Serializer

        #region Const
        public const string NodeName = "TableContentsSourceOption";
        #endregion // Const

        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfTableContentsSourceOption>
        {
            /// <summary>
            /// Holds either a finished child or a nested child builder, and starts empty when there
            /// is no origin.
            /// </summary>
            private BaseBuilder.Member<SqlTableContentsSource> asSubqueryClause;

            public Builder(SfTableContentsSourceOption origin = null)
                : base(origin)
            {
                // Seeding from the origin means an unedited builder rebuilds the origin's child
                // unchanged.
                if (origin != null)
                {
                    this.asSubqueryClause.Value = origin.AsSubqueryClause;
                }
            }
            public override int TypeId => SfConstants.TableContentsSourceOption;
            public SqlTableContentsSource AsSubqueryClause {
                get { return this.asSubqueryClause.Value; }
                // Null is rejected with ArgumentNullException naming AsSubqueryClause; a valid
                // value is stored through Member.SetValue together with this builder.
                set { this.asSubqueryClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(AsSubqueryClause)} value can't be null."), this); }
            }

            /// <summary>
            /// Obtains a child builder for the member from the given factory via GetBuilder, so the
            /// child can be edited through it; BuildImpl reads the result with GetValue.
            /// </summary>
            public TBuilder GetAsSubqueryClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableContentsSource where TBuilder : BaseBuilder, IAstBuilder<TNode>
                 => this.GetBuilder(factory, ref this.asSubqueryClause);
			public void SetAsSubqueryClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableContentsSource
                => this.asSubqueryClause.SetBuilder(builder, this);
			/// <summary>
			/// The ref-returning lambda lets the proxy read and write this builder's own field
			/// rather than a copy of the struct.
			/// </summary>
			public MemberProxy<SqlTableContentsSource> GetAsSubqueryClauseSlot()
				=> CreateMemberProxy<Builder, SqlTableContentsSource>(this, builder => ref builder.asSubqueryClause);

            
            [ExcludeFromCodeCoverage]
            protected override SfTableContentsSourceOption BuildImpl()
            {
                // With an origin, rebuilds through Copy, where a null value falls back to the
                // origin's child and the copy is tracked with CopyTrackerToken.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.asSubqueryClause.GetValue(), CopyTrackerToken);
                }
                else
                {
                    // Without an origin, an ArgumentNullException raised while emitting is turned
                    // by GetMissingMemberException into the builder's missing-member error.
                    try { return SfEmit.Instance.TableContentsSourceOption(this.asSubqueryClause.GetValue()); }
                    catch (ArgumentNullException exception) { throw GetMissingMemberException(exception); }
                }
            }
        }
        #endregion // Builder
    }
}
