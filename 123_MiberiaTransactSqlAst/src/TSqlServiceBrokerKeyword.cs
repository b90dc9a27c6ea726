/*
 * Represents a TSqlServiceBroker value as a TSqlKeyword node that also implements IUnfixedAtom.
 * Either constructor casts the kind to Keyword for the base, one with source text and
 * AtomMetadata, the other with EmitMetadata only. Nodes also come from the implicit operator
 * through TSqlEmit.Instance and from the MEF-exported Serializer.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlServiceBrokerKeyword
    /// </summary>
    public class TSqlServiceBrokerKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        /// <summary>
        /// Used by Serializer.CreateObject. The body is empty, so only the base class's
        /// parameterless constructor runs.
        /// </summary>
        protected TSqlServiceBrokerKeyword() { }

        internal TSqlServiceBrokerKeyword(string text, TSqlServiceBroker kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlServiceBrokerKeyword(TSqlServiceBroker kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        public static implicit operator TSqlServiceBrokerKeyword(TSqlServiceBroker kind)
        {
            return TSqlEmit.Instance.ServiceBrokerKeyword(kind);
        }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.ServiceBrokerKeyword;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }

        /// <summary>
        /// Set once at static initialization by Atom.GetNodeIndex; NodeIndex returns it for every
        /// instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlServiceBrokerKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlServiceBrokerKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlServiceBrokerKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Serializer.Key returns this value; each serializer in these files has its own.
        /// </summary>
        private const long uniqueKey = 639276723842741575L;

        #endregion
    }
}
