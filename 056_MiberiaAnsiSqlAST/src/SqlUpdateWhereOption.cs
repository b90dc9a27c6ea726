/*
 * Defines an immutable syntax-tree node holding one SqlWhereClause child and implementing
 * ISqlRowLocatorUseScope, with the same construction, traversal, copy, replace, serialization and
 * builder pattern as the from-clause option. Public-facing creation checks the clause for null
 * through MemberValidation before the base constructor runs. Deserialization and error nodes use
 * protected constructors that skip the check. The nested Builder stores the clause in a Member,
 * rejects null on assignment, and hands the value to SqlEmit.Instance in BuildImpl, turning an
 * ArgumentNullException into the base class's missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlUpdateWhereOption : SqlUpdateOption, ISqlRowLocatorUseScope
    {
        /// <summary>
        /// The only child; it is never assigned by the error-node constructors.
        /// </summary>
        public readonly SqlWhereClause WhereClause;

        public const string NodeName = "UpdateWhereOption";

        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument, so a null clause throws before the
        /// base constructor is reached. On success the conditional always yields whereClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUpdateWhereOption(SqlWhereClause whereClause) : this(
            (MemberValidation(whereClause)) ? whereClause : default(SqlWhereClause), 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlWhereClause whereClause)
        {
            string missingArg =
                (whereClause == null ? "WhereClause" : default(string));
            if (missingArg != null)
                throw new ArgumentNullException(missingArg,
                    "SqlUpdateWhereOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int argument only distinguishes this unvalidated overload; the serializer relies on
        /// it to rebuild nodes without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateWhereOption(SqlWhereClause whereClause, int __filler) : base(0)
        {
            WhereClause = whereClause;
        }

        /// <summary>
        /// Validated like the constructor above, but records the source location. The reordered
        /// parameters select the protected overload, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUpdateWhereOption(SqlWhereClause whereClause, ref LocationInfo locationInfo) : this(
            ref locationInfo, (MemberValidation(whereClause)) ? whereClause : default(SqlWhereClause)) { }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateWhereOption(ref LocationInfo locationInfo, SqlWhereClause whereClause) : base(ref locationInfo,
            false)
        {
            WhereClause = whereClause;
        }

        /// <summary>
        /// Error-node constructors: this and those below leave WhereClause unassigned. The
        /// location-only overload passes true to flag the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateWhereOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateWhereOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateWhereOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateWhereOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            SqlConstants.UpdateWhereOption;

        /// <summary>
        /// Index 0 returns the where clause; any other index throws, consistent with SlotCount of
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(WhereClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Lazily created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlUpdateWhereOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Not marked new, unlike the from-clause option. The condition and trackerTokenSource are
        /// forwarded to SqlWhereClause.Copy, the result is wrapped by SqlEmit, and TrackCopy
        /// records the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlUpdateWhereOption Copy(SqlExpr condition = default(SqlExpr),
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var copy = SqlEmit.Instance.CreateUpdateWhereOption(WhereClause.Copy(condition, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Always produces a fresh node from the replacer context's result for the where clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateUpdateWhereOption(ctx.Apply<SqlWhereClause>(WhereClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUpdateWhereOption, Builder>
        {
            protected override SqlUpdateWhereOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUpdateWhereOption(ref location);
            }

            protected override SqlUpdateWhereOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUpdateWhereOption(text);
            }

            public override Builder CreateBuilder(SqlUpdateWhereOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlUpdateWhereOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child; CreateObject must read it back in the same position.
            /// </summary>
            protected override void WriteChildren(SqlUpdateWhereOption node, SerializerContext ctx)
            {
                ctx.Write(node.WhereClause);
            }

            /// <summary>
            /// Casts the read object to SqlWhereClause and uses the unvalidated constructor, so the
            /// null check is skipped.
            /// </summary>
            protected override SqlUpdateWhereOption
                CreateObject(SerializerContext ctx) => new SqlUpdateWhereOption(
                (SqlWhereClause) ctx.Read(), 0);
        }

        private const long uniqueKey = 639276723486581370;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlUpdateWhereOption>
        {
            /// <summary>
            /// Copies the origin's clause when one is given; with no origin the member is empty
            /// until assigned.
            /// </summary>
            public Builder(SqlUpdateWhereOption origin = default(SqlUpdateWhereOption)) : base(origin)
            {
                if (origin != null)
                {
                    whereClause.Value = origin.WhereClause;
                }
            }

            public override int TypeId => SqlConstants.UpdateWhereOption;

            public SqlWhereClause WhereClause
            {
                get { return whereClause.Value; }
                // Throws immediately on null so a missing clause is caught where it is set.
                set
                {
                    whereClause.SetValue(
                        value ?? throw new ArgumentNullException("value", "WhereClause value can't be null."), this);
                }
            }

            /// <summary>
            /// Backing member for the clause value, which SetWhereClauseBuilder can pair with a
            /// nested builder.
            /// </summary>
            Member<SqlWhereClause> whereClause;

            public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref whereClause);
            }

            public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
            {
                whereClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's field
            /// directly.
            /// </summary>
            public MemberProxy<SqlWhereClause> GetWhereClauseSlot()
            {
                return CreateMemberProxy(this, (ref Builder builder) => ref builder.whereClause);
            }

            /// <summary>
            /// Reads the member through GetValue, unlike the from-clause builder, which builds a
            /// nested builder explicitly. A missing clause surfaces as ArgumentNullException and is
            /// rethrown as the base class's missing-member exception.
            /// </summary>
            protected override SqlUpdateWhereOption BuildImpl()
            {
                try
                {
                    return SqlEmit.Instance.UpdateWhereOption(whereClause.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
