namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode;
    
    /// <summary>
    /// Represents the node declared as 'OraCompressAdvanced'.
    /// </summary>
    public partial class OraCompressAdvanced : OraCompound
    {
        /// <summary>
        /// The COMPRESS keyword of the node.
        /// </summary>
        public readonly OraKeyword Compress;
        /// <summary>
        /// The ADVANCED keyword of the node.
        /// </summary>
        public readonly OraKeyword Advanced;
        /// <summary>
        /// The HIGH or LOW keyword of the node.
        /// </summary>
        public readonly OraHighOrLowKeyword HighOrLow;
        /// <summary>
        /// The name of the node declared as 'CompressAdvanced'.
        /// </summary>
        public const string NodeName = "CompressAdvanced";
        /// <summary>
        /// Initializes a new instance of <see cref="OraCompressAdvanced"/> from a list members.
        /// </summary>
        /// <param name="compress">The member <see cref="Compress"/> for the new node.</param>
        /// <param name="advanced">The member <see cref="Advanced"/> for the new node.</param>
        /// <param name="highOrLow">The member <see cref="HighOrLow"/> for the new node.</param>
        [ExcludeFromCodeCoverage]
        internal OraCompressAdvanced(OraKeyword compress, OraKeyword advanced, OraHighOrLowKeyword highOrLow) : this(MemberValidation(compress, advanced, highOrLow)? compress : default(OraKeyword), advanced, highOrLow, 0)
        {
        }
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword compress, OraKeyword advanced, OraHighOrLowKeyword highOrLow)
        {
            // The first null member wins, in the order Compress, Advanced, HighOrLow.
            string parameterName =
                compress == null ? nameof(Compress) :
                advanced == null ? nameof(Advanced) :
                highOrLow == null ? nameof(HighOrLow) :
                null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName, "OraCompressAdvanced must not contain null members.");
            }
            // Returns true only so it can be called inside the constructor's this(...) argument
            // list before chaining.
            return true;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraCompressAdvanced"/> from a list of children.
        /// </summary>
        /// <param name="compress">The child <see cref="Compress"/> for the new node.</param>
        /// <param name="advanced">The child <see cref="Advanced"/> for the new node.</param>
        /// <param name="highOrLow">The child <see cref="HighOrLow"/> for the new node.</param>
        /// <param name="__filler">Additional parameter.</param>
        [ExcludeFromCodeCoverage]
        protected OraCompressAdvanced(OraKeyword compress, OraKeyword advanced, OraHighOrLowKeyword highOrLow, int __filler) : base(0)
        {
            // This constructor doesn't validate members; the serializer reaches it with whatever
            // it read.
            this.Compress = compress;
            this.Advanced = advanced;
            this.HighOrLow = highOrLow;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraCompressAdvanced"/> from a list members.
        /// </summary>
        /// <param name="compress">The member <see cref="Compress"/> for the new node.</param>
        /// <param name="advanced">The member <see cref="Advanced"/> for the new node.</param>
        /// <param name="highOrLow">The member <see cref="HighOrLow"/> for the new node.</param>
        /// <param name="locationInfo">Initial location information.</param>
        [ExcludeFromCodeCoverage]
        internal OraCompressAdvanced(OraKeyword compress, OraKeyword advanced, OraHighOrLowKeyword highOrLow, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(compress, advanced, highOrLow)? compress : default(OraKeyword), advanced, highOrLow)
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraCompressAdvanced"/> from a list of children.
        /// </summary>
        /// <param name="locationInfo">Initial location information.</param>
        /// <param name="compress">The child <see cref="Compress"/> for the new node.</param>
        /// <param name="advanced">The child <see cref="Advanced"/> for the new node.</param>
        /// <param name="highOrLow">The child <see cref="HighOrLow"/> for the new node.</param>
        [ExcludeFromCodeCoverage]
        protected OraCompressAdvanced(ref LocationInfo locationInfo, OraKeyword compress, OraKeyword advanced, OraHighOrLowKeyword highOrLow) : base(ref locationInfo, false)
        {
            this.Compress = compress;
            this.Advanced = advanced;
            this.HighOrLow = highOrLow;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraCompressAdvanced"/> representing an error node.
        /// </summary>
        /// <param name="locationInfo">Initial location information.</param>
        /// <param name="isError">Flag to create error node.</param>
        [ExcludeFromCodeCoverage]
        protected OraCompressAdvanced(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraCompressAdvanced"/> as an error node containing the specified sequence of <see cref="PlainAtom"/>.
        /// </summary>
        /// <param name="text">The sequence of <see cref="PlainAtom"/> to initialize this node.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraCompressAdvanced(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraCompressAdvanced"/> as an error node with an initial location.
        /// </summary>
        /// <param name="locationInfo">Initial location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal OraCompressAdvanced(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="OraCompressAdvanced"/> as an error node with content <paramref name="node"/>.
        /// </summary>
        /// <param name="node">The node to be contained as error.</param>
        [ExcludeFromCodeCoverage]
        protected OraCompressAdvanced(PlainAtom node) : base(node)
        {
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.CompressAdvanced;
            }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Compress);
                case 1: return slot.Fill(this.Advanced);
                // HighOrLow is a single keyword node, so all three slots go through slot.Fill.
                case 2: return slot.Fill(this.HighOrLow);
                // Valid indexes are 0 to 2, which must match SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        /// <summary>
        /// Gets the node factory for OraCompressAdvanced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCompressAdvanced, Builder> Factory
        {
            // The lazy creation isn't locked; a race only builds another, equivalent factory.
            get => factory ?? (factory = new NodeFactory());
        }
        /// <summary>
        /// Creates a copy of this node, replacing the members that are given.
        /// </summary>
        /// <param name="highOrLow">The new <see cref="HighOrLow"/>, or <see langword="null"/> to keep the current one.</param>
        /// <param name="trackerTokenSource">The source of the copy tracker token.</param>
        /// <returns>The new node.</returns>
        [ExcludeFromCodeCoverage]
        public OraCompressAdvanced Copy(OraHighOrLowKeyword highOrLow = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The COMPRESS and ADVANCED keywords always come from this node, and only HighOrLow
            // can be replaced.
            OraCompressAdvanced copy = OraEmit.Instance.CreateCompressAdvanced(this.Compress, this.Advanced, highOrLow is null ? this.HighOrLow : highOrLow);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three keywords go through the replacer context, so transforms may swap the fixed
            // keywords as well.
            return OraEmit.Instance.CreateCompressAdvanced(ctx.Apply<OraKeyword>(this.Compress), ctx.Apply<OraKeyword>(this.Advanced), ctx.Apply<OraHighOrLowKeyword>(this.HighOrLow));
        }
        /// <exclude/>
        private static NodeFactory factory;
        /// <exclude />
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCompressAdvanced, Builder>
        {
            /// <inheritdoc />
            protected override OraCompressAdvanced CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes are built without validation, so their keyword members are null.
                return new OraCompressAdvanced(ref location);
            }
            /// <inheritdoc />
            protected override OraCompressAdvanced CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCompressAdvanced(text);
            }
            /// <summary>
            /// Creates a new <see cref="Builder"/> that extends <paramref name="node"/>.
            /// </summary>
            public override Builder CreateBuilder(OraCompressAdvanced node)
            {
                return new Builder(node);
            }
        }
        /// <exclude />
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCompressAdvanced>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(OraCompressAdvanced node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject.
                ctx.Write(node.Compress);
                ctx.Write(node.Advanced);
                ctx.Write(node.HighOrLow);
            }
            protected override OraCompressAdvanced CreateObject(SerializerContext ctx)
            {
                // Arguments are read left to right as written; the filler constructor skips the
                // null checks.
                return new OraCompressAdvanced((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (OraHighOrLowKeyword)ctx.Read(), 0);
            }
        }
        /// <exclude/>
        private const long uniqueKey = 639276723779875972L;
    }
}
