/*
 * Defines an immutable syntax node for a sessions clause: a sessions keyword, a Max that holds
 * either a literal expression or an operator, and an optional TdsFLSessionsMin. The validating
 * constructors reject a null Sessions or a Max whose Value is null. The filler and location
 * constructors store values without checks, and the error constructors leave the members unset.
 * GetSlot and the Serializer both use the order Sessions, Max, Min. The Builder keeps Max as a
 * stored choice plus an optional lazily created ChoiceBuilder, and Min as a member. Its BuildImpl
 * prefers the sub-builders over stored values and then either copies the origin or calls
 * TdsEmit.FLSessions.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [Category("Fast Load")]
    [GrammarElement("SESSIONS")]
    public class TdsFLSessions : TdsStat, IFLoadAst
    {
        public readonly TdsKeyword Sessions;
        /// <summary>
        /// Validation treats this as missing when the Choice's Value is null, whichever kind it was
        /// declared with.
        /// </summary>
        public readonly Choice<TdsLiteralExpr, TdsOperator> Max;
        public readonly Option<TdsFLSessionsMin> Min;
        public const string NodeName = "FLSessions";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723738956083L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the null branch of the conditional is
        /// never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLSessions(TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max, Option<TdsFLSessionsMin> min) : this(MemberValidation(sessions, max) ? sessions : null, max, min, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max)
        {
            // Sessions is checked first, so when both are missing the exception names "Sessions".
            string name = sessions is null ? "Sessions" : max.Value == null ? "Max" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "TdsFLSessions must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This unvalidated overload is selected by the __filler argument. The Serializer uses it
        /// to rebuild stored nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSessions(TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max, Option<TdsFLSessionsMin> min, int __filler) : base(0)
        {
            Sessions = sessions;
            Max = max;
            Min = min;
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLSessions(TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max, Option<TdsFLSessionsMin> min, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sessions, max) ? sessions : null, max, min)
        {
        }

        /// <summary>
        /// Passes false for the same flag that the error-node constructors set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSessions(ref LocationInfo locationInfo, TdsKeyword sessions, Choice<TdsLiteralExpr, TdsOperator> max, Option<TdsFLSessionsMin> min) : base(ref locationInfo, false)
        {
            Sessions = sessions;
            Max = max;
            Min = min;
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLSessions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLSessions(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLSessions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLSessions(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.FLSessions;

        /// <summary>
        /// Indices 0 to 2 map to Sessions, Max and Min, matching SlotCount of 3. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Sessions);
                case 1:
                    return Max.Fill(ref slot);
                case 2:
                    return Min.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLSessions, TdsFLSessions.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A default Choice argument has Kind 0, which means "keep this.Max", so Copy cannot set
        /// Max to an empty choice. min is a nullable Option: null keeps this.Min, while any
        /// supplied Option, even an empty one, replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLSessions Copy(Choice<TdsLiteralExpr, TdsOperator> max = new Choice<TdsLiteralExpr, TdsOperator>(), Option<TdsFLSessionsMin>? min = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(min: someOption) keeps Sessions and Max and takes someOption as Min.
            // Sessions is never replaceable through Copy.
            var copy = TdsEmit.Instance.CreateFLSessions(this.Sessions, (max.Kind == 0 ? this.Max : max), (min.HasValue ? min.Value : this.Min));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdsEmit.Instance.CreateFLSessions(ctx.Apply(this.Sessions), ctx.Apply(this.Max), ctx.Apply(this.Min));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLSessions, TdsFLSessions.Builder>
        {
            protected override TdsFLSessions CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLSessions(ref location);
            }

            protected override TdsFLSessions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLSessions(text);
            }

            public override TdsFLSessions.Builder CreateBuilder(TdsFLSessions node)
            {
                return new TdsFLSessions.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLSessions>
        {
            public override long Key => TdsFLSessions.uniqueKey;

            /// <summary>
            /// Must stay in step with CreateObject, which reads Sessions, Max and Min back in this
            /// order.
            /// </summary>
            protected override void WriteChildren(TdsFLSessions node, SerializerContext ctx)
            {
                ctx.Write<TdsKeyword>(node.Sessions);
                node.Max.Serialize(ctx);
                node.Min.Serialize(ctx);
            }

            protected override TdsFLSessions CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes these reads consume the stream in the
                // order WriteChildren wrote it.
                return new TdsFLSessions((TdsKeyword)ctx.Read(), Choice<TdsLiteralExpr, TdsOperator>.Read(ctx), Option<TdsFLSessionsMin>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLSessions>
        {
            /// <summary>
            /// max holds the plain value. maxBuilder exists only after MaxBuilder is read, and
            /// while it exists its built result overrides max.
            /// </summary>
            private Choice<TdsLiteralExpr, TdsOperator> max;
            private ChoiceBuilder<TdsLiteralExpr, TdsOperator> maxBuilder;
            private BaseBuilder.Member<TdsFLSessionsMin> min;

            public Builder(TdsFLSessions origin = null) : base(origin)
            {
                if (origin is object)
                {
                    // Only the value is copied. maxBuilder stays null until MaxBuilder is
                    // requested.
                    max = origin.Max;
                    if (origin.Min.HasValue)
                    {
                        // Min is copied only when present, so otherwise the member keeps its
                        // default.
                        min.Value = origin.Min.Value;
                    }
                }
            }

            public override int TypeId => TdsConstants.FLSessions;

            /// <summary>
            /// The builder is seeded from the current max and reused on later reads until the Max
            /// setter discards it.
            /// </summary>
            public ChoiceBuilder<TdsLiteralExpr, TdsOperator> MaxBuilder => maxBuilder ?? (maxBuilder = CreateChoiceBuilder<TdsLiteralExpr, TdsOperator>(max));

            public Choice<TdsLiteralExpr, TdsOperator> Max
            {
                get => max;
                set
                {
                    // The null check applies only without an origin, because then the value goes
                    // straight to TdsEmit. A builder that wraps an origin accepts an empty value.
                    if (Origin is null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Max value can't be null.");
                    }
                    max = value;
                    SetModified();
                    // Dropping the choice builder prevents a stale builder from overriding the
                    // newly assigned value in BuildImpl.
                    maxBuilder = null;
                }
            }

            public TdsFLSessionsMin Min
            {
                get => min.Value;
                // There is no null check, because Min is optional.
                set => min.SetValue(value, this);
            }

            public TBuilder GetMinBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsFLSessionsMin where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsFLSessionsMin, TNode, TBuilder>(factory, ref min);
            }

            public TdsFLSessionsMin.Builder GetMinBuilder()
            {
                return GetMinBuilder<TdsFLSessionsMin, TdsFLSessionsMin.Builder>(TdsFLSessionsMin.Factory);
            }

            public void SetMinBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsFLSessionsMin
            {
                min.SetBuilder((IAstBuilder<TdsFLSessionsMin>)builder, this);
            }

            public MemberProxy<TdsFLSessionsMin> GetMinSlot()
            {
                return BaseBuilder.CreateMemberProxy<TdsFLSessions.Builder, TdsFLSessionsMin>(this, builder => ref builder.min);
            }

            protected override TdsFLSessions BuildImpl()
            {
                if (Origin is object)
                {
                    var origin = Origin;
                    Choice<TdsLiteralExpr, TdsOperator> maxValue;
                    if (maxBuilder is object)
                    {
                        // The built choice is also written back to max, so later reads of Max
                        // return what was built.
                        maxValue = max = maxBuilder.Build();
                    }
                    else
                    {
                        maxValue = max;
                    }
                    // Copy always receives a non-null Option here, so Min is always taken from
                    // this builder. The constructor's copy of origin.Min is what keeps an
                    // unchanged Min.
                    return origin.Copy(maxValue, Option.New<TdsFLSessionsMin>(((IBuilder<TdsFLSessionsMin>)min.Builder)?.Build() ?? min.Value), CopyTrackerToken);
                }
                try
                {
                    var emit = TdsEmit.Instance;
                    Choice<TdsLiteralExpr, TdsOperator> maxValue;
                    if (maxBuilder is object)
                    {
                        maxValue = max = maxBuilder.Build();
                    }
                    else
                    {
                        maxValue = max;
                    }
                    // Missing required members surface as ArgumentNullException from TdsEmit,
                    // which the catch converts into the builder's missing-member exception.
                    return emit.FLSessions(maxValue, ((IBuilder<TdsFLSessionsMin>)min.Builder)?.Build() ?? min.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
