/*
 * Defines the Netezza punctuator token as an SQL atom that stores its kind as a ushort, plus
 * NzPunctuatorExt, which looks up the text for each Punctuator value. Built from emit metadata,
 * the atom's text comes from NzPunctuatorExt.ToText; built from atom metadata, the given text is
 * kept. Equality compares only the kind. The exported serializer starts from an empty instance
 * created by the protected constructor.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Netezza.Sql.Ast
{
    public class NzPunctuator : SqlAtom
    {
        static readonly Nil InitToken = NzLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Since SetKind casts to ushort, only kind values from 0 to 65535 round-trip.
        /// </summary>
        ushort kind;
        const long uniqueKey = 639276723820779460L;

        internal NzPunctuator(Punctuator kind, ref EmitMetadata md) : base(NzPunctuatorExt.ToText(kind), (int)kind, ref md ) { }

        internal NzPunctuator(String text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

        protected NzPunctuator() { }

        /// <summary>
        /// Conversion goes through NzEmit, not through a constructor.
        /// </summary>
        public static explicit operator NzPunctuator(Punctuator keyword)
        {
            return NzEmit.Instance.Punctuator(keyword);
        }

        protected override int AstType { get { return NzConstants.Punctuator; } }

        protected override int NodeIndex { get { return nodeIndex; } }

        public Punctuator Kind { get { return (Punctuator)kind; } }

        protected override int IntKind { get { return kind; } }

        /// <summary>
        /// Always stores the kind; the text is looked up only when getText is true, and null is
        /// returned otherwise.
        /// </summary>
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            if (!getText)
                return null;
            return NzPunctuatorExt.ToText((Punctuator)kind);
        }

        /// <summary>
        /// Two punctuators are equal when their kinds match, whatever their text; null or any other
        /// atom type gives false.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            var punctuator = other as NzPunctuator;
            return punctuator != null && punctuator.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))]
        class Serializer : Serializer<NzPunctuator>
        {
            protected override NzPunctuator CreateObject(SerializerContext ctx)
            {
                return new NzPunctuator();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }

    public static class NzPunctuatorExt
    {
        static readonly string[] Values = new string[]
        {
         
        };

        /// <summary>
        /// The table must hold exactly 2 entries to match Punctuator; otherwise NzPunctuatorExt
        /// fails during type initialization on first use.
        /// </summary>
        static NzPunctuatorExt()
        {
            if (Values.Length != 2)
                throw new InvalidOperationException("Punctuator enumeration is out of sync.");
        }

        /// <summary>
        /// Returns the entry as is, which may be null; an index outside the table throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string ToText(this Punctuator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Same lookup as ToText, but a null entry raises InvalidOperationException.
        /// </summary>
        public static string GetText(Punctuator kw)
        {
            string result = Values[(int)kw];
            if (result is null)
                throw new InvalidOperationException("Missing Operator");
            return result;
        }
    }
}
