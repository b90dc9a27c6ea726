/*
 * Models a single-child syntax node whose only child is the PUBLIC keyword, with the same
 * construction, traversal, copy, serialization and builder support as the other compound nodes
 * here. Validating internal constructors reject a null keyword before delegating to protected ones
 * that assign the readonly field, while factory error nodes leave it null. Nothing on the node or
 * its builder can change the keyword: Copy reuses it, and the builder holds no members.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.Runtime;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// An <see cref="AST.ISqlDataControlRole"/> based on the following syntax:
    /// <code>PublicRole</code>
    /// </summary>
    public class SqlPublicRole : SqlCompound, ISqlDataControlRole
    {
        /// <summary>
        /// <see cref="Artinsoft.Common.CoreAST.SqlKeyword"/> node.
        /// </summary>
        public readonly SqlKeyword Public;

        /// <summary>
        /// <see cref="PublicRole"/> node name.
        /// </summary>
        public const string NodeName = "PublicRole";

        #region dummy
        /// <summary>
        /// The 0 argument selects the unvalidated overload. MemberValidation throws
        /// ArgumentNullException naming "Public" when the keyword is null; otherwise the keyword
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPublicRole(SqlKeyword @public) : this(MemberValidation(@public) ? @public : default(SqlKeyword), 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @public)
        {
            var parameterName = @public is null ? "Public"
                : default(string);
            if(parameterName is not null) { throw new ArgumentNullException(parameterName, $"SqlPublicRole must not contain null members."); }
            return true;
        }
        /// <summary>
        /// Assigns without checking; the deserializer reaches the node through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPublicRole(SqlKeyword @public, int __filler) : base(0)
        {
            Public = @public;
        }

        /// <summary>
        /// Location-carrying variant; after the same null check it reaches the base with the error
        /// flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPublicRole(SqlKeyword @public, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@public) ? @public : default(SqlKeyword)) { }
        [ExcludeFromCodeCoverage]
        protected SqlPublicRole(ref LocationInfo locationInfo, SqlKeyword @public) : base(ref locationInfo,false)
        {
            Public = @public;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPublicRole(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlPublicRole(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node: the error flag is true and Public stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPublicRole(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        #endregion

        /// <summary>
        /// <see cref="PublicRole"/> class <see cref="TypeInfo{T}.AstType"/> value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.PublicRole;
        #region ICompound Support
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, matching a SlotCount of 1.
            switch(index)
            {
                case 0: return slot.Fill(Public);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        #endregion

        [ExcludeFromCodeCoverage]
        protected SqlPublicRole(PlainAtom node) : base(node) { }

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPublicRole, Builder>
        {
            protected override SqlPublicRole CreateErrorNode(ref LocationInfo location) => new SqlPublicRole(ref location);
            protected override SqlPublicRole CreateErrorNode(Sequence<PlainAtom> text) => new SqlPublicRole(text);
            public override Builder CreateBuilder(SqlPublicRole node) => new Builder(node);
        }

        /// <summary>
        /// Creates new <see cref="SqlPublicRole"/>, 
        /// or accesses the existing ones via the tree-like syntax: Factory.X.Y.Z...
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPublicRole, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Created on the first read of Factory and kept for later reads.
        /// </summary>
        static NodeFactory factory;
        #endregion

        #region Equality
        #endregion

        #region Copy
        /// <summary>
        /// Takes no member overrides, so the copy always carries this node's keyword; only copy
        /// tracking is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPublicRole Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SqlEmit.Instance.CreatePublicRole(
                this.Public
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer may substitute the keyword node itself, which Copy cannot do.
            return SqlEmit.Instance.CreatePublicRole(
                ctx.Apply(this.Public)
            );
        }

        #endregion

        #region Serialization

        private const long uniqueKey = 639276723485533361L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPublicRole>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlPublicRole node, SerializerContext ctx)
            {
                ctx.Write(node.Public);
            }
            protected override SqlPublicRole CreateObject(SerializerContext ctx)
            {
                // Reads back the single child written above and uses the filler constructor, which
                // skips the null check.
                return new SqlPublicRole((SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPublicRole>
        {
            /// <summary>
            /// Nothing is copied from the origin because the builder has no member to change.
            /// </summary>
            public Builder(SqlPublicRole origin = null) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.PublicRole;

            protected override SqlPublicRole BuildImpl()
            {
                // With an origin, the build is a plain tracked copy. Otherwise only the comments
                // go to the emitter, and an ArgumentNullException from it is rethrown as a
                // missing-member exception.
                if (Origin is not null) return Origin.Copy(CopyTrackerToken);
                try { return SqlEmit.Instance.PublicRole(Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
        #endregion Builder
    }
}
