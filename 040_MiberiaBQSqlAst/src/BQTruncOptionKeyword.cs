/*
 * Represents a BigQuery truncation option keyword as a BQKeyword atom, storing a
 * BQTruncOptionKeywords value under the shared Keyword numbering. Instances are built by
 * BQEmit.Instance through the implicit conversion, by the internal constructors, or by the nested
 * serializer starting from an empty object. Only the AST type, the node index and the serializer
 * key are defined here; everything else comes from BQKeyword.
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
    /// TruncOptionKeyword Atom
    /// </summary>
    public class BQTruncOptionKeyword : BQKeyword
    {
        private const long uniqueKey = 639276723730239473L;
        #region Constructors
        protected BQTruncOptionKeyword()
        {
        }

        /// <summary>
        /// Keeps the text it is handed and reinterprets the BQTruncOptionKeywords number as the
        /// Keyword with that same number.
        /// </summary>
        internal BQTruncOptionKeyword(string text, BQTruncOptionKeywords kind, ref AtomMetadata md)
           : base(text, (Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// With only a kind given, BQKeyword has to derive the text from the Keyword number.
        /// </summary>
        internal BQTruncOptionKeyword(BQTruncOptionKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Convert a predefined value to a BQTruncOptionKeyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        /// <returns>The instance constructed.</returns>
        public static implicit operator BQTruncOptionKeyword(BQTruncOptionKeywords kind)
        {
            // The implicit conversion means a BQTruncOptionKeywords value can be supplied where a
            // BQTruncOptionKeyword is expected; BQEmit.Instance returns the object.
            return BQEmit.Instance.TruncOptionKeyword(kind);
      
        }

        #endregion
        #region Funtions and Properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.TruncOptionKeyword; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
 
        /// <summary>
        /// No static constructor exists here, so the runtime may evaluate this at any time before
        /// the first read of the field.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
    
#region Serializer

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<BQTruncOptionKeyword>
        {

            protected override BQTruncOptionKeyword CreateObject(SerializerContext ctx)
            {
                // The object starts with no kind; SetKind fills it in later.
                return new BQTruncOptionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
#endregion

    }
}
