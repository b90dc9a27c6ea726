/*
 * Defines two BTEQ statement nodes: one holding a required DecimalDigits keyword and an optional
 * keyword-or-number parameter, the other holding only a required Defaults keyword. Both also carry
 * the optional point operator and optional SET keyword managed by TdsStatWithSet. Each node lists
 * its children through numbered slots, copies itself with chosen members changed by going through
 * TdsEmit, rebuilds itself under a ReplacerContext, and has a serializer that writes and reads
 * children in the same fixed order. A nested Builder either copies an origin node or asks TdsEmit
 * for a new one, and a cached static factory creates error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Statement node for DECIMALDIGITS; child order is point, set, keyword, optional parameter,
    /// and GetSlot, Replace and the serializer all follow that order.
    /// </summary>
    [Category("BTEQ", true, false), GrammarElement("DECIMALDIGITS", true, false)]
    public class TdsDecimalDigits: TdsStatWithSet, IBteqAst, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Required keyword; MemberValidation rejects null for it on the validating constructors.
        /// </summary>
        public readonly TdsKeyword DecimalDigits;
        /// <summary>
        /// Optional value after the keyword; empty when the statement has no parameter.
        /// </summary>
        public readonly Option<TdsKeywordOrNumber> DecimalDigitsParameter;
        /// <summary>Node Kind name of this object</summary>
        public const string NodeName = "DecimalDigits";
        
        /// <summary>
        /// Cached factory, created on first read of the Factory property and reused afterwards.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214")]
        private static TdsDecimalDigits.NodeFactory factory = null;

        /// <summary>
        /// Serializer key for this node type, returned by Serializer.Key so stored data can be
        /// matched to this class.
        /// </summary>
        const long uniqueKey = 639276723738490633L;

        
        /// <summary>
        /// Throws ArgumentNullException naming the DecimalDigits member when it is null, and
        /// otherwise returns true. Constructors call it inside a conditional so the check runs
        /// before the base constructor does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword decimalDigits)
        {
            var errorMessageParam = decimalDigits == null ? "DecimalDigits" : null;
            if (errorMessageParam != null) throw new ArgumentNullException(errorMessageParam, "TdsDecimalDigits must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validating constructor: because MemberValidation returns true whenever it does not
        /// throw, point is passed on unchanged to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsDecimalDigits(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword decimalDigits, Option<TdsKeywordOrNumber> decimalDigitsParameter) : this(MemberValidation(decimalDigits) ? point : default, set, decimalDigits, decimalDigitsParameter, 0) { }

        /// <summary>
        /// Same validation as the other internal constructor, but this one records source location
        /// through the location-aware protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsDecimalDigits(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword decimalDigits, Option<TdsKeywordOrNumber> decimalDigitsParameter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(decimalDigits) ? point : default, set, decimalDigits, decimalDigitsParameter) { }

        /// <summary>
        /// The unused int parameter keeps this signature distinct from the internal constructor
        /// that takes the same four members. No validation happens here, so callers must already
        /// hold a non-null keyword.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected TdsDecimalDigits(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword decimalDigits, Option<TdsKeywordOrNumber> decimalDigitsParameter, int __filler)
            
            : base(point, set, 0)
        {
            DecimalDigits = decimalDigits;
            DecimalDigitsParameter = decimalDigitsParameter;
        }

        /// <summary>
        /// Location-aware variant that assigns members without validation; the internal overload
        /// above reaches it only after MemberValidation passes.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected TdsDecimalDigits(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword decimalDigits, Option<TdsKeywordOrNumber> decimalDigitsParameter)
            : base(ref locationInfo, point, set)
        {
            DecimalDigits = decimalDigits;
            DecimalDigitsParameter = decimalDigitsParameter;
        }

        /// <summary>
        /// Builds an error node at a location; the member fields stay null.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected TdsDecimalDigits(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw atoms; used by NodeFactory when text cannot be parsed into
        /// this statement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsDecimalDigits(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Shortcut for an error node at a location, passing true as the error flag to the base.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected internal TdsDecimalDigits(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected TdsDecimalDigits(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Type id shared with Builder.TypeId so the node and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.DecimalDigits; } }

        /// <summary>
        /// Maps slot indexes 0 to 3 onto point, set, keyword and parameter. Optional members fill
        /// the slot through their Option, the required keyword directly. Any index outside 0 to 3
        /// throws, so the range must agree with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Point.Fill(ref slot);
                case 1: return this.Set.Fill(ref slot);
                case 2: return slot.Fill(this.DecimalDigits);
                case 3: return this.DecimalDigitsParameter.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Lazily creates the NodeFactory on first access and returns the same instance on later
        /// reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsDecimalDigits, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new TdsDecimalDigits.NodeFactory());
            }
        }

        /// <summary>
        /// Base-class copy hook; passing a null parameter override keeps the current
        /// DecimalDigitsParameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, default(Option<TdsKeywordOrNumber>?), trackerTokenSource);
        }

        /// <summary>
        /// Copy hook for the point-only base; null for set and parameter keeps both as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, default(bool?), default(Option<TdsKeywordOrNumber>?), trackerTokenSource);
        }

        /// <summary>Returns a copy of this node optionally changing some of its members.</summary>
        [ExcludeFromCodeCoverage]
        public TdsDecimalDigits Copy(bool? point = default(bool?), bool? set = default(bool?), Option<TdsKeywordOrNumber>? decimalDigitsParameter = default(Option<TdsKeywordOrNumber>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateDecimalDigits(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : this.Point, set.HasValue ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty) : this.Set, this.DecimalDigits, decimalDigitsParameter.HasValue ? decimalDigitsParameter.Value : this.DecimalDigitsParameter);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node after passing each of the four members, in slot order, through the
        /// replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateDecimalDigits(ctx.Apply<TdsOperator>(this.Point), ctx.Apply<TdsKeyword>(this.Set), ctx.Apply<TdsKeyword>(this.DecimalDigits), ctx.Apply<TdsKeywordOrNumber>(this.DecimalDigitsParameter));
        }


        /// <summary>
        /// Gives the generic factory machinery a way to create error nodes and builders for this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdsDecimalDigits, Builder>
        {
            protected override TdsDecimalDigits CreateErrorNode(ref LocationInfo location)
            {
                return new TdsDecimalDigits(ref location);
            }

            protected override TdsDecimalDigits CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsDecimalDigits(text);
            }

            /// <summary>
            /// Returns a builder seeded from the given node, so Build produces a modified copy of
            /// it.
            /// </summary>
            public override TdsDecimalDigits.Builder CreateBuilder(TdsDecimalDigits node)
            {
                return new TdsDecimalDigits.Builder(node);
            }
        }


        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsDecimalDigits>
        {
            public override long Key
            {
                get
                {
                    return TdsDecimalDigits.uniqueKey;
                }
            }

            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in exactly this order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdsDecimalDigits node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.DecimalDigits);
                node.DecimalDigitsParameter.Serialize(ctx);
            }

            protected override TdsDecimalDigits CreateObject(SerializerContext ctx)
            {
                // Reads point, set, keyword and parameter in write order and uses the filler
                // overload, which assigns the members directly.
                return new TdsDecimalDigits(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeywordOrNumber>.Read(ctx), 0);
            }
        }


        /// <summary>
        /// Mutable builder: a null point or set means keep the origin's value (or none for a new
        /// node), and the parameter slot can hold either a value or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsDecimalDigits>
        {
            private bool? point = null;
            private bool? set = null;
            private Member<TdsKeywordOrNumber> decimalDigitsParameter;

            /// <summary>
            /// With an origin, present point and set become true and the parameter value is copied.
            /// Absent members stay null, and Copy treats null as keeping the origin's (absent)
            /// value.
            /// </summary>
            public Builder(TdsDecimalDigits origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        this.point = origin.Point.HasValue; }
                    if (origin.Set.HasValue)
                    {
                        this.set = origin.Set.HasValue; }
                    if (origin.DecimalDigitsParameter.HasValue)
                    {
                        this.decimalDigitsParameter.Value = origin.DecimalDigitsParameter.Value; }
                }
            }

            public override int TypeId { get { return TdsConstants.DecimalDigits; } }

            /// <summary>
            /// Setters mark the builder modified so the base class knows the result differs from
            /// the origin.
            /// </summary>
            public bool? Point { get { return this.point; } set { this.point = value;  SetModified(); } }
            public bool? Set { get { return this.set; } set { this.set = value;  SetModified(); } }
            /// <summary>
            /// Assigning through SetValue records the value on the member slot and ties it to this
            /// builder.
            /// </summary>
            public TdsKeywordOrNumber DecimalDigitsParameter { get { return this.decimalDigitsParameter.Value; } set { this.decimalDigitsParameter.SetValue(value, this); } }
            /// <summary>
            /// Returns a nested builder for the parameter slot, created through the given factory
            /// and held in the same field.
            /// </summary>
            public TBuilder GetDecimalDigitsParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsKeywordOrNumber
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeywordOrNumber, TNode, TBuilder>(factory, ref this.decimalDigitsParameter);
            }
            /// <summary>
            /// Stores a nested builder in the parameter slot; BuildImpl builds it and prefers its
            /// result over a stored value.
            /// </summary>
            public void SetDecimalDigitsParameterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsKeywordOrNumber
            {
                this.decimalDigitsParameter.SetBuilder((IAstBuilder<TdsKeywordOrNumber>)builder, this);
            }
            /// <summary>
            /// Exposes the parameter field as a proxy through a by-ref accessor, so edits go
            /// straight to this builder's slot.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdsKeywordOrNumber> GetDecimalDigitsParameterSlot()
            {
                return CreateMemberProxy<Builder, TdsKeywordOrNumber>(this, new MemberAccessor<TdsKeywordOrNumber, Builder>(builder => ref builder.decimalDigitsParameter));
            }

            /// <summary>
            /// With an origin, builds a copy through Copy. The parameter argument is always a
            /// non-null Option, so the origin's parameter is replaced by the builder's current
            /// value or nested-builder result. Without an origin, TdsEmit creates a new node
            /// together with the builder's comments.
            /// </summary>
            protected override TdsDecimalDigits BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.point, this.set, Option.New<TdsKeywordOrNumber>(this.decimalDigitsParameter.Builder?.Build() ?? this.decimalDigitsParameter.Value), this.CopyTrackerToken);
                }

                try
                {
                    return TdsEmit.Instance.DecimalDigits(this.point, this.set, this.decimalDigitsParameter.Builder?.Build() ?? this.decimalDigitsParameter.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Statement node for DEFAULTS; child order is point, set, keyword, and GetSlot, Replace and
    /// the serializer all follow it.
    /// </summary>
    [Category("BTEQ", true, false), GrammarElement("DEFAULTS", true, false)]
    public class TdsDefaults: TdsStatWithSet, IBteqAst, ITdsScriptTopLevelStatement
    {
        public readonly TdsKeyword Defaults;
        /// <summary>Node Kind name of this object</summary>
        public const string NodeName = "Defaults";
        
        [SuppressMessage("Microsoft.Usage", "CA2214")]
        private static TdsDefaults.NodeFactory factory = null;

        /// <summary>
        /// Serializer key for this node type, returned by its Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723738493349L;

        
        /// <summary>
        /// Throws ArgumentNullException naming Defaults when the keyword is null, and otherwise
        /// returns true so constructors can call it inline.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword defaults)
        {
            var errorMessageParam = defaults == null ? "Defaults" : null;
            if (errorMessageParam != null) throw new ArgumentNullException(errorMessageParam, "TdsDefaults must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validation runs in the conditional before delegation; point is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsDefaults(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword defaults) : this(MemberValidation(defaults) ? point : default, set, defaults, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsDefaults(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword defaults, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(defaults) ? point : default, set, defaults) { }

        /// <summary>
        /// The int argument only separates this signature from the internal three-member
        /// constructor; members are assigned without a check.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected TdsDefaults(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword defaults, int __filler)
            
            : base(point, set, 0)
        {
            Defaults = defaults;
        }

        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected TdsDefaults(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword defaults)
            : base(ref locationInfo, point, set)
        {
            Defaults = defaults;
        }

        /// <summary>
        /// Error node at a location, with Defaults left null.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected TdsDefaults(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw atoms, created by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsDefaults(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected internal TdsDefaults(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [SuppressMessage("Gendarme.Rules.Design", "ProtectedConstructorsInSealedClassesRule")]
        [ExcludeFromCodeCoverage]
        protected TdsDefaults(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.Defaults; } }

        /// <summary>
        /// Slots 0 to 2 are point, set and the Defaults keyword; any other index throws, matching
        /// SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Point.Fill(ref slot);
                case 1: return this.Set.Fill(ref slot);
                case 2: return slot.Fill(this.Defaults);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsDefaults, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new TdsDefaults.NodeFactory());
            }
        }

        /// <summary>
        /// Forwards to Copy; Defaults itself cannot be changed by copying.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, default(bool?), trackerTokenSource);
        }

        /// <summary>Returns a copy of this node optionally changing some of its members.</summary>
        [ExcludeFromCodeCoverage]
        public TdsDefaults Copy(bool? point = default(bool?), bool? set = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateDefaults(point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : this.Point, set.HasValue ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty) : this.Set, this.Defaults);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds from the context-applied point, set and keyword, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateDefaults(ctx.Apply<TdsOperator>(this.Point), ctx.Apply<TdsKeyword>(this.Set), ctx.Apply<TdsKeyword>(this.Defaults));
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdsDefaults, Builder>
        {
            protected override TdsDefaults CreateErrorNode(ref LocationInfo location)
            {
                return new TdsDefaults(ref location);
            }

            protected override TdsDefaults CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsDefaults(text);
            }

            public override TdsDefaults.Builder CreateBuilder(TdsDefaults node)
            {
                return new TdsDefaults.Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsDefaults>
        {
            public override long Key
            {
                get
                {
                    return TdsDefaults.uniqueKey;
                }
            }

            /// <summary>
            /// Order must match CreateObject: point, set, then the keyword.
            /// </summary>
            protected override void WriteChildren(TdsDefaults node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.Defaults);
            }

            /// <summary>
            /// Reads the three children in write order and builds the node through the filler
            /// overload.
            /// </summary>
            protected override TdsDefaults CreateObject(SerializerContext ctx)
            {
                return new TdsDefaults(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Builder with only point and set to edit, because the Defaults keyword has no builder
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsDefaults>
        {
            private bool? point = null;
            private bool? set = null;

            /// <summary>
            /// Present point and set on the origin become true; absent ones stay null, which Copy
            /// reads as keep.
            /// </summary>
            public Builder(TdsDefaults origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        this.point = origin.Point.HasValue; }
                    if (origin.Set.HasValue)
                    {
                        this.set = origin.Set.HasValue; }
                }
            }

            public override int TypeId { get { return TdsConstants.Defaults; } }

            public bool? Point { get { return this.point; } set { this.point = value;  SetModified(); } }
            public bool? Set { get { return this.set; } set { this.set = value;  SetModified(); } }

            /// <summary>
            /// Copies the origin with the builder's flags, or emits a new node with the builder's
            /// comments; a null required member becomes a missing-member exception.
            /// </summary>
            protected override TdsDefaults BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.point, this.set, this.CopyTrackerToken);
                }

                try
                {
                    return TdsEmit.Instance.Defaults(this.point, this.set, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
