/*
 * Models the INOUT parameter mode as an AST node that holds one keyword in the base
 * SqlParameterMode and always reports ParameterModeKind.InOut. The internal constructors check the
 * keyword through MemberValidation, then chain to protected constructors that hand it to the base.
 * Error constructors take a location or raw text instead of a keyword. For traversal the node
 * exposes a single slot. Copies and replacements are rebuilt through
 * SqlEmit.Instance.CreateInOutParameterMode. A lazily created NodeFactory, an exported Serializer
 * and a Builder complete the node's life cycle.
 */
namespace Miberia.AnsiSql.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// An ast node representing an InOutParameterMode
    /// </summary>
    public class SqlInOutParameterMode : SqlParameterMode {

        /// <summary>
        /// The AST node name
        /// </summary>
        public const string NodeName = "InOutParameterMode";

        /// <summary>
        /// The AST node factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary><see cref="ISqlAstNode.UniqueKey"/></summary>
        private const long uniqueKey = 639276723486330630;

        /// <summary>
        /// A reference to in_out atom.
        /// </summary>
        public SqlKeyword InOut { get { return Keyword; } }

        /// <summary><see cref="SqlParameterMode.Mode"/></summary>
        public override ParameterModeKind Mode { get { return ParameterModeKind.InOut; } }

        /// <summary>
        /// Create an ast node InOutParameterMode
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInOutParameterMode(SqlKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null, 0) {
        }

        /// <summary>
        /// Returns true or throws, so it can run inside a constructor initializer; the `? keyword :
        /// null` branch in the callers is never reached with a null keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword) {
            // The member name becomes the exception's paramName, for example a null keyword gives
            // paramName "Keyword".
            var message = keyword == null ? "Keyword" : null;
            if (message != null) {
                throw new ArgumentNullException(message, "SqlInOutParameterMode must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates an ast node InOutParameterMode
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInOutParameterMode(SqlKeyword keyword, int __filler)
            : base(keyword, 0) {
        }

        /// <summary>
        /// This is the location-carrying counterpart of the validating constructor; the protected
        /// target differs from it only by parameter order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInOutParameterMode(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlInOutParameterMode(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, keyword) {
        }

        /// <summary>
        /// Passes the error flag straight to the base and sets no keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInOutParameterMode(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Builds an error node from raw atoms, with no keyword member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInOutParameterMode(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// This error node comes from a location alone, and isError is always true here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInOutParameterMode(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlInOutParameterMode(PlainAtom node)
            : base(node) {
        }

        /// <summary><see cref="SqlAstNode.AstType"/></summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.InOutParameterMode; } }

        /// <summary>
        /// <see cref="Compound.GetSlot"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 is the only valid slot, which matches SlotCount of 1; GetSlot(1, ...) throws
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
        public new static Factory<SqlInOutParameterMode, Builder> Factory {
            // Built on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <see cref="SqlParameterMode.CopyParameterMode"/>
        [ExcludeFromCodeCoverage]
        protected override SqlParameterMode CopyParameterMode(ICopyTrackerTokenSource trackerTokenSource) {
            // Routes the base class copy hook to the typed Copy, so copying through
            // SqlParameterMode still yields an SqlInOutParameterMode.
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of this node replacing some of its slot.
        /// </summary>
        /// <returns>A copy of the node with modified slot.</returns>
        [ExcludeFromCodeCoverage]
        public SqlInOutParameterMode Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            // The new node is built through SqlEmit from this node's current Keyword.
            var _0 = SqlEmit.Instance.CreateInOutParameterMode(Keyword);
            // Records the copy against this node with the optional token source, which defaults to
            // null.
            TrackCopy(_0, trackerTokenSource);
            return _0;
        }

        /// <see cref="Compound.ProtoReplace"/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Runs the replacer on the keyword child and rebuilds the node around the result.
            return SqlEmit.Instance.CreateInOutParameterMode(ctx.Apply(Keyword));
        }

        /// <summary>
        /// Supplies the error nodes and builders that the generic Factory returns to callers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInOutParameterMode, Builder> {
            protected override SqlInOutParameterMode CreateErrorNode(ref LocationInfo location) {
                return new SqlInOutParameterMode(ref location);
            }

            protected override SqlInOutParameterMode CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlInOutParameterMode(text);
            }

            /// <summary>
            /// The builder is seeded with the node as its Origin, so building it gives a copy.
            /// </summary>
            public override Builder CreateBuilder(SqlInOutParameterMode node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export lets a composition container discover this serializer, and Key tags the
        /// node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlInOutParameterMode> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlInOutParameterMode node, SerializerContext ctx) {
                ctx.Write(node.Keyword);
            }

            protected override SqlInOutParameterMode CreateObject(SerializerContext ctx) {
                // Reads back the single child written by WriteChildren. The filler constructor is
                // used, which bypasses MemberValidation.
                return new SqlInOutParameterMode((SqlKeyword) ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Has no settable members, because the node's only child is its fixed keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlInOutParameterMode> {
            public Builder(SqlInOutParameterMode origin = default) : base(origin) {
            }

            public override int TypeId { get { return SqlConstants.InOutParameterMode; } }

            protected override SqlInOutParameterMode BuildImpl() {
                // With an origin, the build copies that node and carries the builder's
                // CopyTrackerToken.
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try {
                    // Without an origin, a fresh node is produced from the builder's comments
                    // only.
                    return SqlEmit.Instance.InOutParameterMode(Comments);
                } catch (ArgumentNullException ex) {
                    // Turns an ArgumentNullException raised during creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
