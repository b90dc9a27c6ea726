/*
 * Maps Operator values to their SQL text through a fixed table. It also defines TdOperator, a node
 * that stores one Operator as a 16-bit kind. The table is indexed by the enum's numeric value, so
 * SetKind turns a stored number into text by direct lookup. Nodes come from TdEmit.Instance
 * through the explicit conversion, and a nested Serializer creates empty instances.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
     /// <summary>
    /// Operator Kind
    /// </summary>
    public static class OperatorExt
    {
        /// <summary>
        /// Indexed by (int)Operator, so each entry's position is the mapping: index 0 is "^", 2 is
        /// "EQ", 8 is "MOD" and 14 is "P_INTERSECT". Inserting or reordering entries shifts every
        /// later text.
        /// </summary>
        private static readonly string[] Values;

        static OperatorExt()
        {
			Values = new string[]
			{
				"^",
				"^=",
				"EQ",
				"*",
				"GE",
				"GT",
				"LE",
				"LT",
				"MOD",
				"MEETS",
				"NE",
				"NOT=",
				"PIVOT",
				"T12CONCAT",
				"P_INTERSECT",
			};

            // Checks only the table length against 15. If an entry is added without updating this
            // count, the type initializer throws and every use of OperatorExt fails.
            if (Values.Length != 15)
                throw new InvalidOperationException("Operator enumeration is out of sync.");
        }
		
        /// <summary>
        /// No bounds or null check: a value outside 0–14 throws IndexOutOfRangeException.
        /// </summary>
        public static string ToText(this Operator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Same lookup as ToText, but a null entry is rejected with InvalidOperationException. An
        /// out-of-range value still throws from the array index.
        /// </summary>
        public static string GetText(Operator kw)
        {
            string value = Values[(int)kw];
            if (value == null)
                throw new InvalidOperationException("Missing Operator");
            return value;
        }
    }

    public class TdOperator : SqlAtom
    {
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Holds the Operator number; it is written only by SetKind and read by Kind and IntKind.
        /// </summary>
        private ushort kind;

        private const long uniqueKey = 639276723624456262L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<TdOperator>
        {
            protected override TdOperator CreateObject(SerializerContext ctx)
            {
                return new TdOperator();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        protected TdOperator()
            : base()//allows serialization
        {
        }

        internal TdOperator(Operator kind, ref EmitMetadata md)
            : base((int)kind, ref md)
        {
        }

        internal TdOperator(string text, Operator kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {
        }

        #endregion Constructors
		
		/// <summary>
		/// An explicit cast, like TdKeyword's, built by TdEmit.Instance.Operator.
		/// </summary>
		public static explicit operator TdOperator(Operator keyword) {
			return TdEmit.Instance.Operator(keyword);
		}

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.Operator; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Operator Kind
        {
            get { return (Operator)kind; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        /// <summary>
        /// For example, SetKind(8, true) stores 8 and returns "MOD" through ToText, while
        /// SetKind(8, false) stores 8 and returns null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            if (!getText)
                return null;
            return ((Operator)kind).ToText();
        }

        /// <summary>
        /// True only when the other node is a TdOperator with the same kind number. Text is not
        /// compared.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            TdOperator that = other as TdOperator;
            return that != null
                    && that.kind == this.kind;
        }
    }
}
