/*
 * Defines the operator atom of the syntax tree, its operator-to-text table, and a keyword atom for
 * the overwrite-into words. HvOperator stores its operator as a ushort kind. It reads the text
 * from OperatorExt when it is built from emit metadata or when SetKind asks for text. Each atom
 * class pairs a per-class node index with an AST type constant and a serializer exported for
 * composition under a fixed key. The serializer creates an instance through the parameterless
 * constructor, and conversions from the enums hand creation to HvEmit.Instance.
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
    public class HvOperator : SqlAtom
    {
        /// <summary>
        /// The initializer reads HvLanguageServices.InitToken as part of HvOperator's static field
        /// initialization.
        /// </summary>
        static readonly Nil InitToken = HvLanguageServices.InitToken;
        /// <summary>
        /// Obtained once per class from Atom.GetNodeIndex and reported through NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Only SetKind writes this field here; Kind and IntKind read it back, and SEquals compares
        /// it.
        /// </summary>
        ushort kind;

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.Operator; } }
        protected HvOperator() { }
        /// <summary>
        /// Text comes from OperatorExt.ToText, which binds before any outer extension and yields
        /// null for operator values with no entry in its table.
        /// </summary>
        internal HvOperator(Operator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }
        /// <summary>
        /// Keeps the given text as it is, so it can differ from the table text for the same kind.
        /// </summary>
        internal HvOperator(string text, Operator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [ExcludeFromCodeCoverage]
        public Operator Kind { get { return (Operator)kind; } }
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The cast keeps the low 16 bits, so 65604 is stored as 68. With getText false, no
            // table lookup happens.
            kind = (ushort)value;
            return getText ? ((Operator)kind).ToText() : null;
        }
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Because the check uses as, a subclass instance with the same kind also matches. Text
            // is not compared.
            var a = other as HvOperator;
            return a != null && a.kind == this.kind;
        }
        /// <summary>
        /// Exported to composition as an ISerializerDelegate; Key ties serialized data to this
        /// class.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<HvOperator>
        {
            protected override HvOperator CreateObject(SerializerContext ctx)
            {
                return new HvOperator();
            }
            public override long Key { get { return HvOperator.uniqueKey; } }
        }
        const long uniqueKey = 0x08df2acb0f143b47;
        /// <summary>
        /// This conversion is explicit, unlike the implicit ones on the keyword atoms, and creation
        /// is left to HvEmit.Instance.
        /// </summary>
        public static explicit operator HvOperator(Operator keyword)
        {
            return HvEmit.Instance.Operator(keyword);
        }

    }

    public static class OperatorExt
    {
        static readonly string[] Values = CreateValues();

        /// <summary>
        /// The enum is sparse (0 to 5, then NotSymbol at 68), so each text is placed at its
        /// member's value and the gaps stay null.
        /// </summary>
        static string[] CreateValues()
        {
            var values = new string[69];
            values[(int)Operator.Div] = "DIV";
            values[(int)Operator.DoubleEqual] = "==";
            values[(int)Operator.Equals] = "<=>";
            values[(int)Operator.Regexp] = "REGEXP";
            values[(int)Operator.Caret] = "^";
            values[(int)Operator.Remainder] = "%";
            values[(int)Operator.NotSymbol] = "!";
            return values;
        }
        static OperatorExt()
        {
            // Must agree with the array size allocated in CreateValues.
            if (Values.Length != 69)
                throw new InvalidOperationException("Operator enumeration is out of sync.");
        }
        /// <summary>
        /// Returns null for a gap such as value 10. Values below 0 or above 68 throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static string ToText(this Operator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Uses the same lookup as ToText, but a gap throws InvalidOperationException instead of
        /// returning null; value 68 gives "!".
        /// </summary>
        public static string GetText(Operator kw)
        {
            var value = Values[(int)kw];
            if (value == null)
                throw new InvalidOperationException("Missing Operator");
            return value;
        }
    }
    #region Token
    /// <summary>
    /// Keyword atom whose kind is an OverwriteInto value. Each constructor casts that value to
    /// Keyword by number, so the base class receives the Keyword member with the same number.
    /// </summary>
    public class HvOverwriteIntoKeyword : HvKeyword, IUnfixedAtom
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.OverwriteIntoKeyword; } }
        protected HvOverwriteIntoKeyword() { }
        internal HvOverwriteIntoKeyword(string text, OverwriteInto kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal HvOverwriteIntoKeyword(OverwriteInto kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvOverwriteIntoKeyword>
        {
            protected override HvOverwriteIntoKeyword CreateObject(SerializerContext ctx)
            {
                return new HvOverwriteIntoKeyword();
            }

            public override long Key { get { return HvOverwriteIntoKeyword.uniqueKey; } }
        }
        const long uniqueKey = 0x08df2acb0f143bec;

        /// <summary>
        /// Implicit, so an OverwriteInto value can be used wherever this atom is expected;
        /// HvEmit.Instance builds the atom.
        /// </summary>
        public static implicit operator HvOverwriteIntoKeyword(OverwriteInto kind)
        {
            return HvEmit.Instance.OverwriteIntoKeyword(kind);
        }
    }
    #endregion

}
