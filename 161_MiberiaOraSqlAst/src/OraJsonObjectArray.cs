namespace Miberia.Ora.Sql.Ast {
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// Node for one JSON path step: a dot operator, an object key and an array step. All three are
    /// non-null on nodes built through the validating constructors; error and plain-text nodes
    /// leave them null.
    /// </summary>
    public class OraJsonObjectArray : OraCompound {
        public readonly SqlOperator Dot;
        public readonly SqlIdent ObjectKey;
        public readonly OraArrayStep ArrayStep;

        /// <summary>
        /// Gets the name the AST node.
        /// </summary>
        public const string NodeName = "JsonObjectArray";

        /// <summary>
        /// Backing field for the <see cref="Factory"/> property.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Auto-generated unique key for the type.
        /// </summary>
        private const long uniqueKey = 639276723780763466L;

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectArray"/> class
        /// using the specified arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonObjectArray(SqlOperator dot, SqlIdent objectKey, OraArrayStep arrayStep)
            : this(MemberValidation(dot, objectKey, arrayStep) ? dot : null, objectKey, arrayStep, 0) {
        }

        // Perform non-null validation on node members, required by AST.
        // Returns true if successful, throws ArgumentNullException if validation fails.
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOperator dot, SqlIdent objectKey, OraArrayStep arrayStep) {
            // Checks run in declaration order, so when several members are null the exception
            // names the first of Dot, ObjectKey, ArrayStep.
            string paramName =
                dot == null ? "Dot"
                : objectKey == null ? "ObjectKey"
                : arrayStep == null ? "ArrayStep"
                : null;
            if (paramName != null) {
                throw new System.ArgumentNullException(paramName, "OraJsonObjectArray must not contain null members.");
            }
            // Always true when it returns; the bool exists only so the check can run inside a
            // constructor initializer before chaining.
            return true;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectArray"/> class
        /// using the specified arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonObjectArray(SqlOperator dot, SqlIdent objectKey, OraArrayStep arrayStep, int __filler)
            : base(default(int)) {
            // This constructor does no null check; the serializer reaches it directly, so
            // deserialized nodes take whatever members the stream holds.
            Dot = dot;
            ObjectKey = objectKey;
            ArrayStep = arrayStep;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectArray"/> class
        /// using the specified arguments and location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonObjectArray(SqlOperator dot, SqlIdent objectKey, OraArrayStep arrayStep, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dot, objectKey, arrayStep) ? dot : null, objectKey, arrayStep) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectArray"/> class
        /// using the specified arguments and location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonObjectArray(ref LocationInfo locationInfo, SqlOperator dot, SqlIdent objectKey, OraArrayStep arrayStep)
            : base(ref locationInfo, false) {
            // Same as the filler constructor but with location info; validation happens only in
            // the internal overload that chains here.
            Dot = dot;
            ObjectKey = objectKey;
            ArrayStep = arrayStep;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectArray"/> class
        /// using the specified arguments and location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonObjectArray(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectArray"/> class
        /// using the specified list of plain atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectArray(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectArray"/> class
        /// containing the specified location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonObjectArray(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="OraJsonObjectArray"/> class
        /// using the specified arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonObjectArray(PlainAtom node)
            : base(node) {
        }

        /// <summary>
        /// Gets the numeric ID of the AST node.
        /// </summary>
        /// <returns>Returns the numeric ID of the AST node.</returns>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            // Must match Builder.TypeId, which returns the same constant, so nodes and builders
            // identify as one AST type.
            get { return OraConstants.JsonObjectArray; }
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
            // Slot order is Dot, ObjectKey, ArrayStep and must stay in step with SlotCount and
            // with the serializer's write order.
            switch (index) {
                case 0:
                    return slot.Fill(Dot);
                case 1:
                    return slot.Fill(ObjectKey);
                case 2:
                    return slot.Fill(ArrayStep);
            }
            // Any index outside 0 to 2 ends here, including negatives.
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Gets the number of explicit node members (including nulls) of the
        /// AST node. Used in combination with <see cref="GetSlot(int, ref Slot)"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            // Must equal the number of cases in GetSlot.
            get { return 3; }
        }

        /// <summary>
        /// Gets the factory for <see cref="OraJsonObjectArray"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraJsonObjectArray, Builder> Factory {
            // Lazy creation is not synchronized; two threads may each build a NodeFactory, and the
            // last assignment wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates an exact copy of the <see cref="OraJsonObjectArray"/> instance.
        /// If non-null values are provided, the corresponding node members
        /// are replaced during copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraJsonObjectArray Copy(SqlIdent objectKey = null, OraArrayStep arrayStep = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // Dot cannot be replaced here and is always carried over from this node; a null
            // argument keeps the current member, so Copy cannot clear one.
            var result = OraEmit.Instance.CreateJsonObjectArray(Dot, objectKey ?? ObjectKey, arrayStep ?? ArrayStep);
            // Records the link from this node to the copy using the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Returns an exact copy of this <see cref="OraJsonObjectArray" /> instance
        /// with some replacements defined in the specified
        /// <see cref="Zenletia.Common.Tools.ReplacerContext" /> object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Every member goes through the replacer, including Dot, unlike Copy.
            return OraEmit.Instance.CreateJsonObjectArray(ctx.Apply(Dot), ctx.Apply(ObjectKey), ctx.Apply(ArrayStep));
        }

        /// <summary>
        /// Defines a factory for <see cref="OraJsonObjectArray"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraJsonObjectArray, Builder> {
            /// <summary>
            /// Creates a new instance of the <see cref="OraJsonObjectArray"/>,
            /// class signaling that this is an error node.
            /// </summary>
            protected override OraJsonObjectArray CreateErrorNode(ref LocationInfo location) {
                // Error node built from location only, with all members null.
                return new OraJsonObjectArray(ref location);
            }

            /// <summary>
            /// Creates a new instance of the <see cref="OraJsonObjectArray"/>,
            /// class from plain text fragments.
            /// </summary>
            protected override OraJsonObjectArray CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraJsonObjectArray(text);
            }

            /// <summary>
            /// Creates a new instance of the <see cref="OraJsonObjectArray.Builder"/> class.
            /// </summary>
            public override Builder CreateBuilder(OraJsonObjectArray node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Defines methods to serialize and deserialize nodes
        /// of this type into a binary stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonObjectArray> {
            /// <summary>
            /// Identifies this node type in the binary stream; changing it breaks reading data
            /// written earlier.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order Dot, ObjectKey, ArrayStep must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraJsonObjectArray node, SerializerContext ctx) {
                ctx.Write(node.Dot);
                ctx.Write(node.ObjectKey);
                ctx.Write(node.ArrayStep);
            }

            protected override OraJsonObjectArray CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, so the three reads match the write order.
                // The filler overload skips null validation.
                return new OraJsonObjectArray((SqlOperator)ctx.Read(), (SqlIdent)ctx.Read(), (OraArrayStep)ctx.Read(), default(int));
            }
        }
        /// <summary>
        /// Provides support for object initialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonObjectArray> {
            /// <summary>
            /// ObjectKey is kept as a plain value while ArrayStep is a Member, so only ArrayStep
            /// can be backed by a nested builder.
            /// </summary>
            private SqlIdent objectKey;
            private BaseBuilder.Member<OraArrayStep> arrayStep;

            public Builder(OraJsonObjectArray origin = null) : base(origin) {
                if (origin != null) {
                    objectKey = origin.ObjectKey;
                    // Starting from an existing node, the builder takes its current members so
                    // Build can copy with only changed parts.
                    arrayStep.Value = origin.ArrayStep;
                }
            }

            public override int TypeId {
                get { return OraConstants.JsonObjectArray; }
            }

            public SqlIdent ObjectKey {
                get {
                    return objectKey;
                }
                set {
                    // Null is rejected only for a fresh builder; with an origin, null falls back
                    // to the origin's member during Copy.
                    if (Origin == null && value == null) {
                        var exception = new System.ArgumentNullException("value", "ObjectKey value can't be null.");
                        throw exception;
                    }
                    objectKey = value;
                    SetModified();
                }
            }

            public OraArrayStep ArrayStep {
                get {
                    return arrayStep.Value;
                }
                set {
                    // Unlike ObjectKey, null is rejected even when an origin exists.
                    arrayStep.SetValue(value ?? throw new System.ArgumentNullException("value", "ArrayStep value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the <see cref="OraArrayStep.Builder"/> instance used to
            /// build the <see cref="ArrayStep"/> member. If the <see cref="ArrayStep"/>
            /// member has not been assigned any builder, a new builder is created and
            /// initialized with the <see cref="ArrayStep"/> member,
            /// </summary>
            /// <typeparam name="TNode">A subclass of <see cref="OraArrayStep"/>.</typeparam>
            /// <typeparam name="TBuilder">The corresponding builder type for <typeparamref name="TNode"/>.</typeparam>
            /// <param name="factory">Builder factory.</param>
            public TBuilder GetArrayStepBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraArrayStep
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Reuses the builder already attached to the member or creates one seeded from the
                // current ArrayStep value.
                return GetBuilder(factory, ref arrayStep);
            }

            /// <summary>
            /// Explicitly sets the builder instance for the <see cref="ArrayStep"/> member.
            /// </summary>
            /// <typeparam name="TNode">The corresponding node type for <paramref name="builder"/>.</typeparam>
            /// <param name="builder">The builder instance.</param>
            /// <exception cref="System.ArgumentNullException"><paramref name="builder"/> is <c>null</c>.</exception>
            /// <exception cref="System.ObjectDisposedException">This builder has been disposed.</exception>
            public void SetArrayStepBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraArrayStep {
                arrayStep.SetBuilder(builder, this);
            }

            public MemberProxy<OraArrayStep> GetArrayStepSlot() {
                // The proxy holds a ref accessor to the field, so edits through it affect this
                // builder's member directly.
                return CreateMemberProxy<Builder, OraArrayStep>(this, x => ref x.arrayStep);
            }

            protected override OraJsonObjectArray BuildImpl() {
                if (Origin != null) {
                    // With an origin, null members mean "keep the original" because Copy falls
                    // back with ??; Dot always comes from the origin.
                    return Origin.Copy(objectKey, arrayStep.GetValue(), CopyTrackerToken);
                }
                try {
                    // A fresh builder has no Dot source; a missing member surfaces as
                    // ArgumentNullException and is turned into a missing-member error.
                    return OraEmit.Instance.JsonObjectArray(objectKey, arrayStep.GetValue(), Comments);
                } catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
