namespace Miberia.Ora.Sql.Ast {
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// Node holding an ordered list of JsonObjectArray steps that form one JSON key path.
    /// </summary>
    public class OraJsonObjectKeySequence : OraNestedIdentifierExt {
        public readonly Sequence<OraJsonObjectArray> ObjectArray;

        /// <summary>
        /// Gets the name the AST node.
        /// </summary>
        public const string NodeName = "JsonObjectKeySequence";

        /// <summary>
        /// Backing field for the <see cref="Factory"/> property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Auto-generated unique key for the type.
        /// </summary>
        private const long uniqueKey = 639276723780764734L;

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/> class
        /// using the specified arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonObjectKeySequence(Sequence<OraJsonObjectArray> objectArray)
            : this(MemberValidation(objectArray) ? objectArray : null, 0) {
        }

        // Perform non-null validation on node members, required by AST.
        // Returns true if successful, throws ArgumentNullException if validation fails.
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraJsonObjectArray> objectArray) {
            // Only the list reference is checked; an empty sequence passes.
            string paramName =
                objectArray == null ? "ObjectArray"
                : null;
            if (paramName != null) {
                throw new System.ArgumentNullException(paramName, "OraJsonObjectKeySequence must not contain null members.");
            }
            // Always true when it returns, letting validation run inside the constructor
            // initializer.
            return true;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/> class
        /// using the specified arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonObjectKeySequence(Sequence<OraJsonObjectArray> objectArray, int __filler)
            : base(default(int)) {
            // No validation here; the serializer calls this overload directly.
            ObjectArray = objectArray;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/> class
        /// using the specified arguments and location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonObjectKeySequence(Sequence<OraJsonObjectArray> objectArray, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(objectArray) ? objectArray : null) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/> class
        /// using the specified arguments and location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonObjectKeySequence(ref LocationInfo locationInfo, Sequence<OraJsonObjectArray> objectArray)
            : base(ref locationInfo, false) {
            // Validation happens in the internal overload that chains here.
            ObjectArray = objectArray;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/> class
        /// using the specified arguments and location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonObjectKeySequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/> class
        /// using the specified list of plain atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectKeySequence(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/> class
        /// containing the specified location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectKeySequence(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/> class
        /// using the specified arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonObjectKeySequence(PlainAtom node)
            : base(node) {
        }

        /// <summary>
        /// Gets the numeric ID of the AST node.
        /// </summary>
        /// <returns>Returns the numeric ID of the AST node.</returns>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return OraConstants.JsonObjectKeySequence; }
        }

        /// <summary>
        /// Returns the explicit node members (including nulls) using prime-family
        /// double-dispatching.
        /// </summary>
        /// <remarks>
        /// The <paramref name="slot"/> argument is taken by reference only to avoid
        /// the cost of copying large structs on the call stack. Implementers must
        /// return the same slot object passed, with its <see cref="Slot.Value"/>
        /// property set.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                // The whole sequence fills the single slot, so SlotCount stays 1 whatever the list
                // length.
                return ObjectArray.Fill(ref slot);
            }
            // Only index 0 is valid.
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of explicit node members (including nulls) of the
        /// AST node. Used in combination with <see cref="GetSlot(int, ref Slot)"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 1; }
        }

