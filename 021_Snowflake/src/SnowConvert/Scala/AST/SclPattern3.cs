/*
 * Models a node holding one simple pattern followed by a sequence of identifier simple patterns.
 * It reports the names these patterns bind and supports the AST framework's slot walking, copying,
 * replacement, serialization and builder editing. Public construction paths validate both members
 * before assigning them, while the serializer and error paths skip that check. The Builder starts
 * from an existing node when given one, then rebuilds through Copy if it has an origin, otherwise
 * through SclEmit.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPattern3 : SclCompound
    {
        public readonly SclSimplePattern SimplePattern;
        public readonly Sequence<SclIdSimplePattern> SimplePatternSeq;
        public const string NodeName = "Pattern3";
        private static Pattern3Factory factory;
        private const long uniqueKey = 637654067895674263L;

        /// <summary>
        /// The name comes solely from SimplePattern; names contributed by SimplePatternSeq are
        /// reported only through GetNames.
        /// </summary>
        public override string GetName()
        {
            return SimplePattern.GetName();
        }

        /// <summary>
        /// Names keep source order: all names of SimplePattern first, then one name per sequence
        /// element, so ["a"] plus elements named "b" and "c" yields ["a", "b", "c"].
        /// </summary>
        public string[] GetNames()
        {
            var names = SimplePattern.GetNames().ToList();
            names.AddRange(SimplePatternSeq.Select(x => x.GetName()));
            return [.. names];
        }

        /// <summary>
        /// Validation runs inside the constructor initializer because no statement may precede the
        /// this(...) call; since MemberValidation either throws or returns true, the conditional
        /// always forwards simplePattern unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPattern3(SclSimplePattern simplePattern, Sequence<SclIdSimplePattern> simplePatternSeq)
            : this(MemberValidation(simplePattern, simplePatternSeq) ? simplePattern : null, simplePatternSeq, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclSimplePattern simplePattern, Sequence<SclIdSimplePattern> simplePatternSeq)
        {
            // SimplePattern is checked first, so when both are null the exception names only
            // SimplePattern.
            string missingMember = simplePattern is null ? "SimplePattern" : simplePatternSeq is null ? "SimplePatternSeq" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SclPattern3 must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the internal one;
        /// the serializer calls it directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPattern3(SclSimplePattern simplePattern, Sequence<SclIdSimplePattern> simplePatternSeq, int __filler)
            : base(0)
        {
            SimplePattern = simplePattern;
            SimplePatternSeq = simplePatternSeq;
        }

        [ExcludeFromCodeCoverage]
        internal SclPattern3(SclSimplePattern simplePattern, Sequence<SclIdSimplePattern> simplePatternSeq, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(simplePattern, simplePatternSeq) ? simplePattern : null, simplePatternSeq)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern3(ref LocationInfo locationInfo, SclSimplePattern simplePattern, Sequence<SclIdSimplePattern> simplePatternSeq)
            : base(ref locationInfo, false)
        {
            SimplePattern = simplePattern;
            SimplePatternSeq = simplePatternSeq;
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern3(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPattern3(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by the factory's CreateErrorNode; it passes true as the
        /// error flag and, like the text and PlainAtom overloads, leaves SimplePattern and
        /// SimplePatternSeq null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPattern3(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern3(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Pattern3;

        /// <summary>
        /// Slot 0 is SimplePattern and slot 1 the sequence; any other index throws, and SlotCount
        /// must stay at 2 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)SimplePattern);
            }
            if (index == 1)
            {
                return SimplePatternSeq.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is built on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclPattern3, Builder> Factory => factory ??= new Pattern3Factory();

        /// <summary>
        /// A null argument means keep the current member, so Copy cannot clear a member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPattern3 Copy(SclSimplePattern simplePattern = null, Sequence<SclIdSimplePattern> simplePatternSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclPattern3 copy = SclEmit.Instance.CreatePattern3(simplePattern ?? SimplePattern, simplePatternSeq ?? SimplePatternSeq);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is first passed through ctx.Apply, and a new node is built from the
            // results; this node's readonly members stay unchanged.
            return SclEmit.Instance.CreatePattern3(ctx.Apply<SclSimplePattern>(SimplePattern), ctx.Apply<SclIdSimplePattern>(SimplePatternSeq));
        }

        [ExcludeFromCodeCoverage]
        private class Pattern3Factory : Factory<SclPattern3, Builder>
        {
            protected override SclPattern3 CreateErrorNode(ref LocationInfo location)
            {
                return new SclPattern3(ref location);
            }

            protected override SclPattern3 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPattern3(text);
            }

            public override Builder CreateBuilder(SclPattern3 node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate, and Key returns uniqueKey for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclPattern3>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SclPattern3 node, SerializerContext ctx)
            {
                // Children are written SimplePattern first, then the sequence; CreateObject reads
                // them back in that same order, so both methods must change together.
                ctx.Write<SclSimplePattern>(node.SimplePattern);
                node.SimplePatternSeq.Serialize(ctx);
            }

            protected override SclPattern3 CreateObject(SerializerContext ctx)
            {
                return new SclPattern3((SclSimplePattern)ctx.Read(), Sequence<SclIdSimplePattern>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPattern3>
        {
            private BaseBuilder.Member<SclSimplePattern> simplePattern;
            private Sequence<SclIdSimplePattern> simplePatternSeq;
            private SequenceBuilder<SclIdSimplePattern> simplePatternSeqBuilder;

            /// <summary>
            /// When editing an existing node, the builder starts with that node's members; with no
            /// origin both stay unset.
            /// </summary>
            public Builder(SclPattern3 origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    simplePattern.Value = origin.SimplePattern;
                    simplePatternSeq = origin.SimplePatternSeq;
                }
            }

            public override int TypeId => SclConstants.Pattern3;

            public SclSimplePattern SimplePattern
            {
                get => simplePattern.Value;
                // Null is refused here because SimplePattern is a required member.
                set => simplePattern.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SimplePattern value can't be null."), this);
            }

            public TBuilder GetSimplePatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclSimplePattern
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The simplePattern member is passed by ref so the framework can attach the child
                // builder to it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclSimplePattern, TNode, TBuilder>(factory, ref simplePattern);
            }

            public void SetSimplePatternBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclSimplePattern
            {
                simplePattern.SetBuilder((IAstBuilder<SclSimplePattern>)builder, this);
            }

            public MemberProxy<SclSimplePattern> GetSimplePatternSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclSimplePattern>(this, builder => ref builder.simplePattern);
            }

            /// <summary>
            /// Created on first access from the current sequence and cached until SimplePatternSeq
            /// is reassigned.
            /// </summary>
            public SequenceBuilder<SclIdSimplePattern> SimplePatternSeqBuilder => simplePatternSeqBuilder ??= CreateSequenceBuilder(simplePatternSeq);

            public Sequence<SclIdSimplePattern> SimplePatternSeq
            {
                get => simplePatternSeq;
                set
                {
                    simplePatternSeq = value;
                    SetModified();
                    // Dropping the cached sequence builder makes BuildImpl use the newly assigned
                    // sequence instead of a builder over the old one.
                    simplePatternSeqBuilder = null;
                }
            }

            protected override SclPattern3 BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, edits go through Copy; the sequence builder's output, if one
                    // was created, wins over the stored sequence.
                    return Origin.Copy(simplePattern.GetValue(), simplePatternSeqBuilder?.Build() ?? simplePatternSeq, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a missing member surfaces as an ArgumentNullException,
                    // which is rethrown as the exception GetMissingMemberException returns.
                    return SclEmit.Instance.Pattern3(simplePattern.GetValue(), simplePatternSeqBuilder?.Build() ?? simplePatternSeq);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
