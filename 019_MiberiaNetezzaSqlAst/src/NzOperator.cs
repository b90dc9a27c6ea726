/*
 * Defines the Netezza operator token as an SQL atom that stores its kind as a ushort, plus
 * OperatorExt, which looks up the text for each Operator value. The emit-metadata constructor
 * takes the atom's text from OperatorExt.ToText, while the atom-metadata constructor uses the text
 * it is given. Equality compares kinds only, and the exported serializer starts from an empty
 * instance.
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
    public class NzOperator : SqlAtom
    {
        static readonly Nil InitToken = NzLanguageServices.InitToken;
        static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Since SetKind casts to ushort, only kind values from 0 to 65535 round-trip.
        /// </summary>
        ushort kind;
        const long uniqueKey = 639276723820779313L;

        internal NzOperator(Operator kind, ref EmitMetadata md) : base(OperatorExt.ToText(kind), (int)kind, ref md ) { }

        internal NzOperator(String text, Operator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

        protected NzOperator() { }

        /// <summary>
        /// Conversion goes through NzEmit, not through a constructor.
        /// </summary>
        public static explicit operator NzOperator(Operator keyword)
        {
            return NzEmit.Instance.Operator(keyword);
        }

        protected override int AstType { get { return NzConstants.Operator; } }

        protected override int NodeIndex { get { return nodeIndex; } }

        public Operator Kind { get { return (Operator)kind; } }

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
            return OperatorExt.ToText((Operator)kind);
        }

        /// <summary>
        /// Only the kind is compared, not the atom's text; null or any non-NzOperator value gives
        /// false.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            var op = other as NzOperator;
            return op != null && op.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))]
        class Serializer : Serializer<NzOperator>
        {
            protected override NzOperator CreateObject(SerializerContext ctx)
            {
                return new NzOperator();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }

    public static class OperatorExt
    {
        static readonly string[] Values = new string[]
        {
         
        };

        /// <summary>
        /// The table length must match the 132 Operator values; otherwise the first use of
        /// OperatorExt fails during type initialization.
        /// </summary>
        static OperatorExt()
        {
            if (Values.Length != 132)
                throw new InvalidOperationException("Operator enumeration is out of sync.");
        }

        /// <summary>
        /// Returns the table entry as is, which may be null; an index outside the table throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string ToText(this Operator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Same lookup as ToText, but a null entry raises InvalidOperationException.
        /// </summary>
        public static string GetText(Operator kw)
        {
            string result = Values[(int)kw];
            if (result is null)
                throw new InvalidOperationException("Missing Operator");
            return result;
        }
    }
}
