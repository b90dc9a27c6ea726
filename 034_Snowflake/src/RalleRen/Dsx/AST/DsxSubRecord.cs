/*
 * Defines a sub-record node of the Dsx syntax tree, made of a begin keyword, a sub-record keyword,
 * a sequence of properties and two closing keywords, all held in read-only fields. The internal
 * constructors reject null members before chaining to protected constructors that only assign
 * fields, while the error constructors build placeholder nodes with no members set. GetSlot
 * exposes the five children by position, and the serializer writes and reads them in that same
 * order. Copy, Replace and the Builder never change an existing node; each produces a new one
 * through DsxEmit.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST
{
    public class DsxSubRecord : DsxCompound, IDsxRecordMember
    {
        #region Members
        public readonly DsxKeyword Begin;
        public readonly DsxKeyword DsSubRecord;
        /// <summary>
        /// Properties is the only child that Copy or the Builder can swap out; the four keywords
        /// are always carried over from the original node.
        /// </summary>
        public readonly Sequence<DsxProperty> Properties;
        public readonly DsxKeyword End;
        public readonly DsxKeyword DsSubRecordEnd;
        #endregion

        public const string NodeName = "SubRecord";

        #region Constructors

        /// <summary>
        /// Validation runs while the arguments to this(...) are evaluated, so a null member throws
        /// before any field is assigned. On success MemberValidation returns true, so begin passes
        /// through unchanged and the null branch is never taken. The trailing 0 selects the
        /// protected overload that assigns without checking.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsxSubRecord(
            DsxKeyword begin,
            DsxKeyword dsSubRecord,
            Sequence<DsxProperty> properties,
            DsxKeyword end,
            DsxKeyword dsSubRecordEnd) : this(
            MemberValidation(
                begin,
                dsSubRecord,
                properties,
                end,
                dsSubRecordEnd) ? begin : null,
            dsSubRecord,
            properties,
            end,
            dsSubRecordEnd,
            0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            DsxKeyword begin,
            DsxKeyword dsSubRecord,
            Sequence<DsxProperty> properties,
            DsxKeyword end,
            DsxKeyword dsSubRecordEnd)
        {
            // Members are checked in field order and the check stops at the first null, so if both
            // begin and end are null, the exception names only Begin.
            string paramName =
                begin == null ? "Begin" :
                dsSubRecord == null ? "DsSubRecord" :
                properties == null ? "Properties" :
                end == null ? "End" :
                dsSubRecordEnd == null ? "DsSubRecordEnd" : null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(
                    paramName,
                    "DsxSubRecord must not contain null members.");
            }
            // The result only lets the check sit inside a conditional expression in a constructor
            // initializer; it can never be false, because failure throws.
            return true;
        } 

        /// <summary>
        /// Assigns the fields with no null check. The unused __filler parameter exists only to give
        /// this overload a signature distinct from the validating one. The deserializer calls it
        /// with 0, so nodes read from a stream bypass MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxSubRecord(
            DsxKeyword begin,
            DsxKeyword dsSubRecord,
            Sequence<DsxProperty> properties,
            DsxKeyword end,
            DsxKeyword dsSubRecordEnd,
            int __filler) : base(0)
        {
            this.Begin = begin;
            this.DsSubRecord = dsSubRecord;
            this.Properties = properties;
            this.End = end;
            this.DsSubRecordEnd = dsSubRecordEnd;
        }

        /// <summary>
        /// Performs the same null validation as the plain constructor, but also hands the source
        /// location to the base through the protected constructor, which passes isError: false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsxSubRecord(
            DsxKeyword begin,
            DsxKeyword dsSubRecord,
            Sequence<DsxProperty> properties,
            DsxKeyword end,
            DsxKeyword dsSubRecordEnd,
            ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(
                begin,
                dsSubRecord,
                properties,
                end,
                dsSubRecordEnd) ? begin : null,
            dsSubRecord,
            properties,
            end,
            dsSubRecordEnd)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxSubRecord(
            ref LocationInfo locationInfo,
            DsxKeyword begin,
            DsxKeyword dsSubRecord,
            Sequence<DsxProperty> properties,
            DsxKeyword end,
            DsxKeyword dsSubRecordEnd) : base(
            ref locationInfo,
            isError: false)
        {
            this.Begin = begin;
            this.DsSubRecord = dsSubRecord;
            this.Properties = properties;
            this.End = end;
            this.DsSubRecordEnd = dsSubRecordEnd;
        }

        /// <summary>
        /// Forwards the location and error flag to the base and leaves all five members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxSubRecord(
            ref LocationInfo locationInfo,
            bool isError) : base(
            ref locationInfo,
            isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; none of the five member fields is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsxSubRecord(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds a location-only error node with isError set to true; NodeFactory.CreateErrorNode
        /// uses it during error recovery.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsxSubRecord(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxSubRecord(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Attributes

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.SubRecord;

        #endregion

        #region Overrides

        /// <summary>
        /// Slot indexes follow declaration order, 0 through 4. The property sequence fills the slot
        /// through its own Fill instead of slot.Fill. Any other index throws, so SlotCount and
        /// these cases must be changed together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Begin);
                case 1:
                    return slot.Fill(DsSubRecord);
                case 2:
                    return Properties.Fill(ref slot);
                case 3:
                    return slot.Fill(End);
                case 4:
                    return slot.Fill(DsSubRecordEnd);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        #endregion

        #region Factory

        /// <summary>
        /// The factory is created on first access and cached in the static field below, so later
        /// reads return that same instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DsxSubRecord, DsxSubRecord.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsxSubRecord, DsxSubRecord.Builder>
        {
            protected override DsxSubRecord CreateErrorNode(ref LocationInfo location)
            {
                return new DsxSubRecord(ref location);
            }

            protected override DsxSubRecord CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DsxSubRecord(text);
            }

            /// <summary>
            /// Wraps an existing node in a Builder so that a modified copy can be derived from it.
            /// </summary>
            public override DsxSubRecord.Builder CreateBuilder(DsxSubRecord node)
            {
                return new DsxSubRecord.Builder(node);
            }
        }
        #endregion

        #region AST Methods

        /// <summary>
        /// A null properties argument keeps this node's sequence, so Copy() with no arguments
        /// yields a node with the same children. The result is then passed to TrackCopy along with
        /// the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DsxSubRecord Copy(
            Sequence<DsxProperty> properties = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DsxEmit.Instance.CreateSubRecord(
                Begin,
                DsSubRecord,
                (properties == null ? this.Properties : properties),
                End,
                DsSubRecordEnd);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Returned as the serializer's Key to distinguish DsxSubRecord data from other node kinds.
        /// </summary>
        private const long uniqueKey = 639276723401695766;

        /// <summary>
        /// The MEF Export attribute publishes this class under the ISerializerDelegate contract, so
        /// it can be discovered by that type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DsxSubRecord>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must mirror CreateObject's read order: keyword, keyword, property
            /// sequence, keyword, keyword.
            /// </summary>
            protected override void WriteChildren(DsxSubRecord node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Begin);
                ctx.Write(node.DsSubRecord);
                node.Properties.Serialize(ctx);
                ctx.Write(node.End);
                ctx.Write(node.DsSubRecordEnd);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and uses the filler
            /// overload, so no null check runs. If the stream holds a non-keyword where a keyword
            /// is expected, the explicit cast throws InvalidCastException.
            /// </summary>
            protected override DsxSubRecord CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new DsxSubRecord(
                    (DsxKeyword)ctx.Read(),
                    (DsxKeyword)ctx.Read(),
                    Sequence<DsxProperty>.Read(ctx),
                    (DsxKeyword)ctx.Read(),
                    (DsxKeyword)ctx.Read(),
                    0);
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context in slot order. The
        /// property sequence goes through the sequence overload of Apply.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return DsxEmit.Instance.CreateSubRecord(
                ctx.Apply<DsxKeyword>(Begin),
                ctx.Apply<DsxKeyword>(DsSubRecord),
                ctx.Apply<DsxProperty>(Properties),
                ctx.Apply<DsxKeyword>(End),
                ctx.Apply<DsxKeyword>(DsSubRecordEnd));
        }
        #region Builder

        /// <summary>
        /// Mutable helper for deriving a node, in which only the property sequence is editable. It
        /// can be replaced wholesale through Properties or edited item by item through
        /// PropertiesBuilder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DsxSubRecord>
        {
            Sequence<DsxProperty> properties;
            SequenceBuilder<DsxProperty> propertiesBuilder;

            public Builder(DsxSubRecord origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.properties = origin.Properties;
                }
            }

            public override int TypeId => DsxConstants.SubRecord;

            public SequenceBuilder<DsxProperty> PropertiesBuilder
            {
                // Created lazily from the current sequence. Once it exists, BuildImpl uses its
                // built result in preference to the properties field.
                get { return propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder<DsxProperty>(properties)); }
            }

            public Sequence<DsxProperty> Properties
            {
                get
                {
                    return properties;
                }
                set
                {
                    properties = value;
                    SetModified();
                    // Discarding the sequence builder makes BuildImpl use the value just set,
                    // instead of any edits made through the old builder.
                    propertiesBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, BuildImpl copies it, keeping its keywords and tracking the copy with
            /// CopyTrackerToken. Without one, DsxEmit.SubRecord creates a fresh node that takes the
            /// builder's Comments, and any ArgumentNullException it throws is rethrown as the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override DsxSubRecord BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                    (propertiesBuilder?.Build() ?? properties),
                    CopyTrackerToken);
                else
                    try
                    {
                        return DsxEmit.Instance.SubRecord(
                    (propertiesBuilder?.Build() ?? properties),
                        Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
            }
        }
        #endregion
    }
}
