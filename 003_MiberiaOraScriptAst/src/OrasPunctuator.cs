/*
 * Represents a punctuation token as an atom whose text comes from its Punctuator kind through
 * OrasPunctuatorExt.ToText. The implicit conversion builds nodes through OrasEmit.Instance, and
 * the nested Serializer creates blank instances. SetKind later restores the kind field and, on
 * request, its text.
 */
namespace Miberia.Ora.Script.Ast
{
    using Zenletia.Common.Serialization;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System;
    using System.Runtime.Remoting;

    public class OrasPunctuator : OrasAtom
    {
        /// <summary>
        /// Kind stored as a ushort. SetKind narrows the int it receives, and Kind and IntKind read
        /// it back.
        /// </summary>
        private ushort kind;

        /// <summary>
        /// ToText runs before the base constructor, so a Punctuator value without a case throws
        /// InvalidOperationException here.
        /// </summary>
        internal OrasPunctuator(Punctuator kind, ref Zenletia.Common.AST.AtomMetadata md) : base(OrasPunctuatorExt.ToText(kind), (int)kind, ref md) { }
        internal OrasPunctuator(Punctuator kind, ref Zenletia.Common.AST.EmitMetadata md) : base(OrasPunctuatorExt.ToText(kind), (int)kind, ref md) { }
        protected OrasPunctuator() { }

        public static implicit operator OrasPunctuator(Punctuator punctuator)
        {
            return OrasEmit.Instance.Punctuator(punctuator, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.Punctuator;

        private const long uniqueKey = 639276724018063944L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public Punctuator Kind 
        {
            get { return (Punctuator)kind; }
        }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasPunctuator>, ISerializerDelegate
        {
            protected override OrasPunctuator CreateObject(SerializerContext ctx) { return new OrasPunctuator(); }

            public override long Key { get { return uniqueKey; } }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The cast to ushort keeps only the low 16 bits of value.
            kind = (ushort)value;
            // With getText false this returns null. Otherwise it returns the punctuator's text, so
            // a value of Punctuator.Slash yields "/".
            return getText ? OrasPunctuatorExt.ToText((Punctuator)kind) : null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(Zenletia.Common.AST.IAst other)
        {
            var op = other as OrasPunctuator;
            // Equality compares kind only, not Text, and any non-OrasPunctuator gives false.
            return op != null && op.kind == kind;
        }
    }

    public static class OrasPunctuatorExt
    {
        /// <summary>
        /// Maps each of the eight handled Punctuator values to its literal text, for example
        /// DoubleAt to "@@" and Lpar to "(".
        /// </summary>
        public static string ToText(this Punctuator punctuator)
        {
            switch (punctuator)
            {
                case Punctuator.Assign:
                    return "=";
                case Punctuator.At:
                    return "@";
                case Punctuator.Comma:
                    return ",";
                case Punctuator.DoubleAt:
                    return "@@";
                case Punctuator.Lpar:
                    return "(";
                case Punctuator.Rpar:
                    return ")";
                case Punctuator.Semicolon:
                    return ";";
                case Punctuator.Slash:
                    return "/";
                default:
                    // Any other value, including one added to the enum without a case here,
                    // throws.
                    throw new System.InvalidOperationException($"Missing case for {punctuator}.");
            }
        }
    }
}
