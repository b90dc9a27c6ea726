/*
 * Gives InternalExternal values their own keyword node type derived from OraKeyword. Nodes come
 * either from the implicit conversion, backed by OraEmit.Instance, or from the exported Serializer
 * through the protected parameterless constructor. NodeIndex returns the value fixed in the static
 * constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;

    public class  OraInternalExternalKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraInternalExternalKeyword() 
        {
        }

        /// <summary>
        /// Structural equality ignores the subclass: OraKeyword.SEquals checks only the kind field,
        /// so this node matches any OraKeyword with an equal kind.
        /// </summary>
        internal OraInternalExternalKeyword(InternalExternal kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraInternalExternalKeyword(string text, InternalExternal kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraInternalExternalKeyword (InternalExternal kind)
        {
            // The conversion is implicit, so an InternalExternal value can be passed wherever this
            // node type is expected.
            return OraEmit.Instance.InternalExternalKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.InternalExternalKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        static OraInternalExternalKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraInternalExternalKeyword>
        {
            protected override OraInternalExternalKeyword CreateObject (SerializerContext ctx) {
                return new OraInternalExternalKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        /// <summary>
        /// Read by Serializer.Key; none of the other keyword classes listed here use the same
        /// value.
        /// </summary>
        const long uniqueKey = 639276723781017940;

        #endregion
    }
}
