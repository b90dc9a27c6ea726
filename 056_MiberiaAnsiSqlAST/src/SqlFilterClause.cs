/*
 * Represents a FILTER ( WHERE ... ) clause as an immutable syntax-tree node with four children:
 * the FILTER keyword, the two parentheses and the where clause. The internal constructors check
 * that no child is null, while the protected overloads assign fields directly for deserialization
 * and error nodes. GetSlot and SlotCount expose the children by position, and Copy and Replace
 * produce new nodes through SqlEmit. The nested Serializer writes and reads the children in one
 * fixed order, and the Builder edits only the where clause, rebuilding either from an origin node
 * or from scratch.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlFilterClause : SqlCompound, ISqlPostFunction
    {
        /// <summary>
        /// Children in source order; GetSlot, Replace and the serializer all rely on this order.
        /// </summary>
        public readonly SqlKeyword Filter;
        public readonly SqlPunctuator Lpar;
        public readonly SqlWhereClause Where;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "FilterClause";
        /// <summary>
        /// Validating entry point: calling MemberValidation inside the constructor initializer runs
        /// the null check before the base constructor. It either returns true or throws, so filter
        /// is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlFilterClause(SqlKeyword filter, SqlPunctuator lpar, SqlWhereClause where, SqlPunctuator rpar) : this(MemberValidation(filter, lpar, where, rpar) ? filter : null, lpar, where, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword filter, SqlPunctuator lpar, SqlWhereClause where, SqlPunctuator rpar)
        {
            // Members are checked in declaration order and only the first null one is reported;
            // for example, with both lpar and rpar null the exception names "Lpar".
            string name = null;
            if (filter == null)
                name = "Filter";
            else if (lpar ==  null)
                name = "Lpar";
            else if (where ==  null)
                name = "Where";
            else if (rpar ==  null)
                name = "Rpar";
            if (name != null)
                throw new ArgumentNullException(name, "SqlFilterClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated overload; the trailing int only gives it a signature distinct from the
        /// internal constructor. The serializer's CreateObject calls it, so deserialized children
        /// are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFilterClause(SqlKeyword filter, SqlPunctuator lpar, SqlWhereClause where, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Filter = filter;
            this.Lpar = lpar;
            this.Where = where;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SqlFilterClause(SqlKeyword filter, SqlPunctuator lpar, SqlWhereClause where, SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(filter, lpar, where, rpar) ? filter : null, lpar, where, rpar)
        {
        }

        /// <summary>
        /// Location-aware counterpart of the unvalidated constructor; it passes false as the base
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFilterClause(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword filter, SqlPunctuator lpar, SqlWhereClause where, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Filter = filter;
            this.Lpar = lpar;
            this.Where = where;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFilterClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlFilterClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base is told isError is true, and all four children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlFilterClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFilterClause(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FilterClause;

        /// <summary>
        /// Maps slot index 0 to 3 to the children in source order; any other index throws, so
        /// callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Filter);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Where);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlFilterClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlFilterClause, Builder>
        {
            protected override SqlFilterClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlFilterClause(ref location);
            }

            protected override SqlFilterClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlFilterClause(text);
            }

            public override Builder CreateBuilder(SqlFilterClause node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Only the where clause can be swapped; passing null keeps the current one, and the other
        /// three children are reused as they are. TrackCopy then links the new node to this one,
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlFilterClause Copy(SqlWhereClause where = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateFilterClause(Filter, Lpar, where ?? Where, Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer context to every child, then builds a fresh node from the results
        /// through SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateFilterClause(ctx.Apply(Filter), ctx.Apply(Lpar), ctx.Apply(Where), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlFilterClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: Filter, Lpar, Where,
            /// Rpar.
            /// </summary>
            protected override void WriteChildren(SqlFilterClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Filter);
                ctx.Write(node.Lpar);
                ctx.Write(node.Where);
                ctx.Write(node.Rpar);
            }

            protected override SqlFilterClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlFilterClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlWhereClause)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723486278641L;
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlFilterClause>
        {
            /// <summary>
            /// This is the only editable member; the builder does not keep the keyword or the
            /// parentheses.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlWhereClause> where;

            [ExcludeFromCodeCoverage]
            public Builder(SqlFilterClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.where.Value = origin.Where;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => SqlConstants.FilterClause;

            [ExcludeFromCodeCoverage]
            public SqlWhereClause Where
            {
                get { return where.Value; }
                // Null is rejected here, so Where can only be unset if it is never assigned.
                set { where.SetValue(value ?? throw new ArgumentNullException("value", "Where value can't be null."), this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetWhereBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref where);

            [ExcludeFromCodeCoverage]
            public void SetWhereBuilder <TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlWhereClause => where.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.MemberProxy<SqlWhereClause> GetWhereSlot() => CreateMemberProxy<Builder, SqlWhereClause>(this, self => ref self.where);

            /// <summary>
            /// With an origin, the result is a copy of it carrying the builder's where clause.
            /// Otherwise a new clause is emitted with the collected comments, and a null-argument
            /// failure, such as an unset Where, is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SqlFilterClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(where.GetValue(), CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.FilterClause(where.GetValue(), Comments);
                }
                catch (ArgumentNullException nullEx)
                {
                    throw GetMissingMemberException(nullEx);
                }
            }
        }
    }
}
