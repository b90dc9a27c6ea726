/*
 * Represents a wildcard import: a stable id, a dot and an underscore token, stored as an immutable
 * node with three child slots in that order. Nodes come from the validating constructors, which
 * reject a null child, or from the error-node constructors used by Factory12. Copy, Replace and
 * Builder produce new nodes through SclEmit.Instance rather than changing this one. The Serializer
 * keeps the same child order as GetSlot.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclImportExprUnderscore : SclImportExpr
    {
        /// <summary>
        /// Third child after the base class's StableId and Dot; the error-node constructors leave
        /// it null.
        /// </summary>
        public readonly SclPunctuator Underscore;

        public new const string NodeName = "ImportExprUnderscore";

        /// <summary>
        /// Cached instance behind the Factory property, created on first read.
        /// </summary>
        private static Factory12 factory;

        /// <summary>
        /// Returned as the Serializer's Key; it differs from the value used by the selector import
        /// node.
        /// </summary>
        private const long uniqueKey = 637649685766756918L;

        /// <summary>
        /// The name is the stable id's name alone, with no wildcard suffix.
        /// </summary>
        public override string GetName()
        {
            return StableId.GetName();
        }

        /// <summary>
        /// Always returns exactly one entry. For example, a stable id named "a.b" gives ["a.b._"].
        /// </summary>
        public override string[] GetNames()
        {
            return new string[] { GetName() + "._"};
        }

        /// <summary>
        /// Reports only the first null member, in the order StableId, Dot, Underscore. It returns
        /// true so the check can run inside a constructor initializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclStableId stableId, SclPunctuator dot, SclPunctuator underscore)
        {
            var message =
                stableId == null ? "StableId" :
                dot == null ? "Dot" :
                underscore == null ? "Underscore" :
                null;
            if (message != null)
                throw new global::System.ArgumentNullException(message, "SclImportExprUnderscore must not contain null members.");
            return true;
        }

        /// <summary>
        /// The check is an argument to the chained constructor, so a null child throws before the
        /// base constructor runs.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportExprUnderscore(SclStableId stableId, SclPunctuator dot, SclPunctuator underscore)
          : this(MemberValidation(stableId, dot, underscore) ? stableId : null, dot, underscore, 0)
        {
        }

        /// <summary>
        /// Skips validation. The int parameter is never read and only keeps this overload apart
        /// from the validating one; the Serializer uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImportExprUnderscore(SclStableId stableId, SclPunctuator dot, SclPunctuator underscore, int __filler)
          : base(stableId, dot, 0)
        {
            Underscore = underscore;
        }
        
        /// <summary>
        /// Validating constructor for a node that carries a source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportExprUnderscore(SclStableId stableId, SclPunctuator dot, SclPunctuator underscore, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(stableId, dot, underscore) ? stableId : null, dot, underscore)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImportExprUnderscore(ref global::Zenletia.Common.AST.LocationInfo locationInfo, SclStableId stableId, SclPunctuator dot, SclPunctuator underscore)
          : base(ref locationInfo, stableId, dot)
        {
            Underscore = underscore;
        }
        
        /// <summary>
        /// Error-node constructor; Underscore stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImportExprUnderscore(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclImportExprUnderscore(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location alone, always marked as an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclImportExprUnderscore(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclImportExprUnderscore(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ImportExprUnderscore; } }

        /// <summary>
        /// Slot indexes 0 to 2 map to StableId, Dot and Underscore; any other index throws.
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
                    return slot.Fill(Underscore);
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
        public static global::Zenletia.Common.AST.Factory<SclImportExprUnderscore, SclImportExprUnderscore.Builder> Factory { get { return factory ?? (factory = new Factory12()); } }

        /// <summary>
        /// Only the stable id can vary here; the dot and underscore tokens are carried over by
        /// Copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclImportExpr CopyImportExpr(SclStableId stableId, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(stableId, trackerTokenSource);
        }

        /// <summary>
        /// A null stableId keeps the current one, and Dot and Underscore are always reused from
        /// this node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportExprUnderscore Copy(SclStableId stableId = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copyInstance = SclEmit.Instance.CreateImportExprUnderscore(stableId ?? StableId, Dot, Underscore);
            TrackCopy(copyInstance, trackerTokenSource);
            return copyInstance;
        }

        /// <summary>
        /// Runs the replacer context over all three children, including the two punctuators that
        /// Copy never changes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateImportExprUnderscore(ctx.Apply<SclStableId>(StableId), ctx.Apply<SclPunctuator>(Dot), ctx.Apply<SclPunctuator>(Underscore));
        }

        /// <summary>
        /// Supplies Factory with error nodes and builders seeded from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory12 : Factory<SclImportExprUnderscore, Builder>
        {
            protected override SclImportExprUnderscore CreateErrorNode(ref LocationInfo location)
            {
                return new SclImportExprUnderscore(ref location);
            }

            protected override SclImportExprUnderscore CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclImportExprUnderscore(text);
            }

            public override Builder CreateBuilder(SclImportExprUnderscore node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate, so a MEF composition container can find it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SclImportExprUnderscore>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclImportExprUnderscore node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.StableId);
                ctx.Write(node.Dot);
                ctx.Write(node.Underscore);
            }

            /// <summary>
            /// Uses the non-validating overload, so children read from the stream are not
            /// null-checked here.
            /// </summary>
            protected override SclImportExprUnderscore CreateObject (global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SclImportExprUnderscore((SclStableId)ctx.Read(), (SclPunctuator)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the stable id, as a value or a nested builder. The dot and underscore come
        /// from Origin when copying, and otherwise from SclEmit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : global::Zenletia.Common.AST.CompoundBuilder<SclImportExprUnderscore>
        {
            public Builder(SclImportExprUnderscore origin = null)
              : base(origin)
            {
                // Without an origin, stableId stays at its default until it is set or a nested
                // builder is attached.
                if (origin != null)
                {
                    this.stableId.Value = origin.StableId;
                }
            }

            public override int TypeId { get { return SclConstants.ImportExprUnderscore; } }

            private global::Zenletia.Common.AST.BaseBuilder.Member<SclStableId> stableId;

            /// <summary>
            /// The setter rejects null.
            /// </summary>
            public SclStableId StableId { get { return this.stableId.Value; } set { this.stableId.SetValue(value ?? throw new global::System.ArgumentNullException("value", "StableId value can't be null."), this); } }

            /// <summary>
            /// Returns the nested builder kept in the stableId member, made through the given
            /// factory when needed. BuildImpl prefers its output over the stored value.
            /// </summary>
            public TBuilder GetStableIdBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclStableId where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> { return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclStableId, TNode, TBuilder>(factory, ref stableId);}

            public SclStableId.Builder GetStableIdBuilder() { return GetStableIdBuilder(SclStableId.Factory);}

            public void SetStableIdBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclStableId { this.stableId.SetBuilder(builder, this); }

            /// <summary>
            /// Proxies the stableId member; the accessor delegate is created once and cached in a
            /// static field.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<SclStableId> GetStableIdSlot()
            {
                return CreateMemberProxy<Builder, SclStableId>(this, MemberAccessors.stableIdAccessor ?? (MemberAccessors.stableIdAccessor = new global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SclStableId, Builder>(MemberAccessors.Instance.GetStableId)));
            }

            /// <summary>
            /// With an origin, returns a copy that keeps the origin's punctuators and tracking.
            /// Otherwise it creates a new node from the stable id and the collected comments.
            /// </summary>
            protected override SclImportExprUnderscore BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(stableId.Builder?.Build() ?? stableId.Value, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.ImportExprUnderscore(stableId.Builder?.Build() ?? stableId.Value, Comments);
                }
                catch (global::System.ArgumentNullException ane)
                {
                    // An ArgumentNullException raised while creating the node is turned into the
                    // exception that GetMissingMemberException returns.
                    throw GetMissingMemberException(ane);
                }
            }

            /// <summary>
            /// Gives the slot proxy ref access to the private stableId member.
            /// </summary>
            [global::System.Serializable]
            internal sealed class MemberAccessors
            {
                public static global::Zenletia.Common.AST.BaseBuilder.MemberAccessor<SclStableId, Builder> stableIdAccessor;
                public static readonly MemberAccessors Instance = new MemberAccessors();

                public MemberAccessors()
                {
                }

                internal ref global::Zenletia.Common.AST.BaseBuilder.Member<SclStableId> GetStableId(Builder builder)
                {
                    return ref builder.stableId;
                }
            }
        }
    }
}
