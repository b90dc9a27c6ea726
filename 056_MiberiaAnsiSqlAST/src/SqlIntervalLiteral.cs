/*
 * Represents an SQL INTERVAL literal as a node holding the INTERVAL keyword, an optional sign, the
 * literal text inherited from SqlLiteralExpr and an optional interval qualifier. The internal
 * constructors check that the keyword and literal are non-null, then hand off to protected
 * constructors that only store fields. Child order is fixed as Interval, Sign, Literal,
 * IntervalQualifier, and GetSlot, the serializer's write and read, and Replace all follow it, so
 * they must change together. Copies and rebuilt nodes are produced by SqlEmit.Instance, and the
 * nested Builder collects edited members and then either copies an origin node or emits a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Functions & Expressions")]
    [GrammarElement("INTERVAL")]
    public class SqlIntervalLiteral : SqlLiteralExpr, Interfaces.ISqlIntervalLiteral
    {
        /// <summary>
        /// Member for the <see cref="Interval"/> property.
        /// </summary>
        [First]
        public readonly SqlKeyword Interval;

        /// <summary>
        /// Member for the <see cref="Sign"/> property.
        /// </summary>
        [After("Interval")]
        public readonly Option<SqlSign> Sign;

        /// <summary>
        /// Gets the value of the <see cref="Sign"/> property.
        /// </summary>
        public SqlSign GetSign() => Sign.Value;

        /// <summary>
        /// Gets the value of the <see cref="Literal"/> property.
        /// </summary>
        public new string GetStringRepresentation() => Literal.Text;

        /// <summary>
        /// Member for the <see cref="IntervalQualifier"/> property.
        /// </summary>
        [Last]
        public readonly Option<SqlIntervalQualifier> IntervalQualifier;

        /// <summary>
        /// Gets the value of the <see cref="IntervalQualifier"/> property.
        /// </summary>
        public SqlIntervalQualifier GetIntervalQualifier() => IntervalQualifier.Value;

        /// <summary>
        /// Validation runs inside the constructor initializer, so it happens before any field is
        /// stored. MemberValidation either throws or returns true, so the conditional always passes
        /// interval through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIntervalLiteral(
              SqlKeyword interval
            , Option<SqlSign> sign
            , SqlLiteral literal
            , Option<SqlIntervalQualifier> intervalQualifier
            ) : this(
            MemberValidation(interval, literal) ? interval : null,
            sign,
            literal,
            intervalQualifier,
            0)
        {
        }

        /// <summary>
        /// Stores members without any null check. The trailing int is unused and only separates
        /// this overload from the validating one with the same four leading parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalLiteral(
              SqlKeyword interval
            , Option<SqlSign> sign
            , SqlLiteral literal
            , Option<SqlIntervalQualifier> intervalQualifier
            , int __filler
            ) : base(literal, 0)
        {
            this.Interval = interval;
            this.Sign = sign;
            this.IntervalQualifier = intervalQualifier;
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checking Interval before
        /// Literal. Sign and IntervalQualifier are Options and are not checked. It returns true
        /// only so it can sit inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private static bool MemberValidation(
              SqlKeyword interval
            , SqlLiteral literal
            )
        {
            // With both arguments null, paramName becomes "Interval", so only the first missing
            // member is reported.
            var paramName =
                  interval is null ? nameof(Interval) :
                  literal is null ? nameof(Literal) :
                  default;
            if (paramName != default)
            {
                throw new ArgumentNullException(paramName, $"{nameof(SqlIntervalLiteral)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Same check as the four-argument constructor, but it also carries source location, which
        /// it passes on to the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIntervalLiteral(
              SqlKeyword interval
            , Option<SqlSign> sign
            , SqlLiteral literal
            , Option<SqlIntervalQualifier> intervalQualifier
            , ref LocationInfo locationInfo) : this(
              ref locationInfo,
              MemberValidation(interval, literal) ? interval : null,
              sign,
              literal,
              intervalQualifier
            )
        {
        }

        /// <summary>
        /// The base SqlLiteralExpr constructor stores the literal and marks the node as not an
        /// error; the remaining members are stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalLiteral(
              ref LocationInfo locationInfo
            , SqlKeyword interval
            , Option<SqlSign> sign
            , SqlLiteral literal
            , Option<SqlIntervalQualifier> intervalQualifier
            ) : base(ref locationInfo, literal)
        {
            this.Interval = interval;
            this.Sign = sign;
            this.IntervalQualifier = intervalQualifier;
        }

        /// <summary>
        /// Leaves every member at its default, with the error flag chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text and used by NodeFactory; Interval, Sign, Literal and
        /// IntervalQualifier all stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIntervalLiteral(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, used by NodeFactory; it passes true as the base's error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlIntervalLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalLiteral(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Same id as Builder.TypeId, so a node and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.IntervalLiteral;

        /// <summary>
        /// Maps a child index to a member in source order. The two Option members fill the slot
        /// through their own Fill method, so an absent sign or qualifier is handled there and not
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Interval);
                case 1: return Sign.Fill(ref slot);
                case 2: return slot.Fill(Literal);
                case 3: return IntervalQualifier.Fill(ref slot);
            }

            // Any index outside 0 to 3, negative ones included, lands here, so SlotCount must stay
            // 4 to match the cases.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Node name for serialized representation.
        /// </summary>
        public const string NodeName = "IntervalLiteral";

        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlIntervalLiteral, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Cache behind the Factory property, filled on first access.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key to tie serialized data to this node type, so data written
        /// under one value is not matched to this serializer under another.
        /// </summary>
        const long uniqueKey = 639276723486000246L;

        /// <summary>
        /// Creates error nodes from a location or from raw text, and wraps an existing node in a
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<SqlIntervalLiteral, Builder>
        {
            protected override SqlIntervalLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIntervalLiteral(ref location);
            }

            protected override SqlIntervalLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIntervalLiteral(text);
            }

            public override Builder CreateBuilder(SqlIntervalLiteral node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate, so a MEF composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlIntervalLiteral>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order. Each Option serializes itself, so CreateObject
            /// must read them back with Option.Read in exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlIntervalLiteral node, SerializerContext ctx)
            {
                ctx.Write(node.Interval);
                node.Sign.Serialize(ctx);
                ctx.Write(node.Literal);
                node.IntervalQualifier.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds the node through the protected filler constructor, so deserialized nodes
            /// skip MemberValidation.
            /// </summary>
            protected override SqlIntervalLiteral CreateObject(SerializerContext ctx)
            {
                return new SqlIntervalLiteral(
                      (SqlKeyword)ctx.Read() /*Interval*/
                    , Option<SqlSign>.Read(ctx) /*Sign*/
                    , (SqlLiteral)ctx.Read() /*Literal*/
                    , Option<SqlIntervalQualifier>.Read(ctx) /*IntervalQualifier*/
                    , 0);
            }
        }

        #region Copy
        /// <summary>
        /// Overrides the hook that SqlLiteralExpr.Copy calls. It routes through this class's Copy,
        /// so an interval node copies as an interval node, keeping Interval, Sign and
        /// IntervalQualifier and replacing only the literal when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            var newLiteral = literal;
            var trackerToken = trackerTokenSource;
            return Copy(
                literal: newLiteral,
                trackerTokenSource: trackerToken
            );
        }

        /// <summary>
        /// A null argument means keep the current member. Because the Options are nullable,
        /// Copy(sign: default) keeps Sign, while passing an Option that holds no value produces a
        /// node without a sign. Interval is always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SqlIntervalLiteral Copy(
              Option<SqlSign>? sign = default
            , SqlLiteral literal = null
            , Option<SqlIntervalQualifier>? intervalQualifier = default
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
            )
        {

            var newIntervalLiteral = SqlEmit.Instance.CreateIntervalLiteral(
                  Interval
                , sign.HasValue ? sign.Value : Sign
                , literal is null ? Literal : literal
                , intervalQualifier.HasValue ? intervalQualifier.Value : IntervalQualifier
                );
            // Records the new node as a copy through the tracker source before returning it.
            TrackCopy(newIntervalLiteral, trackerTokenSource);
            return newIntervalLiteral;
        }

        /// <summary>
        /// Rebuilds the node with each member passed through the replacer context, in the same
        /// order as GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Interval goes through the context too, so a replacement keyword is picked up here,
            // unlike in Copy.
            return SqlEmit.Instance.CreateIntervalLiteral(
                  ctx.Apply(this.Interval)
                , ctx.Apply(this.Sign)
                , ctx.Apply(this.Literal)
                , ctx.Apply(this.IntervalQualifier)
                );
        }

        #endregion

        /// <summary>
        /// Node builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIntervalLiteral>
        {
            /// <summary>
            /// Seeds the builder from an existing node. Sign and IntervalQualifier are set only
            /// when present, and the literal is copied as is.
            /// </summary>
            public Builder(SqlIntervalLiteral origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Sign.HasValue)
                    {
                        // Writes the member's value directly instead of going through the Sign
                        // setter and its SetValue call.
                        sign.Value = origin.Sign.Value;
                    }

                    literal = origin.Literal;

                    if (origin.IntervalQualifier.HasValue)
                    {
                        intervalQualifier.Value = origin.IntervalQualifier.Value;
                    }
                }
            }

            /// <summary>
            /// Must equal the node's AstType.
            /// </summary>
            public override int TypeId => SqlConstants.IntervalLiteral;

            /// <summary>
            /// Holds either a plain value or a nested builder. BuildImpl uses the nested builder's
            /// result first and falls back to the value when that result is null.
            /// </summary>
            BaseBuilder.Member<SqlSign> sign;

            public SqlSign Sign
            {
                get => sign.Value;
                set => sign.SetValue(value, this);
            }

            /// <summary>
            /// Gets a typed sub-builder from the given factory and stores it in the sign member, so
            /// BuildImpl builds it.
            /// </summary>
            public TBuilder GetSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSign
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<SqlSign, TNode, TBuilder>(factory, ref sign);

            public void SetSignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSign
                => sign.SetBuilder(builder, this);

            /// <summary>
            /// The static accessor returns the field by ref, so the proxy reads and writes this
            /// builder's own sign member.
            /// </summary>
            public MemberProxy<SqlSign> GetSignSlot()
                => CreateMemberProxy<Builder, SqlSign>(this, static (Builder builder) => ref builder.sign);

            SqlLiteral literal;

            public SqlLiteral Literal
            {
                get => literal;
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // allowed, and Copy then keeps the origin's literal.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), $"{nameof(Literal)} value can't be null.");
                    }

                    literal = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Works like the sign member: a nested builder's result, when non-null, wins over the
            /// stored value.
            /// </summary>
            BaseBuilder.Member<SqlIntervalQualifier> intervalQualifier;

            public SqlIntervalQualifier IntervalQualifier
            {
                get => intervalQualifier.Value;
                set => intervalQualifier.SetValue(value, this);
            }

            public TBuilder GetIntervalQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIntervalQualifier
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<SqlIntervalQualifier, TNode, TBuilder>(factory, ref intervalQualifier);

            public void SetIntervalQualifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIntervalQualifier
                => intervalQualifier.SetBuilder(builder, this);

            public MemberProxy<SqlIntervalQualifier> GetIntervalQualifierSlot()
                => CreateMemberProxy<Builder, SqlIntervalQualifier>(this, static (Builder builder) => ref builder.intervalQualifier);

            /// <summary>
            /// Takes one of two paths: with an origin it copies that origin using the builder's
            /// members, and without one it emits a new interval literal.
            /// </summary>
            protected override SqlIntervalLiteral BuildImpl()
            {
                if (Origin is not null)
                {
                    // Option.New wraps each member, so Copy receives non-null nullable Options and
                    // the origin's sign and qualifier are replaced by whatever the builder holds,
                    // not kept.
                    return Origin.Copy(
                          Option.New<SqlSign>(((IBuilder<SqlSign>)sign.Builder)?.Build() ?? sign.Value)
                        , literal
                        , Option.New<SqlIntervalQualifier>(((IBuilder<SqlIntervalQualifier>)intervalQualifier.Builder)?.Build() ?? intervalQualifier.Value)
                        , CopyTrackerToken
                        );
                }

                // Any ArgumentNullException raised while emitting is turned into the builder's
                // missing-member exception.
                try
                {
                    return SqlEmit.Instance.IntervalLiteral(
                          literal: literal
                        , sign: ((IBuilder<SqlSign>)sign.Builder)?.Build() ?? sign.Value
                        , intervalQualifier: ((IBuilder<SqlIntervalQualifier>)intervalQualifier.Builder)?.Build() ?? intervalQualifier.Value
                        , comments: Comments
                        );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
