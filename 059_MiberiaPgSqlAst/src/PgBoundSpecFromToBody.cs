// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// The parenthesized bound list of a FROM ... TO partition bound.
    /// </summary>
    public class PgBoundSpecFromToBody : PgCompound
    {
        /// <summary>
        /// Lpar, Expr and Rpar are all required, and each validating constructor checks them.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The bound expressions, with SqlComma separators between them.
        /// </summary>
        public readonly Sequence<PgBoundExpr, SqlComma> Expr;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "BoundSpecFromToBody";

        /// <summary>
        /// The static constructor reads PgLanguageServices.InitToken into this field, so
        /// PgLanguageServices initializes before any instance. Each constructor reads it again.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// The Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723742916435L;
        /// <summary>
        /// Made on the first access to Factory and kept.
        /// </summary>
        private static NodeFactory factory;

        static PgBoundSpecFromToBody()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// The check runs inside the constructor initializer and either passes lpar through or
        /// throws, so default is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBoundSpecFromToBody(SqlPunctuator lpar, Sequence<PgBoundExpr, SqlComma> expr, SqlPunctuator rpar)
            : this(MemberValidation(lpar, expr, rpar) ? lpar : default, expr, rpar, 0)
        {
        }

        /// <summary>
        /// Members are tested as Lpar, Expr, Rpar, and the first null one names the
        /// ArgumentNullException. For example, a null expr with a null rpar reports "Expr".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<PgBoundExpr, SqlComma> expr, SqlPunctuator rpar)
        {
            string fieldName =
                lpar == null ? "Lpar" :
                expr == null ? "Expr" :
                rpar == null ? "Rpar" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgBoundSpecFromToBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only separates this overload from the validating one. It stores all three
        /// members unchecked and serves the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundSpecFromToBody(SqlPunctuator lpar, Sequence<PgBoundExpr, SqlComma> expr, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            _ = InitToken;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
        }

        /// <summary>
        /// Validates all three, then chains to the protected overload ordered with the location
        /// first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBoundSpecFromToBody(SqlPunctuator lpar, Sequence<PgBoundExpr, SqlComma> expr, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, expr, rpar) ? lpar : default, expr, rpar)
        {
        }

        /// <summary>
        /// Passing false makes this a regular node with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundSpecFromToBody(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<PgBoundExpr, SqlComma> expr, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
        }

        /// <summary>
        /// All members stay null; the caller picks the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundSpecFromToBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Raw-text error node used by NodeFactory, with no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBoundSpecFromToBody(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node: the flag is true and all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBoundSpecFromToBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundSpecFromToBody(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same id as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.BoundSpecFromToBody;

        /// <summary>
        /// Slots are the opening punctuator, the sequence and the closing punctuator, and the
        /// sequence fills its own slot. SlotCount of 3 must match these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return Expr.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<PgBoundSpecFromToBody, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only Expr can be replaced, and null keeps it. The parentheses always come from this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBoundSpecFromToBody Copy(Sequence<PgBoundExpr, SqlComma> expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateBoundSpecFromToBody(Lpar, expr ?? Expr, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to all three members, parentheses included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateBoundSpecFromToBody(ctx.Apply(Lpar), ctx.Apply(Expr), ctx.Apply(Rpar));
        }

        /// <summary>
        /// Supplies error nodes from the location and text constructors, and seeds a Builder from a
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgBoundSpecFromToBody, Builder>
        {
            protected override PgBoundSpecFromToBody CreateErrorNode(ref LocationInfo location) => new PgBoundSpecFromToBody(ref location);

            protected override PgBoundSpecFromToBody CreateErrorNode(Sequence<PlainAtom> text) => new PgBoundSpecFromToBody(text);

            public override Builder CreateBuilder(PgBoundSpecFromToBody node) => new Builder(node);
        }

        /// <summary>
        /// Exported for MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgBoundSpecFromToBody>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Lpar, the sequence, then Rpar. Left-to-right argument evaluation makes
            /// CreateObject read them back in the same order.
            /// </summary>
            protected override void WriteChildren(PgBoundSpecFromToBody node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Expr.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override PgBoundSpecFromToBody CreateObject(SerializerContext ctx)
            {
                // Builds through the unchecked constructor. A value of the wrong type makes the
                // cast throw InvalidCastException.
                return new PgBoundSpecFromToBody((SqlPunctuator)ctx.Read(), Sequence<PgBoundExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgBoundSpecFromToBody>
        {
            /// <summary>
            /// Holds the sequence itself rather than a Member, so no child builder can stand in for
            /// it. The parentheses have no builder field.
            /// </summary>
            private Sequence<PgBoundExpr, SqlComma> expr;

            public Builder(PgBoundSpecFromToBody origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The builder starts from the origin's sequence.
                    expr = origin.Expr;
                }
            }

            public override int TypeId => PgConstants.BoundSpecFromToBody;

            public Sequence<PgBoundExpr, SqlComma> Expr
            {
                get => this.expr;
                // SetModified is called on every assignment, including an assignment of the same
                // value.
                set { this.expr = value; SetModified(); }
            }

            /// <summary>
            /// With an origin, Copy keeps its parentheses, and a null sequence keeps its Expr as
            /// well. Without one, PgEmit receives only the sequence and Comments. An
            /// ArgumentNullException becomes the exception GetMissingMemberException returns.
            /// </summary>
            protected override PgBoundSpecFromToBody BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(expr, CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.BoundSpecFromToBody(expr, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
