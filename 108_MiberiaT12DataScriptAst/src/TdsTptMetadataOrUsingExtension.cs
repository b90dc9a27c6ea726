namespace Miberia.T12Data.Script.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    /// <summary>
    /// AST node TdsTptMetadataOrUsingExtension.
    /// </summary>
    public class TdsTptMetadataOrUsingExtension : TdsCompound, ITptAst
    {
        /// <summary>
        /// The metadata or using extension option of the node.
        /// </summary>
        public readonly Choice<TdsTptMetadata, TdsTptUsingExtension> ColumnOption;

        /// <summary>
        /// The name of the AST node.
        /// </summary>
        public const string NodeName = "TptMetadataOrUsingExtension";

        /// <summary>
        /// An AST factory for creating instances of type <see cref="TdsTptMetadataOrUsingExtension" />.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The generated unique key for this class.
        /// </summary>
        private const long uniqueKey = 639276723739221567;

        /// <summary>
        /// Validation runs before any field is set and either throws or returns true, so callers
        /// can chain it into a constructor initializer as a guard expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption)
        {
            {
                // Only the chosen value of the choice is checked; a choice whose Kind is set but
                // whose Value is null is still rejected here.
                var arg = columnOption.Value == null ? "ColumnOption" : null;
                if (arg != null)
                {
                    // The member name is passed as the parameter name so that
                    // GetMissingMemberException in the builder can report which member was
                    // missing.
                    throw new ArgumentNullException(arg, "TdsTptMetadataOrUsingExtension must not contain null members.");
                }

            }
            // The true result carries no information of its own; it lets the call sit inside a
            // conditional expression.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMetadataOrUsingExtension" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsTptMetadataOrUsingExtension(Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption) : this(MemberValidation(columnOption) ? columnOption : default, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsTptMetadataOrUsingExtension(Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnOption) ? columnOption : default) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptMetadataOrUsingExtension(Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption, int __filler)
            : base(0)
        {
            // This constructor skips MemberValidation, so the serializer can rebuild a node from
            // stored data without running the null checks again.
            this.ColumnOption = columnOption;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMetadataOrUsingExtension" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptMetadataOrUsingExtension(ref LocationInfo locationInfo, Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption)
            : base(ref locationInfo, false)
        {
            // No validation here either; callers that need the null check must run
            // MemberValidation before reaching this constructor.
            this.ColumnOption = columnOption;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMetadataOrUsingExtension" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptMetadataOrUsingExtension(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new, erroneous instance of the <see cref="TdsTptMetadataOrUsingExtension" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsTptMetadataOrUsingExtension(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new, erroneous instance of the <see cref="TdsTptMetadataOrUsingExtension" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsTptMetadataOrUsingExtension(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMetadataOrUsingExtension" /> class.
        /// </summary>
        /// <param name="node">
        /// The node being wrapped in the non-terminal. This must be an error node.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptMetadataOrUsingExtension(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets a value identifying the type of this AST node.
        /// </summary>
        /// <value>
        /// A <see cref="Int32" /> identifying the type of this AST node.
        /// </value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TptMetadataOrUsingExtension; } }

        /// <summary>
        /// Fills the slot with the given index in the provided slot object.
        /// </summary>
        /// <param name="index">
        /// The index of the slot being filled. The index must be in the interval [0, SlotCount).
        /// </param>
        /// <param name="slot">
        /// Object of type <see cref="Slot" /> that is filled with the value in the slot.
        /// </param>
        /// <returns>
        /// The slot type. This is the type of all nodes that belong to the slot and must be the identifier of the name non-terminal or a predefined slot type.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes must stay in step with SlotCount and with the order used by
            // WriteChildren and CreateObject; this node has a single slot.
            switch (index)
            {
                // The choice fills the slot itself, so the returned slot type depends on which
                // alternative is present.
                case 0: return this.ColumnOption.Fill(ref slot);
                // Any index outside [0, SlotCount) is a caller error; with one slot, only 0 is
                // valid.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of slots for this node type.
        /// </summary>
        /// <value>
        /// The number of slots for this node type.
        /// </value>        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Gets the factory of this node type.
        /// </summary>
        /// <value>
        /// The factory of this node type.
        /// </value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsTptMetadataOrUsingExtension, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Copies this instance of <see cref="TdsTptMetadataOrUsingExtension" />.
        /// </summary>
        /// <param name="columnOption">
        /// A replacement value for this.ColumnOption.
        /// </param>
        /// <param name="trackerTokenSource">
        /// an instance of type <see cref="Zenletia.Common.Tools.ICopyTrackerTokenSource" /> used to track potential future node copies. 
        /// </param>
        /// <returns>
        /// A copy of this instance of <see cref="TdsTptMetadataOrUsingExtension" />. 
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsTptMetadataOrUsingExtension Copy(Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption = default(Choice<TdsTptMetadata, TdsTptUsingExtension>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default choice has Kind NotPresent, so omitting the argument keeps the current
            // ColumnOption rather than clearing it.
            var result = TdsEmit.Instance.CreateTptMetadataOrUsingExtension(columnOption: columnOption.Kind == ChoiceKind.None ? this.ColumnOption : columnOption);
            // Copy tracking is recorded after creation so the tracker sees the finished node.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replace rebuilds the node from the replacer's result for its only child, leaving the
        /// original node unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => TdsEmit.Instance.CreateTptMetadataOrUsingExtension(
                ctx.Apply<TdsTptMetadata, TdsTptUsingExtension>(this.ColumnOption));

        /// <summary>
        /// Error nodes come from the factory so that a parse failure still produces a node of this
        /// type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptMetadataOrUsingExtension, Builder>
        {
            protected override TdsTptMetadataOrUsingExtension CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptMetadataOrUsingExtension(ref location);
            }

            protected override TdsTptMetadataOrUsingExtension CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptMetadataOrUsingExtension(text);
            }

            public override Builder CreateBuilder(TdsTptMetadataOrUsingExtension node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF export lets the serialization framework discover this delegate; Key must stay
        /// unique and unchanged across builds, or stored data will no longer map back to this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptMetadataOrUsingExtension>
        {
            public override long Key { get { return TdsTptMetadataOrUsingExtension.uniqueKey; } }

            /// <summary>
            /// WriteChildren and CreateObject must read and write children in the same order.
            /// </summary>
            protected override void WriteChildren(TdsTptMetadataOrUsingExtension node, SerializerContext ctx)
            {
                node.ColumnOption.Serialize(ctx);
            }
            
            protected override TdsTptMetadataOrUsingExtension CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the non-validating constructor.
                return new TdsTptMetadataOrUsingExtension(Choice<TdsTptMetadata, TdsTptUsingExtension>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Implements a Node builder for the TdsTptMetadataOrUsingExtension AST node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptMetadataOrUsingExtension>
        {
            Choice<TdsTptMetadata, TdsTptUsingExtension> columnOption;
            ChoiceBuilder<TdsTptMetadata, TdsTptUsingExtension> columnOptionBuilder;

            /// <summary>
            /// Without an origin the builder starts empty, and ColumnOption must be set before
            /// Build, or Build fails with a missing-member error.
            /// </summary>
            public Builder(TdsTptMetadataOrUsingExtension origin=null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.columnOption = origin.ColumnOption;
                }
            }

            public override Int32 TypeId { get { return TdsConstants.TptMetadataOrUsingExtension; } }

            public ChoiceBuilder<TdsTptMetadata, TdsTptUsingExtension> ColumnOptionBuilder
            {
                get
                {
                    // The child builder is created lazily from the current value and kept until
                    // ColumnOption is assigned again.
                    return this.columnOptionBuilder ?? (this.columnOptionBuilder = this.CreateChoiceBuilder(this.columnOption));
                }
            }

            public Choice<TdsTptMetadata, TdsTptUsingExtension> ColumnOption
            {
                get
                {
                    return this.columnOption;
                }

                set
                {
                    // A null value is allowed only when editing an existing node; then Copy treats
                    // the default choice as "keep the original".
                    if (this.Origin is null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "ColumnOption value can't be null.");
                    }

                    this.columnOption = value;
                    this.SetModified();
                    // Dropping the child builder makes the new value win over any edits made
                    // through the old builder.
                    this.columnOptionBuilder = null;
                }
            }

            protected override TdsTptMetadataOrUsingExtension BuildImpl()
            {
                if (this.Origin != null)
                {
                    var result = this.Origin;
                    // When a child builder exists, its result is stored back into the field, so a
                    // second Build sees the same value.
                    var column = this.columnOptionBuilder != null ? this.columnOption = this.columnOptionBuilder.Build() : this.columnOption;

                    return result.Copy(
                        columnOption: column,
                        trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    // ArgumentNullException from validation is turned into the builder's
                    // missing-member error.
                    try
                    {
                        var result = TdsEmit.Instance.TptMetadataOrUsingExtension(
                            this.columnOptionBuilder != null ? this.columnOption = this.columnOptionBuilder.Build() : this.columnOption);

                        return result;
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
