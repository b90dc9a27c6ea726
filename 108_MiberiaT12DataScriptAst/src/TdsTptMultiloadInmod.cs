namespace Miberia.T12Data.Script.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    /// <summary>
    /// AST node TdsTptMultiloadInmod.
    /// </summary>
    public class TdsTptMultiloadInmod : TdsTptOperatorTypeOption
    {
        /// <summary>
        /// The MULTILOAD keyword.
        /// </summary>
        public readonly TdsKeyword MultiLoad;

        /// <summary>
        /// The INMOD keyword.
        /// </summary>
        public readonly TdsKeyword Inmod;

        /// <summary>
        /// The output schema specification or the filter input/output part.
        /// </summary>
        public readonly Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> OutputOrFilter;

        /// <summary>
        /// The name of the AST node.
        /// </summary>
        public const string NodeName = "TptMultiloadInmod";

        /// <summary>
        /// An AST factory for creating instances of type <see cref="TdsTptMultiloadInmod" />.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The generated unique key for this class.
        /// </summary>
        private const long uniqueKey = 639276723739223648;

        /// <summary>
        /// MemberValidation runs inside the initializer because a constructor cannot execute
        /// statements before chaining; it throws on a null member and otherwise passes multiLoad
        /// through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsTptMultiloadInmod(TdsKeyword multiLoad, TdsKeyword inmod, Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter)
          : this(MemberValidation(multiLoad, inmod, outputOrFilter) ? multiLoad : null, inmod, outputOrFilter: outputOrFilter, __filler: 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword multiLoad, TdsKeyword inmod, Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter)
        {
            {
                // Members are checked in slot order, so only the first null member is reported:
                // MultiLoad, then Inmod, then OutputOrFilter.
                var arg = multiLoad == null ? "MultiLoad" : inmod == null ? "Inmod" : outputOrFilter.Value == null ? "OutputOrFilter" : null;
                if (arg != null)
                {
                    // The member name becomes the parameter name of the exception, so the builder
                    // can name the missing member.
                    throw new ArgumentNullException(arg, "TdsTptMultiloadInmod must not contain null members.");
                }

            }
            // Returning true lets the ternary in the chained constructor pass the original
            // multiLoad along.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMultiloadInmod" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptMultiloadInmod(TdsKeyword multiLoad, TdsKeyword inmod, Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter, int __filler)
            : base(0)
        {
            // No validation happens here; the serializer reaches this constructor through the
            // __filler overload.
            this.MultiLoad = multiLoad;
            this.Inmod = inmod;
            this.OutputOrFilter = outputOrFilter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMultiloadInmod" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsTptMultiloadInmod(TdsKeyword multiLoad, TdsKeyword inmod, Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(multiLoad, inmod, outputOrFilter) ? multiLoad : null, inmod, outputOrFilter) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMultiloadInmod" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptMultiloadInmod(ref LocationInfo locationInfo, TdsKeyword multiLoad, TdsKeyword inmod, Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter)
            : base(ref locationInfo, false)
        {
            // Like the filler constructor, this one trusts that its arguments were already
            // checked.
            this.MultiLoad = multiLoad;
            this.Inmod = inmod;
            this.OutputOrFilter = outputOrFilter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMultiloadInmod" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptMultiloadInmod(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new, erroneous instance of the <see cref="TdsTptMultiloadInmod" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsTptMultiloadInmod(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new, erroneous instance of the <see cref="TdsTptMultiloadInmod" /> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsTptMultiloadInmod(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsTptMultiloadInmod" /> class.
        /// </summary>
        /// <param name="node">
        /// The node being wrapped in the non-terminal. This must be an error node.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptMultiloadInmod(PlainAtom node)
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
        protected override int AstType { get { return TdsConstants.TptMultiloadInmod; } }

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
            // Slots follow source order: MULTILOAD keyword, INMOD keyword, then the output or
            // filter part. This order must match SlotCount and the serializer.
            switch (index)
            {
                case 0: return slot.Fill(this.MultiLoad);
                case 1: return slot.Fill(this.Inmod);
                // The choice fills the slot with whichever alternative is present.
                case 2: return this.OutputOrFilter.Fill(ref slot);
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
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Gets the factory of this node type.
        /// </summary>
        /// <value>
        /// The factory of this node type.
        /// </value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsTptMultiloadInmod, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Copies this instance of <see cref="TdsTptMultiloadInmod" />.
        /// </summary>
        /// <param name="outputOrFilter">
        /// A replacement value for this.OutputOrFilter.
        /// </param>
        /// <param name="trackerTokenSource">
        /// an instance of type <see cref="Zenletia.Common.Tools.ICopyTrackerTokenSource" /> used to track potential future node copies. 
        /// </param>
        /// <returns>
        /// A copy of this instance of <see cref="TdsTptMultiloadInmod" />. 
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsTptMultiloadInmod Copy(Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter = default(Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy can replace only OutputOrFilter; both keywords are always carried over from
            // this node. A default choice has Kind NotPresent and keeps the current value.
            var result = TdsEmit.Instance.CreateTptMultiloadInmod(multiLoad: this.MultiLoad, inmod: this.Inmod, outputOrFilter: outputOrFilter.Kind == ChoiceKind.None ? this.OutputOrFilter : outputOrFilter);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replace passes every child, the keywords included, through the replacer, unlike Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => TdsEmit.Instance.CreateTptMultiloadInmod(
                ctx.Apply<TdsKeyword>(this.MultiLoad),
                ctx.Apply<TdsKeyword>(this.Inmod),
                ctx.Apply<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput>(this.OutputOrFilter));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptMultiloadInmod, Builder>
        {
            protected override TdsTptMultiloadInmod CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptMultiloadInmod(ref location);
            }

            protected override TdsTptMultiloadInmod CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptMultiloadInmod(text);
            }

            public override Builder CreateBuilder(TdsTptMultiloadInmod node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF export registers this serializer; Key must stay stable, or data already stored
        /// can no longer be read back to this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptMultiloadInmod>
        {
            public override long Key { get { return TdsTptMultiloadInmod.uniqueKey; } }

            protected override void WriteChildren(TdsTptMultiloadInmod node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: MultiLoad, Inmod,
                // then OutputOrFilter.
                ctx.Write(node.MultiLoad);
                ctx.Write(node.Inmod);
                node.OutputOrFilter.Serialize(ctx);
            }
            
            protected override TdsTptMultiloadInmod CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two Read calls return MultiLoad and
                // then Inmod. The 0 selects the non-validating constructor.
                return new TdsTptMultiloadInmod((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Implements a Node builder for the TdsTptMultiloadInmod AST node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptMultiloadInmod>
        {
            Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilter;
            ChoiceBuilder<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> outputOrFilterBuilder;

            /// <summary>
            /// The builder tracks only OutputOrFilter; the keywords come from the origin, or from
            /// TdsEmit when there is no origin.
            /// </summary>
            public Builder(TdsTptMultiloadInmod origin=null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.outputOrFilter = origin.OutputOrFilter;
                }
            }

            public override Int32 TypeId { get { return TdsConstants.TptMultiloadInmod; } }

            public ChoiceBuilder<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> OutputOrFilterBuilder
            {
                get
                {
                    // The child builder is created lazily and reused until OutputOrFilter is
                    // assigned.
                    return this.outputOrFilterBuilder ?? (this.outputOrFilterBuilder = this.CreateChoiceBuilder(this.outputOrFilter));
                }
            }

            public Choice<TdsTptOutputSchemaSpec, TdsTptFilterInputOutput> OutputOrFilter
            {
                get
                {
                    return this.outputOrFilter;
                }

                set
                {
                    // A null value is rejected only when the builder has no origin; on an existing
                    // node it means "keep the original" in Copy.
                    if (this.Origin is null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "OutputOrFilter value can't be null.");
                    }

                    this.outputOrFilter = value;
                    this.SetModified();
                    // Clearing the child builder stops stale edits from overriding the newly
                    // assigned value.
                    this.outputOrFilterBuilder = null;
                }
            }

            protected override TdsTptMultiloadInmod BuildImpl()
            {
                if (this.Origin != null)
                {
                    var result = this.Origin;
                    // A built child value is stored back into the field so that repeated builds
                    // stay consistent.
                    var outputOrFilter = this.outputOrFilterBuilder != null ? this.outputOrFilter = this.outputOrFilterBuilder.Build() : this.outputOrFilter;

                    return result.Copy(
                        outputOrFilter: outputOrFilter,
                        trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Builder comments are passed only when building from scratch; the origin
                        // path keeps the original node's comments through Copy.
                        var result = TdsEmit.Instance.TptMultiloadInmod(
                            this.outputOrFilterBuilder != null ? this.outputOrFilter = this.outputOrFilterBuilder.Build() : this.outputOrFilter,
                            this.Comments);

                        return result;
                    }
                    catch (ArgumentNullException ex)
                    {
                        // The ArgumentNullException is wrapped so that it names the unset builder
                        // member.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
