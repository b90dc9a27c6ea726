/*
 * Holds an SQL interval expression as an immutable tree node with five children: an INTERVAL
 * keyword, an opening parenthesis, an inner expression, a closing parenthesis and an interval
 * qualifier. Nodes come from validating constructors that reject any null member, or from the
 * nested factory as error nodes that carry only a location or raw text. Tree walks read the
 * children through numbered slots in source order, and the nested serializer writes and reads them
 * in that same order. The builder can change only the inner expression and the qualifier. The
 * keyword and both parentheses are either carried over from an existing node by Copy or left out
 * of the SqlEmit call when building from scratch.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlIntervalExpr : SqlExpr
    {
        public const string NodeName = "IntervalExpr";

        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723485752025L;

        /// <summary>
        /// Required. Inital value for the member Keyword
        /// </summary>
        public readonly SqlKeyword Interval;
        /// <summary>
        /// Required. Inital value for the member PunctuatorMetadata
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Required. Inital value for the member Expression
        /// </summary>
        public readonly SqlExpr Expr;
        /// <summary>
        /// Required. Inital value for the member PunctuatorMetadata
        /// </summary>
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Required. Inital value for the member SqlIntervalQualifier
        /// </summary>
        public readonly SqlIntervalQualifier IntervalQualifier;

        /// <summary>
        /// Reported as atomic because the node's text is closed off by the INTERVAL keyword and its
        /// own parentheses.
        /// </summary>
        protected internal override Precedence Precedence => Precedence.Atomic;

        /// <summary>
        /// Filled on the first read of Factory and then reused for later reads.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returns a factory that creates nodes of type SqlIntervalExpr
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlIntervalExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the argument list of the chained call, so a null member
        /// throws ArgumentNullException before any field is assigned. The ternary always yields
        /// interval, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIntervalExpr(SqlKeyword interval, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, SqlIntervalQualifier intervalQualifier)
            : this(MemberValidation(interval, lpar, expr, rpar, intervalQualifier) ? interval : null, lpar, expr, rpar, intervalQualifier, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword interval, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, SqlIntervalQualifier intervalQualifier)
        {
            // Picks the name of the first null member in declaration order, so only the earliest
            // one is reported. For example, with both Lpar and Expr null, the exception names
            // Lpar.
            var nullParamName =
                interval == null ? "Interval" :
                lpar == null ? "Lpar" :
                expr == null ? "Expr" :
                rpar == null ? "Rpar" :
                intervalQualifier == null ? "IntervalQualifier" :
                null;
            if (nullParamName != null)
            {
                throw new ArgumentNullException(nullParamName, "SqlIntervalExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields without any null check. The int parameter is never read; it only gives
        /// this overload a signature distinct from the validating one. The serializer's
        /// CreateObject calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalExpr(SqlKeyword interval, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, SqlIntervalQualifier intervalQualifier, int __filler)
            : base(0)
        {
            Interval = interval;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
            IntervalQualifier = intervalQualifier;
        }

        /// <summary>
        /// Same validation as the location-less overload, but the node also receives source
        /// location info, passed by ref to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIntervalExpr(SqlKeyword interval, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, SqlIntervalQualifier intervalQualifier, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(interval, lpar, expr, rpar, intervalQualifier) ? interval : null, lpar, expr, rpar, intervalQualifier)
        {
        }

        /// <summary>
        /// Passes false for isError, so a node built with all its members is not marked as an error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalExpr(ref LocationInfo locationInfo, SqlKeyword interval, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, SqlIntervalQualifier intervalQualifier)
            : base(ref locationInfo, false)
        {
            Interval = interval;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
            IntervalQualifier = intervalQualifier;
        }

        /// <summary>
        /// Lets a derived type choose the error flag; all five members stay null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text, with every member left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIntervalExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and every member stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIntervalExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalExpr(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Overriden members
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.IntervalExpr;

        /// <summary>
        /// Maps indexes 0 to 4 to the children in source order: INTERVAL, '(', expression, ')',
        /// qualifier. The mapping must agree with SlotCount, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Interval);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Expr);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(IntervalQualifier);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        #endregion

        #region Public Members
        /// <summary>
        /// Creates a new instance of this node, using any the specified params
        /// or using this instance's corresponding properties' values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlIntervalExpr Copy(SqlExpr expr = null, SqlIntervalQualifier intervalQualifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the expression and the qualifier can be replaced. A null argument keeps the
            // current value, so Copy cannot clear them, and Interval, Lpar and Rpar always carry
            // over unchanged.
            var result = SqlEmit.Instance.CreateIntervalExpr(
                Interval,
                Lpar,
                expr ?? Expr,
                Rpar,
                intervalQualifier ?? IntervalQualifier);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every child is passed through the replacer context, including the
            // keyword and both punctuators, and the node is rebuilt from the results in slot
            // order.
            return SqlEmit.Instance.CreateIntervalExpr(
                ctx.Apply<SqlKeyword>(Interval),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlExpr>(Expr),
                ctx.Apply<SqlPunctuator>(Rpar),
                ctx.Apply<SqlIntervalQualifier>(IntervalQualifier));
        }

        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIntervalExpr, Builder>
        {
            /// <summary>
            /// Error nodes made by the factory use the member-less constructors, so callers must
            /// not expect any child to be set on them.
            /// </summary>
            protected override SqlIntervalExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIntervalExpr(ref location);
            }

            protected override SqlIntervalExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIntervalExpr(text);
            }

            public override Builder CreateBuilder(SqlIntervalExpr node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlIntervalExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in exactly this
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlIntervalExpr node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Interval);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlExpr>(node.Expr);
                ctx.Write<SqlPunctuator>(node.Rpar);
                ctx.Write<SqlIntervalQualifier>(node.IntervalQualifier);
            }

            protected override SqlIntervalExpr CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the unvalidated constructor, so a node is rebuilt from
                // whatever was read, with no null checks.
                return new SqlIntervalExpr(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlIntervalQualifier)ctx.Read(),
                    0);
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIntervalExpr>
        {
            /// <summary>
            /// When started from an existing node, only Expr and IntervalQualifier are loaded. The
            /// keyword and punctuators come back later, through Origin.Copy in BuildImpl.
            /// </summary>
            public Builder(SqlIntervalExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                    intervalQualifier.Value = origin.IntervalQualifier;
                }
            }

            public override int TypeId => SqlConstants.IntervalExpr;

            #region Builder for Expr
            private Member<SqlExpr> expr;
            /// <summary>
            /// Required.
            /// </summary>
            public SqlExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Rejects null, so a member that has been set can be replaced but never
                    // cleared.
                    expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
                }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member field is passed by ref so that GetBuilder can update this builder's
                // own field instead of a copy of it.
                return (this as IBaseBuilder).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The lambda returns the field by ref, so the proxy works on this builder's stored
                // member rather than a copy.
                return CreateMemberProxy(this, x => ref x.expr);
            }

            #endregion
            #region Builder for IntervalQualifier
            private Member<SqlIntervalQualifier> intervalQualifier;
            /// <summary>
            /// Required.
            /// </summary>
            public SqlIntervalQualifier IntervalQualifier
            {
                get
                {
                    return intervalQualifier.Value;
                }
                set
                {
                    intervalQualifier.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IntervalQualifier value can't be null."), this);
                }
            }
            public TBuilder GetIntervalQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIntervalQualifier
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder<SqlIntervalQualifier, TNode, TBuilder>(factory, ref intervalQualifier);
            }

            public void SetIntervalQualifierBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIntervalQualifier
            {
                intervalQualifier.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIntervalQualifier> GetIntervalQualifierSlot()
            {
                return CreateMemberProxy(this, x => ref x.intervalQualifier);
            }

            #endregion
            /// <summary>
            /// Builds in one of two ways. With an origin, Copy keeps the origin's keyword and
            /// punctuators and swaps in the builder's expression and qualifier. Without one,
            /// SqlEmit's IntervalExpr receives the expression, the qualifier and the builder's
            /// comments.
            /// </summary>
            protected override SqlIntervalExpr BuildImpl()
            {
                if (Origin != null)
                {
                    // If a nested qualifier builder is attached, its Build result is used first;
                    // the stored Value is used only when there is no such builder or its result is
                    // null.
                    return Origin.Copy(
                        expr.GetValue(),
                        (intervalQualifier.Builder as IBuilder<SqlIntervalQualifier>)?.Build() ?? intervalQualifier.Value,
                        this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.IntervalExpr(
                        expr.GetValue(),
                        (intervalQualifier.Builder as IBuilder<SqlIntervalQualifier>)?.Build() ?? intervalQualifier.Value,
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing required member surfaces from SqlEmit as ArgumentNullException and
                    // is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
