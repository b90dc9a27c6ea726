/*
 * Wraps an IsAs value as an OraKeyword node. The implicit operator obtains nodes from
 * OraEmit.Instance, while the nested Serializer builds empty ones with the private constructor.
 * The static constructor assigns the nodeIndex that all instances share.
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

    public class  OraIsAsKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>
        /// Being private, it can be called only from within the class, which here means the nested
        /// Serializer.
        /// </summary>
        OraIsAsKeyword() 
        {
        }

        /// <summary>
        /// IsAs is converted to Keyword by value before the base call, so the two enums must agree
        /// numerically.
        /// </summary>
        internal OraIsAsKeyword(IsAs kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraIsAsKeyword(string text, IsAs kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraIsAsKeyword (IsAs kind)
        {
            return OraEmit.Instance.IsAsKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.IsAsKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        /// <summary>
        /// nodeIndex is static readonly, so this is the only place it can change from its default
        /// of zero.
        /// </summary>
        static OraIsAsKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraIsAsKeyword>
        {
            /// <summary>
            /// The returned node receives no data from ctx.
            /// </summary>
            protected override OraIsAsKeyword CreateObject (SerializerContext ctx) {
                return new OraIsAsKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781018066;

        #endregion
    }
}
