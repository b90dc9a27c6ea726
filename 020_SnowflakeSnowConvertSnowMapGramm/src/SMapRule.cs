/*
 * Represents one mapping rule as a syntax tree node with five children in source order: a rule
 * kind, an origin name, an arrow, a target name and a closing semicolon. Each child is a numbered
 * slot, and GetSlot, the serializer and Replace all use the same order. Constructors that create
 * valid nodes reject any null child, while error constructors leave all five null. Copy and the
 * nested Builder can change the rule kind and both names but reuse the existing arrow and
 * semicolon. The builder finishes either by copying its origin or by calling
 * SMapEmit.Instance.Rule.
 */
#pragma warning disable

using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    public class SMapRule : SMapCompound
    {
        /// <summary>
        /// The children in slot order 0 to 4; all five are non-null on nodes made by the validating
        /// constructors.
        /// </summary>
        public readonly SMapRuleKind RuleKind;
        public readonly SMapOriginName OriginName;
        public readonly SMapPunctuator Arrow;
        public readonly SMapTargetName TargetName;
        public readonly SMapPunctuator SemiColon;

        public const string NodeName = "Rule";

        /// <summary>
        /// MemberValidation runs before anything is stored; only ruleKind goes through the ternary,
        /// but the check covers all five arguments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SMapRule(SMapRuleKind ruleKind, SMapOriginName originName, SMapPunctuator arrow, SMapTargetName targetName, SMapPunctuator semiColon)
            : this((MemberValidation(ruleKind, originName, arrow, targetName, semiColon) ? ruleKind : null), originName, arrow, targetName, semiColon, 0)
        {
        }

        /// <summary>
        /// Checks children in declaration order and reports only the first null one: with both
        /// arrow and semiColon null, the exception names Arrow.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SMapRuleKind ruleKind, SMapOriginName originName, SMapPunctuator arrow, SMapTargetName targetName, SMapPunctuator semiColon)
        {
            String memberNull = (ruleKind == null) ? "RuleKind" : (originName == null) ? "OriginName" : (arrow == null) ? "Arrow" : (targetName == null) ? "TargetName" : (semiColon == null) ? "SemiColon" : null;
            if (memberNull != null) {
                throw new System.ArgumentNullException(memberNull, "SMapRule must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only tells this overload apart; it stores all five without null checks and is
        /// the one the serializer's CreateObject calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapRule(SMapRuleKind ruleKind, SMapOriginName originName, SMapPunctuator arrow, SMapTargetName targetName, SMapPunctuator semiColon, int __filler)
            : base(0)
        {
            this.RuleKind = ruleKind;
            this.OriginName = originName;
            this.Arrow = arrow;
            this.TargetName = targetName;
            this.SemiColon = semiColon;
        }

        /// <summary>
        /// Same validation, then forwards to the location overload that marks the node as not an
        /// error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SMapRule(SMapRuleKind ruleKind, SMapOriginName originName, SMapPunctuator arrow, SMapTargetName targetName, SMapPunctuator semiColon, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(ruleKind, originName, arrow, targetName, semiColon) ? ruleKind : null), originName, arrow, targetName, semiColon)
        {
        }

        /// <summary>
        /// Passes isError false to the base and stores the five children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapRule(ref Zenletia.Common.AST.LocationInfo locationInfo, SMapRuleKind ruleKind, SMapOriginName originName, SMapPunctuator arrow, SMapTargetName targetName, SMapPunctuator semiColon)
            : base(ref locationInfo, false)
        {
            this.RuleKind = ruleKind;
            this.OriginName = originName;
            this.Arrow = arrow;
            this.TargetName = targetName;
            this.SemiColon = semiColon;
        }

        /// <summary>
        /// Error node with a location; the base receives isError as given and every child stays
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapRule(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw unparsed text, used by the factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SMapRule(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location, flagged as an error to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SMapRule(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SMapRule(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Same id as Builder.TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SMapConstants.Rule;
            }
        }

        /// <summary>
        /// Indexes 0 to 4 map to RuleKind, OriginName, Arrow, TargetName and SemiColon; 5 or a
        /// negative index throws, so SlotCount must stay 5 and match this switch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.RuleKind);
                case 1:
                    return slot.Fill(this.OriginName);
                case 2:
                    return slot.Fill(this.Arrow);
                case 3:
                    return slot.Fill(this.TargetName);
                case 4:
                    return slot.Fill(this.SemiColon);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Maps both error kinds to the error constructors and makes a builder from an existing
        /// rule.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory3 : Zenletia.Common.AST.Factory<SMapRule, Builder>
        {
            protected override SMapRule CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SMapRule(ref location);
            }

            protected override SMapRule CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SMapRule(text);
            }

            public override Builder CreateBuilder(SMapRule node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static Factory3 factory;

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638272758323072690L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SMapRule, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory3());
            }
        }

        /// <summary>
        /// WriteChildren writes the five children in slot order, and CreateObject reads them back
        /// in that order with matching casts. Reordering one side without the other would hand each
        /// value to the wrong parameter or fail a cast.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SMapRule>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SMapRule node, SerializerContext ctx)
            {
                ctx.Write(node.RuleKind);
                ctx.Write(node.OriginName);
                ctx.Write(node.Arrow);
                ctx.Write(node.TargetName);
                ctx.Write(node.SemiColon);
            }

            protected override SMapRule CreateObject(SerializerContext ctx)
            {
                return new SMapRule((SMapRuleKind)ctx.Read(), (SMapOriginName)ctx.Read(), (SMapPunctuator)ctx.Read(), (SMapTargetName)ctx.Read(), (SMapPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only ruleKind, originName and targetName can be replaced, and a null argument keeps the
        /// current child, so Copy(originName: x) changes one name and keeps the rest. Arrow and
        /// SemiColon always come from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SMapRule Copy(SMapRuleKind ruleKind = null, SMapOriginName originName = null, SMapTargetName targetName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SMapRule result = SMapEmit.Instance.CreateRule((ruleKind == null) ? RuleKind : ruleKind, originName ?? OriginName, Arrow, targetName ?? TargetName, SemiColon);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to all five children, including the punctuators that Copy cannot
        /// change, and builds a new rule from the results; it does not call TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SMapEmit.Instance.CreateRule(ctx.Apply(RuleKind), ctx.Apply(OriginName), ctx.Apply(Arrow), ctx.Apply(TargetName), ctx.Apply(SemiColon));
        }

        /// <summary>
        /// Only the rule kind and the two names can be edited here; the punctuators have no builder
        /// fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SMapRule>
        {
            /// <summary>
            /// A plain field, unlike the names: the rule kind can only be set as a value, never as
            /// a nested builder.
            /// </summary>
            SMapRuleKind ruleKind;
            /// <summary>
            /// Each holds either a node value or a nested builder set through the matching Get or
            /// Set builder methods.
            /// </summary>
            Member<SMapOriginName> originName;
            Member<SMapTargetName> targetName;

            public Builder(SMapRule origin = null)
                : base(origin)
            {
                // Starts from the origin's children, so an unchanged builder copies the origin as
                // it is.
                if (origin != null) {
                    this.ruleKind = origin.RuleKind;
                    this.originName.Value = origin.OriginName;
                    this.targetName.Value = origin.TargetName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SMapConstants.Rule;
                }
            }

            public SMapRuleKind RuleKind
            {
                get
                {
                    return ruleKind;
                }
                // Null is allowed only when the builder has an origin. BuildImpl then passes null
                // to Origin.Copy, which keeps the origin's rule kind; without an origin, null
                // throws at once.
                set
                {
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException(nameof(value), "RuleKind value can't be null.");
                    }
                    ruleKind = value;
                    SetModified();
                }
            }

            public SMapOriginName OriginName
            {
                get
                {
                    return originName.Value;
                }
                // Null is rejected even when there is an origin, unlike RuleKind; SetValue
                // receives this builder with the value.
                set
                {
                    originName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OriginName value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the origin name, made by the given factory; the member
            /// is passed by ref so GetBuilder can use this builder's field.
            /// </summary>
            public TBuilder GetOriginNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SMapOriginName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref originName);
            }

            /// <summary>
            /// Uses SMapOriginName.Factory, so the result is typed as SMapOriginName.Builder.
            /// </summary>
            public SMapOriginName.Builder GetOriginNameBuilder()
            {
                return GetOriginNameBuilder(SMapOriginName.Factory);
            }

            /// <summary>
            /// Attaches an outside builder to the origin-name member in place of a plain value.
            /// </summary>
            public void SetOriginNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SMapOriginName
            {
                originName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy works on this builder's
            /// own origin-name member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SMapOriginName> GetOriginNameSlot()
            {
                return CreateMemberProxy<Builder, SMapOriginName>(this, static builder => ref builder.originName);
            }

            public SMapTargetName TargetName
            {
                get
                {
                    return targetName.Value;
                }
                // Null is rejected regardless of origin; SetValue receives this builder with the
                // value.
                set
                {
                    targetName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TargetName value can't be null."), this);
                }
            }

            /// <summary>
            /// Same pattern as the origin-name builder, working on the targetName member by ref.
            /// </summary>
            public TBuilder GetTargetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SMapTargetName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref targetName);
            }

            /// <summary>
            /// Uses SMapTargetName.Factory, so the result is typed as SMapTargetName.Builder.
            /// </summary>
            public SMapTargetName.Builder GetTargetNameBuilder()
            {
                return GetTargetNameBuilder(SMapTargetName.Factory);
            }

            /// <summary>
            /// Attaches an outside builder to the target-name member in place of a plain value.
            /// </summary>
            public void SetTargetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SMapTargetName
            {
                targetName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy gets a ref to this builder's targetName field through the static lambda.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SMapTargetName> GetTargetNameSlot()
            {
                return CreateMemberProxy<Builder, SMapTargetName>(this, static builder => ref builder.targetName);
            }

            /// <summary>
            /// With an origin, it builds through Copy, so the arrow and semicolon come from the
            /// origin and the copy is tracked with CopyTrackerToken. Without one, Rule gets the
            /// kind, both names and the builder's Comments but no punctuators. Comments are passed
            /// only on this path, and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SMapRule BuildImpl()
            {
                if (this.Origin != null) {
                    return Origin.Copy(ruleKind, originName.GetValue(), targetName.GetValue(), CopyTrackerToken);
                }
                try {
                    return SMapEmit.Instance.Rule(ruleKind, originName.GetValue(), targetName.GetValue(), Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
