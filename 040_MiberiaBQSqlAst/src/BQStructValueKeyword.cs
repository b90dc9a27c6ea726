/*
 * Represents a BigQuery struct value keyword as a BQKeyword atom, carrying a BQStructValue value
 * under the shared Keyword numbering. Instances come from BQEmit.Instance by implicit conversion,
 * from the two internal constructors, or from the serializer, which begins with an empty object.
 * The class contributes only its AST type, its node index and its serializer key; kind storage,
 * text and equality are inherited from BQKeyword.
 */
#pragma warning disable CS1591,CS1572,CS1573

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// StructValueKeyword Atom
    /// </summary>
    public class BQStructValueKeyword : BQKeyword
    {
        private const long uniqueKey = 639276723730239101L;
        #region Constructors
        protected BQStructValueKeyword()
        {
        }

        /// <summary>
        /// Keeps the given text; the cast passes the BQStructValue number on unchanged as a
        /// Keyword.
        /// </summary>
        internal BQStructValueKeyword(string text, BQStructValue kind, ref AtomMetadata md)
           : base(text, (Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Only the kind is given, so the text is left to BQKeyword to work out from the Keyword
        /// number.
        /// </summary>
        internal BQStructValueKeyword(BQStructValue kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Convert a predefined value to a BQStructValueKeyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        /// <returns>The instance constructed.</returns>
        public static implicit operator BQStructValueKeyword(BQStructValue kind)
        {
            // Implicit, so a BQStructValue value converts silently wherever a BQStructValueKeyword
            // is needed; BQEmit.Instance supplies the object.
            return BQEmit.Instance.StructValueKeyword(kind);
      
        }

        #endregion
        #region Funtions and Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.StructValueKeyword; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
 
        /// <summary>
        /// The class has no static constructor, so the runtime may run this initializer at any time
        /// before the field is first read.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
    
#region Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQStructValueKeyword>
        {

            protected override BQStructValueKeyword CreateObject(SerializerContext ctx)
            {
                return new BQStructValueKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
#endregion

    }
}
