/*
 * Defines the punctuator atom and its text table, built like the operator atom. It has a ushort
 * kind set through SetKind, a per-class node index, an exported serializer and an explicit
 * conversion through HvEmit.Instance. The text table has no entries, so any lookup by punctuator
 * value falls outside the array.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public class HvPunctuator : SqlAtom
    {
        /// <summary>
        /// The initializer reads HvLanguageServices.InitToken as part of this type's static field
        /// initialization.
        /// </summary>
        static readonly Nil InitToken = HvLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        ushort kind;

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.Punctuator; } }
        protected HvPunctuator() { }
        internal HvPunctuator(Punctuator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }
        /// <summary>
        /// Keeps the given text as it is; the kind is passed to the base as its integer value.
        /// </summary>
        internal HvPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [ExcludeFromCodeCoverage]
        public Punctuator Kind { get { return (Punctuator)kind; } }
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The cast keeps the low 16 bits; with getText true, the text comes from
            // PunctuatorExt.ToText.
            kind = (ushort)value;
            return getText ? ((Punctuator)kind).ToText() : null;
        }
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Matches on kind alone, including subclass instances; text is not compared.
            var a = other as HvPunctuator;
            return a != null && a.kind == this.kind;
        }
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<HvPunctuator>
        {
            protected override HvPunctuator CreateObject(SerializerContext ctx)
            {
                return new HvPunctuator();
            }
            public override long Key { get { return HvPunctuator.uniqueKey; } }
        }
        const long uniqueKey = 0x08df2acb0f143d30;
        /// <summary>
        /// Explicit conversion; HvEmit.Instance creates the atom.
        /// </summary>
        public static explicit operator HvPunctuator(Punctuator keyword)
        {
            return HvEmit.Instance.Punctuator(keyword);
        }

    }

    public static class PunctuatorExt
    {
        /// <summary>
        /// Empty, and the length check below expects zero entries. As a result, ToText and GetText
        /// throw IndexOutOfRangeException for every value, and GetText's null check is not reached.
        /// </summary>
        static readonly string[] Values ={
         };
        static PunctuatorExt()
        {
            if (Values.Length != 0)
                throw new InvalidOperationException("Punctuator enumeration is out of sync.");
        }
        public static string ToText(this Punctuator keyword)
        {
            return Values[(int)keyword];
        }

        public static string GetText(Punctuator kw)
        {
            var value = Values[(int)kw];
            if (value == null)
                throw new InvalidOperationException("Missing Operator");
            return value;
        }
    }

}
