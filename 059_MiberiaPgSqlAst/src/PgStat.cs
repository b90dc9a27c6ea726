/*
 * Represents a PostgreSQL statement node that wraps one inner SQL statement and an optional
 * terminating semicolon. Nodes are immutable. The internal constructors reject a null statement,
 * while the protected ones skip that check; the serializer and the error factories use those.
 * GetSlot, Replace, Copy and the Serializer all handle the children in the same order, statement
 * first and semicolon second. Changes go through Copy or the nested Builder, which either copies
 * an origin node or emits a new one through PgEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using AST = Zenletia.Common.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgStat : SqlStat, ISqlStatementWithTermination, ISql, IScriptLineageRelation, ISqlStructuralWrapper
    {
        /// <summary>
        /// The wrapped statement. It stays null only on nodes made by the error, text or atom
        /// constructors, which never assign it.
        /// </summary>
        public readonly ISqlStatement Stat;
        /// <summary>
        /// Empty when the statement has no terminating semicolon.
        /// </summary>
        public readonly Option<SqlPunctuator> Semicolon;
        public const string NodeName = "Stat";

        /// <summary>
        /// Each constructor reads this field, so the class's static initializer, which pulls
        /// PgLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        /// <summary>
        /// Holds the NodeFactory once Factory is first read, and returns that same instance
        /// afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723732135529L;

        public RelationKind RelationKind => RelationKind.SqlStatement;

        public ISqlStatement GetStatement() => Stat;

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the chained call, so a null
        /// statement throws before the unchecked constructor stores anything. The conditional
        /// therefore never passes null on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
            : this(MemberValidation(stat) ? stat : null, semicolon, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlStatement stat)
        {
            // The exception names the field Stat rather than the parameter, so the message points
            // at the node member.
            if (stat == null)
                throw new ArgumentNullException(nameof(Stat), "PgStat must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The unused int only tells it apart from the internal overload
        /// with the same first two parameters. The serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler)
            : base(0)
        {
            var _ = InitToken;
            Stat = stat;
            Semicolon = semicolon;
        }

        /// <summary>
        /// Applies the same null check as the first constructor, for nodes that carry a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgStat(ref AST.LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon)
            : base(ref locationInfo, false)
        {
            var _ = InitToken;
            Stat = stat;
            Semicolon = semicolon;
        }

        /// <summary>
        /// Error node at a location; Stat and Semicolon are left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgStat(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this for error nodes built from raw text atoms; the members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgStat(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Location-only error node that passes isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgStat(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgStat(PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.Stat;

        /// <summary>
        /// Slot 0 is the statement and slot 1 the optional semicolon. This order must agree with
        /// SlotCount and with the serializer's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Stat);
            if (index == 1) return Semicolon.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<PgStat, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The semicolon flag has three states: null keeps the current Semicolon, true inserts a
        /// fresh semicolon punctuator, and false drops it. For example, Copy(semicolon: false) on
        /// "SELECT 1;" keeps the statement and removes the semicolon. A null stat also keeps the
        /// current statement, so Copy cannot clear it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgStat Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PgEmit.Instance.CreateStat(stat ?? Stat, semicolon.HasValue ? (semicolon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Semicolon : Option.Empty) : Semicolon);
            // Records the new node as a copy of this one, using the given token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer first, and the node is then rebuilt through
            // PgEmit from the results.
            return PgEmit.Instance.CreateStat(ctx.Apply(Stat), ctx.Apply(Semicolon));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgStat, Builder>
        {
            protected override PgStat CreateErrorNode(ref AST.LocationInfo location) => new PgStat(ref location);

            protected override PgStat CreateErrorNode(Sequence<PlainAtom> text) => new PgStat(text);

            public override Builder CreateBuilder(PgStat node) => new Builder(node);
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgStat>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the statement and then the semicolon option; CreateObject reads them back in
            /// the same order.
            /// </summary>
            protected override void WriteChildren(PgStat node, SerializerContext ctx)
            {
                ctx.Write(node.Stat);
                node.Semicolon.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the unchecked constructor, so a deserialized node is not validated
            /// again.
            /// </summary>
            protected override PgStat CreateObject(SerializerContext ctx) => new PgStat((ISqlStatement)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgStat>
        {
            private Member<ISqlStatement> stat;
            /// <summary>
            /// Null means no choice was made. When built from an origin, this is true if the origin
            /// had a semicolon and stays null otherwise, and Copy then keeps the origin's state.
            /// </summary>
            private bool? semicolon;

            public Builder(PgStat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    stat.Value = origin.Stat;
                    if (origin.Semicolon.HasValue) semicolon = origin.Semicolon.HasValue;
                }
            }

            public override int TypeId => PgConstants.Stat;

            public ISqlStatement Stat
            {
                get => stat.Value;
                // A null value is rejected here, while a member that was never set is reported
                // only at build time.
                set => stat.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Stat value can't be null."), this);
            }

            /// <summary>
            /// Returns a builder for the nested statement, so it can be edited in place rather than
            /// replaced.
            /// </summary>
            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.stat);
            }

            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlStatement
            {
                this.stat.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlStatement> GetStatSlot()
            {
                // The static lambda returns a reference to the field without capturing an
                // instance.
                return CreateMemberProxy(this, static builder => ref builder.stat);
            }

            public bool? Semicolon
            {
                get => semicolon;
                set
                {
                    semicolon = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a Copy that keeps whatever was not set. Without one,
            /// PgEmit builds a fresh node with the collected comments. A missing Stat raises
            /// ArgumentNullException, which is rethrown as a missing-member error.
            /// </summary>
            protected override PgStat BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.Stat(stat.GetValue(), semicolon, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
