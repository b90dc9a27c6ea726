/*
 * Models the OUT parameter mode as an AST node that holds one keyword in the base SqlParameterMode
 * and always reports ParameterModeKind.Out. The internal constructors check the keyword through
 * MemberValidation, then chain to protected constructors that pass it to the base. Error
 * constructors take a location or raw text instead of a keyword. The node exposes one traversal
 * slot and rebuilds itself through SqlEmit.Instance.CreateOutParameterMode for copies and
 * replacements. A lazily created NodeFactory, an exported Serializer and a Builder cover creation,
 * persistence and construction.
 */
namespace Miberia.AnsiSql.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// An ast node representing an OutParameterMode
    /// </summary>
    public class SqlOutParameterMode : SqlParameterMode {

        /// <summary>
        /// The AST node name
        /// </summary>
        public const string NodeName = "OutParameterMode";

        /// <summary>
        /// The AST node factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary><see cref="ISqlAstNode.UniqueKey"/></summary>
        private const long uniqueKey = 639276723486329644;

        /// <summary>
        /// A reference to out atom.
        /// </summary>
        public SqlKeyword Out { get { return Keyword; } }

        /// <summary><see cref="SqlParameterMode.Mode"/></summary>
        public override ParameterModeKind Mode { get { return ParameterModeKind.Out; } }

        /// <summary>
        /// Create an ast node OutParameterMode
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOutParameterMode(SqlKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0) {
        }

        /// <summary>
        /// Either throws or returns true, which allows the null check to run in a constructor
        /// initializer before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword) {
            // Names the missing member for the exception's paramName, for example "Keyword" when
            // keyword is null.
            var message = keyword == null ? "Keyword" : null;
            if (message != null) {
                throw new ArgumentNullException(message, "SqlOutParameterMode must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates an ast node OutParameterMode
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOutParameterMode(SqlKeyword keyword, int __filler)
            : base(keyword, 0) {
        }

        /// <summary>
        /// Validates the keyword like the location-free constructor, then forwards to a protected
        /// overload that takes the same arguments in a different order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlOutParameterMode(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlOutParameterMode(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword) {
        }

        /// <summary>
        /// The error flag passes straight through, and no keyword is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOutParameterMode(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// This error node is built from raw atoms and carries no keyword member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOutParameterMode(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// This error node is built from a location alone, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlOutParameterMode(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlOutParameterMode(PlainAtom node)
            : base(node) {
        }

        /// <summary><see cref="SqlAstNode.AstType"/></summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.OutParameterMode; } }

        /// <summary>
        /// <see cref="Compound.GetSlot"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Only index 0 exists, in line with SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0) { return slot.Fill(Keyword); }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// <see cref="Compound.SlotCount"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Factory for ast nodes Builders
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlOutParameterMode, Builder> Factory {
            // Created once on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <see cref="SqlParameterMode.CopyParameterMode"/>
        [ExcludeFromCodeCoverage]
        protected override SqlParameterMode CopyParameterMode(ICopyTrackerTokenSource trackerTokenSource) {
            // The base copy hook forwards to the typed Copy, so a copy made through
            // SqlParameterMode keeps the Out type.
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of this node replacing some of its slot.
        /// </summary>
        /// <returns>A copy of the node with modified slot.</returns>
        [ExcludeFromCodeCoverage]
        public SqlOutParameterMode Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            // Builds the new node via SqlEmit from this node's current Keyword.
            var _0 = SqlEmit.Instance.CreateOutParameterMode(Keyword);
            // Links the copy to this node through the optional token source, which defaults to
            // null.
            TrackCopy(_0, trackerTokenSource);
            return _0;
        }

        /// <see cref="Compound.ProtoReplace"/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to the keyword and wraps the result in a new node.
            return SqlEmit.Instance.CreateOutParameterMode(ctx.Apply(Keyword));
        }

        /// <summary>
        /// Provides the error nodes and builders that the generic Factory needs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlOutParameterMode, Builder> {
            protected override SqlOutParameterMode CreateErrorNode(ref LocationInfo location) {
                return new SqlOutParameterMode(ref location);
            }

            protected override SqlOutParameterMode CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlOutParameterMode(text);
            }

            /// <summary>
            /// The node becomes the builder's Origin, so building it yields a copy.
            /// </summary>
            public override Builder CreateBuilder(SqlOutParameterMode node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key identifies this node type when data
        /// is read back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlOutParameterMode> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlOutParameterMode node, SerializerContext ctx) {
                ctx.Write(node.Keyword);
            }

            protected override SqlOutParameterMode CreateObject(SerializerContext ctx) {
                // Reads the one child that WriteChildren wrote, using the filler constructor,
                // which skips MemberValidation.
                return new SqlOutParameterMode((SqlKeyword) ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Exposes no members to set, since the keyword is the node's only child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlOutParameterMode> {
            public Builder(SqlOutParameterMode origin = default) : base(origin) {
            }

            public override int TypeId { get { return SqlConstants.OutParameterMode; } }

            protected override SqlOutParameterMode BuildImpl() {
                // When an origin is present, the build returns a copy of it with CopyTrackerToken.
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try {
                    // Otherwise SqlEmit creates a new node from the comments alone.
                    return SqlEmit.Instance.OutParameterMode(Comments);
                } catch (ArgumentNullException ex) {
                    // An ArgumentNullException raised during creation is rethrown as the
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
