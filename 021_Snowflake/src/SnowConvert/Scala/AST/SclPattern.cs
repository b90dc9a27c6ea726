/*
 * Represents a syntax tree node whose only child is a sequence of SclPattern1 items separated by
 * SclVertical elements, and supplies its naming, construction, copying, rewriting, serialization
 * and builder support. The node takes its name from the first item in the sequence. The whole
 * sequence sits in a single slot and serializes itself, so the slot and serializer code hand the
 * work to the Sequence type. The nested Builder keeps a plain sequence and may also hold a
 * sequence builder created on demand; when that builder exists, its result wins at build time.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPattern : SclCompound
    {
        public readonly Sequence<SclPattern1, SclVertical> PatternSeq;
        public new const string NodeName = "Pattern";

        static Factory<SclPattern, Builder> factory = null;
        const long uniqueKey = 637649633488107903L;

        /// <summary>
        /// Returns null when the sequence is empty; otherwise it returns whatever the first item's
        /// GetName gives.
        /// </summary>
        public override string GetName()
        {
            return PatternSeq.FirstOrDefault()?.GetName();
        }

        [ExcludeFromCodeCoverage]
        internal SclPattern(Sequence<SclPattern1, SclVertical> patternSeq)
            : this(MemberValidation(patternSeq) ? patternSeq : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SclPattern1, SclVertical> patternSeq)
        {
            string nullParam = patternSeq == null ? "PatternSeq" : null;
            if (nullParam != null)
                throw new System.ArgumentNullException(nullParam, "SclPattern must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only distinguishes this overload. It skips validation, and the serializer uses
        /// it to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPattern(Sequence<SclPattern1, SclVertical> patternSeq, int __filler)
            : base(0)
        {
            PatternSeq = patternSeq;
        }

        [ExcludeFromCodeCoverage]
        internal SclPattern(Sequence<SclPattern1, SclVertical> patternSeq, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(patternSeq) ? patternSeq : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern(ref LocationInfo locationInfo, Sequence<SclPattern1, SclVertical> patternSeq)
            : base(ref locationInfo, false)
        {
            PatternSeq = patternSeq;
        }

        /// <summary>
        /// Error-node path; PatternSeq stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPattern(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPattern(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPattern(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Pattern;

        /// <summary>
        /// The sequence fills the single slot itself, so index 0 exposes all of its items and
        /// separators; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return PatternSeq.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public new static Factory<SclPattern, Builder> Factory => factory ?? (factory = new Factory145());

        /// <summary>
        /// A null argument keeps the current sequence, and the new node is registered through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPattern Copy(Sequence<SclPattern1, SclVertical> patternSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclPattern copy = SclEmit.Instance.CreatePattern(patternSeq ?? PatternSeq);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to the sequence as a whole, not to each item separately here.
            return SclEmit.Instance.CreatePattern(ctx.Apply(PatternSeq));
        }

        [ExcludeFromCodeCoverage]
        class Factory145 : Factory<SclPattern, Builder>
        {
            protected override SclPattern CreateErrorNode(ref LocationInfo location)
            {
                return new SclPattern(ref location);
            }

            protected override SclPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPattern(text);
            }

            public override Builder CreateBuilder(SclPattern node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPattern>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SclPattern node, SerializerContext ctx)
            {
                // The sequence writes its own items and separators. CreateObject reads them back
                // with Sequence.Read and passes them to the unvalidated constructor.
                node.PatternSeq.Serialize(ctx);
            }

            protected override SclPattern CreateObject(SerializerContext ctx)
            {
                return new SclPattern(Sequence<SclPattern1, SclVertical>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclPattern>
        {
            /// <summary>
            /// Used at build time only when no sequence builder has been created.
            /// </summary>
            Sequence<SclPattern1, SclVertical> patternSeq;

            /// <summary>
            /// Created on the first access to PatternSeqBuilder from the current patternSeq, and
            /// cleared whenever PatternSeq is set.
            /// </summary>
            SequenceBuilder<SclPattern1, SclVertical> patternSeqBuilder;

            public Builder(SclPattern origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    patternSeq = origin.PatternSeq;
                }
            }

            public override int TypeId => SclConstants.Pattern;

            public SequenceBuilder<SclPattern1, SclVertical> PatternSeqBuilder
            {
                get
                {
                    return patternSeqBuilder ?? (patternSeqBuilder = CreateSequenceBuilder(patternSeq));
                }
            }

            public Sequence<SclPattern1, SclVertical> PatternSeq
            {
                get
                {
                    return patternSeq;
                }

                // Dropping the sequence builder makes the assigned value the one that gets built;
                // otherwise edits through an older builder would override it. Null is accepted
                // here.
                set
                {
                    patternSeq = value;
                    SetModified();
                    patternSeqBuilder = null;
                }
            }

            /// <summary>
            /// Prefers the sequence builder's result. For example, after reading PatternSeqBuilder
            /// and adding an item, that built sequence is used instead of patternSeq.
            /// </summary>
            protected override SclPattern BuildImpl()
            {
                // With an origin, a null sequence falls back inside Copy to the origin's sequence.
                if (Origin != null)
                    return Origin.Copy(patternSeqBuilder?.Build() ?? patternSeq, CopyTrackerToken);
                try
                {
                    // Without an origin, the emitter receives only the sequence.
                    return SclEmit.Instance.Pattern(patternSeqBuilder?.Build() ?? patternSeq);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A missing sequence surfaces as ArgumentNullException and is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
