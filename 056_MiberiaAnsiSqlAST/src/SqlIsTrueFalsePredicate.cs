/*
 * Holds the SQL predicate "expression IS [NOT] TRUE/FALSE" as an immutable tree node whose NOT
 * keyword is optional and stored in an Option. Validating constructors require the predicand, the
 * IS keyword and the truth keyword, but accept an empty NOT. The factory makes error nodes that
 * have no members. Slots, Replace and the serializer all visit the four children in source order,
 * with the Option filling or writing its own position. The builder exposes NOT as a nullable bool
 * and the truth keyword as a plain field, and its BuildImpl either copies the origin node or asks
 * SqlEmit for a new predicate.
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
    public class SqlIsTrueFalsePredicate : SqlPredicate
    {
        public const string NodeName = "IsTrueFalsePredicate";

        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723485754295L;

        /// <summary>
        /// Required. Inital value for the member Predicand
        /// </summary>
        public readonly SqlExpr Predicand;
        /// <summary>
        /// Required. Inital value for the member Keyword
        /// </summary>
        public readonly SqlKeyword Is;
        /// <summary>
        /// Optional. Inital value for the member Option`1
        /// </summary>
        public readonly Option<SqlKeyword> Not;
        /// <summary>
        /// Required. Inital value for the member SqlTrueFalseKeyword
        /// </summary>
        public readonly SqlTrueFalseKeyword TrueFalse;

        protected internal override Precedence Precedence => Precedence.Atomic;

        private static NodeFactory factory = null;
        /// <summary>
        /// Returns a factory that creates nodes of type SqlIsTrueFalsePredicate
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlIsTrueFalsePredicate, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Constructors
        /// <summary>
        /// Validation covers only the three required members. Not is an Option and passes through
        /// unchecked, so an empty Option is valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIsTrueFalsePredicate(SqlExpr predicand, SqlKeyword @is, Option<SqlKeyword> not, SqlTrueFalseKeyword trueFalse)
            : this(MemberValidation(predicand, @is, trueFalse) ? predicand : null, @is, not, trueFalse, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr predicand, SqlKeyword @is, SqlTrueFalseKeyword trueFalse)
        {
            // Reports only the first null member in declaration order. For example, with both Is
            // and TrueFalse null, the exception names Is.
            var nullParamName =
                predicand == null ? "Predicand" :
                @is == null ? "Is" :
                trueFalse == null ? "TrueFalse" :
                null;
            if (nullParamName != null)
            {
                throw new ArgumentNullException(nullParamName, "SqlIsTrueFalsePredicate must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields without any null check. The int parameter is never read and only sets
        /// this overload apart from the validating one. The serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIsTrueFalsePredicate(SqlExpr predicand, SqlKeyword @is, Option<SqlKeyword> not, SqlTrueFalseKeyword trueFalse, int __filler)
            : base(0)
        {
            Predicand = predicand;
            Is = @is;
            Not = not;
            TrueFalse = trueFalse;
        }

        /// <summary>
        /// Same validation as the location-less overload, with source location info forwarded by
        /// ref to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIsTrueFalsePredicate(SqlExpr predicand, SqlKeyword @is, Option<SqlKeyword> not, SqlTrueFalseKeyword trueFalse, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(predicand, @is, trueFalse) ? predicand : null, @is, not, trueFalse)
        {
        }

        /// <summary>
        /// Passes false for isError, marking a complete node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIsTrueFalsePredicate(ref LocationInfo locationInfo, SqlExpr predicand, SqlKeyword @is, Option<SqlKeyword> not, SqlTrueFalseKeyword trueFalse)
            : base(ref locationInfo, false)
        {
            Predicand = predicand;
            Is = @is;
            Not = not;
            TrueFalse = trueFalse;
        }

        /// <summary>
        /// Lets a derived type choose the error flag; all four members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIsTrueFalsePredicate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text, with every member left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIsTrueFalsePredicate(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and all members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIsTrueFalsePredicate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIsTrueFalsePredicate(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region Overriden members
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.IsTrueFalsePredicate;

        /// <summary>
        /// Slot 2 is filled through the Option rather than slot.Fill, because NOT may be absent.
        /// SlotCount stays 4 either way, and any index outside 0 to 3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Predicand);
                case 1: return slot.Fill(Is);
                case 2: return Not.Fill(ref slot);
                case 3: return slot.Fill(TrueFalse);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion

        #region Public Members
        /// <summary>
        /// Creates a new instance of this node, using any the specified params
        /// or using this instance's corresponding properties' values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlIsTrueFalsePredicate Copy(SqlExpr predicand = null, bool? not = null, SqlTrueFalseKeyword trueFalse = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The not argument has three states. Null keeps the current NOT, true inserts a
            // Keyword.Not keyword, and false gives Option.Empty. For example, Copy(not: false) on
            // "x IS NOT TRUE" gives "x IS TRUE". For the predicand and the truth keyword, null
            // keeps the current value, and Is always carries over.
            var result = SqlEmit.Instance.CreateIsTrueFalsePredicate(
                predicand ?? Predicand,
                Is,
                not == null ? Not : not.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Not : Option.Empty,
                trueFalse ?? TrueFalse);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four children, including Is and the optional Not, pass through the replacer
            // context in slot order, whereas Copy never replaces Is.
            return SqlEmit.Instance.CreateIsTrueFalsePredicate(
                ctx.Apply<SqlExpr>(Predicand),
                ctx.Apply<SqlKeyword>(Is),
                ctx.Apply<SqlKeyword>(Not),
                ctx.Apply<SqlTrueFalseKeyword>(TrueFalse));
        }

        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIsTrueFalsePredicate, Builder>
        {
            protected override SqlIsTrueFalsePredicate CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIsTrueFalsePredicate(ref location);
            }

            protected override SqlIsTrueFalsePredicate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIsTrueFalsePredicate(text);
            }

            public override Builder CreateBuilder(SqlIsTrueFalsePredicate node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlIsTrueFalsePredicate>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Not writes itself through the Option. CreateObject reads it back with
            /// Option&lt;SqlKeyword&gt;.Read at the same third position, so the order of the two
            /// methods must match.
            /// </summary>
            protected override void WriteChildren(SqlIsTrueFalsePredicate node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Predicand);
                ctx.Write<SqlKeyword>(node.Is);
                node.Not.Serialize(ctx);
                ctx.Write<SqlTrueFalseKeyword>(node.TrueFalse);
            }

            protected override SqlIsTrueFalsePredicate CreateObject(SerializerContext ctx)
            {
                // The trailing 0 picks the unvalidated constructor, so deserialized members are
                // not null-checked.
                return new SqlIsTrueFalsePredicate(
                    (SqlExpr)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlTrueFalseKeyword)ctx.Read(),
                    0);
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIsTrueFalsePredicate>
        {
            /// <summary>
            /// Loads the origin's members. The not field becomes true only when the origin has a
            /// NOT and otherwise stays null, which Copy in BuildImpl treats as "keep the origin's
            /// value".
            /// </summary>
            public Builder(SqlIsTrueFalsePredicate origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    predicand.Value = origin.Predicand;
                    if (origin.Not.HasValue)
                    {
                        not = new bool?(origin.Not.HasValue);
                    }
                    trueFalse = origin.TrueFalse;
                }
            }

            public override int TypeId => SqlConstants.IsTrueFalsePredicate;

            #region Builder for Predicand
            private Member<SqlExpr> predicand;
            /// <summary>
            /// Required.
            /// </summary>
            public SqlExpr Predicand
            {
                get
                {
                    return predicand.Value;
                }
                set
                {
                    predicand.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Predicand value can't be null."), this);
                }
            }
            public TBuilder GetPredicandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref predicand);
            }

            public void SetPredicandBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                predicand.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetPredicandSlot()
            {
                return CreateMemberProxy(this, x => ref x.predicand);
            }

            #endregion
            #region Members for Not
            /// <summary>
            /// Three states used by BuildImpl: null leaves the origin's NOT unchanged (or is passed
            /// as null to SqlEmit when there is no origin), true requests NOT, and false removes
            /// it.
            /// </summary>
            private bool? not;
            /// <summary>
            /// Optional.
            /// </summary>
            public bool? Not
            {
                get
                {
                    return not;
                }
                set
                {
                    not = value;
                    SetModified();
                }
            }
            #endregion
            #region Members for TrueFalse
            private SqlTrueFalseKeyword trueFalse;
            /// <summary>
            /// Required.
            /// </summary>
            public SqlTrueFalseKeyword TrueFalse
            {
                get
                {
                    return trueFalse;
                }
                set
                {
                    // Null is rejected only when the builder has no origin. With an origin, null
                    // is stored, and Copy then keeps the origin's TrueFalse.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "TrueFalse value can't be null.");
                    }
                    trueFalse = value;
                    SetModified();
                }
            }
            #endregion
            /// <summary>
            /// With an origin, Copy receives the predicand, not and trueFalse, and a null for any
            /// of them keeps the origin's value. Without an origin, SqlEmit gets the same values
            /// plus the builder's comments. Note that SqlEmit takes trueFalse before not, while
            /// Copy takes not first.
            /// </summary>
            protected override SqlIsTrueFalsePredicate BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        predicand.GetValue(),
                        not,
                        trueFalse,
                        this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.IsTrueFalsePredicate(
                        predicand.GetValue(),
                        trueFalse,
                        not,
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A required member missing at build time shows up as ArgumentNullException
                    // and is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
