/*
 * Represents one BigQuery punctuator token as an SQL atom, keeping its number in a 16-bit kind
 * field and its text either as given or as found in PunctuatorExt's table. BQEmit.Instance
 * supplies objects through the explicit conversion, while the nested serializer begins from an
 * empty object made by the parameterless constructor. The static constructor touches
 * BQLanguageServices.InitToken and then takes a node index from Atom. SetKind stores a kind number
 * and, only when asked, rebuilds the text from that number.
 */
#pragma warning disable CS1591,CS1572,CS1573

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// Punctuator Atom
    /// </summary>
    public class BQPunctuator : SqlAtom
    {
        private static readonly Nil InitToken;
        private static readonly int nodeIndex;
        /// <summary>
        /// Held as ushort; Kind casts it to Punctuator and IntKind widens it to int.
        /// </summary>
        private ushort kind;
        private const long uniqueKey = 639276723730238618L;
        #region Constructors
        protected BQPunctuator()
        {
        }

        /// <summary>
        /// Text comes from PunctuatorExt's table, indexed by the kind's number, unlike the other
        /// constructor, which keeps the caller's text.
        /// </summary>
        internal BQPunctuator(Punctuator kind, ref EmitMetadata md)
            : base(PunctuatorExt.ToText(kind), (int)kind, ref md)
        {
        }

        internal BQPunctuator(string text, Punctuator kind, ref AtomMetadata md)
           : base(text, (int)kind, ref md)
        {
        }
        /// <summary>
        /// Convert a predefined value to a BQPunctuator.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        /// <returns>The instance constructed.</returns>
        public static explicit operator BQPunctuator(Punctuator keyword)
        {
            return BQEmit.Instance.Punctuator(keyword);

        }

        #endregion
        #region Funtions and Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.Punctuator; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Punctuator Kind
        {
            get { return (Punctuator)kind; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get
            {
                return kind;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // An unchecked cast keeps the low 16 bits, so 65536 would be stored as 0.
            kind = (ushort)value;
            // When the caller asks for no text, the table is not read at all.
            if (!getText)
                return null;
            return PunctuatorExt.ToText((Punctuator)kind);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Equality rests on the kind alone: two punctuators with the same kind but different
            // text compare equal, and null or a non-BQPunctuator gives false.
            BQPunctuator otherkeyword = other as BQPunctuator;
            return otherkeyword != null &&
                otherkeyword.kind == this.kind;
        }

        #endregion

        
        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<BQPunctuator>
        {

            protected override BQPunctuator CreateObject(SerializerContext ctx)
            {
                // The object starts empty; its kind reaches it later through SetKind.
                return new BQPunctuator();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion

        /// <summary>
        /// Reading BQLanguageServices.InitToken runs that class's static initialization if needed,
        /// before this class takes its node index.
        /// </summary>
        static BQPunctuator()
    {
        InitToken = BQLanguageServices.InitToken;
        nodeIndex = Atom.GetNodeIndex();
    }
    
    }
}
