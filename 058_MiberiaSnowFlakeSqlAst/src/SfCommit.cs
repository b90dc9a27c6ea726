/*
 * Defines the syntax node for a commit statement, whose single child is the keyword held by the
 * SfBaseTransaction base and exposed here as Commit. The internal constructors validate that
 * keyword before delegating to protected constructors that pass it straight to the base. The error
 * constructors, the factory and the serializer cover error nodes, builders and round-tripping.
 * Copy and Replace create new nodes through SfEmit, and CopyBaseTransaction lets base-level code
 * copy a commit without knowing its concrete type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfCommit : SfBaseTransaction
    {
        /// <summary>
        /// An alias for the base Keyword; no separate field is stored.
        /// </summary>
        public SqlKeyword Commit => this.Keyword;

        public const string NodeName = "Commit";
        private static NodeFactory factory = null!;

        private const long uniqueKey = 639276724022980262L;

        [ExcludeFromCodeCoverage]
        internal SfCommit(SqlKeyword keyword) : this( MemberValidation( keyword) ? keyword : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword)
        {
            string? n = keyword == null ? nameof(Keyword) : null;
            if(n != null)
            {
                throw new ArgumentNullException(n, "SfCommit must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SfCommit(SqlKeyword keyword, int __filler) : base(keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal SfCommit(SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation( keyword) ? keyword : null) { }

        [ExcludeFromCodeCoverage]
        protected SfCommit(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfCommit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfCommit(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfCommit(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfCommit(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.Commit;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0, the keyword, is valid, which matches the SlotCount of 1.
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SfCommit, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Routes the base class's copy hook to Copy, so the result keeps the SfCommit type and the
        /// copy tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SfBaseTransaction CopyBaseTransaction(ICopyTrackerTokenSource? trackerTokenSource) => this.Copy(trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public SfCommit Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // The copy reuses this node's keyword and is then registered with TrackCopy.
            var result = SfEmit.Instance.CreateCommit(this.Keyword);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SfEmit.Instance.CreateCommit(
                ctx.Apply(this.Keyword));
    }

    public partial class SfCommit
    {

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfCommit, Builder>
        {
            protected override SfCommit CreateErrorNode(ref LocationInfo location)
            {
                return new SfCommit(ref location);
            }

            protected override SfCommit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCommit(text);
            }

            public override Builder CreateBuilder(SfCommit node) => new Builder(node);

        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCommit>
        {
            public override long Key => SfCommit.uniqueKey;

            protected override void WriteChildren(SfCommit node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override SfCommit CreateObject(SerializerContext ctx)
            {
#pragma warning disable CS8700 
                // Reads back the single keyword written by WriteChildren, skipping
                // MemberValidation through the filler overload.
                return new SfCommit(
                    (SqlKeyword)ctx.Read(),
                    0);
#pragma warning restore CS8700 
            }
        }
    }
}
