/*
 * Defines the syntax tree node for the ALTER TABLE action spelled with the keywords NOT and OF,
 * holding each keyword as a child. The internal constructors reject null children, while the
 * protected ones build error nodes or skip the check. The node exposes its children to generic
 * tree code through two numbered slots. A private factory creates error nodes and builders. Copies
 * and replacements are rebuilt through PgEmit, and a serializer registered for MEF export writes
 * the two keywords and reads them back in the same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;

    public class PgAlterTableNotOf : SqlAlterTableAction, IPgAst
    {
        public const string NodeName = "AlterTableNotOf";
        /// <summary>
        /// Both keyword children are set together by the member constructors and stay null on every
        /// error-node path.
        /// </summary>
        public readonly SqlKeyword Not;
        public readonly SqlKeyword Of;

        [ExcludeFromCodeCoverage]
        internal PgAlterTableNotOf(SqlKeyword @not, SqlKeyword of) : this(MemberValidation(@not, of) ? @not : null, of, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @not, SqlKeyword of)
        {
            // Not is checked before Of, so when both are null the exception names Not.
            string paramName = @not == null ? nameof(Not) : of == null ? nameof(Of) : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "PgAlterTableNotOf must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableNotOf(SqlKeyword @not, SqlKeyword of, int __filler) : base(0)
        {
            _ = InitToken;
            this.Not = @not;
            this.Of = of;
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterTableNotOf(SqlKeyword @not, SqlKeyword of, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@not, of) ? @not : null, of) { }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableNotOf(ref LocationInfo locationInfo, SqlKeyword @not, SqlKeyword of) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Not = @not;
            this.Of = of;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableNotOf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableNotOf(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableNotOf(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableNotOf(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterTableNotOf;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Not);
                case 1:
                    return slot.Fill(this.Of);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static readonly Nil InitToken;
        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterTableNotOf, PgAlterTableNotOf.Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731465544L;

        static PgAlterTableNotOf()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterTableNotOf, PgAlterTableNotOf.Builder>
        {

            protected override PgAlterTableNotOf CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableNotOf(ref location);
            }

            protected override PgAlterTableNotOf CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableNotOf(text);
            }

            public override Builder CreateBuilder(PgAlterTableNotOf node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PgAlterTableNotOf Copy(ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Rebuilds the node from the same two keywords and then records the copy against the
            // optional tracker token source.
            var ret = PgEmit.Instance.CreateAlterTableNotOf(this.Not, this.Of);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context first, so a replaced keyword ends
            // up in a newly emitted node.
            return PgEmit.Instance.CreateAlterTableNotOf(ctx.Apply(this.Not), ctx.Apply(this.Of));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableNotOf>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAlterTableNotOf node, SerializerContext ctx)
            {
                ctx.Write(node.Not);
                ctx.Write(node.Of);
            }

            protected override PgAlterTableNotOf CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Not and the
                // second yields Of, which matches the order in WriteChildren.
                return new PgAlterTableNotOf((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableNotOf>
        {
            public Builder(PgAlterTableNotOf origin = default(PgAlterTableNotOf)) : base(origin) { }

            public override int TypeId => PgConstants.AlterTableNotOf;

            protected override PgAlterTableNotOf BuildImpl()
            {
                // A builder made from an existing node returns a tracked copy of it, because this
                // node has no members to edit.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from the builder's comments alone, and
                    // a missing-member ArgumentNullException is turned into the builder's own
                    // exception.
                    return PgEmit.Instance.AlterTableNotOf(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
