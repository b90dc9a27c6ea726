/*
 * Defines a syntax-tree node that wraps a character data type as a data type attribute, plus the
 * factory, serializer and builder that serve it. The validating constructors refuse a null
 * character type. The serializer and error paths use constructors that store whatever they are
 * given or leave the member null. Copy and Replace produce new nodes through TdEmit.Instance. The
 * Builder either copies its origin with a possibly replaced child, so the copy is tracked, or
 * creates a fresh node when it has no origin.
 */
using System;

using Zenletia.Common.AST;

using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCharacterSetDataTypeAttribute : TdDataTypeAttribute
    {
        /// <summary>
        /// The node's single child. It is null only in nodes from constructors that do not set it,
        /// such as the error-node ones.
        /// </summary>
        public readonly TdAbstractCharacterDataType CharacterSetPhrase;

        public const string NodeName = "CharacterSetDataTypeAttribute";

        /// <summary>
        /// Created on the first read of Factory and cached for later reads.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723623544138L;

        /// <summary>
        /// Validation runs before chaining. It throws or returns true, so the ternary always passes
        /// the argument through, and the 0 selects the overload that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCharacterSetDataTypeAttribute(TdAbstractCharacterDataType characterSetPhrase) : 
                this(MemberValidation(characterSetPhrase)? characterSetPhrase : null, 0) {}
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdAbstractCharacterDataType characterSetPhrase)
        {
            string message =
                    characterSetPhrase == null? "CharacterSetPhrase":
                null;
            if(message != null) throw new ArgumentNullException(message, "TdCharacterSetDataTypeAttribute must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the value unchecked and passes 0 to the base. The int argument is not read; it
        /// only distinguishes this overload, which CreateObject uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCharacterSetDataTypeAttribute(TdAbstractCharacterDataType characterSetPhrase, int previousError)
            : base(0)
        {
            CharacterSetPhrase = characterSetPhrase;
        }

        /// <summary>
        /// Validates the value, then hands the location to the overload that tells the base the
        /// node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCharacterSetDataTypeAttribute(TdAbstractCharacterDataType characterSetPhrase, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(characterSetPhrase)? characterSetPhrase : null)
        { }

        [ExcludeFromCodeCoverage]
        protected TdCharacterSetDataTypeAttribute(ref LocationInfo locationInfo, TdAbstractCharacterDataType characterSetPhrase)
            : base(ref locationInfo, false)
        {
            CharacterSetPhrase = characterSetPhrase;
        }

        /// <summary>
        /// Leaves CharacterSetPhrase null; isError goes to the base as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCharacterSetDataTypeAttribute(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text, as used by NodeFactory; the child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCharacterSetDataTypeAttribute(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: true is passed as isError, and the child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCharacterSetDataTypeAttribute(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCharacterSetDataTypeAttribute(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.CharacterSetDataTypeAttribute; } }

        /// <summary>
        /// Index 0 yields the character type; anything else throws, so the index must stay below
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(CharacterSetPhrase);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must agree with the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdCharacterSetDataTypeAttribute, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Replaces the child only when an argument is given. For example, Copy() reuses the
        /// current CharacterSetPhrase object, while Copy(x) uses x. Unlike a deep copy, the child
        /// is shared, not duplicated. The result is recorded through TrackCopy with
        /// trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCharacterSetDataTypeAttribute Copy(
            TdAbstractCharacterDataType characterSetPhrase = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdCharacterSetDataTypeAttribute result = TdEmit.Instance.CreateCharacterSetDataTypeAttribute(
                characterSetPhrase ?? CharacterSetPhrase);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to the child and builds a new node from the result; this node is
        /// untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance
                .CreateCharacterSetDataTypeAttribute(ctx.Apply(CharacterSetPhrase));
        }

        /// <summary>
        /// Produces error nodes from a location or from raw text, and builders seeded from a given
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdCharacterSetDataTypeAttribute, Builder>
        {
            protected override TdCharacterSetDataTypeAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new TdCharacterSetDataTypeAttribute(ref location);
            }

            protected override TdCharacterSetDataTypeAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCharacterSetDataTypeAttribute(text);
            }

            public override Builder CreateBuilder(TdCharacterSetDataTypeAttribute node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through the MEF Export attribute. CreateObject must
        /// read back exactly the one child that WriteChildren writes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCharacterSetDataTypeAttribute>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdCharacterSetDataTypeAttribute node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.CharacterSetPhrase);
            }

            protected override TdCharacterSetDataTypeAttribute CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so a null read from the context is
                // stored as is.
                return new TdCharacterSetDataTypeAttribute(
                        (TdAbstractCharacterDataType)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCharacterSetDataTypeAttribute>
        {
            /// <summary>
            /// Holds either the value or a nested builder. It is passed by ref to the base helpers
            /// so they change this field directly.
            /// </summary>
            private Member<TdAbstractCharacterDataType> characterSetPhrase;

            public Builder(TdCharacterSetDataTypeAttribute origin = null)
                    : base(origin)
            {
                // A builder with an origin starts from that node's child; otherwise the member
                // stays unset.
                if (origin != null)
                {
                    characterSetPhrase.Value = origin.CharacterSetPhrase;
                }
            }

            public override int TypeId { get { return TdConstants.CharacterSetDataTypeAttribute; } }

            public TdAbstractCharacterDataType CharacterSetPhrase
            {
                get { return characterSetPhrase.Value; }
                set
                {
                    // The throw expression rejects null before SetValue is reached.
                    characterSetPhrase.SetValue(value ?? 
                        throw new System.ArgumentNullException("value", "CharacterSetPhrase value can't be null."), this);
                }
            }

            public TBuilder GetCharacterSetPhraseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : TdAbstractCharacterDataType
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field goes by ref so the nested builder GetBuilder returns is attached to
                // this member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref characterSetPhrase);
            }

            public void SetCharacterSetPhraseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdAbstractCharacterDataType
            {
                characterSetPhrase.SetBuilder((IAstBuilder<TdAbstractCharacterDataType>)builder, this);
            }

            public MemberProxy<TdAbstractCharacterDataType> GetCharacterSetPhraseSlot()
            {
                // The ref-returning lambda gives the proxy access to this builder's own field.
                return CreateMemberProxy<Builder, TdAbstractCharacterDataType>(this, member => ref member.characterSetPhrase);
            }

            /// <summary>
            /// With an origin the result is Origin.Copy of the current value, passing
            /// CopyTrackerToken so the new node is tracked against its origin. Because Copy falls
            /// back on null, a null value here keeps the origin's child. Without an origin a fresh
            /// node is created, and an ArgumentNullException from reading or creating, as when
            /// nothing was assigned, is rethrown as the missing-member exception.
            /// </summary>
            protected override TdCharacterSetDataTypeAttribute BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        characterSetPhrase.GetValue(),
                        CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.CharacterSetDataTypeAttribute(characterSetPhrase.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
