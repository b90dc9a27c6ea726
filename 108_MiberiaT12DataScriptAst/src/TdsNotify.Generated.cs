/*
 * Represents a NOTIFY statement as an immutable syntax node. It holds a required Notify keyword,
 * an optional first keyword parameter and an optional TdsNotifyParameter, plus the point and set
 * options kept by the TdsStatWithSet base. Tree walkers reach the children through five indexed
 * slots in a fixed order: point, set, notify, first, second. The serializer writes them in the
 * same order and reads them back in it. The Builder records edits as nullable flags and a member
 * holder, then produces a node either by Copy from its origin or through TdsEmit.Instance.Notify.
 * Copy and Replace both rebuild through TdsEmit.Instance.CreateNotify.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using SnowFlake.Common.Script.Ast;
    #pragma warning disable CS0108, CS0114, CS0169, CS1998, CS0660, CS0661, CS0618

    [GrammarElement("NOTIFY", true, false)]
    #pragma warning restore CS0108, CS0114, CS0169, CS1998, CS0660, CS0661, CS0618
    public class TdsNotify : TdsStatWithSet, IDynamicCategory
    {

        /// <summary>
        /// Required keyword, not wrapped in Option. GetSlot, WriteChildren, Copy and Replace read
        /// it unconditionally.
        /// </summary>
        public readonly TdsKeyword Notify;
        public readonly Option<TdsKeyword> NotifyFirstParameter;
        /// <summary>
        /// Optional nested node. The Builder can hold either a finished value or a child builder
        /// for it.
        /// </summary>
        public readonly Option<TdsNotifyParameter> NotifySecondParameter;
        public const string NodeName = "Notify";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static TdsNotify.NodeFactory factory;
        /// <summary>
        /// Reported as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723738663141L;

        /// <summary>
        /// The result depends only on the elements context, not on any member of this node.
        /// </summary>
        public string GetCategory(IElementsContext elementsContext)
        {
            return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
        }

        /// <summary>
        /// Passes 0 as the trailing int, which picks the protected overload that takes no location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsNotify(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword notify, Option<TdsKeyword> notifyFirstParameter, Option<TdsNotifyParameter> notifySecondParameter) : this(point, set, notify, notifyFirstParameter, notifySecondParameter, 0) { }

        /// <summary>
        /// Reorders the arguments so the ref location comes first, matching the protected location
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsNotify(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword notify, Option<TdsKeyword> notifyFirstParameter, Option<TdsNotifyParameter> notifySecondParameter, ref LocationInfo locationInfo) : this(ref locationInfo, point, set, notify, notifyFirstParameter, notifySecondParameter) { }

        /// <summary>
        /// The trailing int only separates this overload from the others; point and set go to the
        /// base with 0, and the three Notify members are stored here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsNotify(
            Option<TdsOperator> point,
            Option<TdsKeyword> set,
            TdsKeyword notify,
            Option<TdsKeyword> notifyFirstParameter,
            Option<TdsNotifyParameter> notifySecondParameter,
            int __filler)
        : 
            base(point, set, 0)
        {
            this.Notify = notify;
            this.NotifyFirstParameter = notifyFirstParameter;
            this.NotifySecondParameter = notifySecondParameter;
        }

        /// <summary>
        /// Same assignments as the overload above, but the base receives the location to attach to
        /// the node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsNotify(
            ref LocationInfo locationInfo,
            Option<TdsOperator> point,
            Option<TdsKeyword> set,
            TdsKeyword notify,
            Option<TdsKeyword> notifyFirstParameter,
            Option<TdsNotifyParameter> notifySecondParameter)
        : 
            base(ref locationInfo, point, set)
        {
            this.Notify = notify;
            this.NotifyFirstParameter = notifyFirstParameter;
            this.NotifySecondParameter = notifySecondParameter;
        }

        /// <summary>
        /// Error-node constructor. The Notify members are left unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsNotify(ref LocationInfo locationInfo, bool isError)
        : 
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw atom text; NodeFactory uses it for error nodes. Members are left
        /// unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsNotify(Sequence<PlainAtom> text)
        : 
            base(text)
        {
        }

        /// <summary>
        /// Error node at a location; passes isError true to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsNotify(ref LocationInfo locationInfo)
        : 
            base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsNotify(PlainAtom node)
        : 
            base(node)
        {
        }

        /// <summary>
        /// Must equal Builder.TypeId so that built nodes and builders report the same type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.Notify;
            }
        }

        /// <summary>
        /// Optional members fill the slot through Option.Fill, and the required Notify fills it
        /// directly. The index order matches WriteChildren. Any index outside 0 to 4 throws
        /// ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                {
                    return this.Point.Fill(ref slot);
                }

                case 1:
                {
                    return this.Set.Fill(ref slot);
                }

                case 2:
                {
                    return slot.Fill(this.Notify);
                }

                case 3:
                {
                    return this.NotifyFirstParameter.Fill(ref slot);
                }

                case 4:
                {
                    return this.NotifySecondParameter.Fill(ref slot);
                }

                default:
                {
                    throw new global::System.ArgumentException("Index out of bounds");
                }
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases GetSlot accepts.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Hides the base Factory with one typed to TdsNotify and its Builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<TdsNotify, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Supplies error nodes from a location or from atom text, and builders seeded from an
        /// existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsNotify, Builder>
        {
            protected override TdsNotify CreateErrorNode(ref LocationInfo location)
            {
                return new TdsNotify(ref location);
            }

            protected override TdsNotify CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsNotify(text);
            }

            public override Builder CreateBuilder(TdsNotify node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so it can be found through composition.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsNotify>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// CreateObject reads the members back in exactly this order, so the two methods must
            /// change together.
            /// </summary>
            protected override void WriteChildren(TdsNotify node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.Notify);
                node.NotifyFirstParameter.Serialize(ctx);
                node.NotifySecondParameter.Serialize(ctx);
            }

            protected override TdsNotify CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so a deserialized node gets no location.
                return new TdsNotify(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), ((TdsKeyword)(ctx.Read())), Option<TdsKeyword>.Read(ctx), Option<TdsNotifyParameter>.Read(ctx), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TdsNotify>
        {
            /// <summary>
            /// Each flag means: null keeps the origin's option, true makes the token present, false
            /// removes it. Copy applies this rule.
            /// </summary>
            private bool? point;
            private bool? set;
            private bool? notifyFirstParameter;
            /// <summary>
            /// Holds either a value or a child builder. BuildImpl prefers the builder's result.
            /// </summary>
            private BaseBuilder.Member<TdsNotifyParameter> notifySecondParameter;

            /// <summary>
            /// Only present options set a flag to true. Absent ones stay null, which Copy also
            /// resolves to the origin's (empty) value. The fields are assigned directly, without
            /// SetModified.
            /// </summary>
            public Builder(TdsNotify origin = null)
            : 
                base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        this.point = (origin.Point.HasValue);
                    }

                    if (origin.Set.HasValue)
                    {
                        this.set = (origin.Set.HasValue);
                    }

                    if (origin.NotifyFirstParameter.HasValue)
                    {
                        this.notifyFirstParameter = (origin.NotifyFirstParameter.HasValue);
                    }

                    if (origin.NotifySecondParameter.HasValue)
                    {
                        this.notifySecondParameter.Value = origin.NotifySecondParameter.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.Notify;
                }
            }

            public bool? Point
            {
                get
                {
                    return this.point;
                }

                // Each setter marks the builder modified. The Notify and Point setters below
                // follow the same pattern.
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }

            public bool? Set
            {
                get
                {
                    return this.set;
                }

                set
                {
                    this.set = value;
                    this.SetModified();
                }
            }

            public bool? NotifyFirstParameter
            {
                get
                {
                    return this.notifyFirstParameter;
                }

                set
                {
                    this.notifyFirstParameter = value;
                    this.SetModified();
                }
            }

            public TdsNotifyParameter NotifySecondParameter
            {
                get
                {
                    return ((TdsNotifyParameter)this.notifySecondParameter.Value);
                }

                // SetValue receives this builder along with the value.
                set
                {
                    this.notifySecondParameter.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates, through the given factory, a child builder stored in the member
            /// holder. BuildImpl will then build that child instead of using the stored value.
            /// </summary>
            public TBuilder GetNotifySecondParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdsNotifyParameter where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsNotifyParameter, TNode, TBuilder>(factory, ref this.notifySecondParameter);
            }

            public void SetNotifySecondParameterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: TdsNotifyParameter
            {
                // The cast is valid because of the TdsNotifyParameter constraint on TNode.
                this.notifySecondParameter.SetBuilder((IAstBuilder<TdsNotifyParameter>)builder, this);
            }

            public MemberProxy<TdsNotifyParameter> GetNotifySecondParameterSlot()
            {
                // The ref-returning lambda lets the proxy read and write the field in place rather
                // than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, TdsNotifyParameter>(this, x => ref x.notifySecondParameter);
            }

            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's Notify keyword and
            /// passes the tracker token. Without one, the node comes from TdsEmit with the
            /// builder's comments. An ArgumentNullException from emission is turned into the
            /// builder's missing-member exception.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TdsNotify BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A child builder's result wins over the stored value. Option.New wraps
                    // whichever one is used.
                    return this.Origin.Copy(point, set, notifyFirstParameter, Option.New<TdsNotifyParameter>((this.notifySecondParameter.Builder?.Build()) ?? this.notifySecondParameter.Value), this.CopyTrackerToken);
                }

                try
                {
                    TdsNotify emitResult = TdsEmit.Instance.Notify(point, set, notifyFirstParameter, this.notifySecondParameter.Builder?.Build() ?? this.notifySecondParameter.Value, this.Comments);
                    return emitResult;
                }
                catch (global::System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Lets copies requested through the base type keep the Notify members instead of losing
        /// them.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            TdsNotify result = this.Copy(point: point, set: set, trackerTokenSource: trackerTokenSource);
            return ((TdsStatWithSet)(result));
        }

        /// <summary>
        /// Same as above for the point-only copy at the TdsStatWithPoint level.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            TdsNotify result = this.Copy(point: point, trackerTokenSource: trackerTokenSource);
            return ((TdsStatWithPoint)(result));
        }

        /// <summary>
        /// For each bool?, null keeps the current option, true inserts the standard token and false
        /// gives Option.Empty. For example, Copy(set: false) on a node with SET returns the same
        /// node without SET. Notify is always carried over. TrackCopy records the link between the
        /// old and new node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsNotify Copy(bool? point = null, bool? set = null, bool? notifyFirstParameter = null, Option<TdsNotifyParameter>? notifySecondParameter = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsNotify newNode = TdsEmit.Instance.CreateNotify(point.HasValue ? point.Value ? Operator.Point : Option.Empty : this.Point, set.HasValue ? set.Value ? Keyword.Set : Option.Empty : this.Set, this.Notify, notifyFirstParameter.HasValue ? notifyFirstParameter.Value ? Keyword.NotifyFirstParameter : Option.Empty : this.NotifyFirstParameter, notifySecondParameter.HasValue ? notifySecondParameter.Value : this.NotifySecondParameter);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Returns true or throws, so it can sit inside a constructor argument expression. The
        /// exception names NodeName as the parameter.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword notify)
        {
            string nullMember = notify == null ? NodeName : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "TdsNotify must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Applies the replacer to every child, including the required keyword, and rebuilds the
        /// node from the results.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            Compound temp0 = TdsEmit.Instance.CreateNotify(ctx.Apply(this.Point), ctx.Apply(this.Set), ctx.Apply(this.Notify), ctx.Apply(this.NotifyFirstParameter), ctx.Apply(this.NotifySecondParameter));
            return temp0;
        }
    }
}
