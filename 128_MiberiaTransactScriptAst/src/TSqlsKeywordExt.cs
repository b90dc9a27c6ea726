/*
 * Punctuator atom that stores its kind as a ushort and exposes it as the Punctuator enum. The
 * implicit conversion from Punctuator goes through TSqlsEmit. SetKind stores the kind and, when
 * getText is true, returns its text from TSqlsPunctuatorExt. Two punctuators are structurally
 * equal when their kinds match. The serializer starts from an empty instance made by the protected
 * constructor.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsPunctuator : TSqlsAtom
    {
        internal TSqlsPunctuator(Punctuator kind, ref AtomMetadata md) : base((int)kind, ref md) { }
        internal TSqlsPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        protected TSqlsPunctuator() { }
        public static implicit operator TSqlsPunctuator(Punctuator punctuator)
        {
            return TSqlsEmit.Instance.Punctuator(punctuator);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlsConstants.Punctuator; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        public Punctuator Kind
        {
            get { return (Punctuator) kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Narrowed to ushort, so a value above 65535 keeps only its low 16 bits.
            kind = (ushort) value;
            if (!getText) return null;
            return TSqlsPunctuatorExt.ToText((Punctuator) kind);
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            TSqlsPunctuator node = other as TSqlsPunctuator;
            // Compares kind only; the as cast also accepts subclasses.
            return node != null && node.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TSqlsPunctuator>
        {
            protected override TSqlsPunctuator CreateObject(SerializerContext ctx)
            {
                return new TSqlsPunctuator();
            }

            public override long Key
            {
                get { return TSqlsPunctuator.uniqueKey; }
            }
        }

        private ushort kind;
        private const long uniqueKey = 639276723910460158;
    }

    public static class TSqlsPunctuatorExt
    {
        public static string ToText(this Punctuator punctuator)
        {
            // Only Semicolon has text (";"); any other punctuator reaches the throw below.
            switch (punctuator)
            {              
                case Punctuator.Semicolon: return ";";
            }
            throw new InvalidOperationException($"Missing case for {punctuator}.");
        }
    }
}
