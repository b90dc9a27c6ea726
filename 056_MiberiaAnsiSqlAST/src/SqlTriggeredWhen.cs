/*
 * Represents a trigger's WHEN condition: the WHEN keyword, a left parenthesis, a condition
 * expression and a right parenthesis, exposed as four slots in source order. Internal constructors
 * reject any null part before chaining to protected constructors that store them; the serializer
 * and the error factory skip that check. Copy can swap only the condition, and Replace sends all
 * four parts through a replacer context. The Builder edits only the condition and takes the
 * keyword and parentheses from Origin when editing an existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlTriggeredWhen : SqlCompound
    {
        public readonly SqlKeyword When;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Condition;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "TriggeredWhen";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486515968L;

        [ExcludeFromCodeCoverage]
        internal SqlTriggeredWhen(SqlKeyword @when, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar)
            : this(MemberValidation(@when, lpar, condition, rpar) ? @when : null, lpar, condition, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @when, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar)
        {
            // Members are checked in source order and only the first null one is reported; with
            // lpar and rpar both null, ParamName is "Lpar".
            string missingMember = @when is null ? "When"
                : lpar is null ? "Lpar"
                : condition is null ? "Condition"
                : rpar is null ? "Rpar"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlTriggeredWhen must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload. It assigns all four parts without checks,
        /// and it is the serializer's path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTriggeredWhen(SqlKeyword @when, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            When = @when;
            Lpar = lpar;
            Condition = condition;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SqlTriggeredWhen(SqlKeyword @when, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@when, lpar, condition, rpar) ? @when : null, lpar, condition, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggeredWhen(ref LocationInfo locationInfo, SqlKeyword @when, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            When = @when;
            Lpar = lpar;
            Condition = condition;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggeredWhen(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTriggeredWhen(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location: isError is fixed to true and all four parts stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTriggeredWhen(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggeredWhen(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TriggeredWhen; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order matches both source order and the serializer's write order. Tokens fill
            // slots as atoms and the condition fills its slot as a compound. An index of 4 or
            // above, or a negative index, throws.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)When);
                case 1:
                    return slot.Fill((Atom)Lpar);
                case 2:
                    return slot.Fill((ICompound)Condition);
                case 3:
                    return slot.Fill((Atom)Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlTriggeredWhen, Builder> Factory
        {
            // Created on first use and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlTriggeredWhen Copy(SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the condition can be replaced; this node's WHEN keyword and both parentheses
            // are reused, and null keeps the current condition.
            SqlTriggeredWhen copy = SqlEmit.Instance.CreateTriggeredWhen(When, Lpar, condition ?? Condition, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four parts pass through the replacer context, so the keyword or parentheses can
            // change here, unlike in Copy.
            return SqlEmit.Instance.CreateTriggeredWhen(ctx.Apply<SqlKeyword>(When), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlExpr>(Condition), ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlTriggeredWhen, Builder>
        {
            /// <summary>
            /// An error node either marks a location or wraps raw text; neither kind fills the four
            /// parts.
            /// </summary>
            protected override SqlTriggeredWhen CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTriggeredWhen(ref location);
            }

            protected override SqlTriggeredWhen CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTriggeredWhen(text);
            }

            public override Builder CreateBuilder(SqlTriggeredWhen node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTriggeredWhen>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlTriggeredWhen node, SerializerContext ctx)
            {
                // Write order must match CreateObject's read order: keyword, left parenthesis,
                // condition, right parenthesis.
                ctx.Write<SqlKeyword>(node.When);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlExpr>(node.Condition);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override SqlTriggeredWhen CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four Read calls consume the stream
                // in the order it was written. A type mismatch fails at the cast.
                return new SqlTriggeredWhen((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTriggeredWhen>
        {
            /// <summary>
            /// Only the condition can be edited; the keyword and parentheses have no builder
            /// members.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> condition;

            public Builder(SqlTriggeredWhen origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the condition, so an unchanged builder rebuilds with the same
                    // condition.
                    condition.Value = origin.Condition;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TriggeredWhen; }
            }

            public SqlExpr Condition
            {
                get { return condition.Value; }
                // A null condition is rejected at assignment, before any build takes place.
                set { condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this); }
            }

            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref so the shared builder code can store a newly created
                // child builder in this field.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref condition);
            }

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                condition.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetConditionSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own member.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.condition);
            }

            protected override SqlTriggeredWhen BuildImpl()
            {
                // With an Origin, the result is its copy with the current condition and this
                // builder's tracker token. Otherwise SqlEmit.Instance receives only the condition
                // and Comments, and an ArgumentNullException is turned into a missing-member
                // exception.
                if (Origin != null)
                {
                    return Origin.Copy(condition.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.TriggeredWhen(condition.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
