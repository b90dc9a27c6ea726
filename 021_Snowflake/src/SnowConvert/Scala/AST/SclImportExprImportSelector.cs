/*
 * Represents an import expression made of a stable id, a dot and a group of import selectors, as
 * an immutable node with three child slots in that order. Nodes come from the validating
 * constructors, which reject a null child, or from the error-node constructors used by Factory11.
 * Copy, Replace and Builder never change a node; they produce new ones through SclEmit.Instance.
 * The Serializer writes and reads the children in the same order that GetSlot exposes them.
 */
using System.Linq;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclImportExprImportSelector : SclImportExpr
    {
        /// <summary>
        /// Third child, after StableId and Dot from the base class; the error-node constructors
        /// never set it, so it stays null on error nodes.
        /// </summary>
        public readonly SclImportSelectors ImportSelector;

        public new const string NodeName = "ImportExprImportSelector";

        /// <summary>
        /// Cached instance behind the Factory property, created on first read.
        /// </summary>
        private static Factory11 factory;

        /// <summary>
        /// Returned as the Serializer's Key; the underscore import node uses a different value.
        /// </summary>
        private const long uniqueKey = 637649685766746924L;

        /// <summary>
        /// Prefixes every selector name with the stable id's name. For example, a stable id named
        /// "a.b" with selectors ["c", "d"] gives ["a.b.c", "a.b.d"]; if there are no selectors, the
        /// result is an empty array.
        /// </summary>
        public override string[] GetNames()
        {
            return ImportSelector.GetNames().Select(name => StableId.GetName() + "." + name).ToArray();
        }
        /// <summary>
        /// Reports only the first null member, checked in the order StableId, Dot, ImportSelector.
        /// It returns true so that it can sit inside a ?: in a constructor initializer, which
        /// allows no statements.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclStableId stableId, SclPunctuator dot, SclImportSelectors importSelector)
        {
            var message =
                stableId == null ? "StableId" :
                dot == null ? "Dot" :
                importSelector == null ? "ImportSelector" :
                null;
            if (message != null)
                throw new global::System.ArgumentNullException(message, "SclImportExprImportSelector must not contain null members.");
            return true;
        }

        /// <summary>
        /// Because the check is an argument to the chained constructor, a null child throws before
        /// any base constructor runs.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportExprImportSelector(SclStableId stableId, SclPunctuator dot, SclImportSelectors importSelector)
          : this(MemberValidation(stableId, dot, importSelector) ? stableId : null, dot, importSelector, 0)
        {
        }

        /// <summary>
        /// Skips validation. The int parameter is never read; it only keeps this overload apart
        /// from the validating one with the same first three parameters. The Serializer uses this
        /// overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImportExprImportSelector(SclStableId stableId, SclPunctuator dot, SclImportSelectors importSelector, int __filler)
          : base(stableId, dot, 0)
        {
            ImportSelector = importSelector;
        }

        /// <summary>
        /// Same validation as above, for a node that also carries source location information.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportExprImportSelector(SclStableId stableId, SclPunctuator dot, SclImportSelectors importSelector, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(stableId, dot, importSelector) ? stableId : null, dot, importSelector)
        {
        }

        /// <summary>
        /// Unvalidated counterpart of the location-carrying constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImportExprImportSelector(ref global::Zenletia.Common.AST.LocationInfo locationInfo, SclStableId stableId, SclPunctuator dot, SclImportSelectors importSelector)
          : base(ref locationInfo, stableId, dot)
        {
            ImportSelector = importSelector;
        }

        /// <summary>
        /// Error-node constructor; ImportSelector stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImportExprImportSelector(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; Factory11 calls this for unparsed input.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclImportExprImportSelector(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location; it always passes isError as true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclImportExprImportSelector(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImportExprImportSelector(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ImportExprImportSelector; } }

        /// <summary>
        /// Maps slot indexes 0, 1 and 2 to StableId, Dot and ImportSelector. This order must match
        /// SlotCount and the Serializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(StableId);
                case 1:
                    return slot.Fill(Dot);
                case 2:
                    return slot.Fill(ImportSelector);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<SclImportExprImportSelector, SclImportExprImportSelector.Builder> Factory { get { return factory ?? (factory = new Factory11()); } }

        /// <summary>
        /// Replaces only the stable id. Passing null for the selectors makes Copy keep the current
        /// ImportSelector.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclImportExpr CopyImportExpr(SclStableId stableId, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(stableId, null, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current child, and Dot is always reused. For example,
        /// Copy(newId) gives a node with newId, the same dot and the same selectors.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportExprImportSelector Copy(SclStableId stableId = null, SclImportSelectors importSelector = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copyInstance = SclEmit.Instance.CreateImportExprImportSelector(stableId ?? StableId, Dot, importSelector ?? ImportSelector);
            TrackCopy(copyInstance, trackerTokenSource);
            return copyInstance;
        }

        /// <summary>
        /// Unlike Copy, this runs the replacer context over all three children, Dot included.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateImportExprImportSelector(ctx.Apply<SclStableId>(StableId), ctx.Apply<SclPunctuator>(Dot), ctx.Apply<SclImportSelectors>(ImportSelector));
        }

        /// <summary>
        /// Supplies Factory with error nodes and builders seeded from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory11 : Factory<SclImportExprImportSelector, Builder>
        {
            protected override SclImportExprImportSelector CreateErrorNode(ref LocationInfo location)
            {
                return new SclImportExprImportSelector(ref location);
            }

            protected override SclImportExprImportSelector CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclImportExprImportSelector(text);
            }

            public override Builder CreateBuilder(SclImportExprImportSelector node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate, so a MEF composition container can discover it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SclImportExprImportSelector>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(SclImportExprImportSelector node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.StableId);
                ctx.Write(node.Dot);
                ctx.Write(node.ImportSelector);
            }

            protected override SclImportExprImportSelector CreateObject (global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating overload, so a null read from the stream is not rejected
                // here.
                return new SclImportExprImportSelector((SclStableId)ctx.Read(), (SclPunctuator)ctx.Read(), (SclImportSelectors)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. It holds StableId and ImportSelector, each either as a
        /// finished value or as a nested builder. Dot is not held: it is reused from Origin when
        /// copying, or left to SclEmit otherwise.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<SclImportExprImportSelector>
        {
            public Builder(SclImportExprImportSelector origin = null)
              : base(origin)
            {
                // Without an origin, both members stay at their defaults until they are set.
                if (origin != null)
                {
                    this.stableId.Value = origin.StableId;
                    this.importSelector.Value = origin.ImportSelector;
                }
            }

            public override int TypeId { get { return SclConstants.ImportExprImportSelector; } }

            private global::Zenletia.Common.AST.BaseBuilder.Member<SclStableId> stableId;

            /// <summary>
            /// The setter rejects null; an unset member can only come from never assigning it.
            /// </summary>
            public SclStableId StableId { get { return this.stableId.Value; } set { this.stableId.SetValue(value ?? throw new global::System.ArgumentNullException("value", "StableId value can't be null."), this); } }

            /// <summary>
            /// Returns the nested builder kept in the stableId member, using the given factory when
            /// one has to be made. BuildImpl later prefers this builder's output over the stored
            /// value.
            /// </summary>
            public TBuilder GetStableIdBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclStableId where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> { return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclStableId, TNode, TBuilder>(factory, ref stableId);}

            public SclStableId.Builder GetStableIdBuilder() { return GetStableIdBuilder(SclStableId.Factory);}

            public void SetStableIdBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclStableId { this.stableId.SetBuilder(builder, this); }

            /// <summary>
            /// Wraps the stableId member in a proxy. The accessor delegate is cached in a static
            /// field the first time this runs.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<SclStableId> GetStableIdSlot()
            {
                return CreateMemberProxy<Builder, SclStableId>(this, MemberAccessors.stableIdAccessor ?? (MemberAccessors.stableIdAccessor = new global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SclStableId, Builder>(MemberAccessors.Instance.GetStableId)));
            }
            private global::Zenletia.Common.AST.BaseBuilder.Member<SclImportSelectors> importSelector;

            /// <summary>
            /// Null is rejected the same way as for StableId.
            /// </summary>
            public SclImportSelectors ImportSelector { get { return this.importSelector.Value; } set { this.importSelector.SetValue(value ?? throw new global::System.ArgumentNullException("value", "ImportSelector value can't be null."), this); } }

            /// <summary>
            /// Same nested-builder handling as GetStableIdBuilder, for the selectors member.
            /// </summary>
            public TBuilder GetImportSelectorBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclImportSelectors where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> { return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclImportSelectors, TNode, TBuilder>(factory, ref importSelector);}

            public SclImportSelectors.Builder GetImportSelectorBuilder() { return GetImportSelectorBuilder(SclImportSelectors.Factory);}

            public void SetImportSelectorBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclImportSelectors { this.importSelector.SetBuilder(builder, this); }

            public global::Zenletia.Common.AST.MemberProxy<SclImportSelectors> GetImportSelectorSlot()
            {
                return CreateMemberProxy<Builder, SclImportSelectors>(this, MemberAccessors.importSelectorAccessor ?? (MemberAccessors.importSelectorAccessor = new global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SclImportSelectors, Builder>(MemberAccessors.Instance.GetImportSelector)));
            }

            /// <summary>
            /// When an origin exists, builds a copy of it so the origin's Dot and copy tracking
            /// carry over. Otherwise it creates a fresh node with the collected comments. For each
            /// member, the output of a nested builder wins over a plain value.
            /// </summary>
            protected override SclImportExprImportSelector BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(stableId.Builder?.Build() ?? stableId.Value, importSelector.Builder?.Build() ?? importSelector.Value, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.ImportExprImportSelector(stableId.Builder?.Build() ?? stableId.Value, importSelector.Builder?.Build() ?? importSelector.Value, Comments);
                }
                catch (global::System.ArgumentNullException ane)
                {
                    // An ArgumentNullException raised while creating the node is turned into the
                    // exception that GetMissingMemberException returns.
                    throw GetMissingMemberException(ane);
                }
            }

            /// <summary>
            /// Gives proxies ref access to the builder's private members without using reflection.
            /// </summary>
            [global::System.Serializable]
            internal sealed class MemberAccessors
            {
                /// <summary>
                /// Filled in lazily by GetStableIdSlot and GetImportSelectorSlot, then shared by
                /// every builder.
                /// </summary>
                public static global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SclStableId, Builder> stableIdAccessor;
                public static global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SclImportSelectors, Builder> importSelectorAccessor;
                public static readonly MemberAccessors Instance = new MemberAccessors();

                public MemberAccessors()
                {
                }

                internal ref global::Zenletia.Common.AST.BaseBuilder.Member<SclStableId> GetStableId(Builder builder)
                {
                    return ref builder.stableId;
                }

                internal ref global::Zenletia.Common.AST.BaseBuilder.Member<SclImportSelectors> GetImportSelector(Builder builder)
                {
                    return ref builder.importSelector;
                }

            }
        }
    }
}
