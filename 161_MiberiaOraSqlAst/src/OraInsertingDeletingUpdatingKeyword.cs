/*
 * Represents an InsertingDeletingUpdating choice as an OraKeyword node. Assigning an enum value
 * uses the implicit conversion and so OraEmit.Instance. Reading a serialized tree goes through the
 * exported Serializer, which starts from the protected parameterless constructor. All instances
 * share the nodeIndex fixed by the static constructor and report
 * OraConstants.InsertingDeletingUpdatingKeyword as AstType.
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

    public class  OraInsertingDeletingUpdatingKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        /// <summary>
        /// Its initializer runs ahead of the static constructor body, so InitToken is read before
        /// this type's node index is taken.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraInsertingDeletingUpdatingKeyword() 
        {
        }

        /// <summary>
        /// The metadata is handed on by reference, and the kind reaches OraKeyword as a Keyword
        /// with the same numeric value.
        /// </summary>
        internal OraInsertingDeletingUpdatingKeyword(InsertingDeletingUpdating kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraInsertingDeletingUpdatingKeyword(string text, InsertingDeletingUpdating kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraInsertingDeletingUpdatingKeyword (InsertingDeletingUpdating kind)
        {
            return OraEmit.Instance.InsertingDeletingUpdatingKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.InsertingDeletingUpdatingKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        /// <summary>
        /// Runs once per type, before the first instance is created or any static member is
        /// accessed.
        /// </summary>
        static OraInsertingDeletingUpdatingKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraInsertingDeletingUpdatingKeyword>
        {
            /// <summary>
            /// Returns an uninitialised node; ctx is not used.
            /// </summary>
            protected override OraInsertingDeletingUpdatingKeyword CreateObject (SerializerContext ctx) {
                return new OraInsertingDeletingUpdatingKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781017809;

        #endregion
    }
}
