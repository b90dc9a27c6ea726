/*
 * Models a bracketed list of type parameters with commas between them as an immutable tree node.
 * It holds the opening bracket, the comma-separated sequence and the closing bracket. The internal
 * constructors check all three for null and then store them. Error-node constructors store
 * nothing. GetName renders the list as text, and GetSlot exposes three slots, with the middle one
 * filled by the sequence itself. Copy, Replace and the Builder create nodes through SclEmit, and
 * the brackets always come from an existing node. The Builder keeps either a finished sequence or
 * a sequence builder for it: assigning TypeParams discards the sequence builder, and building
 * prefers the sequence builder's output.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable disable

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Represents a Scala function type parameter clause.
    /// </summary>
    public class SclFunTypeParamClause : SclCompound
    {
        /// <summary>
        /// Joins each parameter's own name with commas and no spaces, inside brackets. For example,
        /// parameters named A and B give "[A,B]", and an empty sequence gives "[]".
        /// </summary>
        public override string GetName()
        {
            return $"[{string.Join(",", TypeParams.Select(t => t.GetName()))}]";
        }

        /// <summary>
        /// Hides the base NodeName with this node kind's name.
        /// </summary>
        public new const string NodeName = "FunTypeParamClause";

        /// <summary>
        /// The child element in the defined Slot index 0.
        /// </summary>
        public readonly SclPunctuator Lbracket;
        /// <summary>
        /// The child element in the defined Slot index 1.
        /// </summary>
        public readonly Sequence<SclTypeParam, SclComma> TypeParams;
        /// <summary>
        /// The child element in the defined Slot index 2.
        /// </summary>
        public readonly SclPunctuator Rbracket;

        /// <summary>
        /// Calls MemberValidation from within the chained constructor call, so a null bracket or
        /// sequence throws before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclFunTypeParamClause(SclPunctuator lbracket, Sequence<SclTypeParam, SclComma> typeParams, SclPunctuator rbracket) : this(MemberValidation(lbracket, typeParams, rbracket) ? lbracket : default, typeParams, rbracket, 0) { }

        /// <summary>
        /// Checks the members in slot order: left bracket, sequence, right bracket. Only the first
        /// null one is reported. For example, if just the sequence and the right bracket are null,
        /// the exception names "TypeParams".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator lbracket, Sequence<SclTypeParam, SclComma> typeParams, SclPunctuator rbracket)
        {
            var nullField = lbracket is null ? "Lbracket" :
                            typeParams is null ? "TypeParams" :
                            rbracket is null ? "Rbracket" :
                            default;
            if (nullField != default)
                throw new System.ArgumentNullException(nullField, $"{nameof(SclFunTypeParamClause)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// The filler int tells this unvalidated overload apart from the validating one, so the
        /// Serializer can rebuild a node without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunTypeParamClause(SclPunctuator lbracket, Sequence<SclTypeParam, SclComma> typeParams, SclPunctuator rbracket, int __filler) : base(0)
        {
            this.Lbracket = lbracket;
            this.TypeParams = typeParams;
            this.Rbracket = rbracket;
        }

        /// <summary>
        /// Does the same three-way null check, but keeps the source location that is passed in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclFunTypeParamClause(SclPunctuator lbracket, Sequence<SclTypeParam, SclComma> typeParams, SclPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbracket, typeParams, rbracket) ? lbracket : default, typeParams, rbracket) { }

        /// <summary>
        /// False is passed as the error flag, so the node is well formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunTypeParamClause(
            ref LocationInfo locationInfo,
            SclPunctuator lbracket,
            Sequence<SclTypeParam, SclComma> typeParams,
            SclPunctuator rbracket) : base(ref locationInfo, false)
        {
            this.Lbracket = lbracket;
            this.TypeParams = typeParams;
            this.Rbracket = rbracket;
        }
        /// <summary>
        /// Stores no members, so Lbracket, TypeParams and Rbracket all stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunTypeParamClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Makes an error node from raw text. TypeParams is null, so GetName would throw on such a
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclFunTypeParamClause(
            Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Sets the error flag to true; NodeFactory calls this overload for error nodes made from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclFunTypeParamClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclFunTypeParamClause(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.FunTypeParamClause; } }

        /// <summary>
        /// The sequence fills the slot itself through its own Fill method, because it is not a
        /// single node like the brackets. Any index other than 0, 1 or 2 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbracket);
                case 1: return TypeParams.Fill(ref slot);
                case 2: return slot.Fill(Rbracket);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created the first time Factory is read and shared after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Provides a <see cref = "Factory{SclFunTypeParamClause, Builder}"/> object for creating instances of
        /// <see cref="SclFunTypeParamClause"/>> and <see cref="Builder"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclFunTypeParamClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Reported by Serializer.Key to mark this node type in serialized data.
        /// </summary>
        const long uniqueKey = 637665395591044176L;

        /// <summary>
        /// Gives the Factory base this type's two error-node constructors and a way to make a
        /// Builder from a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SclFunTypeParamClause, Builder>
        {
            protected override SclFunTypeParamClause CreateErrorNode(ref LocationInfo location) =>
                new SclFunTypeParamClause(ref location);

            protected override SclFunTypeParamClause CreateErrorNode(Sequence<PlainAtom> text) =>
                new SclFunTypeParamClause(text);

            public override Builder CreateBuilder(SclFunTypeParamClause node) => new Builder(node);
        }

        /// <summary>
        /// Creates a copy of this <see cref="SclFunTypeParamClause"/> instance with the same original location.
        /// </summary>
        /// <param name=typeParams>New value for TypeParams member in the copy.</param>
        /// <returns>A new copy of this instance.</returns>
        [ExcludeFromCodeCoverage]
        public SclFunTypeParamClause Copy(Sequence<SclTypeParam, SclComma> typeParams = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both brackets are always copied from this node. A null typeParams keeps the current
            // sequence, so the list can be replaced but not removed.
            var copy = SclEmit.Instance.CreateFunTypeParamClause(Lbracket, typeParams ?? TypeParams, Rbracket);
            // Records the new node as a copy of this one, using the token source if one was given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Every member goes through ctx.Apply, the brackets included, so a rewrite can touch any
        /// of the three.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreateFunTypeParamClause(ctx.Apply(Lbracket), ctx.Apply(TypeParams), ctx.Apply(Rbracket));

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition picks it up.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclFunTypeParamClause>
        {
            override public long Key { get { return SclFunTypeParamClause.uniqueKey; } }

            protected override void WriteChildren(SclFunTypeParamClause node, SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                // The sequence serializes itself between the two brackets. CreateObject reads it
                // back with Sequence.Read at that same position.
                node.TypeParams.Serialize(ctx);
                ctx.Write(node.Rbracket);
            }

            protected override SclFunTypeParamClause CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips validation and gives the rebuilt node no location.
                return new SclFunTypeParamClause(
                    (SclPunctuator)ctx.Read(),
                    Sequence<SclTypeParam, SclComma>.Read(ctx),
                    (SclPunctuator)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclFunTypeParamClause>
        {
            /// <summary>
            /// The finished sequence, which comes from the origin or from the TypeParams setter.
            /// </summary>
            private Sequence<SclTypeParam, SclComma> typeParams;
            /// <summary>
            /// Created only when TypeParamsBuilder is read. While it exists, it takes priority over
            /// typeParams when the node is built.
            /// </summary>
            private SequenceBuilder<SclTypeParam, SclComma> typeParamsBuilder;

            public Builder(SclFunTypeParamClause origin = default) : base(origin)
            {
                // Starts from the origin's list, so a builder left unchanged gives back the same
                // parameters.
                if (!(origin is null))
                {
                    this.typeParams = origin.TypeParams;
                }
            }

            protected override SclFunTypeParamClause BuildImpl()
            {
                if (!(Origin is null))
                {
                    // Uses the sequence builder's output when it exists and is not null, and
                    // otherwise the stored sequence. With an origin, the original brackets are
                    // kept through Copy.
                    return Origin.Copy(typeParamsBuilder?.Build() ?? typeParams, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, supplies only the list and the comments. A list that was
                    // never set is passed as null, and a resulting ArgumentNullException becomes a
                    // missing-member error.
                    return SclEmit.Instance.FunTypeParamClause(typeParamsBuilder?.Build() ?? typeParams, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            public override int TypeId { get { return SclConstants.FunTypeParamClause; } }

            /// <summary>
            /// Gets the Slot index 1 <see cref="Sequence{SclTypeParam, SclComma}.Builder"/> object.
            /// </summary>
            /// <remarks>
            /// The type of sequences build by this builder is <see cref="Sequence{SclTypeParam, SclComma}"/>.
            /// </remarks> 
            public SequenceBuilder<SclTypeParam, SclComma> TypeParamsBuilder
            {
                get
                {
                    // The first read creates a sequence builder seeded from the current
                    // typeParams, and later reads return that same builder until TypeParams is
                    // assigned again.
                    return typeParamsBuilder ?? (typeParamsBuilder = CreateSequenceBuilder(typeParams));
                }
            }

            public Sequence<SclTypeParam, SclComma> TypeParams
            {
                get
                {
                    return this.typeParams;
                }
                set
                {
                    // Unlike member-backed properties, this setter accepts null.
                    this.typeParams = value;
                    SetModified();
                    // Drops the pending sequence builder so the assigned sequence wins. Without
                    // this step, BuildImpl would still use the builder's older list.
                    typeParamsBuilder = null;
                }
            }
        }
    }
}
