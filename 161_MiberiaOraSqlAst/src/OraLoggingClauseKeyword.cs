/*
 * Holds one LoggingClauseKeyword value as a keyword node of the Oracle SQL syntax tree, built on
 * OraKeyword. Callers get nodes through the implicit conversion, which asks the shared OraEmit
 * instance for one. The internal constructors cast the value to Keyword and hand it, with its
 * metadata, to the base class. The nested Serializer is exported through MEF as an
 * ISerializerDelegate, recreates empty nodes and reports uniqueKey as its key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// General AST element used to represent a single keyword.
    /// </summary>
    public class OraLoggingClauseKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Key reported by the nested Serializer; every keyword class in these files declares a
        /// different value.
        /// </summary>
        private const long uniqueKey = 639276723781019936L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        protected OraLoggingClauseKeyword()
        {
        }

        /// <summary>
        /// Casting one enum to another keeps the numeric value, so a LoggingClauseKeyword member
        /// reaches OraKeyword as the Keyword with the same number.
        /// </summary>
        internal OraLoggingClauseKeyword(LoggingClauseKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal OraLoggingClauseKeyword(string text,
            LoggingClauseKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraLoggingClauseKeyword(
            LoggingClauseKeyword kind)
        {
            // The constructors are internal and cannot be called from other assemblies, so the
            // conversion goes through the OraEmit singleton instead.
            return (OraEmit.Instance).LoggingClauseKeyword(kind);
        }


        #region Tracking methods associated with OraLoggingClauseKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.LoggingClauseKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Set once for this class by a single call to Atom.GetNodeIndex during type
        /// initialization; NodeIndex only reads it back.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraLoggingClauseKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Uses the protected parameterless constructor, the only one that needs neither a kind
            /// nor metadata.
            /// </summary>
            protected override OraLoggingClauseKeyword CreateObject(SerializerContext ctx)
            {
                return new OraLoggingClauseKeyword();
            }

            public override long Key
            {
                get { return OraLoggingClauseKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
