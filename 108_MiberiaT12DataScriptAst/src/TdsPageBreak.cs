/*
 * Defines the syntax-tree node for a BTEQ PAGEBREAK statement: a required PAGEBREAK keyword and an
 * optional parameter node, added to the point, SET and ON/OFF tokens kept by TdsStatWithOnOrOFF.
 * Construction, slot access, serialization, copying and replacement all use one member order:
 * point, set, keyword, on/off, parameters. The keyword is checked for null on the validating
 * constructors but not on the deserialization path. Changes are made by producing new nodes,
 * through Copy or through the nested Builder, and the base-class copy hooks forward into Copy.
 */
#pragma warning disable
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using SerializerContext = Zenletia.Common.Serialization.SerializerContext;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    using System.ComponentModel.Composition;

    /// <summary>
    /// Marked as a top-level BTEQ statement; it gets the point, SET and ON/OFF members from
    /// TdsStatWithOnOrOFF.
    /// </summary>
    [CategoryAttribute("BTEQ", true, false)]
    [GrammarElementAttribute("PAGEBREAK", true, false)]
    public class TdsPageBreak : TdsStatWithOnOrOFF
        , ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// The only member that may not be null; it is positioned after Set, and Copy always
        /// carries it over unchanged.
        /// </summary>
        [AfterAttribute("Set")]
        public TdsKeyword PageBreak;

        /// <summary>
        /// Optional trailing parameter node, marked as the last element.
        /// </summary>
        [LastAttribute]
        public Option<TdsPageBreakParameters> Parameters;

        public const string NodeName = "PageBreak";

        /// <summary>
        /// Throws ArgumentNullException named after NodeName when the keyword is null, and
        /// otherwise returns true so it can run inside the constructor chain before the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
            (TdsKeyword pageBreak)
        {
            string memberName = null;
            if (pageBreak == null)
            {
                memberName = NodeName;
            }
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "TdsPageBreak must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The ternary forces validation before delegation, so a null keyword fails before any
        /// field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsPageBreak(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageBreak, Option<TdsKeyword> onOrOff, Option<TdsPageBreakParameters> parameters) : this(MemberValidation(pageBreak) ? point : default, set, pageBreak, onOrOff, parameters, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsPageBreak(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageBreak, Option<TdsKeyword> onOrOff, Option<TdsPageBreakParameters> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pageBreak) ? point : default, set, pageBreak, onOrOff, parameters) { }

        /// <summary>
        /// The int only distinguishes this unvalidated constructor's signature; the serializer uses
        /// it, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsPageBreak(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageBreak, Option<TdsKeyword> onOrOff, Option<TdsPageBreakParameters> parameters, int __filler)
            : base(point, set, onOrOff, 0)
        {
            PageBreak = pageBreak;
            Parameters = parameters;
        }

        /// <summary>
        /// Same member assignment as the filler constructor, with location information passed to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsPageBreak(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageBreak, Option<TdsKeyword> onOrOff, Option<TdsPageBreakParameters> parameters)
            : base(ref locationInfo, point, set, onOrOff)
        {
            PageBreak = pageBreak;
            Parameters = parameters;
        }

        [ExcludeFromCodeCoverage]
        protected TdsPageBreak(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text for NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsPageBreak(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node from a location by passing true as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsPageBreak(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsPageBreak(PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.PageBreak; } }

        /// <summary>
        /// Index 2 is the required keyword and is filled directly; 3 is the inherited on/off token;
        /// anything outside 0–4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Point.Fill(ref slot);
                case 1:
                    return this.Set.Fill(ref slot);
                case 2:
                    return slot.Fill(PageBreak);
                case 3:
                    return this.OnOrOff.Fill(ref slot);
                case 4:
                    return this.Parameters.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsPageBreak, TdsPageBreak.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #region Copy methods

        /// <summary>
        /// Most specific base hook: forwards the three flags and keeps the parameters by passing
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, onOrOff, default(Option<TdsPageBreakParameters>?), trackerTokenSource);
        }

        /// <summary>
        /// Leaves on/off and parameters unchanged by passing null for both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, default(bool?), default(Option<TdsPageBreakParameters>?), trackerTokenSource);
        }

        /// <summary>
        /// Changes only the point operator; every other member is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, default(bool?), default(bool?), default(Option<TdsPageBreakParameters>?), trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current member; true inserts the shared token and false
        /// removes it. Example: Copy(onOrOff: false, parameters:
        /// Option&lt;TdsPageBreakParameters&gt;.Empty) drops both and keeps point, set and the
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsPageBreak Copy
            (bool? point = default(bool?)
            , bool? set = default(bool?)
            , bool? onOrOff = default(bool?)
            , Option<TdsPageBreakParameters>? parameters = default(Option<TdsPageBreakParameters>?)
            , ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // The PAGEBREAK keyword is always reused from this node, because Copy has no parameter
            // for it.
            TdsPageBreak result = TdsEmit.Instance.CreatePageBreak
                ( point.HasValue ? point.Value ? Operator.Point : Option<TdsOperator>.Empty : this.Point
                , set.HasValue ? set.Value ? Keyword.Set : Option<TdsKeyword>.Empty : this.Set
                , this.PageBreak
                , onOrOff.HasValue ? onOrOff.Value ? Keyword.OnOrOff : Option<TdsKeyword>.Empty : this.OnOrOff
                , parameters.HasValue ? parameters.Value : this.Parameters
                );
            // Links the new node to its original through the token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace methods

        /// <summary>
        /// Rebuilds the node with every child run through the replacer, in constructor order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreatePageBreak
                ( ctx.Apply(this.Point)
                , ctx.Apply(this.Set)
                , ctx.Apply(this.PageBreak)
                , ctx.Apply(this.OnOrOff)
                , ctx.Apply(this.Parameters)
                );
        }

        #endregion

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsPageBreak, TdsPageBreak.Builder>
        {
            protected override TdsPageBreak CreateErrorNode(ref LocationInfo location)
            {
                return new TdsPageBreak(ref location);
            }

            protected override TdsPageBreak CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsPageBreak(text);
            }

            public override TdsPageBreak.Builder CreateBuilder(TdsPageBreak node)
            {
                return new TdsPageBreak.Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition-based discovery; Key tags this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsPageBreak>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Slot order again; the required keyword is written directly, and the optional members
            /// serialize themselves.
            /// </summary>
            protected override void WriteChildren(TdsPageBreak node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.PageBreak);
                node.OnOrOff.Serialize(ctx);
                node.Parameters.Serialize(ctx);
            }

            /// <summary>
            /// Must read in the same order as WriteChildren, ending with the parameters.
            /// </summary>
            protected override TdsPageBreak CreateObject(SerializerContext ctx)
            {
                TdsPageBreak result;
                result = new TdsPageBreak
                    ( Option<TdsOperator>.Read(ctx)
                    , Option<TdsKeyword>.Read(ctx)
                    , (TdsKeyword)ctx.Read()
                    , Option<TdsKeyword>.Read(ctx)
                    , Option<TdsPageBreakParameters>.Read(ctx)
                    , 0);
                return result;
            }
        }

        const long uniqueKey = 639276723738682410L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsPageBreak>
        {
            /// <summary>
            /// Flags are set to true only for tokens the origin has; null flags later tell Copy to
            /// keep the origin's value.
            /// </summary>
            public Builder(TdsPageBreak origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        this.point = origin.Point.HasValue;
                    }
                    if (origin.Set.HasValue)
                    {
                        this.set = origin.Set.HasValue;
                    }
                    if (origin.OnOrOff.HasValue)
                    {
                        this.onOrOff = origin.OnOrOff.HasValue;
                    }
                    if (origin.Parameters.HasValue)
                    {
                        // Stores the origin's parameters in the Member slot, which may later be
                        // replaced by a nested builder.
                        this.parameters.Value = origin.Parameters.Value;
                    }
                }
            }

            public override int TypeId { get { return TdsConstants.PageBreak; } }

            #region Properties

            bool? point;
            public bool? Point
            {
                get
                {
                    return this.point;
                }
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }

            bool? set;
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

            bool? onOrOff;
            public bool? OnOrOff
            {
                get
                {
                    return this.onOrOff;
                }
                set
                {
                    this.onOrOff = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Holds either a finished parameter node or a nested builder that BuildImpl builds on
            /// demand.
            /// </summary>
            Member<TdsPageBreakParameters> parameters;
            public TdsPageBreakParameters Parameters
            {
                get
                {
                    return this.parameters.Value;
                }
                set
                {
                    this.parameters.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns the nested parameter builder held in this member, creating it through the
            /// given factory if needed.
            /// </summary>
            public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdsPageBreakParameters
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.parameters);
            }

            /// <summary>
            /// Shortcut that uses the parameter type's own factory.
            /// </summary>
            public TdsPageBreakParameters.Builder GetParametersBuilder()
            {
                return GetParametersBuilder(TdsPageBreakParameters.Factory);
            }

            public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: TdsPageBreakParameters
            {
                this.parameters.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref lambda makes the proxy operate on this builder's own field.
            /// </summary>
            public MemberProxy<TdsPageBreakParameters> GetParametersSlot()
            {
                return CreateMemberProxy(this, (TdsPageBreak.Builder builder) => ref builder.parameters);
            }

            #endregion

            /// <summary>
            /// With an origin, goes through Copy to keep the original keyword and tracking.
            /// Option.New makes the parameters argument non-null, so the builder's parameters
            /// always replace the origin's.
            /// </summary>
            protected override TdsPageBreak BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy
                        ( point
                        , set
                        , onOrOff
                        , Option.New(parameters.Builder == null ? parameters.Value : (TdsPageBreakParameters)parameters.Builder.Build())
                        , this.CopyTrackerToken
                        );
                }
                else try
                {
                    // Without an origin, TdsEmit creates a fresh node carrying the builder's
                    // comments.
                    return TdsEmit.Instance.PageBreak
                        ( point
                        , set
                        , onOrOff
                        , parameters.Builder == null ? parameters.Value : (TdsPageBreakParameters)parameters.Builder.Build()
                        , Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member raises ArgumentNullException, which is turned into
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
