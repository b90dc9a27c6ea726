/*
 * Defines concrete T12Data script token atoms: keyword atoms that each take a narrower
 * keyword-kind enumeration, and a comma punctuator. Each atom can be built from emit metadata, or
 * from source text plus atom metadata. Each reports a type constant and a per-class node index to
 * the AST base classes. Each also carries a nested, MEF-exported serializer whose Key identifies
 * the class and whose CreateObject returns a blank instance made through the private parameterless
 * constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// A keyword atom whose kind is limited to the ActionsKeywords enumeration and stored as a
    /// Keyword.
    /// </summary>
    public class TdsActionsKeyword : TdsKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Used as the nested Serializer's Key. Every class in this file has a different value, and
        /// the key must stay unique so that serializers can be told apart.
        /// </summary>
        const long uniqueKey = 639276723739519523L;
        /// <summary>
        /// This constructor is used by the <see cref="Serializer"/> to reconstruct a 
        /// instance from a serialized value.
        /// </summary>
        private TdsActionsKeyword() : base() { }
        /// <summary>
        /// The cast to Keyword keeps the integer value, so each ActionsKeywords member is stored as
        /// the Keyword with the same number. The two enumerations must agree on those numbers.
        /// </summary>
        internal TdsActionsKeyword(ActionsKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal TdsActionsKeyword(string text, ActionsKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets an ActionsKeywords value stand wherever a TdsActionsKeyword is expected. The atom
        /// is built by the TdsEmit singleton, not by a constructor here.
        /// </summary>
        public static implicit operator TdsActionsKeyword(ActionsKeywords kind)
        {
            return TdsEmit.Instance.ActionsKeyword(kind);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.ActionsKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Assigned once when the class is initialized, so all instances report the same index from
        /// Atom.GetNodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();


        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsActionsKeyword>
        {
            /// <summary>
            /// Called during deserialization to get an empty object. It uses the private
            /// constructor because the other two constructors need a kind and metadata.
            /// </summary>
            protected override TdsActionsKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsActionsKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }

    }


    /// <summary>
    /// Same pattern as TdsActionsKeyword, with the kind limited to AttrOrAttributes.
    /// </summary>
    public class TdsAttrOrAttributesKeyword : TdsKeyword, IUnfixedAtom
    {
        const long uniqueKey = 639276723739519725L;
        /// <summary>
        /// AttrOrAttributes values are cast to Keyword by number, so their numbers must match the
        /// intended Keyword members.
        /// </summary>
        internal TdsAttrOrAttributesKeyword(AttrOrAttributes kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal TdsAttrOrAttributesKeyword(string text, AttrOrAttributes kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// This constructor is used by the <see cref="Serializer"/> to reconstruct a 
        /// instance from a serialized value.
        /// </summary>
        private TdsAttrOrAttributesKeyword() : base() { }

        /// <summary>
        /// Goes through TdsEmit.Instance.AttrOrAttributesKeyword, so conversion and explicit
        /// emitting produce atoms the same way.
        /// </summary>
        public static implicit operator TdsAttrOrAttributesKeyword(AttrOrAttributes kind)
        {
            return TdsEmit.Instance.AttrOrAttributesKeyword(kind);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.AttrOrAttributesKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        static readonly int nodeIndex = Atom.GetNodeIndex();


        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsAttrOrAttributesKeyword>
        {
            protected override TdsAttrOrAttributesKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsAttrOrAttributesKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }

    }


    /// <summary>
    /// A keyword atom whose kind comes from the CharacterOrChar enumeration.
    /// </summary>
    public class TdsCharOrCharacterKeyword : TdsKeyword, IUnfixedAtom
    {
        const long uniqueKey = 639276723739519890L;
        /// <summary>
        /// Like the other keyword atoms, the kind's integer value is reused unchanged as a Keyword.
        /// </summary>
        internal TdsCharOrCharacterKeyword(CharacterOrChar kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal TdsCharOrCharacterKeyword(string text, CharacterOrChar kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// This constructor is used by the <see cref="Serializer"/> to reconstruct a 
        /// instance from a serialized value.
        /// </summary>
        private TdsCharOrCharacterKeyword() : base() { }

        public static implicit operator TdsCharOrCharacterKeyword(CharacterOrChar kind)
        {
            return TdsEmit.Instance.CharOrCharacterKeyword(kind);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.CharOrCharacterKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        static readonly int nodeIndex = Atom.GetNodeIndex();


        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsCharOrCharacterKeyword>
        {
            protected override TdsCharOrCharacterKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsCharOrCharacterKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }

    }


    /// <summary>
    /// A punctuator atom for the comma. Both constructors fix the kind to Punctuator.Comma, so it
    /// takes no kind argument and has no implicit conversion.
    /// </summary>
    public class TdsComma : TdsPunctuator
    {
        const long uniqueKey = 639276723739520310L;
        internal TdsComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md) { }
        internal TdsComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md) { }

        /// <summary>
        /// This constructor is used by the <see cref="Serializer"/> to reconstruct a 
        /// instance from a serialized value.
        /// </summary>
        private TdsComma() : base() { }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.Comma; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Unlike the keyword serializers, this one is private and typed to TdsPunctuator.
        /// CreateObject is declared to return the base type, while it still builds a TdsComma.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        class Serializer : Atom.Serializer<TdsPunctuator>
        {
            protected override TdsPunctuator CreateObject(SerializerContext ctx)
            {
                return new TdsComma();
            }
            public override long Key { get { return uniqueKey; } }
        }

    }


    /// <summary>
    /// A keyword atom whose kind comes from the ConsumerOrProducer enumeration.
    /// </summary>
    public class TdsConsumerOrProducerKeyword : TdsKeyword, IUnfixedAtom
    {
        const long uniqueKey = 639276723739520476L;
        internal TdsConsumerOrProducerKeyword(ConsumerOrProducer kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal TdsConsumerOrProducerKeyword(string text, ConsumerOrProducer kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// This constructor is used by the <see cref="Serializer"/> to reconstruct a 
        /// instance from a serialized value.
        /// </summary>
        private TdsConsumerOrProducerKeyword() : base() { }

        /// <summary>
        /// Returns whatever TdsEmit.Instance.ConsumerOrProducerKeyword produces for the given kind.
        /// </summary>
        public static implicit operator TdsConsumerOrProducerKeyword(ConsumerOrProducer kind)
        {
            return TdsEmit.Instance.ConsumerOrProducerKeyword(kind);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.ConsumerOrProducerKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        static readonly int nodeIndex = Atom.GetNodeIndex();


        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsConsumerOrProducerKeyword>
        {
            protected override TdsConsumerOrProducerKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsConsumerOrProducerKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }

    }


    /// <summary>
    /// A keyword atom whose kind comes from the ExecOrExecute enumeration.
    /// </summary>
    public class TdsExecExecuteKeyword : TdsKeyword, IUnfixedAtom
    {
        const long uniqueKey = 639276723739520638L;
        /// <summary>
        /// This constructor is used by the <see cref="Serializer"/> to reconstruct a 
        /// instance from a serialized value.
        /// </summary>
        private TdsExecExecuteKeyword() : base() { }
        /// <summary>
        /// The kind is cast to Keyword by number, just as in the other keyword atoms.
        /// </summary>
        internal TdsExecExecuteKeyword(ExecOrExecute kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal TdsExecExecuteKeyword(string text, ExecOrExecute kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdsExecExecuteKeyword(ExecOrExecute kind)
        {
            // The emit method is named ExecExecuteKeyword, after this class, not after the
            // enumeration.
            return TdsEmit.Instance.ExecExecuteKeyword(kind);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.ExecExecuteKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        static readonly int nodeIndex = Atom.GetNodeIndex();


        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsExecExecuteKeyword>
        {
            protected override TdsExecExecuteKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsExecExecuteKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }

    }


    /// <summary>
    /// A keyword atom whose kind comes from the FormatValuesKeywords enumeration.
    /// </summary>
    public class TdsFormatValuesKeywords : TdsKeyword, IUnfixedAtom
    {
        const long uniqueKey = 639276723739520796L;
        internal TdsFormatValuesKeywords(FormatValuesKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal TdsFormatValuesKeywords(string text, FormatValuesKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// This constructor is used by the <see cref="Serializer"/> to reconstruct a 
        /// instance from a serialized value.
        /// </summary>
        private TdsFormatValuesKeywords() : base() { }

        public static implicit operator TdsFormatValuesKeywords(FormatValuesKeywords kind)
        {
            // Delegates to TdsEmit.Instance.FormatValuesKeywords, so every converted value goes
            // through the shared emitter.
            return TdsEmit.Instance.FormatValuesKeywords(kind);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FormatValuesKeywords; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        static readonly int nodeIndex = Atom.GetNodeIndex();


        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsFormatValuesKeywords>
        {
            protected override TdsFormatValuesKeywords CreateObject(SerializerContext ctx)
            {
                return new TdsFormatValuesKeywords();
            }
            public override long Key { get { return uniqueKey; } }
        }

    }


    /// <summary>
    /// A keyword atom whose kind comes from the ForThru enumeration.
    /// </summary>
    public class TdsForThruKeyword : TdsKeyword, IUnfixedAtom
    {
        const long uniqueKey = 639276723739521005L;
        /// <summary>
        /// This constructor is used by the <see cref="Serializer"/> to reconstruct a 
        /// instance from a serialized value.
        /// </summary>
        private TdsForThruKeyword() : base() { }
        internal TdsForThruKeyword(ForThru kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal TdsForThruKeyword(string text, ForThru kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdsForThruKeyword(ForThru kind)
        {
            // As with the other keyword atoms, the implicit conversion goes through
            // TdsEmit.Instance and not a direct constructor.
            return TdsEmit.Instance.ForThruKeyword(kind);
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.ForThruKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        static readonly int nodeIndex = Atom.GetNodeIndex();


        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsForThruKeyword>
        {
            protected override TdsForThruKeyword CreateObject(SerializerContext ctx)
            {
                // Produces the blank instance that deserialization starts from; kind and metadata
                // are not set by this call.
                return new TdsForThruKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }

    }

}
