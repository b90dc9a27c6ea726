/*
 * Represents a BigQuery raw bytes literal as an SQL atom whose text is the literal value and whose
 * LiteralKind is kept in a 16-bit field. BQEmit.Instance builds objects from a BQLiteralValue
 * through the implicit conversion, and the serializer begins with an empty object. Unlike the
 * keyword atoms, SetKind never produces text, so the text stays whatever was supplied, and
 * equality needs both the kind and the text to match. Every instance reports the
 * HasSingleDescendant flag.
 */
#pragma warning disable CS1591,CS1572,CS1573

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
 using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// RawBytesLiteral Atom
    /// </summary>
    public class BQRawBytesLiteral : SqlAtom, ISqlSynAtom
    {
        private static readonly Nil InitToken;
        private static readonly int nodeIndex;
        private ushort kind;
        private const long uniqueKey = 639276723730238763L;
        #region Constructors
        protected BQRawBytesLiteral()
        {
        }

        /// <summary>
        /// Takes the value text and kind separately, while the next constructor reads both from one
        /// BQLiteralValue.
        /// </summary>
        internal BQRawBytesLiteral(string value, LiteralKind kind, ref AtomMetadata md)
           : base(value,(int)kind, ref md)
        {
        }
        /// <summary>
        /// Text and Kind both come from the given BQLiteralValue.
        /// </summary>
        internal BQRawBytesLiteral(BQLiteralValue value, ref EmitMetadata md)
           : base(value.Text, (int)value.Kind, ref md)
        {
        }
        /// <summary>
        /// Convert primitive types into BQRawBytesLiteral.
        /// </summary>
        /// <param name="value">The value used to construct the instance.</param>
        /// <returns>The instance constructed.</returns>
        public static implicit operator BQRawBytesLiteral(BQLiteralValue value)
        {
            // Being implicit, a BQLiteralValue can be used wherever a BQRawBytesLiteral is
            // expected.
            return BQEmit.Instance.RawBytesLiteral(value);
        }
        /// <summary>
        /// Returns the HasSingleDescendant flag, and only that flag, for every instance.
        /// </summary>
        protected override Flag Flags
        {
            get
            {
                return Zenletia.Common.AST.Atom.Flag.HasSingleDescendant;
            }
        }    
        #endregion
        #region Funtions and Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.RawBytesLiteral; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public LiteralKind Kind
        {
            get { return (LiteralKind)kind; }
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
            // Only the kind is stored; null is returned even when text is asked for, because the
            // literal's text cannot be rebuilt from its kind.
            kind = (ushort)value;
            return null;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Both kind and Text must match: the same text under a different LiteralKind gives
            // false, and so does null or any other atom type.
            BQRawBytesLiteral otherkeyword = other as BQRawBytesLiteral;
            return otherkeyword != null &&
                otherkeyword.kind == this.kind &&
                 otherkeyword.Text == this.Text;
        }

        #endregion

        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQRawBytesLiteral>
        {

            protected override BQRawBytesLiteral CreateObject(SerializerContext ctx)
            {
                // The empty object gets its kind through SetKind rather than a constructor.
                return new BQRawBytesLiteral();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion

        /// <summary>
        /// Touching BQLanguageServices.InitToken runs that class's static initialization, if it is
        /// still pending, before this class takes its node index.
        /// </summary>
        static BQRawBytesLiteral()
    {
        InitToken = BQLanguageServices.InitToken;
        nodeIndex = Atom.GetNodeIndex();
    }
    
    }
}
