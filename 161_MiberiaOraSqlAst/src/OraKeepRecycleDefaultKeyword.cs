/*
 * Lets a KeepRecycleDefault value live in the syntax tree as an OraKeyword subclass. Nodes come
 * from OraEmit.Instance through the implicit conversion, or from the exported Serializer, which
 * starts with the protected parameterless constructor. NodeIndex returns the per-type index set
 * once in the static constructor, and AstType returns OraConstants.KeepRecycleDefaultKeyword.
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

    public class  OraKeepRecycleDefaultKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        /// <summary>
        /// Static field initializers run before the static constructor, so this read of InitToken
        /// comes before GetNodeIndex.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraKeepRecycleDefaultKeyword() 
        {
        }

        /// <summary>
        /// Like the text-based overload below, it passes kind as a Keyword of equal numeric value
        /// and passes the metadata by reference.
        /// </summary>
        internal OraKeepRecycleDefaultKeyword(KeepRecycleDefault kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraKeepRecycleDefaultKeyword(string text, KeepRecycleDefault kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraKeepRecycleDefaultKeyword (KeepRecycleDefault kind)
        {
            return OraEmit.Instance.KeepRecycleDefaultKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.KeepRecycleDefaultKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        /// <summary>
        /// Runs once, before the type is first used, so every instance reports the same NodeIndex.
        /// </summary>
        static OraKeepRecycleDefaultKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraKeepRecycleDefaultKeyword>
        {
            protected override OraKeepRecycleDefaultKeyword CreateObject (SerializerContext ctx) {
                return new OraKeepRecycleDefaultKeyword();
            }

            public override long Key {

                // Returns uniqueKey, which is declared as a const just after this nested class.
                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781018468;

        #endregion
    }
}
