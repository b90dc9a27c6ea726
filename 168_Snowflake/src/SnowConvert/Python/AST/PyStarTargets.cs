/*
 * Models a Python star-targets list as an immutable syntax-tree node. PyStarTargets is the
 * abstract base, and PyStarTargetsSeq is the concrete form: it holds comma-separated star targets
 * plus an optional trailing comma. Nodes come from internal constructors that reject a null target
 * list, from the Builder, or from the Serializer when a stream is read. Copy and Replace return
 * new nodes made through PyEmit instead of mutating this one. GetSlot, SlotCount and the
 * Serializer all use the child order targets, then comma, so the three must change together.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Base for the star-target node forms; its constructors only forward to PyCompound, and the
    /// location-only overload passes true so the node is marked as an error.
    /// </summary>
    public abstract class PyStarTargets : PyCompound
    {
        public new const string NodeName = "StarTargets";

        [ExcludeFromCodeCoverage]
        protected PyStarTargets(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargets(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargets(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargets(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargets(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
    }

    public class PyStarTargetsSeq : PyStarTargets
    {
        /// <summary>
        /// Targets interleaved with their separating commas; non-null on nodes built through the
        /// validating constructors, but left unassigned on error nodes.
        /// </summary>
        public readonly Sequence<PyStarTarget, PyComma> StarTarget;
        /// <summary>
        /// Trailing comma after the last target, empty when absent; it is not validated, so any
        /// value is accepted.
        /// </summary>
        public readonly Option<PyComma> Comma;

        public new const string NodeName = "StarTargetsSeq";

        private static Factory298 factory;

        private const long uniqueKey = 638309936253156370L;

        /// <summary>
        /// Name of the first target, or null when the sequence is empty, because FirstOrDefault on
        /// an empty array yields null.
        /// </summary>
        public override string GetName() => GetNames().FirstOrDefault();

        /// <summary>
        /// Builds a new array on each call, with one entry per target in sequence order; for
        /// targets a and *b it returns the name of a, then the name of *b.
        /// </summary>
        public override string[] GetNames() => StarTarget.Select(n => n.GetName()).ToArray();

        /// <summary>
        /// Calls MemberValidation inside the constructor initializer so the null check runs before
        /// chaining; the check either throws or returns true, so the null arm of the conditional is
        /// never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) : this(MemberValidation(starTarget) ? starTarget : null, comma, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyStarTarget, PyComma> starTarget)
        {
            string reason;
            // Only StarTarget is checked; the reason string becomes the parameter name of the
            // thrown exception.
            reason = starTarget == null ? "StarTarget" : null;
            if (reason != null)
            {
                throw new System.ArgumentNullException(reason, "PyStarTargetsSeq must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns members without validation; the Serializer creates nodes through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, int __filler) : base(0)
        {
            this.StarTarget = starTarget;
            this.Comma = comma;
        }

        /// <summary>
        /// Same validation as the two-argument overload, but also records the source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starTarget) ? starTarget : null, comma)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsSeq(ref Zenletia.Common.AST.LocationInfo locationInfo, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) : base(ref locationInfo, false)
        {
            this.StarTarget = starTarget;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsSeq(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by Factory298; its member fields stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsSeq(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location; passes true as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsSeq(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsSeq(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarTargetsSeq; } }

        /// <summary>
        /// Slot 0 is the target sequence and slot 1 the optional comma; any other index throws, in
        /// line with SlotCount returning 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return StarTarget.Fill(ref slot);
            if (index == 1)
                return Comma.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on first access and cached in the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyStarTargetsSeq, PyStarTargetsSeq.Builder> Factory { get { return factory ?? (factory = new Factory298()); } }

        /// <summary>
        /// Null arguments keep the current children. For comma, null keeps this.Comma, true emits a
        /// fresh comma and false yields an empty option; for example, Copy(comma: false) on a node
        /// with a trailing comma returns the same targets without one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsSeq Copy(Sequence<PyStarTarget, PyComma> starTarget = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateStarTargetsSeq(starTarget ?? this.StarTarget, comma.HasValue ? (comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma() : Option.Empty) : this.Comma);
            // Links the copy to this node through the optional tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the children after the context has been applied to each one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarTargetsSeq(ctx.Apply(StarTarget), ctx.Apply(Comma));

        [ExcludeFromCodeCoverage]
        private class Factory298 : Zenletia.Common.AST.Factory<PyStarTargetsSeq, PyStarTargetsSeq.Builder>
        {
            protected override PyStarTargetsSeq CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PyStarTargetsSeq(ref location);

            protected override PyStarTargetsSeq CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PyStarTargetsSeq(text);

            public override Builder CreateBuilder(PyStarTargetsSeq node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyStarTargetsSeq>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must differ from the key of
            /// every other serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject: targets first, then
            /// the comma.
            /// </summary>
            protected override void WriteChildren(PyStarTargetsSeq node, SerializerContext ctx)
            {
                node.StarTarget.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }

            protected override PyStarTargetsSeq CreateObject(SerializerContext ctx) => new PyStarTargetsSeq(Sequence<PyStarTarget, PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyStarTargetsSeq>
        {
            private Sequence<PyStarTarget, PyComma> starTarget;
            private SequenceBuilder<PyStarTarget, PyComma> starTargetBuilder;
            private bool? comma;

            /// <summary>
            /// Takes the origin's targets; comma is set to true only when the origin has one, and
            /// otherwise stays null.
            /// </summary>
            public Builder(PyStarTargetsSeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.starTarget = origin.StarTarget;
                    if (origin.Comma.HasValue)
                    {
                        this.comma = origin.Comma.HasValue;
                    }
                }
            }

            public override int TypeId { get { return PyConstants.StarTargetsSeq; } }

            /// <summary>
            /// Created lazily from the current target sequence; once it exists, BuildImpl uses its
            /// output instead of the stored sequence.
            /// </summary>
            public SequenceBuilder<PyStarTarget, PyComma> StarTargetBuilder { get { return this.starTargetBuilder ?? (this.starTargetBuilder = CreateSequenceBuilder(this.starTarget)); } }

            public Sequence<PyStarTarget, PyComma> StarTarget
            {
                get { return this.starTarget; }
                // Dropping the sequence builder makes the newly assigned sequence take effect at
                // build time.
                set { this.starTarget = value; SetModified(); this.starTargetBuilder = null; }
            }

            public bool? Comma { get { return this.comma; } set { this.comma = value; SetModified(); } }

            /// <summary>
            /// With an origin, builds through Copy so that unchanged members carry over and the
            /// copy is tracked. Without one, it emits a new node with the builder's comments and
            /// turns an ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override PyStarTargetsSeq BuildImpl()

            {
                if (Origin != null)
                {
                    return Origin.Copy(this.starTargetBuilder?.Build() ?? this.starTarget, comma, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.StarTargetsSeq(this.starTargetBuilder?.Build() ?? this.starTarget, comma, Comments);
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
