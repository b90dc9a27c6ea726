/*
 * Represents a heap-organized table clause as an immutable node whose only child is a sequence of
 * SQL clauses. Internal constructors reject a null sequence and then chain to protected
 * constructors that only assign the field. GetSlot, the serializer and Replace each expose that
 * single child. The nested Builder either swaps a whole sequence or edits it through a lazily
 * created SequenceBuilder, and builds through Copy when it started from an existing node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// <para>HEAP_ORG_TABLE_CLAUSE</para>
    /// </summary>
    public partial class OraHeapOrgTableClause : OraCompound
    {
        /// <summary>
        /// May be empty but not null when built through a validating constructor.
        /// </summary>
        public readonly Sequence<SqlClause> Clauses = default!;

        public const string NodeName = @"HeapOrgTableClause";
        private static NodeFactory? factory;
        /// <summary>
        /// Returned as the serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778717316L;
        [ExcludeFromCodeCoverage]
        internal OraHeapOrgTableClause(Sequence<SqlClause> clauses) : this(MemberValidation(clauses) ? clauses : null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlClause> clauses)
        {
            // Only the sequence reference is checked here. The elements inside it are not
            // inspected.
            var memberName = clauses is null ? nameof(Clauses) : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraHeapOrgTableClause must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// The __filler overload skips validation. The serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHeapOrgTableClause(Sequence<SqlClause> clauses, int __filler) : base(0)
        {
            this.Clauses = clauses;
        }
        [ExcludeFromCodeCoverage]
        internal OraHeapOrgTableClause(Sequence<SqlClause> clauses, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clauses) ? clauses : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraHeapOrgTableClause(ref LocationInfo locationInfo, Sequence<SqlClause> clauses) : base(ref locationInfo, false)
        {
            this.Clauses = clauses;
        }
        [ExcludeFromCodeCoverage]
        protected OraHeapOrgTableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraHeapOrgTableClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraHeapOrgTableClause(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraHeapOrgTableClause(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            OraConstants.HeapOrgTableClause;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index == 0 ? Clauses.Fill(ref slot) : throw new ArgumentException("Index out of bounds");
        [ExcludeFromCodeCoverage]
        protected override int SlotCount =>
            1;
        public static new Factory<OraHeapOrgTableClause, Builder> Factory
        {
            // The factory is created lazily on first access and then reused.
            [ExcludeFromCodeCoverage]
            get => factory ?? (factory = new NodeFactory());
        }
        /// <summary>
        /// <para>Creates a copy of this OraHeapOrgTableClause object.</para>
        /// <para>This bypasses the node factory methods and returns a direct instance of OraHeapOrgTableClause.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraHeapOrgTableClause Copy(Sequence<SqlClause>? clauses = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null argument keeps the current Clauses, so Copy() with no arguments produces an
            // equal node through OraEmit and tracks it.
            var replacement = OraEmit.Instance.CreateHeapOrgTableClause(clauses ?? Clauses);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateHeapOrgTableClause(ctx.Apply(this.Clauses));
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraHeapOrgTableClause, Builder>
        {
            protected override OraHeapOrgTableClause CreateErrorNode(ref LocationInfo location) =>
                new OraHeapOrgTableClause(ref location);
            protected override OraHeapOrgTableClause CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraHeapOrgTableClause(text);
            public override Builder CreateBuilder(OraHeapOrgTableClause node) =>
                new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraHeapOrgTableClause>
        {
            public override long Key =>
                uniqueKey;
            protected override void WriteChildren(OraHeapOrgTableClause node, SerializerContext ctx)
            {
                // Writes only the sequence, which CreateObject reads back with
                // Sequence<SqlClause>.Read.
                node.Clauses.Serialize(ctx);
            }
            protected override OraHeapOrgTableClause CreateObject(SerializerContext ctx) =>
                new OraHeapOrgTableClause(Sequence<SqlClause>.Read(ctx), 0);
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraHeapOrgTableClause>
        {
            private Sequence<SqlClause> clauses = default!;
            /// <summary>
            /// Created on first use of ClausesBuilder. Once it exists, it overrides the clauses
            /// field in BuildImpl.
            /// </summary>
            private SequenceBuilder<SqlClause>? clausesBuilder;
            public Builder(OraHeapOrgTableClause? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.clauses = origin.Clauses;
                }
            }
            public override int TypeId =>
                OraConstants.HeapOrgTableClause;
            public SequenceBuilder<SqlClause> ClausesBuilder =>
                clausesBuilder ?? (clausesBuilder = CreateSequenceBuilder(this.clauses));
            public Sequence<SqlClause> Clauses
            {
                get => this.clauses;
                // Replacing the sequence drops any pending SequenceBuilder, so the next
                // ClausesBuilder access starts from the new value instead of the old edits.
                set
                {
                    this.clauses = value;
                    SetModified();
                    this.clausesBuilder = null;
                }
            }
            /// <summary>
            /// The pending SequenceBuilder result wins over the stored sequence. With an origin,
            /// this builds through Copy, which keeps copy tracking.
            /// </summary>
            protected override OraHeapOrgTableClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(clausesBuilder?.Build() ?? clauses, CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.HeapOrgTableClause(clausesBuilder?.Build() ?? clauses);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // A missing sequence surfaces as ArgumentNullException and is turned into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
