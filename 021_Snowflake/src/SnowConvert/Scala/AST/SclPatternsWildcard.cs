/*
 * Represents a syntax tree node made of an Underscore punctuator followed by a Multiply operator.
 * Because it subclasses SclPatterns, it can stand wherever an SclPatterns child is expected, such
 * as the Patterns member of SclCommaPatterns. Constructors that take members reject nulls,
 * checking Underscore first, while error-node constructors leave both members unset. GetSlot,
 * WriteChildren and CreateObject keep the order Underscore then Multiply. The nested Builder has
 * no editable members, so it either copies its origin or has SclEmit.Instance emit a new node with
 * the collected comments.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPatternsWildcard : SclPatterns
    {
        public readonly SclPunctuator Underscore;
        public readonly SclOperator Multiply;
        public new const string NodeName = "PatternsWildcard";

        static Factory<SclPatternsWildcard, Builder> factory = null;
        /// <summary>
        /// Serves as the serializer Key that identifies this node type.
        /// </summary>
        const long uniqueKey = 637655102438934792L;

        /// <summary>
        /// The validation call runs inside the initializer and either throws or lets underscore
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPatternsWildcard(SclPunctuator underscore, SclOperator multiply)
            : this(MemberValidation(underscore, multiply) ? underscore : null, multiply, 0)
        {
        }

        /// <summary>
        /// (null, multiply) reports Underscore and (underscore, null) reports Multiply; when both
        /// are null, only Underscore is named.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator underscore, SclOperator multiply)
        {
            string nullParam = underscore == null ? "Underscore" : multiply == null ? "Multiply" : null;
            if (nullParam != null)
                throw new System.ArgumentNullException(nullParam, "SclPatternsWildcard must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only sets this overload apart. It stores members without checks, and the
        /// serializer depends on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPatternsWildcard(SclPunctuator underscore, SclOperator multiply, int __filler)
            : base(0)
        {
            Underscore = underscore;
            Multiply = multiply;
        }

        [ExcludeFromCodeCoverage]
        internal SclPatternsWildcard(SclPunctuator underscore, SclOperator multiply, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(underscore, multiply) ? underscore : null, multiply)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatternsWildcard(ref LocationInfo locationInfo, SclPunctuator underscore, SclOperator multiply)
            : base(ref locationInfo, false)
        {
            Underscore = underscore;
            Multiply = multiply;
        }

        /// <summary>
        /// Error-node path; Underscore and Multiply stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPatternsWildcard(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPatternsWildcard(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPatternsWildcard(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatternsWildcard(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.PatternsWildcard;

        /// <summary>
        /// Index 0 is Underscore and index 1 is Multiply, matching SlotCount; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Underscore);
            if (index == 1)
                return slot.Fill(Multiply);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public new static Factory<SclPatternsWildcard, Builder> Factory => factory ?? (factory = new Factory142());

        /// <summary>
        /// Takes no replacement members. The copy reuses Underscore and Multiply and is registered
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPatternsWildcard Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclPatternsWildcard copy = SclEmit.Instance.CreatePatternsWildcard(Underscore, Multiply);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the context, and a new node is built from the results.
            return SclEmit.Instance.CreatePatternsWildcard(ctx.Apply(Underscore), ctx.Apply(Multiply));
        }

        /// <summary>
        /// Supplies error nodes for a location or a run of raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory142 : Factory<SclPatternsWildcard, Builder>
        {
            protected override SclPatternsWildcard CreateErrorNode(ref LocationInfo location)
            {
                return new SclPatternsWildcard(ref location);
            }

            protected override SclPatternsWildcard CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPatternsWildcard(text);
            }

            public override Builder CreateBuilder(SclPatternsWildcard node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPatternsWildcard>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SclPatternsWildcard node, SerializerContext ctx)
            {
                ctx.Write(node.Underscore);
                ctx.Write(node.Multiply);
            }

            protected override SclPatternsWildcard CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the reads follow the
                // Underscore-then-Multiply write order.
                return new SclPatternsWildcard((SclPunctuator)ctx.Read(), (SclOperator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Has no member fields; only the origin, Comments and CopyTrackerToken from the base
        /// builder take part in building.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclPatternsWildcard>
        {
            public Builder(SclPatternsWildcard origin = null)
                : base(origin)
            {
            }

            public override int TypeId => SclConstants.PatternsWildcard;

            protected override SclPatternsWildcard BuildImpl()
            {
                // With an origin, the result is a copy of it with tracking.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    // Without an origin, the emitter receives only the Comments, since the builder
                    // has no members to supply.
                    return SclEmit.Instance.PatternsWildcard(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Any ArgumentNullException from emitting is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
