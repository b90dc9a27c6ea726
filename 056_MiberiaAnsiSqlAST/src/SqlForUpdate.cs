/*
 * Represents a FOR UPDATE-style locking clause of a SELECT body as an immutable syntax node. It
 * holds the For keyword, a required lock strength, an optional Of keyword and an optional
 * expression. The validating constructors reject a null For or LockStrength, while the serializer
 * and error paths use overloads that skip that check. Children are exposed through numbered slots,
 * rebuilt through SqlEmit when copied or replaced, and written and read back in one fixed order.
 * The nested Builder collects changes and then either copies an existing node or asks SqlEmit for
 * a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public class SqlForUpdate : SqlSelectBodyClause
    {
        public readonly SqlKeyword For;
        public readonly SqlLockStrengthBase LockStrength;
        public readonly Option<SqlKeyword> Of;
        public readonly Option<SqlExpr> Expr;
        public const string NodeName = "ForUpdate";
        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, the value that ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723486281375L;

        [ExcludeFromCodeCoverage]
        internal SqlForUpdate(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr)
            : this(MemberValidation(@for, lockStrength) ? @for : null, lockStrength, of, expr, 0)
        { }

        /// <summary>
        /// For is checked before LockStrength, so when both are null the exception names For. Of
        /// and Expr are not checked because an empty Option is a valid value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, SqlLockStrengthBase lockStrength)
        {
            string missingMember = @for == null ? nameof(For) : lockStrength == null ? nameof(LockStrength) : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, $"{nameof(SqlForUpdate)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused _filler argument only separates this overload from the validating one with
        /// the same member types. Callers that pass 0, such as the serializer, skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForUpdate(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, int _filler)
            : base(0)
        {
            For = @for;
            LockStrength = lockStrength;
            Of = of;
            Expr = expr;
        }

        /// <summary>
        /// Performs the same validation as the first constructor, but also records the source
        /// location and passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForUpdate(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, lockStrength) ? @for : null, lockStrength, of, expr)

        { }

        [ExcludeFromCodeCoverage]
        protected SqlForUpdate(ref LocationInfo locationInfo, SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr)
            : base(ref locationInfo, false)
        {
            For = @for;
            LockStrength = lockStrength;
            Of = of;
            Expr = expr;
        }

        /// <summary>
        /// Error-node constructors follow. The location-only overload always passes true for the
        /// error flag, and NodeFactory uses it and the text overload to build error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForUpdate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlForUpdate(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlForUpdate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlForUpdate(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ForUpdate;

        /// <summary>
        /// Slot order is For, LockStrength, Of, Expr, and SlotCount must stay 4 to match; any other
        /// index throws. The Option members fill the slot themselves, so an absent value is handled
        /// by the Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(For);
                case 1:
                    return slot.Fill(LockStrength);
                case 2:
                    return Of.Fill(ref slot);
                case 3:
                    return Expr.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlForUpdate, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member. For of, null keeps Of, true sets the Of
        /// keyword and false clears it; for example, Copy(of: false) gives the same clause with no
        /// Of keyword. The For keyword is always reused, and the result is passed to TrackCopy with
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlForUpdate Copy(SqlLockStrengthBase lockStrength = null, bool? of = null, Option<SqlExpr>? expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlForUpdate result = SqlEmit.Instance.CreateForUpdate(For, lockStrength ?? LockStrength, of.HasValue ? of.Value ? (Option<SqlKeyword>)Keyword.Of : Option.Empty : Of, expr.HasValue ? expr.Value : Expr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, including the optional ones, goes through the replacer context before a new
        /// node is emitted, so For can change here, unlike in Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateForUpdate(ctx.Apply(For), ctx.Apply(LockStrength), ctx.Apply(Of), ctx.Apply(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlForUpdate, Builder>
        {
            protected override SqlForUpdate CreateErrorNode(ref LocationInfo location)
            {
                return new SqlForUpdate(ref location);
            }

            protected override SqlForUpdate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlForUpdate(text);
            }

            public override Builder CreateBuilder(SqlForUpdate node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlForUpdate>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: For, LockStrength, Of,
            /// Expr.
            /// </summary>
            protected override void WriteChildren(SqlForUpdate node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.LockStrength);
                node.Of.Serialize(ctx);
                node.Expr.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized members are not checked for null.
            /// </summary>
            protected override SqlForUpdate CreateObject(SerializerContext ctx)
            {
                return new SqlForUpdate((SqlKeyword)ctx.Read(), (SqlLockStrengthBase)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlForUpdate>
        {
            private Member<SqlLockStrengthBase> lockStrength;
            private bool? of;
            private Member<SqlExpr> expr;

            /// <summary>
            /// Seeds the builder from an existing node. of is set only when the origin has an Of
            /// keyword, and then it is always true. Otherwise it stays null, which Copy treats as
            /// keeping the origin's value.
            /// </summary>
            public Builder(SqlForUpdate origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    lockStrength.Value = origin.LockStrength;
                    if (origin.Of.HasValue)
                    {
                        of = origin.Of.HasValue;
                    }
                    if (origin.Expr.HasValue)
                    {
                        expr.Value = origin.Expr.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.ForUpdate;

            public SqlLockStrengthBase LockStrength
            {
                get => lockStrength.Value;
                // Null is rejected because the node requires a lock strength.
                set => lockStrength.SetValue(value ?? throw new ArgumentNullException("value", "LockStrength value can't be null."), this);
            }
            public TBuilder GetLockStrengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLockStrengthBase where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlLockStrengthBase, TNode, TBuilder>(factory, ref lockStrength);
            }

            public void SetLockStrengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLockStrengthBase
            {
                lockStrength.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLockStrengthBase> GetLockStrengthSlot() => CreateMemberProxy<SqlForUpdate.Builder, SqlLockStrengthBase>(this, static builder => ref builder.lockStrength);

            public bool? Of
            {
                get => of;

                // null means "leave as is" when copying an origin. SetModified is called directly
                // because this member is a plain field rather than a Member.
                set
                {
                    of = value;
                    SetModified();
                }
            }
            public SqlExpr Expr
            {
                get => expr.Value;
                // Unlike LockStrength, null is accepted here because the expression is optional.
                set => expr.SetValue(value, this);
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy<SqlForUpdate.Builder, SqlExpr>(this, static builder => ref builder.expr);

            /// <summary>
            /// With an origin, the node is built by copying it. The copy gets the current lock
            /// strength, and an expression built by a child builder is used before the stored
            /// value. Without an origin, SqlEmit creates a new node carrying the collected
            /// Comments. Any ArgumentNullException for a missing member is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override SqlForUpdate BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(lockStrength.GetValue(), of, expr.Builder?.Build() ?? expr.Value, CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.ForUpdate(lockStrength.GetValue(), of, expr.Builder?.Build() ?? expr.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
