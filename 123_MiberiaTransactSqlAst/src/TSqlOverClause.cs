/*
 * Represents a T-SQL OVER clause as a syntax-tree node with four children in a fixed order: the
 * OVER keyword, an opening parenthesis, an ORDER BY node and a closing parenthesis. The internal
 * constructors check that no child is null, then hand off to protected constructors that only
 * assign fields. Other constructors build error nodes from a location or from raw text. GetSlot
 * exposes the children by index, and the serializer writes and reads them in that same order.
 * Copy, Replace and the nested Builder all produce new nodes through TSqlEmit rather than changing
 * this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlOverClause : TSqlCompound, ISqlPostFunction
    {
		public readonly SqlKeyword Over;
		public readonly SqlPunctuator Lpar;
		public readonly SqlOrderBy OrderBy;
		public readonly SqlPunctuator Rpar;

        public const string NodeName = "OverClause";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723842536720L;

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments, so the null check
        /// happens before the base constructor runs; it either returns true or throws, so the
        /// ternary always passes over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOverClause(SqlKeyword over, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar)
            : this(
                  MemberValidation(over, lpar, orderBy, rpar) ? over : default,
                  lpar,
                  orderBy,
                  rpar,
                  0
            )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword over, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar)
        {
            // Names the first null member in declaration order; if both lpar and rpar are null,
            // the exception names "Lpar".
            var nullMemberName =
                over == null ? "Over" :
                lpar == null ? "Lpar" :
                orderBy == null ? "OrderBy" :
                rpar == null ? "Rpar" :
                null;
            if(nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "TSqlOverClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload from the validating one with the same four
        /// node parameters; it skips validation and passes 0 to base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOverClause(SqlKeyword over, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar, int __filler)
            : base(0)
        {
			Over = over;
			Lpar = lpar;
			OrderBy = orderBy;
			Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the four-argument constructor, but the node keeps the caller's
        /// location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOverClause(SqlKeyword over, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(over, lpar, orderBy, rpar) ? over : default,
                  lpar,
                  orderBy,
                  rpar
             )
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOverClause(ref LocationInfo locationInfo, SqlKeyword over, SqlPunctuator lpar, SqlOrderBy orderBy, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
			Over = over;
			Lpar = lpar;
			OrderBy = orderBy;
			Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOverClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlOverClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: passes isError as true, and the four member fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOverClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOverClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.OverClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 3 match SlotCount and the serializer's order; any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(Over);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(OrderBy);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Creates the shared factory on first access and reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlOverClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TSqlOverClause Copy(SqlOrderBy orderBy = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Only OrderBy can be swapped; passing null keeps the current one, and Over, Lpar and
            // Rpar are reused unchanged.
            var result = TSqlEmit.Instance.CreateOverClause(Over, Lpar, orderBy ?? OrderBy, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through the replacer context, and a fresh node is built from the
            // results.
            return TSqlEmit.Instance.CreateOverClause(
                ctx.Apply(Over),
                ctx.Apply(Lpar),
                ctx.Apply(OrderBy),
                ctx.Apply(Rpar)
);
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlOverClause, Builder>
        {
            protected override TSqlOverClause CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlOverClause(ref location);
            }

            protected override TSqlOverClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlOverClause(text);
            }

            public override Builder CreateBuilder(TSqlOverClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlOverClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlOverClause node, SerializerContext ctx)
            {
                ctx.Write(node.Over);
                ctx.Write(node.Lpar);
                ctx.Write(node.OrderBy);
                ctx.Write(node.Rpar);
            }

            protected override TSqlOverClause CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them; passing 0 selects the
                // non-validating constructor, so deserialized children are not null-checked.
                return new TSqlOverClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlOrderBy)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlOverClause>
        {
            /// <summary>
            /// Only OrderBy is editable here; the keyword and parentheses come from the origin or
            /// from TSqlEmit.OverClause.
            /// </summary>
            private Member<SqlOrderBy> orderBy;

            public Builder(TSqlOverClause origin = default)
                : base(origin)
            {
                // With no origin, orderBy starts empty and must be set before Build, or BuildImpl
                // reports a missing member.
                if(origin != null)
                {
                    orderBy.Value = origin.OrderBy;
                }
            }

            public override int TypeId => TSqlConstants.OverClause;

            public SqlOrderBy OrderBy
            {
                get => orderBy.Value;
                // Null is rejected at assignment rather than at build time.
                set => orderBy.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OrderBy value can't be null."), this);
            }

            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOrderBy
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderBy);
            }
            
            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                return GetOrderByBuilder(SqlOrderBy.Factory);
            }
            
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOrderBy
            {
                orderBy.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                // The lambda returns a ref to this builder's own orderBy field, so the proxy reads
                // and writes the same member as the OrderBy property.
                return CreateMemberProxy(this, (builder) => ref builder.orderBy);
            }

            protected override TSqlOverClause BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy so the original tokens are
                // kept; a nested builder's result takes precedence over a plain value.
                if(Origin != null)
                {
                    return Origin.Copy(orderBy.Builder?.Build() ?? orderBy.Value, CopyTrackerToken);
                }
                // Without an origin, TSqlEmit.OverClause supplies the rest, and an
                // ArgumentNullException, such as when OrderBy was never set, is turned into a
                // missing-member exception.
                try 
                {
                    return TSqlEmit.Instance.OverClause(orderBy.Builder?.Build() ?? orderBy.Value, Comments);
                }
                catch(ArgumentNullException nullEx)
                {
                    throw GetMissingMemberException(nullEx);
                }
            }
        }
    }
}
