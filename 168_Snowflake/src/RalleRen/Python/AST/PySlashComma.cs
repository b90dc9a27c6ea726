namespace Snowflake.SnowConvert.Python.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    /// <summary>
    /// SlashComma compound node.
    /// </summary>
    public class PySlashComma : PySlashCommaOrSlash {
        
        /// <summary>
        /// Name of this node.
        /// </summary>
        public const string NodeName = "SlashComma";
        
        #region Content members
        
        /// <summary>
        /// Gets the div.
        /// </summary>
        public readonly PyOperator Div;
        
        /// <summary>
        /// Gets the comma.
        /// </summary>
        public readonly PyPunctuator Comma;
        #endregion
        
        #region Constructors
        /// <summary>
        /// Creates a new <see cref="PySlashComma"/>.
        /// </summary>
        /// <param name="div">Value for Div slot.</param>
        /// <param name="comma">Value for Comma slot.</param>
        [ExcludeFromCodeCoverage]
        internal PySlashComma(
                PyOperator div,
                PyPunctuator comma)
            : this((MemberValidation(div, comma) ? div : null), comma, 0) {
        }
        
        /// <summary>
        /// Runs in the constructor initializer, so a null Div or Comma throws before any state is
        /// set. Div is checked first, and only the first null is named.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                PyOperator div,
                PyPunctuator comma) {
            string nullMember = (div is null) ? "Div" : ((comma is null) ? "Comma" : null);
            if (nullMember is not null)
                throw new ArgumentNullException(nullMember, "PySlashComma must not contain null members.");
            // Always true on return; the conditional in the caller just passes div through
            // unchanged.
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor used after validation and by the serializer. The trailing int only
        /// separates this overload from the public one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySlashComma(
                PyOperator div,
                PyPunctuator comma,
                int __filler)
            : base( 0) {
            this.Div = div;
            this.Comma = comma;
        }
        
        
        /// <summary>
        /// Creates a new <see cref="PySlashComma"/>.
        /// </summary>
        /// <param name="div">Value for Div slot.</param>
        /// <param name="comma">Value for Comma slot.</param>
        /// <param name="locationInfo">Location information of node.</param>
        [ExcludeFromCodeCoverage]
        internal PySlashComma(
                PyOperator div,
                PyPunctuator comma,
                ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(div, comma) ? div : null), comma) {
        }
        
        /// <summary>
        /// The false marks this as a regular, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySlashComma(
                ref LocationInfo locationInfo,
                PyOperator div,
                PyPunctuator comma)
            : base(ref locationInfo, false) {
            this.Div = div;
            this.Comma = comma;
        }
        
        
        /// <summary>
        /// Creates a new <see cref="PySlashComma"/>.
        /// </summary>
        /// <param name="locationInfo">Location information of node.</param>
        /// <param name="isError">Value indicating if this is an error node.</param>
        [ExcludeFromCodeCoverage]
        protected PySlashComma(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PySlashComma"/>.
        /// </summary>
        /// <param name="text">Text of node.</param>
        [ExcludeFromCodeCoverage]
        protected internal PySlashComma(Sequence<PlainAtom> text)
            : base(text) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PySlashComma"/>.
        /// </summary>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal PySlashComma(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {
        }
        
        /// <summary>
        /// Re-creates a <see cref="PySlashComma"/> after serialization.
        /// </summary>
        /// <param name="node">Parent node for atomic node copy.</param>
        [ExcludeFromCodeCoverage]
        protected PySlashComma(PlainAtom node)
            : base(node) {
        }
        #endregion
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return PyConstants.SlashComma;
            }
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot order Div, Comma must match WriteChildren and CreateObject. SlotCount is 2.
            switch (index) {
            case 0:
                return slot.Fill(this.Div);
            case 1:
                return slot.Fill(this.Comma);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        
        /// <summary>
        /// Factory for <see cref="PySlashComma"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PySlashComma, PySlashComma.Builder> Factory =>
            factory ?? (factory = new Factory465());

        /// <summary>
        /// Factory implementation class for <see cref="PySlashComma"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class Factory465 : Factory<PySlashComma, PySlashComma.Builder> {
            
            /// <inheritdoc/>
            protected override PySlashComma CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) {
                return new PySlashComma(ref location);
            }
            
            /// <inheritdoc/>
            protected override PySlashComma CreateErrorNode(Sequence<PlainAtom> text) {
                return new PySlashComma(text);
            }

            /// <inheritdoc/>
            public override PySlashComma.Builder CreateBuilder(PySlashComma node) {
                return new PySlashComma.Builder(node);
            }
        }
        
        /// <summary>
        /// Serialization delegate for <see cref="PySlashComma"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<PySlashComma> {
            
            /// <inheritdoc/>
            public override long Key => uniqueKey;
            
            /// <inheritdoc/>
            protected override void WriteChildren(PySlashComma node, SerializerContext context) {
                // Write order is the serialized format and must match the read order in
                // CreateObject.
                context.Write(node.Div);
                context.Write(node.Comma);
            }
            
            /// <inheritdoc/>
            protected override PySlashComma CreateObject(SerializerContext context) {
                // Unchecked constructor, so deserialized members are not null-checked.
                return new PySlashComma((PyOperator)context.Read() ,(PyPunctuator)context.Read(), 0);
            }
        }
        
        #region Implementation
        
        
        public override string GetName() {
            // Display name is the node's source text: a slash followed by a comma.
            return "/,";
        }
        
        private static PySlashComma.Factory465 factory;
        /// <summary>
        /// Key for this type in the serialized stream. Changing it breaks reading earlier data.
        /// </summary>
        private const long uniqueKey = 638309936253335320;
        
        /// <summary>
        /// Create a copy of this node.
        /// </summary>
        /// <param name="trackerTokenSource">Liked copy tracker, if any.</param>
        /// <returns>A copy of this node with the specified changes.</returns>
        [ExcludeFromCodeCoverage]
        public PySlashComma Copy(
                ICopyTrackerTokenSource trackerTokenSource = null) {
            // Copy takes no member overrides; it always reuses the same Div and Comma.
            var newNode =  PyEmit.Instance.CreateSlashComma(
                div: this.Div,
                comma: this.Comma);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateSlashComma(
                div: ctx.Apply(this.Div),
                comma: ctx.Apply(this.Comma));
        }
        
        /// <summary>
        /// Builder class for <see cref="PySlashComma"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySlashComma> {
            /// <summary>Creates new builder.</summary>
            /// <param name="origin">Initial node for the builder.</param>
            public Builder(
                    PySlashComma origin = null) : base(origin)
            {
            }

            
            /// <inheritdoc/>
            public override int TypeId {
                get {
                    return PyConstants.SlashComma;
                }
            }
            #region Content members
            #endregion
            /// <inheritdoc/>
            protected override PySlashComma BuildImpl() {
                if (Origin is not null) {
                    // The builder has no settable members, so with an origin the build is a
                    // tracked copy.
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken
                    );
                }
                try {
                    // Without an origin, the emitter supplies the members and only the comments
                    // come from the builder.
                    return
                        PyEmit.Instance.SlashComma(
                            Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
