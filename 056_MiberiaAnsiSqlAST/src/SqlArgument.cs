/*
 * Defines an abstract expression base that only forwards its constructors, and on top of it an
 * argument node made of an optional colon punctuator and a required expression. The argument
 * reports the wrapped expression's value and name when that expression supports them. Internal
 * constructors validate and then delegate to protected assigning ones, and GetSlot exposes the
 * children by index. Copy and Replace emit new nodes through SqlEmit.Instance, a nested Serializer
 * writes and reads the children in a fixed order, and Builder turns its collected edits into a
 * copy of its origin or a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Declares no members of its own. Each constructor forwards to the matching SqlExpr
    /// constructor, and the filler one passes 0.
    /// </summary>
    public abstract class SqlArgumentBase : SqlExpr
    {
        public const string NodeName = "ArgumentBase";

        [ExcludeFromCodeCoverage]
        protected SqlArgumentBase(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlArgumentBase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlArgumentBase(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlArgumentBase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlArgumentBase(PlainAtom node)
            : base(node)
        {
        }
    }

    public class SqlArgument : SqlArgumentBase, ISqlExpressionWithValue, ISqlNamedElement
    {
        /// <summary>
        /// Colon may be empty, while Expr is required and checked for null by the internal
        /// constructors.
        /// </summary>
        public readonly Option<SqlPunctuator> Colon;
        public readonly SqlExpr Expr;

        /// <summary>
        /// True only when Expr itself implements ISqlName, because GetName returns null otherwise.
        /// </summary>
        public bool HasName { get => GetName() != null; }
        protected internal override Precedence Precedence { get => Precedence.Unary; }

        /// <summary>
        /// Returns an empty string, not null, when the wrapped expression carries no value.
        /// </summary>
        public string GetValue() => Expr is ISqlExpressionWithValue n ? n.GetValue() : string.Empty;

        public ISqlName GetName() => this.Expr as ISqlName;

        public override SqlExpr GetExpr() => Expr;

        public const string NodeName = "Argument";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723486204281L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr expr)
        {
            // The missing member is reported under SqlExpr.NodeName rather than under a field
            // name.
            string missing = expr == null ? SqlExpr.NodeName : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlArgument must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// MemberValidation runs first and throws on a null expr. Because it otherwise returns
        /// true, the conditional always passes colon on and the default branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlArgument(Option<SqlPunctuator> colon, SqlExpr expr) : this(MemberValidation(expr) ? colon : default, expr, 0) { }

        /// <summary>
        /// Same check as the constructor above, with the source location carried to the
        /// location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlArgument(Option<SqlPunctuator> colon, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? colon : default, expr) { }

        /// <summary>
        /// Assigns without checks and is also used by the Serializer's CreateObject; the int only
        /// separates this overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlArgument(Option<SqlPunctuator> colon, SqlExpr expr, int __filler)
            : base(0)
        {
            Colon = colon;
            Expr = expr;
        }

        /// <summary>
        /// Passes false as the base error flag, marking a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlArgument(ref LocationInfo locationInfo, Option<SqlPunctuator> colon, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            Colon = colon;
            Expr = expr;
        }

        /// <summary>
        /// These constructors serve error nodes and subclasses: Colon keeps its default and Expr
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlArgument(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlArgument(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SqlConstants.Argument; }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the optional colon and slot 1 the expression, matching SlotCount of 2; any
            // other index throws.
            if (index == 0)
            {
                return Colon.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Expr);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 2; }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlArgument, Builder> Factory
        {
            // Built on first access and cached in the static field.
            get => factory ?? (factory = new NodeFactory());
        }

        /// <summary>
        /// For colon, true adds a fresh colon punctuator, false removes it and null keeps the
        /// current one. A null expr keeps this node's Expr, so Copy(colon: false) on a node with a
        /// colon yields one holding only the same expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlArgument Copy(bool? colon = default, SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlArgument copy = SqlEmit.Instance.CreateArgument(
                colon.HasValue ? (colon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Colon : Option.Empty) : Colon,
                expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context before a new argument is emitted.
            return SqlEmit.Instance.CreateArgument(ctx.Apply<SqlPunctuator>(Colon), ctx.Apply<SqlExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlArgument, Builder>
        {
            protected override SqlArgument CreateErrorNode(ref LocationInfo location)
            {
                return new SqlArgument(ref location);
            }

            protected override SqlArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlArgument(text);
            }

            public override Builder CreateBuilder(SqlArgument node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlArgument>
        {
            public override long Key { get => uniqueKey; }

            protected override void WriteChildren(SqlArgument node, SerializerContext ctx)
            {
                // The colon is written before the expression; CreateObject must read them in the
                // same order.
                node.Colon.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Expr);
            }

            protected override SqlArgument CreateObject(SerializerContext ctx)
            {
                // Goes through the non-validating constructor, with the values in the order they
                // were written.
                return new SqlArgument(Option<SqlPunctuator>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlArgument>
        {
            /// <summary>
            /// Three-state flag: null keeps the origin's colon, while true or false decides it at
            /// build time.
            /// </summary>
            private bool? colon;
            private BaseBuilder.Member<SqlExpr> expr;

            public Builder(SqlArgument origin = null)
                : base(origin)
            {
                // Expr is always copied because it is required. Colon is set to true only when the
                // origin has one, leaving null to mean keep.
                if (origin != null)
                {
                    if (origin.Colon.HasValue)
                    {
                        colon = origin.Colon.HasValue;
                    }
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId { get => SqlConstants.Argument; }

            public bool? Colon
            {
                get => colon;
                set
                {
                    colon = value;
                    SetModified();
                }
            }

            public SqlExpr Expr
            {
                get => expr.Value;
                // A null is rejected here at assignment instead of surfacing later at build time.
                set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates a typed child builder from the factory and binds it to the expr member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's expr field
                // directly.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
            }

            protected override SqlArgument BuildImpl()
            {
                if (Origin != null)
                {
                    // If expr.GetValue() yields null, Copy falls back to the origin's Expr through
                    // its null-coalescing argument.
                    return Origin.Copy(colon, expr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // The argument order differs from CreateArgument: the expression comes first,
                    // then the colon flag and the collected comments. An ArgumentNullException
                    // from the emitter is rethrown as the builder's missing-member exception.
                    return SqlEmit.Instance.Argument(expr.GetValue(), colon, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
