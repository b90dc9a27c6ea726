/*
 * Represents a single star target followed by a required comma, the one-element tuple form of
 * PyStarTargetsTupleSeq. Both children must be non-null when the node is built through the
 * validating constructors; the Serializer reads them back without that check. Copy, Replace and
 * the Builder all produce new nodes through PyEmit. The Builder can change only the target, so the
 * comma comes from the origin node or from the emitter call. GetSlot, SlotCount and the Serializer
 * keep the order target, then comma.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyStarTargetsTupleSingle : PyStarTargetsTupleSeq
    {
        /// <summary>
        /// The one target of the tuple; required by validation, unassigned on error nodes.
        /// </summary>
        public readonly PyStarTarget StarTarget;
        /// <summary>
        /// Required comma that makes the single target a tuple; unlike the sequence forms, it is a
        /// plain node rather than an option.
        /// </summary>
        public readonly PyComma Comma;

        public new const string NodeName = "StarTargetsTupleSingle";

        private static Factory297 factory;

        private const long uniqueKey = 638309936253159480L;

        /// <summary>
        /// Delegates to the single target, so it depends on StarTarget being set, as it is on
        /// validated nodes.
        /// </summary>
        public override string GetName() => StarTarget.GetName();

        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSingle(PyStarTarget starTarget, PyComma comma) : this(MemberValidation(starTarget, comma) ? starTarget : null, comma, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyStarTarget starTarget, PyComma comma)
        {
            string reason;
            // Checks StarTarget before Comma, so when both are null the exception names
            // StarTarget.
            reason = starTarget == null ? "StarTarget" : comma == null ? "Comma" : null;
            if (reason != null)
            {
                throw new System.ArgumentNullException(reason, "PyStarTargetsTupleSingle must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns both members unchecked; the Serializer's CreateObject uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSingle(PyStarTarget starTarget, PyComma comma, int __filler) : base(0)
        {
            this.StarTarget = starTarget;
            this.Comma = comma;
        }

        /// <summary>
        /// Validates both members, then records the location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSingle(PyStarTarget starTarget, PyComma comma, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starTarget, comma) ? starTarget : null, comma)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSingle(ref Zenletia.Common.AST.LocationInfo locationInfo, PyStarTarget starTarget, PyComma comma) : base(ref locationInfo, false)
        {
            this.StarTarget = starTarget;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSingle(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, produced by Factory297; its members stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsTupleSingle(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, flagged as an error in the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsTupleSingle(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSingle(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarTargetsTupleSingle; } }

        /// <summary>
        /// Each slot holds a single node rather than a sequence, so Fill is called on the slot with
        /// the member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill(StarTarget);
            if (index == 1)
                return slot.Fill(Comma);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyStarTargetsTupleSingle, PyStarTargetsTupleSingle.Builder> Factory { get { return factory ?? (factory = new Factory297()); } }

        /// <summary>
        /// Only the target can be replaced; the existing comma is always reused. For example,
        /// Copy(newTarget) yields newTarget followed by this node's comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsTupleSingle Copy(PyStarTarget starTarget = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateStarTargetsTupleSingle(starTarget ?? this.StarTarget, this.Comma);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the context to the target and the comma, then emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarTargetsTupleSingle(ctx.Apply(StarTarget), ctx.Apply(Comma));

        [ExcludeFromCodeCoverage]
        private class Factory297 : Zenletia.Common.AST.Factory<PyStarTargetsTupleSingle, PyStarTargetsTupleSingle.Builder>
        {
            protected override PyStarTargetsTupleSingle CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PyStarTargetsTupleSingle(ref location);

            protected override PyStarTargetsTupleSingle CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PyStarTargetsTupleSingle(text);

            public override Builder CreateBuilder(PyStarTargetsTupleSingle node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyStarTargetsTupleSingle>
        {
            /// <summary>
            /// Type key for serialized data; it must not collide with other serializers' keys.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyStarTargetsTupleSingle node, SerializerContext ctx)
            {
                // The target is written before the comma, matching the two casts in CreateObject.
                ctx.Write(node.StarTarget);
                ctx.Write(node.Comma);
            }

            protected override PyStarTargetsTupleSingle CreateObject(SerializerContext ctx) => new PyStarTargetsTupleSingle((PyStarTarget)ctx.Read(), (PyComma)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyStarTargetsTupleSingle>
        {
            /// <summary>
            /// Holds either the target node itself or a builder that produces it.
            /// </summary>
            private BaseBuilder.Member<PyStarTarget> starTarget;

            public Builder(PyStarTargetsTupleSingle origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only the target is copied from the origin; the builder has no comma member.
                    this.starTarget.Value = origin.StarTarget;
                }
            }

            public override int TypeId { get { return PyConstants.StarTargetsTupleSingle; } }

            /// <summary>
            /// Null is rejected, so this setter cannot clear the target.
            /// </summary>
            public PyStarTarget StarTarget { get { return this.starTarget.Value; } set { this.starTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "StarTarget value can't be null."), this); } }

            /// <summary>
            /// Gets or creates a typed builder for the target through the given factory, kept in
            /// the same member slot.
            /// </summary>
            public TBuilder GetStarTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarTarget where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarTarget, TNode, TBuilder>(factory, ref this.starTarget); }

            /// <summary>
            /// Attaches an existing builder as the source of the target.
            /// </summary>
            public void SetStarTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTarget { this.starTarget.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy bound by reference to the target member, so writes through it update
            /// this builder.
            /// </summary>
            public MemberProxy<PyStarTarget> GetStarTargetSlot() { return CreateMemberProxy(this, p => ref p.starTarget); }

            /// <summary>
            /// The origin path keeps the origin's comma through Copy, and the new-node path passes
            /// only the resolved target and the comments to PyEmit. A missing target surfaces as
            /// the builder's missing-member exception.
            /// </summary>
            protected override PyStarTargetsTupleSingle BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.starTarget.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.StarTargetsTupleSingle(this.starTarget.GetValue(), Comments);
                    }

                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
