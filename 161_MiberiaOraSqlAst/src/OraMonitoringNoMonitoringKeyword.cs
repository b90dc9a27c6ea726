/*
 * Represents a MonitoringNoMonitoring value as an Oracle SQL keyword node built on OraKeyword. An
 * implicit conversion lets callers pass the enum value directly and asks the shared OraEmit
 * instance to build the node. The internal constructors cast the value to Keyword and forward it
 * with its metadata, and one of them also forwards the original text. The nested Serializer is
 * exported through MEF, recreates empty nodes and reports uniqueKey.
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
    public class OraMonitoringNoMonitoringKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Key of this class's serializer; every keyword class shown here declares its own distinct
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723781020591L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        private OraMonitoringNoMonitoringKeyword()
        {
        }

        /// <summary>
        /// The cast keeps the underlying number, so a MonitoringNoMonitoring member is stored as
        /// the Keyword with the same value.
        /// </summary>
        internal OraMonitoringNoMonitoringKeyword(MonitoringNoMonitoring kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Overload that also takes the source text, with AtomMetadata replacing EmitMetadata.
        /// </summary>
        internal OraMonitoringNoMonitoringKeyword(string text,
            MonitoringNoMonitoring kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion to AST
        /// </summary>
        public static implicit operator OraMonitoringNoMonitoringKeyword(
            MonitoringNoMonitoring kind)
        {
            // The constructors are internal and unreachable from other assemblies, so node
            // creation goes through OraEmit.Instance.
            return (OraEmit.Instance).MonitoringNoMonitoringKeyword(kind);
        }


        #region Tracking methods associated with OraMonitoringNoMonitoringKeyword
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.MonitoringNoMonitoringKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; } 
        }

        /// <summary>
        /// Computed once per class by Atom.GetNodeIndex at type initialization; NodeIndex returns
        /// this number and does not call again.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer delegate.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraMonitoringNoMonitoringKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Calls the private parameterless constructor, which is allowed because Serializer is
            /// nested in this class; the new node has no kind or metadata yet.
            /// </summary>
            protected override OraMonitoringNoMonitoringKeyword CreateObject(SerializerContext ctx)
            {
                return new OraMonitoringNoMonitoringKeyword();
            }

            public override long Key
            {
                get { return OraMonitoringNoMonitoringKeyword.uniqueKey; }
            }
        }
        #endregion
    }
}
