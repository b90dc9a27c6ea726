/*
 * Represents a record-spec item made of a field-names keyword and a value that is one of three
 * alternatives: a plain keyword, an all-files node or a first-file node. The node can be
 * validated, walked by slot, serialized, copied and rebuilt. The internal constructors reject null
 * members. The filler constructors skip that check for the serializer and for subclasses. The
 * nested serializer writes and reads the two members in a fixed order, and the nested Builder
 * either copies an existing node with a new value or asks OraEmit for a fresh node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public class OraRecordSpecFieldNames: OraRecordSpecItem
    {
        public readonly OraKeyword Field_Names;

        /// <summary>
        /// Holds exactly one of the three alternatives, and the Choice's Kind tells which one is
        /// present.
        /// </summary>
        public readonly Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> Value;

        public const string NodeName = "RecordSpecFieldNames";

        /// <summary>
        /// Returned by Serializer.Key so that serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723778500258L;

        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so a null member throws
        /// before the base constructor runs; its true result just passes field_Names through
        /// unchanged.
        /// </summary>
        internal OraRecordSpecFieldNames(OraKeyword field_Names, Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value): this(MemberValidation(field_Names, value)? field_Names: default(OraKeyword), value, 0)
        {
        }

        private static bool MemberValidation(OraKeyword field_Names, Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value)
        {
            // Field_Names is checked first, so when both members are null the exception names
            // Field_Names; for Value, the wrapped alternative is tested rather than the Choice
            // itself.
            string errors = field_Names == null? "Field_Names": value.Value == null? "Value": null;
            if (errors != null)
            {
                throw new System.ArgumentNullException(errors, "OraRecordSpecFieldNames must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Assigns the members without validation; the int parameter only picks this overload, and
        /// the serializer relies on it to rebuild nodes exactly as they were read.
        /// </summary>
        protected OraRecordSpecFieldNames(OraKeyword field_Names, Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value, int __filler): base(0)
        {
            this.Field_Names = field_Names;
            this.Value = value;
        }

        /// <summary>
        /// Applies the same validation as the first constructor, but also records the given source
        /// location and marks the node as not being an error.
        /// </summary>
        internal OraRecordSpecFieldNames(OraKeyword field_Names, Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(field_Names, value)? field_Names: default(OraKeyword), value)
        {
        }

        protected OraRecordSpecFieldNames(ref LocationInfo locationInfo, OraKeyword field_Names, Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value): base(ref locationInfo, false)
        {
            this.Field_Names = field_Names;
            this.Value = value;
        }

        protected OraRecordSpecFieldNames(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        protected internal OraRecordSpecFieldNames(Sequence<PlainAtom> text): base(text)
        {
        }

        /// <summary>
        /// The location-only overload passes isError true and leaves both members at their
        /// defaults.
        /// </summary>
        protected internal OraRecordSpecFieldNames(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        protected OraRecordSpecFieldNames(PlainAtom node): base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return OraConstants.RecordSpecFieldNames;
            }
        }

        /// <summary>
        /// Exposes the children by position for generic traversal: 0 is Field_Names, and 1 is
        /// Value, which fills the slot with whichever alternative it holds; the accepted range must
        /// agree with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Field_Names);
            }
            else if (index == 1)
            {
                return this.Value.Fill(ref slot);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Lets generic code create error nodes and builders for this type without calling its
        /// constructors directly.
        /// </summary>
        private sealed class NodeFactory: Factory<OraRecordSpecFieldNames, OraRecordSpecFieldNames.Builder>
        {
            protected override OraRecordSpecFieldNames CreateErrorNode(ref LocationInfo location)
            {
                return new OraRecordSpecFieldNames(ref location);
            }

            protected override OraRecordSpecFieldNames CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRecordSpecFieldNames(text);
            }

            public override OraRecordSpecFieldNames.Builder CreateBuilder(OraRecordSpecFieldNames node)
            {
                return new OraRecordSpecFieldNames.Builder(node);
            }
        }

        private static OraRecordSpecFieldNames.NodeFactory factory;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that the serialization framework can
        /// discover it.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<OraRecordSpecFieldNames>
        {
            public override long Key
            {
                get
                {
                    return OraRecordSpecFieldNames.uniqueKey;
                }
            }

            protected override void WriteChildren(OraRecordSpecFieldNames node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Field_Names first,
                // then Value.
                ctx.Write(node.Field_Names);
                node.Value.Serialize(ctx);
            }

            protected override OraRecordSpecFieldNames CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip the null-member check.
                return new OraRecordSpecFieldNames((OraKeyword)ctx.Read(), Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile>.Read(ctx), 0);
            }
        }

        public static Factory<OraRecordSpecFieldNames, OraRecordSpecFieldNames.Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new OraRecordSpecFieldNames.NodeFactory());
            }
        }

        /// <summary>
        /// Returns a new node that keeps the same Field_Names. A default Choice (Kind 0) keeps the
        /// current Value, so Copy() with no arguments duplicates the node. The copy is registered
        /// through TrackCopy with the given token source.
        /// </summary>
        public OraRecordSpecFieldNames Copy(Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value = default(Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraRecordSpecFieldNames node = OraEmit.Instance.CreateRecordSpecFieldNames(Field_Names, value.Kind == 0? this.Value: value);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the replacer context has been applied to it.
            return OraEmit.Instance.CreateRecordSpecFieldNames(ctx.Apply(this.Field_Names), ctx.Apply(this.Value));
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraRecordSpecFieldNames>
        {
            /// <summary>
            /// Seeds the value from an existing node so that edits start from that node's current
            /// state.
            /// </summary>
            public Builder(OraRecordSpecFieldNames origin = default(OraRecordSpecFieldNames)): base(origin)
            {
                if (origin != null)
                {
                    this.value = origin.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.RecordSpecFieldNames;
                }
            }

            private Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> value;

            /// <summary>
            /// Created lazily by ValueBuilder; while it exists, its built result takes precedence
            /// over value in BuildImpl.
            /// </summary>
            private ChoiceBuilder<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> valueBuilder;

            public ChoiceBuilder<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> ValueBuilder
            {
                get
                {
                    return this.valueBuilder ?? (this.valueBuilder = this.CreateChoiceBuilder(this.value));
                }
            }

            public Choice<SqlKeyword, OraRecordSpecAllFiles, OraRecordSpecFirstFile> Value
            {
                get
                {
                    return this.value;
                }

                set
                {
                    // Null is rejected only for builders with no origin; with an origin, the check
                    // is skipped.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException("value", "Value value can't be null.");
                    }

                    this.value = value;
                    this.SetModified();
                    // Drops the sub-builder so that a later ValueBuilder call starts from the
                    // newly set value instead of overriding it.
                    this.valueBuilder = null;
                }
            }

            protected override OraRecordSpecFieldNames BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the node is copied with the possibly changed value; the
                    // sub-builder's result is also stored back into value.
                    return this.Origin.Copy(this.valueBuilder != null? this.value = this.valueBuilder.Build(): this.value, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the value and the comments are passed to
                    // OraEmit.RecordSpecFieldNames.
                    return OraEmit.Instance.RecordSpecFieldNames(this.valueBuilder != null? this.value = this.valueBuilder.Build(): this.value, this.Comments);
                }
                catch (System.ArgumentNullException error)
                {
                    // A null-argument error from the emitter is rethrown as the exception that
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(error);
                }
            }
        }
    }
}
