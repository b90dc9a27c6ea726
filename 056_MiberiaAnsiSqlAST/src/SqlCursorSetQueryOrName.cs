/*
 * Wraps an operand that is either a query or a name, held in a Choice with one child slot. The
 * validating constructors reject a Choice whose Value is null, while the serializer builds nodes
 * through the unvalidated filler constructor. Copy treats a Choice whose Kind is default as "not
 * supplied" and keeps the current operand. Builder holds the operand as a plain Choice, a lazily
 * created ChoiceBuilder, or both. At build time the ChoiceBuilder takes precedence, and its result
 * is written back into the plain field.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCursorSetQueryOrName : SqlCompound
    {
        /// <summary>
        /// Holds exactly one of a query or a name; the validating constructors require its Value to
        /// be non-null.
        /// </summary>
        public readonly Choice<ISqlQuery, SqlName> Expr;
        public const string NodeName = "CursorSetQueryOrName";
        static NodeFactory factory;
        const long uniqueKey = 639276723485471587L;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<ISqlQuery, SqlName> expr)
        {
            // The check looks at the wrapped Value rather than the Choice itself, so a Choice that
            // holds no alternative is reported as the missing member "Expr".
            var errorMissing = expr.Value == null
                ? "Expr"
                : null;
            if (errorMissing != null) { throw new ArgumentNullException(errorMissing, $"SqlCursorSetQueryOrName must not contain null members."); }
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal SqlCursorSetQueryOrName(Choice<ISqlQuery, SqlName> expr) : this(MemberValidation(expr) ? expr : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlCursorSetQueryOrName(Choice<ISqlQuery, SqlName> expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : default) { }

        /// <summary>
        /// The unused int separates this signature from the validating internal constructor. This
        /// constructor assigns Expr without any null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorSetQueryOrName(Choice<ISqlQuery, SqlName> expr, int __filler) //...Used to disambiguate the same constructor
            : base(
                0)
        {
            this.Expr = expr;
        }
        /// <summary>
        /// Passes false as the error flag, because this path always carries a real operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorSetQueryOrName(ref LocationInfo locationInfo, Choice<ISqlQuery, SqlName> expr)
            : base(
                ref locationInfo
                , false) 
        {
            this.Expr = expr;
        }
        /// <summary>
        /// Error-node constructor; Expr is left at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorSetQueryOrName(ref LocationInfo locationInfo, bool isError)
            : base(
                ref locationInfo
                , isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlCursorSetQueryOrName(Sequence<PlainAtom> text)
            : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlCursorSetQueryOrName(ref LocationInfo locationInfo)
            : base(
                ref locationInfo 
                , true) { }
        [ExcludeFromCodeCoverage]
        protected SqlCursorSetQueryOrName(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CursorSetQueryOrName;
        /// <summary>
        /// The Choice fills slot 0 with whichever alternative it holds; any other index throws, in
        /// line with SlotCount being 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Expr.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlCursorSetQueryOrName, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCursorSetQueryOrName, Builder>
        {
            protected override SqlCursorSetQueryOrName CreateErrorNode(ref LocationInfo location) => new SqlCursorSetQueryOrName(ref location);
            protected override SqlCursorSetQueryOrName CreateErrorNode(Sequence<PlainAtom> text) => new SqlCursorSetQueryOrName(text);
            public override Builder CreateBuilder(SqlCursorSetQueryOrName node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCursorSetQueryOrName>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The Choice serializes itself. CreateObject reads it back with Choice.Read, casts the
            /// result, and bypasses validation through the filler constructor.
            /// </summary>
            protected override void WriteChildren(SqlCursorSetQueryOrName node, SerializerContext ctx)
            {
                node.Expr.Serialize(ctx);
            }
            protected override SqlCursorSetQueryOrName CreateObject(SerializerContext ctx)
            {
                return new SqlCursorSetQueryOrName(((Choice<ISqlQuery, SqlName>)Choice<ISqlQuery, SqlName>.Read(ctx)), 0);
            }
        }
        /// <summary>
        /// A default Kind means the caller passed no operand. For example, Copy() rebuilds with the
        /// current Expr, while Copy(c) uses c when c.Kind is set. TrackCopy then links the copy to
        /// the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SqlCursorSetQueryOrName Copy(Choice<ISqlQuery, SqlName> expr = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateCursorSetQueryOrName(expr.Kind == default ? Expr : expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Runs the replacer over the whole Choice and rebuilds the node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCursorSetQueryOrName(ctx.Apply(Expr));
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlCursorSetQueryOrName>
            {
                /// <summary>
                /// Last plain operand assigned or taken from the origin; BuildImpl overwrites it
                /// when exprBuilder exists.
                /// </summary>
                private Choice<ISqlQuery, SqlName> expr;
                /// <summary>
                /// Created lazily from expr; it is cleared whenever Expr is set, so a stale builder
                /// cannot override a newer value.
                /// </summary>
                private ChoiceBuilder<ISqlQuery, SqlName> exprBuilder;
                public Builder(SqlCursorSetQueryOrName origin = null) : base(origin) {
                    if (origin != null)
                    {
                        this.expr = origin.Expr;
                    }
                }
                public override int TypeId => SqlConstants.CursorSetQueryOrName;
                /// <summary>
                /// The first access builds a ChoiceBuilder from the current expr. Later edits go
                /// through that builder and are picked up by BuildImpl.
                /// </summary>
                public ChoiceBuilder<ISqlQuery, SqlName> ExprBuilder => exprBuilder ?? (exprBuilder = CreateChoiceBuilder(expr));
                public Choice<ISqlQuery, SqlName> Expr
                {
                    get => expr;
                    set {
                        // A null Value is rejected only when building from scratch. With an origin
                        // the setter accepts it, and the value is still stored, marked modified,
                        // and the cached builder is dropped.
                        if (Origin == null && (object)value.Value == null) { throw new ArgumentNullException(nameof(value), $"Expr value can't be null."); }
                        expr = value;
                        SetModified();
                        exprBuilder = null;
                    }
                }
                /// <summary>
                /// If exprBuilder exists, its result is built and written into expr first. That
                /// operand then goes either into a copy of the origin with the copy token, or into
                /// a fresh node from SqlEmit. In the fresh case an ArgumentNullException becomes a
                /// missing-member exception.
                /// </summary>
                protected override SqlCursorSetQueryOrName BuildImpl()
                {
                    if (Origin != null) return Origin.Copy((exprBuilder != null ? expr = exprBuilder.Build() : expr), CopyTrackerToken);
                    try { return SqlEmit.Instance.CursorSetQueryOrName((exprBuilder != null ? expr = exprBuilder.Build() : expr)); }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
    }
}
