/*
 * Immutable syntax-tree node made of optional System and No keywords, a required Threshold
 * keyword, an optional number literal, an optional days-or-percent child, and the ForCurrent child
 * held by the base class. Generic tree code reaches the six children by index through GetSlot. The
 * nested Serializer writes and reads them in that same order. Copy, Replace and the Builder never
 * change an existing node; each produces a new one through TdEmit.Instance. The Builder stages
 * editable values, including nested child builders, and builds either by copying its origin node
 * or by asking TdEmit for a fresh node.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCollectUsingThresholdOption : TdCollectUsingOptions
    {

        /// <summary>
        /// Slot 0, empty when the keyword is absent; Copy and the Builder treat it as an on/off
        /// flag and store the System keyword only for true.
        /// </summary>
        [FirstAttribute()]
        public readonly Option<SqlKeyword> System;


        /// <summary>
        /// Slot 1, handled as an on/off flag in the same way as System.
        /// </summary>
        [AfterAttribute("System")]
        public readonly Option<SqlKeyword> No;


        /// <summary>
        /// The one member every non-error constructor path checks with MemberValidation; error
        /// nodes leave it null.
        /// </summary>
        [AfterAttribute("No")]
        public readonly TdKeyword Threshold;


        /// <summary>
        /// Slot 3; unlike Threshold it can be replaced through Copy and the Builder.
        /// </summary>
        [AfterAttribute("Threshold")]
        public readonly Option<SqlLiteral> Number;


        [AfterAttribute("Number")]
        public readonly Option<TdDaysOrPercent> DaysOrPercent;


        /// <summary>
        /// Returns a bool only so it can sit inside a constructor-initializer conditional; with a
        /// null threshold it throws before any base constructor runs, otherwise the conditional
        /// passes system through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword threshold)
        {
            string argName = (threshold == null) ? "Threshold" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, ("TdCollectUsingThresholdOption must not contain null members."));
            return true;
        }

        /// <summary>
        /// Validating entry point without a location; it checks Threshold and then forwards every
        /// member to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollectUsingThresholdOption(Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword threshold, Option<SqlLiteral> number, Option<TdDaysOrPercent> daysOrPercent, Option<TdForCurrent> forCurrent) : this(MemberValidation(threshold) ? system : default, no, threshold, number, daysOrPercent, forCurrent, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdCollectUsingThresholdOption(Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword threshold, Option<SqlLiteral> number, Option<TdDaysOrPercent> daysOrPercent, Option<TdForCurrent> forCurrent, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(threshold) ? system : default, no, threshold, number, daysOrPercent, forCurrent) { }

        /// <summary>
        /// The unused int only separates this unvalidated overload from the internal one with the
        /// same member list; the serializer calls it directly, so deserialized nodes skip the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectUsingThresholdOption(Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword threshold, Option<SqlLiteral> number, Option<TdDaysOrPercent> daysOrPercent, Option<TdForCurrent> forCurrent, int __filler) : base (forCurrent, 0)
        {
            this.System = system;
            this.No = no;
            this.Threshold = threshold;
            this.Number = number;
            this.DaysOrPercent = daysOrPercent;
        }


        /// <summary>
        /// Location-carrying counterpart of the filler constructor; it hands the location to the
        /// base and does no validation itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectUsingThresholdOption(ref LocationInfo locationInfo, Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword threshold, Option<SqlLiteral> number, Option<TdDaysOrPercent> daysOrPercent, Option<TdForCurrent> forCurrent) : base (ref locationInfo, forCurrent)
        {
            this.System = system;
            this.No = no;
            this.Threshold = threshold;
            this.Number = number;
            this.DaysOrPercent = daysOrPercent;
        }


        [ExcludeFromCodeCoverage]
        protected TdCollectUsingThresholdOption(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCollectUsingThresholdOption(Sequence<PlainAtom> text) : base (text)
        {
        }

        /// <summary>
        /// Error node: the base receives isError true and every member declared here keeps its
        /// default, so Threshold is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollectUsingThresholdOption(ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingThresholdOption(PlainAtom node) : base (node)
        {
        }
        [ExcludeFromCodeCoverage]
            protected override int AstType
            {
                get
                {
                    return TdConstants.CollectUsingThresholdOption;
                }
            }


            /// <summary>
            /// Maps indexes 0 to 5 onto System, No, Threshold, Number, DaysOrPercent and
            /// ForCurrent, and throws for any other index, so SlotCount must stay in step with this
            /// switch. Threshold is not wrapped in Option, so it goes through slot.Fill directly.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                switch (index)
                {
                    case 0: return this.System.Fill(ref slot);
                    case 1: return this.No.Fill(ref slot);
                    case 2: return slot.Fill(this.Threshold);
                    case 3: return this.Number.Fill(ref slot);
                    case 4: return this.DaysOrPercent.Fill(ref slot);
                    case 5: return this.ForCurrent.Fill(ref slot);
                }
                throw new ArgumentException("Index out of bounds");
            }


            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get
                {
                    return 6;
                }
            }


            public const string NodeName = "CollectUsingThresholdOption";


            private static NodeFactory factory;


            /// <summary>
            /// Returned as the serializer Key, which ties stored data to this node type.
            /// </summary>
            private const long uniqueKey = 639276723623971030;


            /// <summary>
            /// Created on first access and then reused from the static field.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public static Factory<TdCollectUsingThresholdOption, Builder> Factory
            {
                get
                {
                    return TdCollectUsingThresholdOption.factory ?? (TdCollectUsingThresholdOption.factory = new NodeFactory());
                }
            }


            /// <summary>
            /// Copy hook of the base type, which knows only ForCurrent; every other member is kept
            /// from this node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TdCollectUsingOptions CopyCollectUsingOptions(Nullable<Option<TdForCurrent>> forCurrent, ICopyTrackerTokenSource trackerTokenSource)
            {
                return Copy(forCurrent: forCurrent, trackerTokenSource: trackerTokenSource);
            }


            /// <summary>
            /// A null argument keeps the current member. For the two keywords, true stores the
            /// matching keyword and false stores an empty option, so Copy(no: false) on a node with
            /// both System and No yields one with System only. Threshold cannot be changed here.
            /// The new node is registered through TrackCopy before it is returned.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TdCollectUsingThresholdOption Copy(Nullable<bool> system = null, Nullable<bool> no = null, Nullable<Option<SqlLiteral>> number = null, Nullable<Option<TdDaysOrPercent>> daysOrPercent = null, Nullable<Option<TdForCurrent>> forCurrent = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var result = TdEmit.Instance.CreateCollectUsingThresholdOption(system.HasValue ? system.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.System : (Option<SqlKeyword>)Option.Empty : this.System, no.HasValue ? no.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.No : (Option<SqlKeyword>)Option.Empty : this.No, this.Threshold, number.HasValue ? number.Value : this.Number, daysOrPercent.HasValue ? daysOrPercent.Value : this.DaysOrPercent, forCurrent.HasValue ? forCurrent.Value : this.ForCurrent);
                TrackCopy(result, trackerTokenSource);
                return result;
            }


            /// <summary>
            /// Applies the context to every child, Threshold included, and builds a new node from
            /// the results.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx)
            {
                return TdEmit.Instance.CreateCollectUsingThresholdOption(system: ctx.Apply(this.System), no: ctx.Apply(this.No), threshold: ctx.Apply(this.Threshold), number: ctx.Apply(this.Number), daysOrPercent: ctx.Apply(this.DaysOrPercent), forCurrent: ctx.Apply(this.ForCurrent));
            }

            /// <summary>
            /// Supplies error nodes built from a location or from raw text, and builders seeded
            /// from an existing node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            private class NodeFactory : Factory<TdCollectUsingThresholdOption, Builder>
            {
                protected override TdCollectUsingThresholdOption CreateErrorNode(ref LocationInfo location)
                {
                    return new TdCollectUsingThresholdOption(ref location);
                }

                protected override TdCollectUsingThresholdOption CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new TdCollectUsingThresholdOption(text);
                }

                public override Builder CreateBuilder(TdCollectUsingThresholdOption node)
                {
                    return new Builder(node);
                }
            }

            /// <summary>
            /// Exported as an ISerializerDelegate so composition can discover it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            [Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<TdCollectUsingThresholdOption>
            {
                public override long Key
                {
                    get
                    {
                        return uniqueKey;
                    }
                }


                /// <summary>
                /// This write order must match the read order in CreateObject; changing only one of
                /// them breaks round-tripping.
                /// </summary>
                protected override void WriteChildren(TdCollectUsingThresholdOption node, SerializerContext ctx)
                {
                    node.System.Serialize(ctx);
                    node.No.Serialize(ctx);
                    ctx.Write(node.Threshold);
                    node.Number.Serialize(ctx);
                    node.DaysOrPercent.Serialize(ctx);
                    node.ForCurrent.Serialize(ctx);
                }


                protected override TdCollectUsingThresholdOption CreateObject(SerializerContext ctx)
                {
                    return new TdCollectUsingThresholdOption(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read(), Option<SqlLiteral>.Read(ctx), Option<TdDaysOrPercent>.Read(ctx), Option<TdForCurrent>.Read(ctx), 0);
                }
            }

            /// <summary>
            /// Mutable staging for a node. Threshold has no member here: a build from an origin
            /// keeps the origin's keyword, and a fresh build does not pass one to TdEmit.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<TdCollectUsingThresholdOption>
            {

                /// <summary>
                /// Null means unset. Only true is ever copied in from an origin, because an absent
                /// keyword leaves the field null, and Copy then keeps the origin's empty option.
                /// </summary>
                private Nullable<bool> system;


                private Nullable<bool> no;


                private SqlLiteral number;


            
                /// <summary>
                /// Holds either a finished child or a nested builder; at build time the nested
                /// builder's result wins over the stored value.
                /// </summary>
                private BaseBuilder.Member<TdDaysOrPercent> daysOrPercent;

            
                private BaseBuilder.Member<TdForCurrent> forCurrent;

                public Builder(TdCollectUsingThresholdOption origin = null) : base (origin)
                {
                    if (origin != null)
                    {
                        if (origin.System.HasValue)
                        {
                            this.system = new Nullable<bool>(origin.System.HasValue);
                        }
                        if (origin.No.HasValue)
                        {
                            this.no = new Nullable<bool>(origin.No.HasValue);
                        }
                        if (origin.Number.HasValue)
                        {
                            this.number = origin.Number.Value;
                        }
                        if (origin.DaysOrPercent.HasValue)
                        {
                            this.daysOrPercent.Value = origin.DaysOrPercent.Value;
                        }
                        if (origin.ForCurrent.HasValue)
                        {
                            this.forCurrent.Value = origin.ForCurrent.Value;
                        }
                    }
                }

                public override int TypeId
                {
                    get
                    {
                        return TdConstants.CollectUsingThresholdOption;
                    }
                }

                #region Children

                public Nullable<bool> System
                {
                    get { return this.system; }
                    set
                    {
                        this.system = value;
                        SetModified();
                    }
                }

                public Nullable<bool> No
                {
                    get { return this.no; }
                    set
                    {
                        this.no = value;
                        SetModified();
                    }
                }

                public SqlLiteral Number
                {
                    get { return this.number; }
                    set
                    {
                        this.number = value;
                        SetModified();
                    }
                }

                public TdDaysOrPercent DaysOrPercent
                {
                    get { return this.daysOrPercent.Value; }
                    set { this.daysOrPercent.SetValue(value, this); }
                }

                public TBuilder GetDaysOrPercentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdDaysOrPercent where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return this.GetBuilder(factory, ref this.daysOrPercent);
                }

                public void SetDaysOrPercentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdDaysOrPercent
                {
                    this.daysOrPercent.SetBuilder(builder, this);
                }

                public MemberProxy<TdDaysOrPercent> GetDaysOrPercentSlot()
                {
                    // The static lambda returns a reference to the field, so the proxy reads and
                    // writes the builder's own member without capturing state.
                    return CreateMemberProxy(this, static builder => ref builder.daysOrPercent);
                }


                public TdForCurrent ForCurrent
                {
                    get { return this.forCurrent.Value; }
                    set { this.forCurrent.SetValue(value, this); }
                }

                public TBuilder GetForCurrentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdForCurrent where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return this.GetBuilder(factory, ref this.forCurrent);
                }

                public void SetForCurrentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdForCurrent
                {
                    this.forCurrent.SetBuilder(builder, this);
                }

                public MemberProxy<TdForCurrent> GetForCurrentSlot()
                {
                    return CreateMemberProxy(this, static builder => ref builder.forCurrent);
                }

                #endregion

                /// <summary>
                /// With an origin, the result is a Copy of it that carries the staged values: null
                /// flags keep the origin's keywords, and its Threshold is reused. Without an
                /// origin, TdEmit builds the node from the staged values and the comments, and any
                /// ArgumentNullException is rethrown as a missing-member exception.
                /// </summary>
                protected override TdCollectUsingThresholdOption BuildImpl()
                {
                    if (Origin != null)
                        return Origin.Copy(system, no, number, Option.New<TdDaysOrPercent>(this.daysOrPercent.Builder?.Build() ?? this.daysOrPercent.Value), Option.New<TdForCurrent>(this.forCurrent.Builder?.Build() ?? this.forCurrent.Value), trackerTokenSource: this.CopyTrackerToken);
                    try
                    {
                        return TdEmit.Instance.CollectUsingThresholdOption(system, no, number, this.daysOrPercent.Builder?.Build() ?? this.daysOrPercent.Value, this.forCurrent.Builder?.Build() ?? this.forCurrent.Value, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
}
