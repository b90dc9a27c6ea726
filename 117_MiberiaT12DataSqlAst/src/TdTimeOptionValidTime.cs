/*
 * Defines an immutable syntax-tree node for a valid-time option qualifier made of five optional
 * parts: a current/sequenced keyword, a ValidTime keyword, a period literal, a period constructor
 * call and an AS OF clause. A mutable Builder collects these parts, and BuildImpl either copies
 * its Origin through Copy or creates a fresh node through TdEmit. Copy and Replace also create
 * their results through TdEmit rather than calling a constructor directly. The nested Serializer
 * writes the five Options in a fixed order and reads them back in that same order. GetSlot exposes
 * the same five Options by index, and a lazily created factory supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Every part is an Option and no constructor checks which parts are present, so any
    /// combination, including all five empty, can be stored.
    /// </summary>
    public class TdTimeOptionValidTime : TdTimeOptionQualifier
    {
        /// <summary>
        /// GetSlot, the serializer, Copy, Replace and the Builder all handle these five fields in
        /// this declaration order, so adding or reordering one means updating all of them together.
        /// </summary>
        public readonly Option<TdCurrentSequencedKeyword> Keyword;
        public readonly Option<TdKeyword> ValidTime;
        public readonly Option<TdPeriodLiteral> PeriodLiteral;
        public readonly Option<SqlFunctionExpr> PeriodConstructor;
        public readonly Option<TdTimeOptionAsOf> AsOf;

        public const String NodeName = "TimeOptionValidTime";

        /// <summary>
        /// As written, errorMessage stays null, so the method returns true and the conditional in
        /// the internal constructors passes keyword through unchanged before the chained
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            String errorMessage = null;

            if (errorMessage != null)
                throw new ArgumentNullException(errorMessage,
                  "TdTimeOptionValidTime must not contain null members.");

            return true;
        }

        /// <summary>
        /// Creates a node without location info by chaining to the filler overload, whose base call
        /// receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTimeOptionValidTime(Option<TdCurrentSequencedKeyword> keyword, Option<TdKeyword> validTime, Option<TdPeriodLiteral> periodLiteral, Option<SqlFunctionExpr> periodConstructor, Option<TdTimeOptionAsOf> asOf) : this(MemberValidation() ? keyword : default, validTime, periodLiteral, periodConstructor, asOf, 0) { }

        /// <summary>
        /// Records the caller's source location, and the chained constructor marks the node as not
        /// being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTimeOptionValidTime(Option<TdCurrentSequencedKeyword> keyword, Option<TdKeyword> validTime, Option<TdPeriodLiteral> periodLiteral, Option<SqlFunctionExpr> periodConstructor, Option<TdTimeOptionAsOf> asOf, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? keyword : default, validTime, periodLiteral, periodConstructor, asOf) { }

        /// <summary>
        /// The trailing __filler argument only gives this overload a signature distinct from the
        /// internal five-argument constructor; callers pass 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTimeOptionValidTime(Option<TdCurrentSequencedKeyword> keyword, Option<TdKeyword> validTime, Option<TdPeriodLiteral> periodLiteral, Option<SqlFunctionExpr> periodConstructor, Option<TdTimeOptionAsOf> asOf, Int32 __filler)
            :
              base(0)
        {
            this.Keyword = keyword;
            ValidTime = validTime;
            PeriodLiteral = periodLiteral;
            PeriodConstructor = periodConstructor;
            AsOf = asOf;
        }

        /// <summary>
        /// Stores the five parts together with the location, and passes false for the base error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTimeOptionValidTime(ref LocationInfo locationInfo, Option<TdCurrentSequencedKeyword> keyword, Option<TdKeyword> validTime, Option<TdPeriodLiteral> periodLiteral, Option<SqlFunctionExpr> periodConstructor, Option<TdTimeOptionAsOf> asOf)
            :
              base(ref locationInfo, /*__isError:*/ false)
        {
            this.Keyword = keyword;
            ValidTime = validTime;
            PeriodLiteral = periodLiteral;
            PeriodConstructor = periodConstructor;
            AsOf = asOf;
        }

        /// <summary>
        /// Lets subclasses choose the error flag; all five fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTimeOptionValidTime(ref LocationInfo locationInfo, bool isError)
            :
              base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses it when parsing could not
        /// produce the structured parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTimeOptionValidTime(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with isError set to true and all five fields left at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTimeOptionValidTime(ref LocationInfo locationInfo)
            : base(ref locationInfo, /*__isError:*/ true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdTimeOptionValidTime(PlainAtom node)
            :
              base(node)
        {
        }

        /// <summary>
        /// Returns the same constant that Builder.TypeId reports, so a node and its builder
        /// identify the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.TimeOptionValidTime;
            }
        }

        /// <summary>
        /// Maps slot indexes to fields in declaration order and returns whatever Fill reports for
        /// that Option. For example, index 2 fills from PeriodLiteral, while index 5 or any
        /// negative index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                  return Keyword.Fill(ref slot);
                case 1:
                  return ValidTime.Fill(ref slot);
                case 2:
                  return PeriodLiteral.Fill(ref slot);
                case 3:
                  return PeriodConstructor.Fill(ref slot);
                case 4:
                  return AsOf.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot, which covers indexes 0 through 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdTimeOptionValidTime, Builder> Factory
        {
            get
            {
                if (factory is null)
                  factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Supplies the two error-node forms and wraps an existing node in a Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdTimeOptionValidTime, Builder>
        {
            protected override TdTimeOptionValidTime CreateErrorNode(ref LocationInfo location)
            {
              return new TdTimeOptionValidTime(ref location);
            }

            protected override TdTimeOptionValidTime CreateErrorNode(Sequence<PlainAtom> text)
            {
              return new TdTimeOptionValidTime(text);
            }

            public override Builder CreateBuilder(TdTimeOptionValidTime node)
            {
              return new Builder(node);
            }
        }

        /// <summary>
        /// Reported as the serializer's Key, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723624314665;

        /// <summary>
        /// Exported as an ISerializerDelegate so that composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTimeOptionValidTime>
        {
            public override long Key
            {
                get
                {
                    return TdTimeOptionValidTime.uniqueKey;
                }
            }

            /// <summary>
            /// Each Option is written in declaration order, and CreateObject reads them back in
            /// exactly this order; a mismatch would assign data to the wrong field.
            /// </summary>
            protected override void WriteChildren(TdTimeOptionValidTime node, SerializerContext ctx)
            {
                node.Keyword.Serialize(ctx);
                node.ValidTime.Serialize(ctx);
                node.PeriodLiteral.Serialize(ctx);
                node.PeriodConstructor.Serialize(ctx);
                node.AsOf.Serialize(ctx);
            }

            /// <summary>
            /// Passes 0 as the filler argument, so the recreated node carries no location info.
            /// </summary>
            protected override TdTimeOptionValidTime CreateObject(SerializerContext ctx)
            {
                return new TdTimeOptionValidTime(
                  Option<TdCurrentSequencedKeyword>.Read(ctx),
                  Option<TdKeyword>.Read(ctx),
                  Option<TdPeriodLiteral>.Read(ctx),
                  Option<SqlFunctionExpr>.Read(ctx),
                  Option<TdTimeOptionAsOf>.Read(ctx),
                  0);
            }
        }

        /// <summary>
        /// A null argument keeps this node's current value, and a non-null argument replaces it.
        /// For example, validTime true puts the ValidTime keyword in place, false clears the slot
        /// to an empty Option, and null keeps the existing ValidTime.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdTimeOptionValidTime Copy(CurrentSequencedKeyword? keyword = null, Boolean? validTime = null, Option<TdPeriodLiteral>? periodLiteral = null, Option<SqlFunctionExpr>? periodConstructor = null, Option<TdTimeOptionAsOf>? asOf = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword argument is an enum value and is cast to a keyword node. The three
            // node-valued arguments are nullable Options, so passing an empty Option clears a part
            // while passing null keeps it.
            TdTimeOptionValidTime result = TdEmit.Instance.CreateTimeOptionValidTime(keyword != null ? (Option<TdCurrentSequencedKeyword>)(TdCurrentSequencedKeyword)(CurrentSequencedKeyword)keyword : Keyword, validTime != null ? validTime.Value ? (Option<TdKeyword>)(TdKeyword)Miberia.T12Data.Sql.Ast.Keyword.ValidTime : (Option<TdKeyword>)Option.Empty : ValidTime, periodLiteral != null ? (Option<TdPeriodLiteral>)periodLiteral : PeriodLiteral, periodConstructor != null ? (Option<SqlFunctionExpr>)periodConstructor : PeriodConstructor, asOf != null ? (Option<TdTimeOptionAsOf>)asOf : AsOf);

            // Hands the new node to the base class together with the optional token source, so the
            // copy can be related back to this node.
            base.TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Runs each of the five parts through the replacer context and rebuilds the node via
        /// TdEmit, preserving their order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateTimeOptionValidTime(
                ctx.Apply(Keyword), ctx.Apply(ValidTime), ctx.Apply(PeriodLiteral), ctx.Apply(PeriodConstructor), ctx.Apply(AsOf));
        }

        /// <summary>
        /// Holds keyword and ValidTime as nullable scalars and the three child nodes as Member
        /// slots, each of which can hold either a finished node or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTimeOptionValidTime>
        {
            /// <summary>
            /// Copies only the parts the origin actually has, so an absent part stays null or unset
            /// in the builder.
            /// </summary>
            public Builder(TdTimeOptionValidTime origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Keyword.HasValue)
                        this.keyword = (CurrentSequencedKeyword)origin.Keyword.Value.Kind;
                    // Stores true whenever the origin has a ValidTime keyword, because the builder
                    // records only whether that keyword is present.
                    if (origin.ValidTime.HasValue)
                        this.validTime = origin.ValidTime.HasValue;
                    if (origin.PeriodLiteral.HasValue)
                        this.periodLiteral.Value = origin.PeriodLiteral.Value;
                    if (origin.PeriodConstructor.HasValue)
                        this.periodConstructor.Value = origin.PeriodConstructor.Value;
                    if (origin.AsOf.HasValue)
                        this.asOf.Value = origin.AsOf.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.TimeOptionValidTime;
                }
            }

            /// <summary>
            /// Null means no keyword has been set; when the builder has an Origin, Copy then keeps
            /// the origin's keyword.
            /// </summary>
            private CurrentSequencedKeyword? keyword;
            public CurrentSequencedKeyword? Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// True adds the ValidTime keyword and false removes it when the node is built. Null
            /// leaves it unset, so Copy keeps an Origin's value.
            /// </summary>
            private Boolean? validTime;
            public Boolean? ValidTime
            {
                get
                {
                    return validTime;
                }
                set
                {
                    validTime = value;
                    SetModified();
                }
            }

            /// <summary>
            /// SetValue receives this builder, which lets the Member notify it of the change.
            /// </summary>
            private Member<TdPeriodLiteral> periodLiteral;
            public TdPeriodLiteral PeriodLiteral
            {
                get
                {
                    return (periodLiteral.Value);
                }
                set
                {
                    periodLiteral.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the period literal, obtained through the base
            /// GetBuilder from the factory and stored in the periodLiteral slot.
            /// </summary>
            public TBuilder GetPeriodLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdPeriodLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
              return ((IBaseBuilder)this).GetBuilder(factory, ref periodLiteral);
            }

            public void SetPeriodLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdPeriodLiteral
            {
                periodLiteral.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the field, letting the proxy read and write
            /// this builder's slot directly.
            /// </summary>
            public MemberProxy<TdPeriodLiteral> GetPeriodLiteralSlot()
            {
              return BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.periodLiteral);
            }

            private Member<SqlFunctionExpr> periodConstructor;
            public SqlFunctionExpr PeriodConstructor
            {
                get
                {
                    return (periodConstructor.Value);
                }
                set
                {
                    periodConstructor.SetValue(value, this);
                }
            }

            public TBuilder GetPeriodConstructorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFunctionExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref periodConstructor);
            }

            /// <summary>
            /// Convenience overload that uses the default factory of SqlFunctionExpr.
            /// </summary>
            public SqlFunctionExpr.Builder GetPeriodConstructorBuilder()
            {
                return GetPeriodConstructorBuilder(SqlFunctionExpr.Factory);
            }

            public void SetPeriodConstructorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFunctionExpr
            {
                periodConstructor.SetBuilder(builder, this);
            }

            public MemberProxy<SqlFunctionExpr> GetPeriodConstructorSlot()
            {
              return BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.periodConstructor);
            }

            private Member<TdTimeOptionAsOf> asOf;
            public TdTimeOptionAsOf AsOf
            {
                get
                {
                    return (asOf.Value);
                }
                set
                {
                    asOf.SetValue(value, this);
                }
            }

            public TBuilder GetAsOfBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdTimeOptionAsOf
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
              return ((IBaseBuilder)this).GetBuilder(factory, ref asOf);
            }

            public void SetAsOfBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdTimeOptionAsOf
            {
                asOf.SetBuilder(builder, this);
            }

            public MemberProxy<TdTimeOptionAsOf> GetAsOfSlot()
            {
              return BaseBuilder.CreateMemberProxy(this, static (Builder builder) => ref builder.asOf);
            }


            /// <summary>
            /// For each child slot, a nested builder takes precedence over a stored value and is
            /// built first.
            /// </summary>
            protected override TdTimeOptionValidTime BuildImpl()
            {
                // With an Origin, builds by copying it, so keyword or validTime left null keeps
                // the origin's values. The copy tracker token is passed along.
                if (Origin != null)
                    return Origin.Copy(this.keyword, this.validTime, this.periodLiteral.Builder != null ? this.periodLiteral.Builder.Build() : this.periodLiteral.Value, this.periodConstructor.Builder != null ? this.periodConstructor.Builder.Build() : this.periodConstructor.Value, this.asOf.Builder != null ? this.asOf.Builder.Build() : this.asOf.Value, CopyTrackerToken);

                // Without an Origin, creates a new node that also carries the builder's collected
                // comments.
                try
                {
                    return TdEmit.Instance.TimeOptionValidTime(this.keyword, this.validTime, this.periodLiteral.Builder != null ? this.periodLiteral.Builder.Build() : this.periodLiteral.Value, this.periodConstructor.Builder != null ? this.periodConstructor.Builder.Build() : this.periodConstructor.Value, this.asOf.Builder != null ? this.asOf.Builder.Build() : this.asOf.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null-argument failure from TdEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
