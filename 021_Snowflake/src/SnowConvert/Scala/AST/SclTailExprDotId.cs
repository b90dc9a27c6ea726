/*
 * Defines a syntax-tree node made of a dot punctuator, a sequence of newline punctuators and an
 * identifier, with its factory, serializer and builder. The validating constructors check the
 * three children in the order Dot, NewLine, Id before storing them; error-node constructors leave
 * all three unset. Tree walkers see three slots, with the newline sequence filling slot 1 itself.
 * Copy and Replace emit new nodes through SclEmit. The Builder holds only NewLine and Id, so the
 * dot cannot be changed through it: it is either kept from an origin by Copy or left out of the
 * SclEmit call.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclTailExprDotId : SclTailExpr
    {
        /// <summary>
        /// Set only in constructors, and Copy always carries it over unchanged.
        /// </summary>
        public readonly SclPunctuator Dot;
        /// <summary>
        /// A sequence, not a single node; it is serialized and slotted through its own helpers.
        /// </summary>
        public readonly Sequence<SclPunctuator> NewLine;
        /// <summary>
        /// Supplies the node's name through GetName.
        /// </summary>
        public readonly SclIdent Id;

        public const string NodeName = "TailExprDotId";

        static Factory180 factory;
        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        const long uniqueKey = 637673047318303872L;
        /// <summary>
        /// Reads Id.Text directly, so it needs a node with an Id; error nodes leave Id null.
        /// </summary>
        public override string GetName()
        {
            return this.Id.Text;
	    }

        [ExcludeFromCodeCoverage]
        internal SclTailExprDotId(SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id) : this(MemberValidation(dot, newLine, id) ? dot : null, newLine, id, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id)
        {
            // The first null in the order Dot, NewLine, Id is reported. For example, a non-null
            // dot with a null newLine gives "NewLine", even if id is also null.
            var nullArgName = dot == null ? "Dot" : newLine == null ? "NewLine" : id == null ? "Id" : null;
            if (nullArgName != null)
            {
                throw new ArgumentNullException(nullArgName, "SclTailExprDotId must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only tells this overload apart from the validating one; the serializer uses it
        /// to store children without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprDotId(SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id, int __filler) : base(0)
        {
            this.Dot = dot;
            this.NewLine = newLine;
            this.Id = id;
        }

        [ExcludeFromCodeCoverage]
        internal SclTailExprDotId(SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dot, newLine, id) ? dot : null, newLine, id)
        {
        }
        
        /// <summary>
        /// Passes false for the error flag and stores the already-validated children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprDotId(ref LocationInfo locationInfo, SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id) : base(ref locationInfo, false)
        {
            this.Dot = dot;
            this.NewLine = newLine;
            this.Id = id;
        }

        /// <summary>
        /// Error node with a location and a given error flag; no children are stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExprDotId(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by Factory180.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailExprDotId(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node, with the base error flag set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclTailExprDotId(ref LocationInfo locationInfo
            ) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTailExprDotId(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.TailExprDotId; } }

        /// <summary>
        /// Slot order is Dot, NewLine, Id, matching the serializer's order. Index 1 lets the
        /// sequence fill the slot itself, and indexes beyond 2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Dot);
                case 1:
                    return this.NewLine.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Id);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } } 

        [ExcludeFromCodeCoverage]
        public static new Factory<SclTailExprDotId, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory180());
            }
        }

        /// <summary>
        /// No dot parameter exists, so the copy always keeps this.Dot. A null newLine or id keeps
        /// the current value, which means neither can be cleared through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclTailExprDotId Copy(Sequence<SclPunctuator> newLine = null, SclIdent id = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SclEmit.Instance.CreateTailExprDotId(this.Dot, (newLine ?? this.NewLine), (id == null ? this.Id : id));
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Applies the replacer to all three children, including Dot, unlike Copy, which cannot
        /// change it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTailExprDotId(ctx.Apply<SclPunctuator>(Dot), ctx.Apply<SclPunctuator>(NewLine), ctx.Apply<SclIdent>(Id));
        }

        [ExcludeFromCodeCoverage]
        class Factory180 : Factory<SclTailExprDotId, Builder>
        {
            protected override SclTailExprDotId CreateErrorNode(ref LocationInfo location)
            {
                return new SclTailExprDotId(ref location);
            }

            protected override SclTailExprDotId CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTailExprDotId(text);
            }

            public override Builder CreateBuilder(SclTailExprDotId node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclTailExprDotId>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Order Dot, NewLine, Id must match CreateObject exactly; the sequence uses its own
            /// serialize and read pair.
            /// </summary>
            protected override void WriteChildren(SclTailExprDotId node, SerializerContext ctx)
            {
                ctx.Write(node.Dot);
                SequenceExt.Serialize(node.NewLine, ctx);
                ctx.Write(node.Id);
            }

            protected override SclTailExprDotId CreateObject(SerializerContext ctx)
            {
                return new SclTailExprDotId((SclPunctuator)ctx.Read(), Sequence<SclPunctuator>.Read(ctx), (SclIdent)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclTailExprDotId>
        {
            /// <summary>
            /// The plain value and its lazily made builder; when the builder exists, BuildImpl
            /// prefers what it builds.
            /// </summary>
            Sequence<SclPunctuator> newLine;
            SequenceBuilder<SclPunctuator> newLineBuilder;

            /// <summary>
            /// Null until set or copied from an origin.
            /// </summary>
            SclIdent id;
            
            /// <summary>
            /// Only NewLine and Id are seeded; the origin's dot survives because BuildImpl then
            /// goes through Origin.Copy.
            /// </summary>
            public Builder(SclTailExprDotId origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.newLine = origin.NewLine;
                    this.id = origin.Id;
                }
            }

            public override int TypeId { get { return SclConstants.TailExprDotId; } }

            public SequenceBuilder<SclPunctuator> NewLineBuilder
            {
                get
                {
                    // Created from the current newLine on first use, and later edits go through
                    // this builder.
                    return this.newLineBuilder ?? (this.newLineBuilder = CreateSequenceBuilder(this.newLine));
                }
            }
            public Sequence<SclPunctuator> NewLine
            {
                get
                {
                    return this.newLine;
                }
                // Dropping newLineBuilder keeps a stale sequence builder from overriding this
                // value in BuildImpl.
                set
                {
                    this.newLine = value;
                    this.SetModified();
                    this.newLineBuilder = null;
                }
            }

            public SclIdent Id
            {
                get
                {
                    return this.id;
                }
                // Null is refused only when there is no origin. With an origin, null is allowed
                // and Copy then keeps the origin's Id.
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Id value can't be null.");
                    }
                    this.id = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a Copy that carries the copy-tracking token and the
            /// builder's comments are not passed. Without one, SclEmit gets id, newLine and
            /// Comments but no dot, and an ArgumentNullException becomes the missing-member
            /// exception.
            /// </summary>
            protected override SclTailExprDotId BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(newLine: newLineBuilder?.Build() ?? this.newLine, id: this.id, trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.TailExprDotId(id: this.id, newLine: newLineBuilder?.Build() ?? this.newLine, comments: Comments);
                }
                catch (ArgumentNullException argNullEx)
                {
                    throw GetMissingMemberException(argNullEx);
                }
            }
        }

    }
}
