/*
 * Defines a syntax-tree node for a window ORDER BY clause. It extends the standard ORDER BY node
 * with an optional RESET keyword, an optional WHEN keyword and an optional expression, placed
 * after the column list. Constructors check the three required members and store the optional
 * ones, and error constructors build placeholder nodes. Six children are exposed in a fixed order,
 * and that same order is used by slot access, replacement, serialization and copying. New nodes
 * come from TdEmit, either directly through Copy and Replace or through the nested Builder, which
 * keeps RESET and WHEN only as flags. A cached NodeFactory hands out builders and error nodes.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;

using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
using SqlAtom = Miberia.AnsiSql.AST.SqlAtom;
using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;
using SqlComma = Miberia.AnsiSql.AST.SqlComma;
using SqlOrderByValue = Miberia.AnsiSql.AST.SqlOrderByValue;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdWindowOrderBy : Miberia.AnsiSql.AST.SqlOrderBy, IT12DataAst
    {
        /// <summary>
        /// Each After attribute names the member just before it, giving the order Columns, Reset,
        /// When, Expression; GetSlot and the Serializer list the children in the same order.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.After("Columns")]
        public readonly global::Zenletia.Common.AST.Option<TdKeyword> Reset;
        [global::Zenletia.Common.AST.Compound.After("Reset")]
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> When;
        [global::Zenletia.Common.AST.Compound.After("When")]
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> Expression;

        public const string NodeName = "WindowOrderBy";
        static readonly global::Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Holds the factory created on the first read of Factory; stays null until then.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Validates first, then hands the node to the protected constructor. The ternary yields
        /// order only when MemberValidation returns true, and it otherwise throws, so validation
        /// runs before the base constructor sees any member.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWindowOrderBy(
            global::Miberia.AnsiSql.AST.SqlKeyword order,
            global::Miberia.AnsiSql.AST.SqlKeyword by,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Zenletia.Common.AST.Option<TdKeyword> reset,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> when,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> expression)
            : this(
                MemberValidation(order, by, columns) ? order : null,
                by,
                columns,
                reset,
                when,
                expression,
                0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword order, global::Miberia.AnsiSql.AST.SqlKeyword by, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> columns)
        {
            // Picks the first null member in declaration order, so if both order and columns are
            // null the exception names "Order" only.
            var error =
                order is null ? "Order"
                : by is null ? "By"
                : columns is null ? "Columns"
                : null;
            if (error != null)
                throw new global::System.ArgumentNullException(error, "TdWindowOrderBy must not contain null members.");
            // Never returns false: every failing case has already thrown, so callers can rely on
            // the ternary always taking its true branch.
            return true;
        }

        /// <summary>
        /// The trailing int has no use in the body; it keeps this signature apart from the internal
        /// constructor that validates, and CreateObject in the Serializer calls this one directly.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWindowOrderBy(
            global::Miberia.AnsiSql.AST.SqlKeyword order,
            global::Miberia.AnsiSql.AST.SqlKeyword by,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Zenletia.Common.AST.Option<TdKeyword> reset,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> when,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> expression,
            int filler)
            : base(order, by, columns, 0)
        {
            // Reading InitToken means the static field, and through it
            // TdLanguageServices.InitToken, is initialized whenever a node is constructed; every
            // constructor repeats this line.
            _ = InitToken;

            this.Reset = reset;
            this.When = when;
            this.Expression = expression;
        }

        /// <summary>
        /// Same validation as the first internal constructor, with a source location passed on to
        /// the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWindowOrderBy(
            global::Miberia.AnsiSql.AST.SqlKeyword order,
            global::Miberia.AnsiSql.AST.SqlKeyword by,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Zenletia.Common.AST.Option<TdKeyword> reset,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> when,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> expression,
            ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(order, by, columns) ? order : null,
                by,
                columns,
                reset,
                when,
                expression)
        {

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWindowOrderBy(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo,
            global::Miberia.AnsiSql.AST.SqlKeyword order,
            global::Miberia.AnsiSql.AST.SqlKeyword by,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Zenletia.Common.AST.Option<TdKeyword> reset,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> when,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr> expression)
            : base(ref locationInfo,
                order,
                by,
                columns)
        {
            _ = InitToken;

            this.Reset = reset;
            this.When = when;
            this.Expression = expression;
        }

        /// <summary>
        /// Builds an error node with no children; the Reset, When and Expression fields keep their
        /// default values.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWindowOrderBy(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdWindowOrderBy(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a location; always marks the node as an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdWindowOrderBy(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWindowOrderBy(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Must equal Builder.TypeId, since both identify the same node kind.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.WindowOrderBy; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Counts Order, By, Columns, Reset, When and Expression; it must stay equal to the
                // number of cases in GetSlot.
                return 6;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            // Slots 0 and 1 are single keywords filled directly, while the sequence and the three
            // options fill the slot themselves, so an empty option can report that it has no
            // content.
            switch (index)
            {
                case 0: return slot.Fill((global::Zenletia.Common.AST.Atom)Order);
                case 1: return slot.Fill((global::Zenletia.Common.AST.Atom)By);
                case 2: return Columns.Fill(ref slot);
                case 3: return Reset.Fill(ref slot);
                case 4: return When.Fill(ref slot);
                case 5: return Expression.Fill(ref slot);
                // Any index outside 0 to 5 throws, for example index 6 even though SlotCount is 6.
                default: throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdWindowOrderBy, Builder> Factory
        {
            // Creates the NodeFactory on the first read and returns the cached one after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds a new node from this one. Order and By are always carried over from this node. A
        /// null argument keeps the current member. For reset and when, true puts in a fresh
        /// standard keyword and false clears the option. For example, Copy(reset: false) gives a
        /// node without RESET but with the same columns, WHEN and expression. An expression
        /// argument holding an empty option removes the expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdWindowOrderBy
            Copy(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> columns = null, global::System.Nullable<bool> reset = default, global::System.Nullable<bool> when = default, global::System.Nullable<global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr>> expression = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateWindowOrderBy(Order, By, columns ?? Columns, reset.HasValue ? (reset.Value ? (global::Zenletia.Common.AST.Option<TdKeyword>)(TdKeyword)Keyword.Reset : (global::Zenletia.Common.AST.Option<TdKeyword>)global::Zenletia.Common.AST.Option.Empty) : Reset, when.HasValue ? (when.Value ? (global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.When : (global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>)global::Zenletia.Common.AST.Option.Empty) : When, expression.HasValue ? expression.Value : Expression);
            // Records the new node as a copy of this one using the given token source, which may
            // be null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes every child, in slot order, through the replacer context and rebuilds the
            // node from the results, so keyword tokens are kept as the context returns them rather
            // than recreated.
            return TdEmit.Instance.CreateWindowOrderBy(ctx.Apply(Order), ctx.Apply(By), ctx.Apply(Columns), ctx.Apply(Reset), ctx.Apply(When), ctx.Apply(Expression));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdWindowOrderBy, Builder>
        {
            protected override TdWindowOrderBy CreateErrorNode(ref LocationInfo location)
            {
                return new TdWindowOrderBy(ref location);
            }

            protected override TdWindowOrderBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdWindowOrderBy(text);
            }

            public override Builder CreateBuilder(TdWindowOrderBy node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Found through its Export attribute as a serializer delegate and identified by uniqueKey.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdWindowOrderBy>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(TdWindowOrderBy node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Order);
                ctx.Write(node.By);
                node.Columns.Serialize(ctx);
                node.Reset.Serialize(ctx);
                node.When.Serialize(ctx);
                node.Expression.Serialize(ctx);
            }

            protected override TdWindowOrderBy CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the two keywords, the column sequence and the three options in write
                // order, then calls the constructor that skips MemberValidation.
                return new TdWindowOrderBy((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx), global::Zenletia.Common.AST.Option<TdKeyword>.Read(ctx), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0);
            }
        }


        const long uniqueKey = 639276723624343113L;

        /// <summary>
        /// Collects members for a new or changed node. RESET and WHEN are held as nullable flags,
        /// not as tokens, so any comments or trivia on those keywords are not kept.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdWindowOrderBy>
        {
            private global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> columns;
            private global::System.Nullable<bool> reset;
            private global::System.Nullable<bool> when;
            private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> expression;

            public Builder(TdWindowOrderBy origin = null)
                : base(origin)
            {
                // A flag is set only when the origin has that keyword, so for an origin without
                // RESET the flag stays null, which Copy reads as "keep the origin's empty Reset".
                if (origin is not null)
                {
                    this.columns = origin.Columns;
                    if (origin.Reset.HasValue)
                        this.reset = origin.Reset.HasValue;
                    if (origin.When.HasValue)
                        this.when = origin.When.HasValue;
                    if (origin.Expression.HasValue)
                        this.expression.Value = origin.Expression.Value;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.WindowOrderBy; }
            }
            /// <summary>
            /// Created lazily from the current columns. Once created, BuildImpl takes its result
            /// instead of the plain columns field.
            /// </summary>
            private SequenceBuilder<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> columnsBuilder = null;
            public SequenceBuilder<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> ColumnsBuilder
            {
                get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns)); }
            }
            /// <summary>
            /// Setting Columns throws away any sequence builder, so the value just assigned is not
            /// overridden by earlier builder edits.
            /// </summary>
            public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlOrderByValue, global::Miberia.AnsiSql.AST.SqlComma> Columns { get { return columns; } set { this.columns = value; SetModified(); this.columnsBuilder = null; } }
            public global::System.Nullable<bool> Reset { get { return reset; } set { this.reset = value; SetModified(); } }
            public global::System.Nullable<bool> When { get { return when; } set { this.when = value; SetModified(); } }
            /// <summary>
            /// The member holds either a value or a nested builder; setting it goes through
            /// SetValue with this builder as owner.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlExpr Expression { get { return expression.Value; } set { expression.SetValue(value, this); } }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a typed builder for the expression, stored in the same member that
                // Expression reads and writes.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                expression.SetBuilder((IAstBuilder<global::Miberia.AnsiSql.AST.SqlExpr>)builder, this);
            }
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetExpressionSlot()
            {
                // Exposes the expression member by reference so callers can read or replace it
                // through the proxy.
                return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, b => ref b.expression);
            }

            protected override TdWindowOrderBy BuildImpl()
            {
                // With an origin, the result is a Copy of it, so Order and By come from the origin
                // and the copy is tracked with this builder's token.
                if (Origin is not null)
                {
                    // For the expression, a nested builder's result is preferred over a plain
                    // value; that result is always wrapped in an option, so the origin's
                    // expression is not kept as it was.
                    return Origin.Copy(columnsBuilder?.Build() ?? columns, reset, when, Option.New(((IBuilder<global::Miberia.AnsiSql.AST.SqlExpr>)expression.Builder)?.Build() ?? expression.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is made from the builder's members and its
                    // comments; keywords not supplied here are left to TdEmit.
                    return TdEmit.Instance.WindowOrderBy(columnsBuilder?.Build() ?? columns, reset, when, ((IBuilder<global::Miberia.AnsiSql.AST.SqlExpr>)expression.Builder)?.Build() ?? expression.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure from node creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