        /// <summary>
        /// Gets the factory for <see cref="OraJsonObjectKeySequence"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraJsonObjectKeySequence, Builder> Factory {
            // Lazy creation is not synchronized; concurrent first calls may create more than one
            // factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates an exact copy of the <see cref="OraJsonObjectKeySequence"/> instance.
        /// If non-null values are provided, the corresponding node members
        /// are replaced during copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraJsonObjectKeySequence Copy(Sequence<OraJsonObjectArray> objectArray = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current list, so Copy cannot set the list to null.
            var result = OraEmit.Instance.CreateJsonObjectKeySequence(objectArray ?? ObjectArray);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Returns an exact copy of this <see cref="OraJsonObjectKeySequence" /> instance
        /// with some replacements defined in the specified
        /// <see cref="Zenletia.Common.Tools.ReplacerContext" /> object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // The replacer is applied to the whole sequence in one call.
            return OraEmit.Instance.CreateJsonObjectKeySequence(ctx.Apply(ObjectArray));
        }

        /// <summary>
        /// Defines a factory for <see cref="OraJsonObjectKeySequence"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraJsonObjectKeySequence, Builder> {
            /// <summary>
            /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/>,
            /// class signaling that this is an error node.
            /// </summary>
            protected override OraJsonObjectKeySequence CreateErrorNode(ref LocationInfo location) {
                return new OraJsonObjectKeySequence(ref location);
            }

            /// <summary>
            /// Creates a new instance of the <see cref="OraJsonObjectKeySequence"/>,
            /// class from plain text fragments.
            /// </summary>
            protected override OraJsonObjectKeySequence CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraJsonObjectKeySequence(text);
            }

            /// <summary>
            /// Creates a new instance of the <see cref="OraJsonObjectKeySequence.Builder"/> class.
            /// </summary>
            public override Builder CreateBuilder(OraJsonObjectKeySequence node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Defines methods to serialize and deserialize nodes
        /// of this type into a binary stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonObjectKeySequence> {
            /// <summary>
            /// Identifies this type in the binary stream; changing it breaks reading existing data.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraJsonObjectKeySequence node, SerializerContext ctx) {
                // Must stay symmetric with Sequence.Read in CreateObject.
                SequenceExt.Serialize(node.ObjectArray, ctx);
            }

            protected override OraJsonObjectKeySequence CreateObject(SerializerContext ctx) {
                // Deserialized nodes skip the null check through the filler overload.
                return new OraJsonObjectKeySequence(Sequence<OraJsonObjectArray>.Read(ctx), default(int));
            }
        }
        /// <summary>
        /// Provides support for object initialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonObjectKeySequence> {
            private Sequence<OraJsonObjectArray> objectArray;
            /// <summary>
            /// The nested builder is created on demand; when present, its result takes priority
            /// over the plain list at build time.
            /// </summary>
            private SequenceBuilder<OraJsonObjectArray> objectArrayBuilder;

            public Builder(OraJsonObjectKeySequence origin = null) : base(origin) {
                if (origin != null) {
                    objectArray = origin.ObjectArray;
                }
            }

            public override int TypeId {
                get { return OraConstants.JsonObjectKeySequence; }
            }

            /// <summary>
            /// Gets the builder for the node member ObjectArray.
            /// </summary>
            public SequenceBuilder<OraJsonObjectArray> ObjectArrayBuilder {
                // Seeded from the current list the first time it is requested; later changes to
                // ObjectArray do not reach an existing builder.
                get { return objectArrayBuilder ?? (objectArrayBuilder = CreateSequenceBuilder(objectArray)); }
            }

            public Sequence<OraJsonObjectArray> ObjectArray {
                get {
                    return objectArray;
                }
                set {
                    objectArray = value;
                    SetModified();
                    // Dropping the nested builder keeps an assigned list from being overridden by
                    // stale builder contents at build time.
                    objectArrayBuilder = null;
                }
            }

            protected override OraJsonObjectKeySequence BuildImpl() {
                if (Origin != null) {
                    // The nested builder's result wins when present; otherwise the stored list is
                    // used, and if both are null Copy keeps the origin's list.
                    return Origin.Copy((objectArrayBuilder?.Build()) ?? objectArray, CopyTrackerToken);
                }
                try {
                    // Without an origin, a null list makes the emitter throw
                    // ArgumentNullException, which is turned into a missing-member error.
                    return OraEmit.Instance.JsonObjectKeySequence((objectArrayBuilder?.Build()) ?? objectArray);
                } catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
