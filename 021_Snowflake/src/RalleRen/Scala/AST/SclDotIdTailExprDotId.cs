/*
 * Represents a dot-identifier tail as an immutable node with three children in fixed order: the
 * dot punctuator, a sequence of newline punctuators, and the identifier. Construction,
 * replacement, serialization and slot access all keep that Dot, NewLine, Id order. The builder
 * tracks only NewLine and Id: Dot is reused from the origin when copying, and is not passed when a
 * node is built from scratch. NewLine can be edited either as a whole sequence or through a lazily
 * created sequence builder. Building prefers the sequence builder's output when one exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclDotIdTailExprDotId : SclDotIdTailExpr
    {
        public readonly SclPunctuator Dot;
        public readonly Sequence<SclPunctuator> NewLine;
        public readonly SclIdent Id;

        /// <summary>
        /// The name is the identifier's text alone; the dot and newlines play no part in it.
        /// </summary>
        public override string GetName() => Id.Text;

        public const string NodeName = "DotIdTailExprDotId";

        /// <summary>
        /// MemberValidation either throws or returns true, so dot always passes through unchanged;
        /// the call only ensures all three members are checked before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDotIdTailExprDotId(SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id) : this(MemberValidation(dot, newLine, id) ? dot : null, newLine, id, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id)
        {
            // Checks Dot, then NewLine, then Id, and reports only the first null; for example, a
            // null newLine together with a null id throws naming NewLine.
            var argumentNull = dot == null ? "Dot" : newLine == null ? "NewLine" : id == null ? "Id" : null;
            if (argumentNull != null)
            {
                throw new ArgumentNullException(argumentNull, "SclDotIdTailExprDotId must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unvalidated overload selected by the dummy int; the serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDotIdTailExprDotId(SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id, int __filler)
            : base(default(int))
        {
            Dot = dot;
            NewLine = newLine;
            Id = id;
        }
        [ExcludeFromCodeCoverage]
        internal SclDotIdTailExprDotId(SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dot, newLine, id) ? dot : null, newLine, id)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclDotIdTailExprDotId(ref LocationInfo locationInfo, SclPunctuator dot, Sequence<SclPunctuator> newLine, SclIdent id)
            : base(ref locationInfo, false)
        {
            Dot = dot;
            NewLine = newLine;
            Id = id;
        }

        /// <summary>
        /// This and the following error-node constructors leave all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDotIdTailExprDotId(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclDotIdTailExprDotId(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclDotIdTailExprDotId(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclDotIdTailExprDotId(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.DotIdTailExprDotId;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Dot);
                // Slot 1 is filled by the sequence itself rather than through slot.Fill, since
                // NewLine holds a sequence of punctuators rather than one node.
                case 1: return NewLine.Fill(ref slot);
                case 2: return slot.Fill(Id);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        [ExcludeFromCodeCoverage]
        public static Factory<SclDotIdTailExprDotId, Builder> Factory => factory ??= new Factory103();

        /// <summary>
        /// Copy has no dot parameter, so it always reuses Dot; a null newLine or id keeps the
        /// current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclDotIdTailExprDotId Copy(Sequence<SclPunctuator> newLine = null, SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SclEmit.Instance.CreateDotIdTailExprDotId(Dot, newLine ?? NewLine, id ?? Id);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Each child, Dot included, goes through ctx.Apply before a new node is made, so
        /// replacement can change the dot even though Copy cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateDotIdTailExprDotId(ctx.Apply(Dot), ctx.Apply(NewLine), ctx.Apply(Id));
        }

        [ExcludeFromCodeCoverage]
        private class Factory103 : Factory<SclDotIdTailExprDotId, Builder>
        {
            protected override SclDotIdTailExprDotId CreateErrorNode(ref LocationInfo location)
            {
                return new SclDotIdTailExprDotId(ref location);
            }
            protected override SclDotIdTailExprDotId CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclDotIdTailExprDotId(text);
            }
            
            public override Builder CreateBuilder(SclDotIdTailExprDotId node)
            {
                return new Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclDotIdTailExprDotId>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order Dot, NewLine, Id must match the read order in CreateObject, or
            /// children would be cast to the wrong types.
            /// </summary>
            protected override void WriteChildren(SclDotIdTailExprDotId node, SerializerContext ctx)
            {
                ctx.Write(node.Dot);
                node.NewLine.Serialize(ctx);
                ctx.Write(node.Id);
            }

            protected override SclDotIdTailExprDotId CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads happen in the same
                // order the children were written.
                return new SclDotIdTailExprDotId((SclPunctuator)ctx.Read(), Sequence<SclPunctuator>.Read(ctx), (SclIdent)ctx.Read(), 0);
            }
        }
        private static Factory103 factory;
        private const long uniqueKey = 637835330596940729L;

        /// <summary>
        /// Holds only NewLine and Id; an origin supplies their starting values and, at build time,
        /// the Dot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SclDotIdTailExprDotId>
        {
            private Sequence<SclPunctuator> newLine;
            private SequenceBuilder<SclPunctuator> newLineBuilder;
            
            private SclIdent id;
            
            
            public Builder(SclDotIdTailExprDotId origin = null) : base(origin)
            {
                if (origin != null)
                {
                    newLine = origin.NewLine;
                    id = origin.Id;
                }
            }
            
            public override int TypeId => SclConstants.DotIdTailExprDotId;
            
            /// <summary>
            /// Created on first access from the current newLine, and reused on later reads until
            /// NewLine is assigned again.
            /// </summary>
            public SequenceBuilder<SclPunctuator> NewLineBuilder => newLineBuilder ??= CreateSequenceBuilder(newLine);
            
            public Sequence<SclPunctuator> NewLine {
                get => newLine;
                // Assigning a sequence drops any pending sequence builder, so that builder's edits
                // cannot override the new value at build time.
                set
                {
                    newLine = value;
                    SetModified();
                    newLineBuilder = null;
                }
            }
            public SclIdent Id
            {
                get => id;
                set
                {
                    // Null is accepted only when editing an origin, because Copy then falls back
                    // to the origin's Id; without an origin an identifier is required.
                    id = Origin == null ? value ?? throw new ArgumentNullException(nameof(value), "Id value can't be null.") : value;
                    SetModified();
                }
            }

            protected override SclDotIdTailExprDotId BuildImpl()
            {
                if (Origin != null)
                {
                    // The sequence builder's output, when present, wins over the stored newLine,
                    // and a null id keeps the origin's identifier.
                    return Origin.Copy(newLineBuilder?.Build() ?? newLine, id, CopyTrackerToken);
                }
                try
                {
                    // No dot is passed here, but the builder's Comments are; an
                    // ArgumentNullException raised while creating the node is rewrapped by
                    // GetMissingMemberException.
                    return SclEmit.Instance.DotIdTailExprDotId(id, newLineBuilder?.Build() ?? newLine, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
