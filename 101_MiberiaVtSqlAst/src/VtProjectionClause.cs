/*
 * Defines the syntax-tree node for the ProjectionClause production: an including-or-excluding
 * keyword followed by a Projections keyword. The node specializes SqlTableLikeClauseOption, which
 * receives the Keyword child through its constructors, while this class adds Projections.
 * NodeName, Factory and Builder are declared new to hide the base versions. Copying through the
 * base type is routed back here via CopyTableLikeClauseOption, so the result keeps this type. The
 * internal constructors reject null children, while the Serializer restores nodes through an
 * unvalidated constructor.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents the ProjectionClause production
    /// </summary>
    /// <remarks>
    /// The default constructor <see cref="VtProjectionClause(SqlIncludingOrExcludingKeyword, VtKeyword)"/> validates that the constraints on <see cref="SqlCompound.Members"/> are respected.
    /// Use it to construct new trees. 
    /// <para/>
    /// The default factory <see cref="Factory"/> creates an instance of the class that doesn't validate the constraints. Use it to parse and deserialize nodes, when the constraints are not fully known, or may fail on valid cases.
    /// <para/>
    /// To change the way a node handles this constraints, simply overload relevant constructors. Avoid modifying this class, since it will not be regenerated after changes to the grammar.
    ///
    /// Node grammar:
    /// <code>
    /// ProjectionClause:
    ///     Keyword::SqlIncludingOrExcludingKeyword
    ///     Projections
    /// </code>
    /// </remarks>
    public class VtProjectionClause : SqlTableLikeClauseOption
    {
        /// <summary>
        /// Second child; Keyword, the first, is inherited. Left null by the error, missing and
        /// atom-based constructors.
        /// </summary>
        public readonly VtKeyword Projections;

        /// <summary>
        /// Hides the base class's NodeName so this type reports its own production name.
        /// </summary>
        public new const string NodeName = "ProjectionClause";
        /// <summary>
        /// Read in each constructor so the class's static initializer, and with it
        /// VtLanguageServices.InitToken, has run before the node is used.
        /// </summary>
        static readonly Nil InitToken = VtLanguageServices.InitToken;
        private static NodeFactory factory;

        #region Constructors

        /// <summary>
        /// MemberValidation is evaluated inside the initializer, where no statements are allowed.
        /// It throws for a null keyword, then for a null projections, or returns true so keyword
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtProjectionClause(SqlIncludingOrExcludingKeyword keyword, VtKeyword projections)
            : this(MemberValidation(keyword, projections) ? keyword : null, projections, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlIncludingOrExcludingKeyword keyword, VtKeyword projections)
        {
            // nameof(Keyword) refers to the inherited member, so the reported missing member is
            // Keyword.
            if (keyword == null) throw new ArgumentNullException(nameof(Keyword), "VtProjectionClause must not contain null members.");
            if (projections == null) throw new ArgumentNullException(nameof(Projections), "VtProjectionClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by the Serializer. keyword is handed to the base constructor
        /// and read back later through the inherited Keyword; Projections is stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtProjectionClause(SqlIncludingOrExcludingKeyword keyword, VtKeyword projections, int __filler)
            : base(keyword, 0)
        {
            _ = InitToken;
            this.Projections = projections;
        }

        #endregion

        #region Constructors with LocationInfo

        [ExcludeFromCodeCoverage]
        internal VtProjectionClause(SqlIncludingOrExcludingKeyword keyword, VtKeyword projections, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, projections) ? keyword : null, projections)
        {
        }

        /// <summary>
        /// Location-aware counterpart, where the base takes the location together with the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtProjectionClause(ref LocationInfo locationInfo, SqlIncludingOrExcludingKeyword keyword, VtKeyword projections)
            : base(ref locationInfo, keyword)
        {
            _ = InitToken;
            this.Projections = projections;
        }

        #endregion

        #region Constructors for IsMissing

        /// <summary>
        /// Missing nodes: neither child is set here, and the base receives no keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtProjectionClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        #endregion

        #region Constructors for Errors

        /// <summary>
        /// Error-node constructor used by NodeFactory for raw text; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtProjectionClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-based error node, always passing isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtProjectionClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        #endregion

        #region Constructors for serialization

        [ExcludeFromCodeCoverage]
        protected VtProjectionClause(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region AST implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return VtConstants.ProjectionClause; } }

        /// <summary>
        /// Slot 0 is the inherited Keyword and slot 1 is Projections, matching SlotCount 2. Other
        /// indices throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.Projections);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Hides the base Factory. The instance is created on first access and cached in factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<VtProjectionClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Base-class copy requests with a replacement keyword land here and go to Copy, so the
        /// copy is a VtProjectionClause carrying the same Projections.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableLikeClauseOption CopyTableLikeClauseOption(SqlIncludingOrExcludingKeyword keyword, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(keyword, trackerTokenSource);
        }
        /// <summary>
        /// A null keyword keeps the current one, and Projections is always reused. Example: Copy(k)
        /// on a node whose Keyword is a gives a node with Keyword k and the same Projections. The
        /// new node is then linked to this one by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtProjectionClause Copy(SqlIncludingOrExcludingKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = VtEmit.Instance.CreateProjectionClause(
                keyword == null ? this.Keyword : keyword,
                this.Projections);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Runs Keyword and Projections through ctx.Apply with their declared types and builds a
        /// new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateProjectionClause(
                ctx.Apply<SqlIncludingOrExcludingKeyword>(this.Keyword),
                ctx.Apply<VtKeyword>(this.Projections));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return VtLanguageServices.Instance; } }

        /// <summary>
        /// Supplies the parser's childless error nodes and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtProjectionClause, Builder>
        {
            protected override VtProjectionClause CreateErrorNode(ref LocationInfo location)
            {
                return new VtProjectionClause(ref location);
            }

            protected override VtProjectionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtProjectionClause(text);
            }

            public override Builder CreateBuilder(VtProjectionClause node)
            {
                return new Builder(node);
            }
        }
        #endregion AST implementation

        #region Serialization

        /// <summary>
        /// Exported as an ISerializerDelegate for MEF discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtProjectionClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(VtProjectionClause node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Projections);
            }
            protected override VtProjectionClause CreateObject(SerializerContext ctx)
            {
                // Reads Keyword, then Projections, the order WriteChildren writes them. The
                // unvalidated constructor keeps any null that comes back.
                return new VtProjectionClause(
                    (SqlIncludingOrExcludingKeyword)ctx.Read(),
                    (VtKeyword)ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Key returned by this Serializer, distinct from the other node types' keys in this
        /// document.
        /// </summary>
        private const long uniqueKey = 639276723730794508;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<VtProjectionClause>
        {
            /// <summary>
            /// Seeded from the origin so the builder starts with the node's current Keyword.
            /// </summary>
            SqlIncludingOrExcludingKeyword keyword;

            public Builder(VtProjectionClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId { get { return VtConstants.ProjectionClause; } }

            public new SqlIncludingOrExcludingKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is rejected only when building from scratch. With an Origin, null makes
                    // BuildImpl keep the origin's keyword, since Copy treats null as unchanged.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    this.keyword = value;
                    this.SetModified();
                }
            }

            protected override VtProjectionClause BuildImpl()
            {
                // Building from an existing node gives a tracked copy with the builder's keyword,
                // while Projections comes from Origin.
                if (Origin != null)
                    return Origin.Copy(keyword, CopyTrackerToken);

                try
                {
                    // From scratch, only keyword and Comments reach
                    // VtEmit.Instance.ProjectionClause, since the builder has no Projections
                    // member. An ArgumentNullException from this call becomes the builder's
                    // missing-member exception.
                    return VtEmit.Instance.ProjectionClause(
                        keyword,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
