/*
 * Defines a syntax tree node that wraps exactly one child, either a segment attributes clause or
 * an index compression, held as a two-way Choice. Construction takes two paths. Parser-facing
 * internal constructors run MemberValidation first, while the serializer reads the child and uses
 * the unchecked filler constructor. After construction the child never changes. Copy and Replace
 * create fresh nodes through OraEmit.Instance, and the Builder gathers edits against an optional
 * origin and turns them into a new node in BuildImpl. Tree walkers reach the child as slot 0
 * through GetSlot and SlotCount, and the static Factory provides error nodes and builders on
 * request.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using snow = SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public class OraSegmentAttrOrIndexCompression : OraCompound
    {
        /// <summary>
        /// Returns true for any choice whose Value is not null and throws otherwise. The
        /// exception's parameter name is NodeName, so it reads "SegmentAttrOrIndexCompression".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        static bool MemberValidation(Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression)
        {
            if (segmentAttrOrIndexCompression.Value == null) throw new System.ArgumentNullException( NodeName, "OraSegmentAttrOrIndexCompression must not contain null members.");
            return true;
        }
        /// <summary>
        /// The single child; readonly, so edits always produce a new node rather than changing this
        /// one.
        /// </summary>
        public readonly Choice<OraSegmentAttributesClause, OraIndexCompression> SegmentAttrOrIndexCompression;
        /// <summary>
        /// "SegmentAttrOrIndexCompression"
        /// </summary>
        public const string NodeName = "SegmentAttrOrIndexCompression";
        /// <summary>
        /// Lazily created by the Factory property and shared by all later calls.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Reported as Key by the nested Serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779934303L;
        /// <summary>
        /// Checks the choice, then stores it without location information through the filler
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSegmentAttrOrIndexCompression(Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression) : this(MemberValidation(segmentAttrOrIndexCompression) ? segmentAttrOrIndexCompression : default, 0) { }

        /// <summary>
        /// Checks the choice, then stores it together with the given location as a node that is not
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSegmentAttrOrIndexCompression(Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(segmentAttrOrIndexCompression) ? segmentAttrOrIndexCompression : default) { }

        /// <summary>
        /// Stores the choice unchecked; the int argument serves only to select this overload.
        /// Serializer.CreateObject uses this path, so a deserialized choice with a null Value is
        /// not rejected here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraSegmentAttrOrIndexCompression(Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression, int __filler)
            : base(0)
        {
            this.SegmentAttrOrIndexCompression = segmentAttrOrIndexCompression;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraSegmentAttrOrIndexCompression(ref LocationInfo locationInfo, Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression)
            : base(ref locationInfo, false)
        {
            this.SegmentAttrOrIndexCompression = segmentAttrOrIndexCompression;
        }
        /// <summary>
        /// Gives derived types control of the error flag while leaving the child at its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraSegmentAttrOrIndexCompression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Builds an error node from raw text; NodeFactory.CreateErrorNode(text) calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal OraSegmentAttrOrIndexCompression(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Builds an error node at a location, passing isError true to the base;
        /// NodeFactory.CreateErrorNode(ref location) calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal OraSegmentAttrOrIndexCompression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraSegmentAttrOrIndexCompression(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// The node type constant, which the Builder's TypeId also returns, keeping the two in
        /// step.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return OraConstants.SegmentAttrOrIndexCompression;
            }
        }
        /// <summary>
        /// Only slot 0 exists, and it is filled from the Choice's active alternative by Fill. An
        /// index of 1 or more, or a negative index, reaches the default case and throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.SegmentAttrOrIndexCompression.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Reports one slot, which matches the single case in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Returns the node factory for this kind of node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<OraSegmentAttrOrIndexCompression, Builder> Factory
        {
            get
            {
                // Creates the factory on first access and stores it in the static field for reuse.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        ///  Creates a copy of this node decorated with the supplied members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public OraSegmentAttrOrIndexCompression Copy(
            Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression = default(Choice<OraSegmentAttributesClause, OraIndexCompression>), 
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // For example, Copy() passes an argument with Kind 0, so the current child is reused,
            // while a choice holding an index compression would replace a segment attributes
            // child.
            var copy = OraEmit.Instance.CreateSegmentAttrOrIndexCompression(segmentAttrOrIndexCompression.Kind == 0 ? this.SegmentAttrOrIndexCompression : segmentAttrOrIndexCompression);
            // Registers the new node as a copy of this node via TrackCopy, passing along the
            // optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Lets the replacer context process the child and wraps the result in a new node; no
            // copy tracking is done here.
            return OraEmit.Instance.CreateSegmentAttrOrIndexCompression(ctx.Apply(this.SegmentAttrOrIndexCompression));
        }
        /// <summary>
        /// Factory class for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        class NodeFactory : Factory<OraSegmentAttrOrIndexCompression, Builder>
        {
            protected override OraSegmentAttrOrIndexCompression CreateErrorNode(ref LocationInfo location)
            {
                return new OraSegmentAttrOrIndexCompression(ref location);
            }
            protected override OraSegmentAttrOrIndexCompression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSegmentAttrOrIndexCompression(text);
            }
            /// <summary>
            /// Returns a Builder whose origin is the given node, so its BuildImpl goes through
            /// Copy.
            /// </summary>
            public override Builder CreateBuilder(OraSegmentAttrOrIndexCompression node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// Serializer for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraSegmentAttrOrIndexCompression>
        {
            /// <summary>
            /// Returns the node type's constant key.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraSegmentAttrOrIndexCompression node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes only the child choice, because it is the node's only member.
                node.SegmentAttrOrIndexCompression.Serialize(ctx);
            }


            protected override OraSegmentAttrOrIndexCompression CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Must read what WriteChildren wrote: one Choice. The node is created through the
                // unchecked filler constructor.
                return new OraSegmentAttrOrIndexCompression(Choice<OraSegmentAttributesClause, OraIndexCompression>.Read(ctx), 0);
            }
        }




        /// <summary>
        /// Builder class for the <see cref="OraSegmentAttrOrIndexCompression"/> node. 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<OraSegmentAttrOrIndexCompression>
        {
            /// <summary>
            /// Starts from the origin's child when there is an origin; otherwise it stays default
            /// until set.
            /// </summary>
            private Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression;
            /// <summary>
            /// Built on demand from the current choice; while non-null, it takes precedence over
            /// the plain field in BuildImpl.
            /// </summary>
            private ChoiceBuilder<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompressionBuilder;
            public Builder( OraSegmentAttrOrIndexCompression origin = null )
                : base( origin )
            {
                if ( origin != null )
                {
                    segmentAttrOrIndexCompression = origin.SegmentAttrOrIndexCompression;
                }
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.SegmentAttrOrIndexCompression;
                }
            }
            public ChoiceBuilder<OraSegmentAttributesClause, OraIndexCompression> SegmentAttrOrIndexCompressionBuilder
            {
                get
                {
                    // The first access copies the stored choice into a new child builder; later
                    // calls return that same builder until the setter clears it.
                    return segmentAttrOrIndexCompressionBuilder ?? (segmentAttrOrIndexCompressionBuilder = CreateChoiceBuilder(segmentAttrOrIndexCompression));
                }
            }
            public Choice<OraSegmentAttributesClause, OraIndexCompression> SegmentAttrOrIndexCompression
            {
                get
                {
                    return segmentAttrOrIndexCompression;
                }
                set
                {
                    // A builder without an origin rejects a null Value at once. One with an origin
                    // accepts the value and leaves the outcome to Copy.
                    if ( Origin == null && value.Value == null ) throw new System.ArgumentNullException( "value", "SegmentAttrOrIndexCompression value can't be null." );
                    segmentAttrOrIndexCompression = value;
                    SetModified();
                    // Clearing the child builder ensures the value just set is what BuildImpl
                    // uses.
                    segmentAttrOrIndexCompressionBuilder = null;
                }
            }

            protected override OraSegmentAttrOrIndexCompression BuildImpl()
            {
                if ( Origin != null )
                {
                	var origin = Origin;
                    // Building the child builder also stores its result in the field, keeping the
                    // getter consistent with what was built.
                    var newSegmentAttrOrIndexCompression = segmentAttrOrIndexCompressionBuilder != null ? segmentAttrOrIndexCompression = segmentAttrOrIndexCompressionBuilder.Build() : segmentAttrOrIndexCompression;
                    // Goes through Copy so the result is tracked against the origin with
                    // CopyTrackerToken; a choice with Kind 0 keeps the origin's child.
                    return origin.Copy(newSegmentAttrOrIndexCompression, CopyTrackerToken);
                }
                else try
                    {
                        var newSegmentAttrOrIndexCompression = segmentAttrOrIndexCompressionBuilder != null ? segmentAttrOrIndexCompression = segmentAttrOrIndexCompressionBuilder.Build() : segmentAttrOrIndexCompression;
                        // Without an origin, OraEmit.Instance creates the node from scratch, using
                        // the choice from the field or from the child builder.
                        return OraEmit.Instance.SegmentAttrOrIndexCompression(newSegmentAttrOrIndexCompression);
                    }
                    catch ( System.ArgumentNullException ex )
                    {
                        // Turns an ArgumentNullException from building into the exception from
                        // GetMissingMemberException, which receives the original exception.
                        throw GetMissingMemberException(ex);
                    }
            }
        }
    }
}
