/*
 * Represents a tuple-style star-targets node: a PyStarTargetsTupleSeq form holding comma-separated
 * star targets and an optional trailing comma. Validating constructors reject a null target list,
 * while the Serializer rebuilds nodes through an overload that skips validation. The Builder
 * collects edits and then produces a new node, through Copy when it has an origin and through
 * PyEmit otherwise. Copy and Replace never mutate the node; both return instances created by
 * PyEmit. GetSlot, SlotCount and the Serializer agree on the child order targets, then comma.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyStarTargetsTupleSequence : PyStarTargetsTupleSeq
    {
        /// <summary>
        /// Targets interleaved with their separating commas; non-null for validated nodes,
        /// unassigned on error nodes.
        /// </summary>
        public readonly Sequence<PyStarTarget, PyComma> StarTarget;
        /// <summary>
        /// Optional trailing comma; not validated, so an empty option is allowed.
        /// </summary>
        public readonly Option<PyComma> Comma;

        public new const string NodeName = "StarTargetsTupleSequence";

        private static Factory296 factory;

        private const long uniqueKey = 638309936253158540L;

        /// <summary>
        /// Projects every target's name into an array and returns the first, or null for an empty
        /// sequence; for targets x and y it returns the name of x.
        /// </summary>
        public override string GetName() => StarTarget.Select(n => n.GetName()).ToArray().FirstOrDefault();

        /// <summary>
        /// Validation runs in the initializer before chaining; it throws or returns true, so the
        /// null arm is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSequence(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) : this(MemberValidation(starTarget) ? starTarget : null, comma, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyStarTarget, PyComma> starTarget)
        {
            string reason;
            // Only the target list is required, and its name becomes the exception's parameter
            // name.
            reason = starTarget == null ? "StarTarget" : null;
            if (reason != null)
            {
                throw new System.ArgumentNullException(reason, "PyStarTargetsTupleSequence must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores members unchecked; used by the Serializer's CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSequence(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, int __filler) : base(0)
        {
            this.StarTarget = starTarget;
            this.Comma = comma;
        }

        /// <summary>
        /// Validates like the two-argument overload, then records the location with the error flag
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSequence(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starTarget) ? starTarget : null, comma)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSequence(ref Zenletia.Common.AST.LocationInfo locationInfo, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) : base(ref locationInfo, false)
        {
            this.StarTarget = starTarget;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSequence(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, created by Factory296; members stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsTupleSequence(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location; the base receives true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsTupleSequence(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSequence(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarTargetsTupleSequence; } }

        /// <summary>
        /// Index 0 fills the slot from the target sequence and index 1 from the optional comma;
        /// other indexes throw, consistent with SlotCount being 2.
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
        /// The factory is created on first use and reused through the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyStarTargetsTupleSequence, PyStarTargetsTupleSequence.Builder> Factory { get { return factory ?? (factory = new Factory296()); } }

        /// <summary>
        /// A null starTarget keeps the current targets. A null comma keeps the current option, true
        /// emits a new comma and false empties it; for example, Copy(comma: true) on a node without
        /// a trailing comma adds one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsTupleSequence Copy(Sequence<PyStarTarget, PyComma> starTarget = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateStarTargetsTupleSequence(starTarget ?? this.StarTarget, comma.HasValue ? (comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma() : Option.Empty) : this.Comma);
            // Associates the new node with this one through the tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the context to both children and emits a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarTargetsTupleSequence(ctx.Apply(StarTarget), ctx.Apply(Comma));

        [ExcludeFromCodeCoverage]
        private class Factory296 : Zenletia.Common.AST.Factory<PyStarTargetsTupleSequence, PyStarTargetsTupleSequence.Builder>
        {
            protected override PyStarTargetsTupleSequence CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PyStarTargetsTupleSequence(ref location);

            protected override PyStarTargetsTupleSequence CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text) => new PyStarTargetsTupleSequence(text);

            public override Builder CreateBuilder(PyStarTargetsTupleSequence node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyStarTargetsTupleSequence>
        {
            /// <summary>
            /// Type key written into serialized data; it must stay unique among serializers.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written targets first, then comma, the order CreateObject reads them
            /// back.
            /// </summary>
            protected override void WriteChildren(PyStarTargetsTupleSequence node, SerializerContext ctx)
            {
                node.StarTarget.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }

            protected override PyStarTargetsTupleSequence CreateObject(SerializerContext ctx) => new PyStarTargetsTupleSequence(Sequence<PyStarTarget, PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyStarTargetsTupleSequence>
        {
            private Sequence<PyStarTarget, PyComma> starTarget;
            private SequenceBuilder<PyStarTarget, PyComma> starTargetBuilder;
            private bool? comma;

            /// <summary>
            /// Starts from the origin's targets; comma becomes true only if the origin has a
            /// trailing comma, and otherwise stays null.
            /// </summary>
            public Builder(PyStarTargetsTupleSequence origin = null) : base(origin)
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

            public override int TypeId { get { return PyConstants.StarTargetsTupleSequence; } }

            /// <summary>
            /// Lazily wraps the current targets; once created, its built output takes precedence
            /// over the stored sequence in BuildImpl.
            /// </summary>
            public SequenceBuilder<PyStarTarget, PyComma> StarTargetBuilder { get { return this.starTargetBuilder ?? (this.starTargetBuilder = CreateSequenceBuilder(this.starTarget)); } }

            public Sequence<PyStarTarget, PyComma> StarTarget
            {
                get { return this.starTarget; }
                // Clearing the sequence builder ensures the assigned sequence is the one used when
                // building.
                set { this.starTarget = value; SetModified(); this.starTargetBuilder = null; }
            }

            public bool? Comma { get { return this.comma; } set { this.comma = value; SetModified(); } }

            /// <summary>
            /// An origin leads to Copy, which carries over members and tracks the copy. Otherwise
            /// PyEmit builds a new node with the comments, and an ArgumentNullException becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override PyStarTargetsTupleSequence BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.starTargetBuilder?.Build() ?? this.starTarget, comma, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.StarTargetsTupleSequence(this.starTargetBuilder?.Build() ?? this.starTarget, comma, Comments);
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
