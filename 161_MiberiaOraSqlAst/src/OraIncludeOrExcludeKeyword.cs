/*
 * Turns an IncludeOrExclude value into an OraKeyword node. The implicit operator builds nodes
 * through OraEmit.Instance. Deserialization goes through the exported Serializer, which calls the
 * protected parameterless constructor. The static constructor fixes nodeIndex once, and NodeIndex
 * returns it for every instance.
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

    public class  OraIncludeOrExcludeKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraIncludeOrExcludeKeyword() 
        {
        }

        /// <summary>
        /// Forwards to OraKeyword after casting kind to Keyword, and OraKeyword passes it on to its
        /// base as an int.
        /// </summary>
        internal OraIncludeOrExcludeKeyword(IncludeOrExclude kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraIncludeOrExcludeKeyword(string text, IncludeOrExclude kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraIncludeOrExcludeKeyword (IncludeOrExclude kind)
        {
            // IncludeOrExclude is an enum, so the argument can never be null; the factory decides
            // which node is returned.
            return OraEmit.Instance.IncludeOrExcludeKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.IncludeOrExcludeKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        static OraIncludeOrExcludeKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        /// <summary>
        /// The Export attribute makes this delegate visible to MEF composition under the
        /// ISerializerDelegate contract.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraIncludeOrExcludeKeyword>
        {
            protected override OraIncludeOrExcludeKeyword CreateObject (SerializerContext ctx) {
                return new OraIncludeOrExcludeKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781017577;

        #endregion
    }
}
