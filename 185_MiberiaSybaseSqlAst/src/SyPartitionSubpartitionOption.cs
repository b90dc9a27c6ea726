/*
 * Holds a partition or subpartition option as an immutable syntax node: a keyword, an opening
 * parenthesis, a comma-separated sequence of partition elements and a closing parenthesis.
 * Internal constructors reject null members, while the serializer rebuilds nodes through an
 * unvalidated overload and reads children in the same order it writes them. The nested Builder
 * edits only the keyword and the element sequence, either directly or through a lazily created
 * sequence builder. It then copies an origin node or asks SyEmit for a new one, so the parentheses
 * always come from the origin or from SyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyPartitionSubpartitionOption:SyCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Node Name
        /// </summary>
        public const string NodeName = "PartitionSubpartitionOption";

        /// <summary>
        /// Root tag for PartitionSubpartitionOption production
        /// </summary>
        public readonly SyPartitionSubpartitionKeyword Keyword;

        /// <summary>
        ///Subproduction of PartitionSubpartitionOption containing paren "("
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        ///Portion of PartitionSubpartitionOption production containing SyPartitionElementList
        /// </summary>
        public readonly Sequence<SyPartitionElement, SqlComma> Partitions;

        /// <summary>
        ///Subproduction of PartitionSubpartitionOption containing paren ")"
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Factory for the SyPartitionSubpartitionOption
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation throws or returns true, so the conditional always forwards keyword, and
        /// the trailing 0 selects the unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyPartitionSubpartitionOption(SyPartitionSubpartitionKeyword keyword, SqlPunctuator lpar, Sequence<SyPartitionElement, SqlComma> partitions, SqlPunctuator rpar
            )
            :this(
                MemberValidation(
                    keyword, lpar, partitions, rpar
                    )
                    ? keyword
                    : null
                    , lpar, partitions, rpar, 0)
        {
        }


        [ExcludeFromCodeCoverage] 
        static private bool MemberValidation(SyPartitionSubpartitionKeyword keyword, SqlPunctuator lpar, Sequence<SyPartitionElement, SqlComma> partitions, SqlPunctuator rpar)
        {
            // Checks members in source order, so the exception names the first null among Keyword,
            // Lpar, Partitions and Rpar. For example, a node missing both parentheses reports
            // Lpar.
            var name = keyword == null
                ? nameof(Keyword)
                : lpar == null
                    ? nameof(Lpar)
                    : partitions == null
                        ? nameof(Partitions)
                        : rpar == null
                            ? nameof(Rpar)
                            : null;
            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(SyPartitionSubpartitionOption)} must not contain null members.");
            // Returning true lets the check run inside the constructor initializers above, before
            // any chaining.
            return true;
        }

        /// <summary>
        /// Assigns without checks. The int parameter only separates this overload from the
        /// validating one, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyPartitionSubpartitionOption(SyPartitionSubpartitionKeyword keyword, SqlPunctuator lpar, Sequence<SyPartitionElement, SqlComma> partitions, SqlPunctuator rpar, int __filler
            )
            :base( 0)
        {
            this.Keyword = keyword;
            this.Lpar = lpar;
            this.Partitions = partitions;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates like the plain internal constructor, then chains to the location-aware
        /// overload so the node also records its source position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyPartitionSubpartitionOption(SyPartitionSubpartitionKeyword keyword, SqlPunctuator lpar, Sequence<SyPartitionElement, SqlComma> partitions, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(
                    keyword, lpar, partitions, rpar
                    )
                    ? keyword
                    : null
                    , lpar, partitions, rpar)
        {
        }

        /// <summary>
        /// Passes false for the base error flag, unlike the error-node constructor below, which
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyPartitionSubpartitionOption(ref LocationInfo locationInfo, SyPartitionSubpartitionKeyword keyword, SqlPunctuator lpar, Sequence<SyPartitionElement, SqlComma> partitions, SqlPunctuator rpar)
            :base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Lpar = lpar;
            this.Partitions = partitions;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage] 
        protected SyPartitionSubpartitionOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by NodeFactory for error nodes from raw text; all four members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        protected internal SyPartitionSubpartitionOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage] 
        protected internal SyPartitionSubpartitionOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SyPartitionSubpartitionOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage] 
        protected override int AstType { get { return SyConstants.PartitionSubpartitionOption; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order keyword, "(", elements, ")"; indices above 3 throw, and
            // SlotCount must stay 4.
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.Lpar);
                // The element sequence fills the slot through its own Fill, unlike the
                // single-child slots, which use slot.Fill.
                case 2: return this.Partitions.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 4; } }


        /// <summary>
        /// Gets factory object that can create a SyPartitionSubpartitionOption node and a builder object for the node.
        /// </summary>
        /// <seealso cref="Factory" />
        [ExcludeFromCodeCoverage] public static Factory<SyPartitionSubpartitionOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Only keyword and partitions can be swapped. The parentheses are always carried over, and
        /// a null argument keeps the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyPartitionSubpartitionOption Copy(SyPartitionSubpartitionKeyword keyword = null, Sequence<SyPartitionElement, SqlComma> partitions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SyEmit.Instance.CreatePartitionSubpartitionOption(keyword ?? this.Keyword, Lpar, partitions ?? Partitions, Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the whole sequence, is passed through the replacer context
            // before SyEmit reassembles the node.
            return SyEmit.Instance.CreatePartitionSubpartitionOption(ctx.Apply(this.Keyword), ctx.Apply(this.Lpar), ctx.Apply(this.Partitions), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyPartitionSubpartitionOption, Builder>
        {
            /// <summary>
            /// Both error-node overloads map onto the unvalidated constructors, one from a location
            /// and one from raw text.
            /// </summary>
            protected override SyPartitionSubpartitionOption CreateErrorNode(ref LocationInfo location) { return new SyPartitionSubpartitionOption(ref location); }
            protected override SyPartitionSubpartitionOption CreateErrorNode(Sequence<PlainAtom> text) { return new SyPartitionSubpartitionOption(text); }
            public override Builder CreateBuilder(SyPartitionSubpartitionOption node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyPartitionSubpartitionOption>
        {
            protected override void WriteChildren(SyPartitionSubpartitionOption node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Lpar);
                // The sequence serializes itself between the two punctuators, so CreateObject must
                // read it back with Sequence.Read at the same position.
                node.Partitions.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SyPartitionSubpartitionOption CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so deserialized nodes bypass MemberValidation.
                return new SyPartitionSubpartitionOption((SyPartitionSubpartitionKeyword) ctx.Read(),
                    (SqlPunctuator) ctx.Read(),
                    Sequence<SyPartitionElement, SqlComma>.Read(ctx),
                    (SqlPunctuator) ctx.Read(),
                    0
                );
            }

            public override long Key { get { return uniqueKey; } }
        }

        private const long uniqueKey = 639276723919641866;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyPartitionSubpartitionOption>
        {
            public Builder(SyPartitionSubpartitionOption origin = null)
                : base(origin)
            {
                // Origin values seed the builder so that, when nothing is edited, BuildImpl passes
                // them unchanged to Copy.
                if(origin!=null)
                {
                    keyword = origin.Keyword; 
                    partitions = origin.Partitions; 
                }
            }

            public override int TypeId { get { return SyConstants.PartitionSubpartitionOption; } }

            private SyPartitionSubpartitionKeyword keyword;
            /// <summary>
            /// Null is refused only for a builder without an origin. With an origin, null is
            /// allowed and Copy then falls back to the origin's keyword. Every assignment marks the
            /// builder modified.
            /// </summary>
            public SyPartitionSubpartitionKeyword Keyword { get { return keyword; } set { if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null."); keyword = value; SetModified(); } }

            private Sequence<SyPartitionElement, SqlComma> partitions;
            private SequenceBuilder<SyPartitionElement, SqlComma> partitionsBuilder;
            /// <summary>
            /// Created on first access from the current sequence. Once it exists, BuildImpl uses
            /// its built output ahead of the partitions field.
            /// </summary>
            public SequenceBuilder<SyPartitionElement, SqlComma> PartitionsBuilder { get { return partitionsBuilder ?? (partitionsBuilder = CreateSequenceBuilder(partitions)); } }
            /// <summary>
            /// Assigning a sequence drops the sequence builder, so earlier builder edits cannot
            /// override the new value in BuildImpl.
            /// </summary>
            public Sequence<SyPartitionElement, SqlComma> Partitions { get { return partitions; } set { partitions = value; SetModified(); partitionsBuilder = null; } }


            protected override SyPartitionSubpartitionOption BuildImpl()
            {
                // With an origin, the copy keeps the origin's parentheses, and a null keyword or
                // null partitions falls back to the origin's values.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.keyword, partitionsBuilder?.Build() ?? partitions, this.CopyTrackerToken
                    );
                }
                // Without an origin, SyEmit gets only the keyword, the elements and the comments.
                // Any ArgumentNullException raised while emitting becomes the builder's
                // missing-member exception.
                try
                {
                    return SyEmit.Instance.PartitionSubpartitionOption(
                        this.keyword, partitionsBuilder?.Build() ?? partitions, this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

    }
}
