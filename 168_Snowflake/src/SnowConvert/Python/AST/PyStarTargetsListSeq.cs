/*
 * Represents the Python grammar rule star_targets_list_seq, a comma-separated run of star targets
 * with an optional trailing comma, as an immutable syntax node holding the target sequence and an
 * optional comma token. The internal constructors validate the sequence and chain to protected
 * ones that assign the fields, while the error-node constructors leave the fields unset. The
 * nested factory, serializer and builder create, persist and rebuild nodes. The builder and Copy
 * carry the trailing comma as a nullable flag that PyEmit turns back into a comma token or an
 * empty option. Slot access, serialization and replacement all visit the targets before the comma.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyStarTargetsListSeq : PyCompound
    {
        // Description:
        // star_targets_list_seq:
        // 	| ','.star_target+ ','?
        // 
        
        public readonly Sequence<PyStarTarget, PyComma> StarTarget;
        /// <summary>
        /// Holds a comma token when the list ends with a trailing comma, as in "a, b,", and is
        /// empty for "a, b".
        /// </summary>
        public readonly Option<PyComma> Comma;
        public const string NodeName = "StarTargetsListSeq";
        
        /// <summary>
        /// Validates first, then chains to the filler overload; the conditional only ever yields
        /// starTarget, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsListSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma): this(MemberValidation(starTarget)? starTarget : null, comma, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyStarTarget, PyComma> starTarget)
        {
            // Only the target sequence is checked; the comma is not checked here.
            if (starTarget == null)
                throw new ArgumentNullException("StarTarget", "PyStarTargetsListSeq must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this overload from the validating one with the
        /// same member types, which lets the serializer build a node without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsListSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, int __filler) : base(0)
        {
            StarTarget = starTarget;
            Comma = comma;
        }
        
        /// <summary>
        /// Runs the same validation as the first constructor, but the node also records the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsListSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(starTarget)? starTarget : null, comma)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsListSeq(ref LocationInfo locationInfo, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) : base(ref locationInfo, false)
        {
            StarTarget = starTarget;
            Comma = comma;
        }
        
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsListSeq(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsListSeq(Sequence<PlainAtom> text): base(text) { }
        
        /// <summary>
        /// Creates an error node at a location with both members unset; Factory284.CreateErrorNode
        /// uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsListSeq(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected PyStarTargetsListSeq(PlainAtom node): base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.StarTargetsListSeq;
            }
        }

        /// <summary>
        /// Uses the name of the first star target only, so for "a, b" the second target does not
        /// contribute.
        /// </summary>
        public override string GetName()
        {
            return StarTarget.FirstOrDefault().GetName();
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the whole target sequence and slot 1 is the optional comma; this order
            // must agree with SlotCount and with the serializer's child order.
            switch (index)
            {
                case 0:
                    return StarTarget.Fill(ref slot);
                case 1:
                    return Comma.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyStarTargetsListSeq, Builder> Factory
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new Factory284()); }
        }
        private static Factory284 factory;
        /// <summary>
        /// Serializer.Key returns this value to identify the node type in serialized data.
        /// </summary>
        const long uniqueKey = 638309936253140940;
        [ExcludeFromCodeCoverage]
        private sealed class Factory284 : Factory<PyStarTargetsListSeq, Builder>
        {
            protected override PyStarTargetsListSeq CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarTargetsListSeq(ref location);
            }
            protected override PyStarTargetsListSeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarTargetsListSeq(text);
            }
            public override Builder CreateBuilder(PyStarTargetsListSeq node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<PyStarTargetsListSeq>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(PyStarTargetsListSeq node, SerializerContext ctx)
            {
                // Children are written targets first, then comma; CreateObject reads them back in
                // the same order, so the two methods must change together.
                node.StarTarget.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }

            protected override PyStarTargetsListSeq CreateObject(SerializerContext ctx)
            {
                return new PyStarTargetsListSeq(Sequence<PyStarTarget, PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
            }
        }
        
        /// <summary>A block pattern for iterative transformations of original tree into the new one.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarTargetsListSeq>
        {
            private Sequence<PyStarTarget, PyComma> starTarget;
            private SequenceBuilder<PyStarTarget, PyComma> starTargetBuilder;
            /// <summary>
            /// Tri-state flag: null leaves the origin's comma as it is, true asks for a trailing
            /// comma and false asks for none.
            /// </summary>
            private Nullable<bool> comma;
            
            public Builder(PyStarTargetsListSeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    starTarget = origin.StarTarget;
                    // Only a present comma is recorded, so for an origin without one the flag
                    // stays null rather than false, and Copy then keeps the origin's empty comma.
                    if (origin.Comma.HasValue)
                        comma = origin.Comma.HasValue;
                }
            }
        
            public override int TypeId
            {
                get { return PyConstants.StarTargetsListSeq; }
            }
            
            public SequenceBuilder<PyStarTarget, PyComma> StarTargetBuilder
            {
                // Created lazily from the current sequence; once it exists, BuildImpl uses its
                // output instead of starTarget.
                get { return starTargetBuilder ?? (starTargetBuilder = CreateSequenceBuilder(starTarget)); }
            }
            public Sequence<PyStarTarget, PyComma> StarTarget
            {
                get { return starTarget; }
                // Clearing the cached builder stops edits made through an older StarTargetBuilder
                // from overriding the sequence assigned here.
                set { starTarget = value; SetModified(); starTargetBuilder = null; }
            }
            public Nullable<bool> Comma
            {
                get { return comma; }
                set { comma = value; SetModified(); }
            }
            
            protected override PyStarTargetsListSeq BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy((starTargetBuilder?.Build() ?? starTarget), comma, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.StarTargetsListSeq((starTargetBuilder?.Build() ?? starTarget), comma, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported by PyEmit is rethrown as the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        public PyStarTargetsListSeq Copy(Sequence<PyStarTarget, PyComma> starTarget = null, Nullable<bool> comma = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The comma flag is decoded here: null keeps this.Comma, true creates a new comma
            // token with default comments, and false gives an empty option; a null starTarget
            // keeps the current sequence.
            var node = PyEmit.Instance.CreateStarTargetsListSeq(starTarget ?? StarTarget, comma.HasValue ? comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma(default(Comments)) : (Option<PyComma>)Option.Empty : this.Comma);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context in slot order, and a fresh node is
            // built from the results.
            return PyEmit.Instance.CreateStarTargetsListSeq(ctx.Apply(this.StarTarget), ctx.Apply(this.Comma));
        }
    }
}
