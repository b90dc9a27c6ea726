/*
 * Represents an I/O-options record-spec item: a keyword followed by a value of type
 * OraDirectNodirectIOKeyword. The internal constructors require both to be non-null, while the
 * filler constructors, which the serializer uses, assign without checking. Nodes are walked
 * through two slots and serialized as the keyword followed by the value. They are changed only by
 * creating new nodes through Copy, Replace or the Builder, all of which go through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    [ExcludeFromCodeCoverage]
    public class OraRecordSpecIoOptions: OraRecordSpecItem
    {
        public readonly OraKeyword IO_Options;

        public readonly OraDirectNodirectIOKeyword Value;

        public const string NodeName = "RecordSpecIoOptions";

        /// <summary>
        /// Returned by Serializer.Key so that serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723778502712L;

        internal OraRecordSpecIoOptions(OraKeyword iO_Options, OraDirectNodirectIOKeyword value): this(MemberValidation(iO_Options, value)? iO_Options: default(OraKeyword), value, 0)
        {
        }

        private static bool MemberValidation(OraKeyword iO_Options, OraDirectNodirectIOKeyword value)
        {
            // The keyword is checked before the value, so when both are null the exception names
            // IO_Options.
            string errors = iO_Options == null? "IO_Options": value == null? "Value": null;
            if (errors != null)
            {
                throw new System.ArgumentNullException(errors, "OraRecordSpecIoOptions must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Skips validation; the int parameter only selects this overload, and it is used when
        /// deserializing.
        /// </summary>
        protected OraRecordSpecIoOptions(OraKeyword iO_Options, OraDirectNodirectIOKeyword value, int __filler): base(0)
        {
            this.IO_Options = iO_Options;
            this.Value = value;
        }

        internal OraRecordSpecIoOptions(OraKeyword iO_Options, OraDirectNodirectIOKeyword value, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(iO_Options, value)? iO_Options: default(OraKeyword), value)
        {
        }

        /// <summary>
        /// Used after validation has already run in the constructor-chain argument; it records the
        /// location and marks the node as not being an error.
        /// </summary>
        protected OraRecordSpecIoOptions(ref LocationInfo locationInfo, OraKeyword iO_Options, OraDirectNodirectIOKeyword value): base(ref locationInfo, false)
        {
            this.IO_Options = iO_Options;
            this.Value = value;
        }

        protected OraRecordSpecIoOptions(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        protected internal OraRecordSpecIoOptions(Sequence<PlainAtom> text): base(text)
        {
        }

        /// <summary>
        /// Error-node form: it passes isError true and leaves both members null.
        /// </summary>
        protected internal OraRecordSpecIoOptions(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        protected OraRecordSpecIoOptions(PlainAtom node): base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return OraConstants.RecordSpecIoOptions;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the value; any other index throws, in line with the
        /// SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.IO_Options);
            }
            else if (index == 1)
            {
                return slot.Fill(this.Value);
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

        private sealed class NodeFactory: Factory<OraRecordSpecIoOptions, OraRecordSpecIoOptions.Builder>
        {
            protected override OraRecordSpecIoOptions CreateErrorNode(ref LocationInfo location)
            {
                return new OraRecordSpecIoOptions(ref location);
            }

            protected override OraRecordSpecIoOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRecordSpecIoOptions(text);
            }

            public override OraRecordSpecIoOptions.Builder CreateBuilder(OraRecordSpecIoOptions node)
            {
                return new OraRecordSpecIoOptions.Builder(node);
            }
        }

        private static OraRecordSpecIoOptions.NodeFactory factory;

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<OraRecordSpecIoOptions>
        {
            public override long Key
            {
                get
                {
                    return OraRecordSpecIoOptions.uniqueKey;
                }
            }

            protected override void WriteChildren(OraRecordSpecIoOptions node, SerializerContext ctx)
            {
                // Order matters, because CreateObject reads the keyword first and the value
                // second.
                ctx.Write(node.IO_Options);
                ctx.Write(node.Value);
            }

            protected override OraRecordSpecIoOptions CreateObject(SerializerContext ctx)
            {
                // The casts rely on the stream holding these types at these positions, and the
                // filler constructor skips the null checks.
                return new OraRecordSpecIoOptions((OraKeyword)ctx.Read(), (OraDirectNodirectIOKeyword)ctx.Read(), 0);
            }
        }

        public static Factory<OraRecordSpecIoOptions, OraRecordSpecIoOptions.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new OraRecordSpecIoOptions.NodeFactory());
            }
        }

        public OraRecordSpecIoOptions Copy(OraDirectNodirectIOKeyword value = default(OraDirectNodirectIOKeyword), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument, which is the default, keeps the current value; any other value
            // replaces it, while IO_Options is always reused. The copy is then registered with the
            // tracker source.
            OraRecordSpecIoOptions node = OraEmit.Instance.CreateRecordSpecIoOptions(IO_Options, default(object) == value? this.Value: value);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateRecordSpecIoOptions(ctx.Apply(this.IO_Options), ctx.Apply(this.Value));
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraRecordSpecIoOptions>
        {
            public Builder(OraRecordSpecIoOptions origin = default(OraRecordSpecIoOptions)): base(origin)
            {
                if (origin != null)
                {
                    // Starting from the origin's value means that an untouched builder rebuilds an
                    // equal copy.
                    this.value = origin.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.RecordSpecIoOptions;
                }
            }

            private OraDirectNodirectIOKeyword value;

            public OraDirectNodirectIOKeyword Value
            {
                get
                {
                    return this.value;
                }

                set
                {
                    // Null is refused only when there is no origin; with an origin, a null value
                    // makes Copy keep the origin's value.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Value value can't be null.");
                    }

                    this.value = value;
                    this.SetModified();
                }
            }

            protected override OraRecordSpecIoOptions BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the stored value goes to Copy, where null means "unchanged".
                    return this.Origin.Copy(this.value, this.CopyTrackerToken);
                }

                try
                {
                    // Otherwise OraEmit builds the node from the value and the comments. A value
                    // that was never set reaches it as null, and any ArgumentNullException is
                    // rethrown through GetMissingMemberException.
                    return OraEmit.Instance.RecordSpecIoOptions(this.value, this.Comments);
                }
                catch (System.ArgumentNullException error)
                {
                    throw GetMissingMemberException(error);
                }
            }
        }
    }
}
