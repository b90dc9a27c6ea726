namespace Snowflake.SnowConvert.Python.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    /// <summary>
    /// SlashLARPar compound node.
    /// </summary>
    public class PySlashLARPar : PySlashCommaOrSlash {
        
        /// <summary>
        /// Name of this node.
        /// </summary>
        public const string NodeName = "SlashLARPar";
        
        #region Content members
        
        /// <summary>
        /// Gets the div.
        /// </summary>
        public readonly PyOperator Div;
        #endregion
        
        #region Constructors
        /// <summary>
        /// Creates a new <see cref="PySlashLARPar"/>.
        /// </summary>
        /// <param name="div">Value for Div slot.</param>
        [ExcludeFromCodeCoverage]
        internal PySlashLARPar(
                PyOperator div)
            : this((MemberValidation(div) ? div : null), 0) {
        }
        
        /// <summary>
        /// Throws ArgumentNullException before construction when Div is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                PyOperator div) {
            string nullMember = (div is null) ? "Div" : null;
            if (nullMember is not null)
                throw new ArgumentNullException(nullMember, "PySlashLARPar must not contain null members.");
            // Always true on return; the caller's conditional only passes div through.
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor; the trailing int only tells this overload apart from the public
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySlashLARPar(
                PyOperator div,
                int __filler)
            : base( 0) {
            this.Div = div;
        }
        
        
        /// <summary>
        /// Creates a new <see cref="PySlashLARPar"/>.
        /// </summary>
        /// <param name="div">Value for Div slot.</param>
        /// <param name="locationInfo">Location information of node.</param>
        [ExcludeFromCodeCoverage]
        internal PySlashLARPar(
                PyOperator div,
                ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(div) ? div : null)) {
        }
        
        [ExcludeFromCodeCoverage]
        protected PySlashLARPar(
                ref LocationInfo locationInfo,
                PyOperator div)
            : base(ref locationInfo, false) {
            this.Div = div;
        }
        
        
        /// <summary>
        /// Creates a new <see cref="PySlashLARPar"/>.
        /// </summary>
        /// <param name="locationInfo">Location information of node.</param>
        /// <param name="isError">Value indicating if this is an error node.</param>
        [ExcludeFromCodeCoverage]
        protected PySlashLARPar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PySlashLARPar"/>.
        /// </summary>
        /// <param name="text">Text of node.</param>
        [ExcludeFromCodeCoverage]
        protected internal PySlashLARPar(Sequence<PlainAtom> text)
            : base(text) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PySlashLARPar"/>.
        /// </summary>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal PySlashLARPar(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {
        }
        
        /// <summary>
        /// Re-creates a <see cref="PySlashLARPar"/> after serialization.
        /// </summary>
        /// <param name="node">Parent node for atomic node copy.</param>
        [ExcludeFromCodeCoverage]
        protected PySlashLARPar(PlainAtom node)
            : base(node) {
        }
        #endregion
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return PyConstants.SlashLARPar;
            }
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Div is the only slot, matching SlotCount 1 and the serializer.
            switch (index) {
            case 0:
                return slot.Fill(this.Div);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// Factory for <see cref="PySlashLARPar"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PySlashLARPar, PySlashLARPar.Builder> Factory =>
            factory ?? (factory = new Factory466());

        /// <summary>
        /// Factory implementation class for <see cref="PySlashLARPar"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class Factory466 : Factory<PySlashLARPar, PySlashLARPar.Builder> {
            
            /// <inheritdoc/>
            protected override PySlashLARPar CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) {
                return new PySlashLARPar(ref location);
            }
            
            /// <inheritdoc/>
            protected override PySlashLARPar CreateErrorNode(Sequence<PlainAtom> text) {
                return new PySlashLARPar(text);
            }

            /// <inheritdoc/>
            public override PySlashLARPar.Builder CreateBuilder(PySlashLARPar node) {
                return new PySlashLARPar.Builder(node);
            }
        }
        
        /// <summary>
        /// Serialization delegate for <see cref="PySlashLARPar"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<PySlashLARPar> {
            
            /// <inheritdoc/>
            public override long Key => uniqueKey;
            
            /// <inheritdoc/>
            protected override void WriteChildren(PySlashLARPar node, SerializerContext context) {
                context.Write(node.Div);
            }
            
            /// <inheritdoc/>
            protected override PySlashLARPar CreateObject(SerializerContext context) {
                // Reads the single Div written by WriteChildren, using the unchecked constructor.
                return new PySlashLARPar((PyOperator)context.Read(), 0);
            }
        }
        
        #region Implementation
        
        
        public override string GetName() {
            // Display name is the slash alone, unlike "/," for the comma form.
            return "/";
        }
        
        private static PySlashLARPar.Factory466 factory;
        /// <summary>
        /// Key for this type in the serialized stream; it must stay stable to read earlier data.
        /// </summary>
        private const long uniqueKey = 638309936253336550;
        
        /// <summary>
        /// Create a copy of this node.
        /// </summary>
        /// <param name="trackerTokenSource">Liked copy tracker, if any.</param>
        /// <returns>A copy of this node with the specified changes.</returns>
        [ExcludeFromCodeCoverage]
        public PySlashLARPar Copy(
                ICopyTrackerTokenSource trackerTokenSource = null) {
            // Copy always reuses the same Div.
            var newNode =  PyEmit.Instance.CreateSlashLARPar(
                div: this.Div);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateSlashLARPar(
                div: ctx.Apply(this.Div));
        }
        
        /// <summary>
        /// Builder class for <see cref="PySlashLARPar"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySlashLARPar> {
            /// <summary>Creates new builder.</summary>
            /// <param name="origin">Initial node for the builder.</param>
            public Builder(
                    PySlashLARPar origin = null) : base(origin)
            {
            }

            
            /// <inheritdoc/>
            public override int TypeId {
                get {
                    return PyConstants.SlashLARPar;
                }
            }
            #region Content members
            #endregion
            /// <inheritdoc/>
            protected override PySlashLARPar BuildImpl() {
                if (Origin is not null) {
                    // The builder has no members, so with an origin the build is a tracked copy.
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken
                    );
                }
                try {
                    // Without an origin, the emitter supplies the slash and only the comments come
                    // from the builder.
                    return
                        PyEmit.Instance.SlashLARPar(
                            Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
