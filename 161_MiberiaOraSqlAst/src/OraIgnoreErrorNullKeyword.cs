/*
 * Wraps an IgnoreErrorNull value as an OraKeyword node so it can sit in the syntax tree. Instances
 * come from the implicit conversion, which defers to OraEmit.Instance, or from the exported
 * Serializer, which builds a blank node with the private constructor. The type index that
 * NodeIndex reads is fixed once in the static constructor.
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

    public class  OraIgnoreErrorNullKeyword : OraKeyword, IUnfixedAtom
    {
        

        #region Ctor
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>
        /// Private, but the nested Serializer may still call it, and it is the only caller in this
        /// class.
        /// </summary>
        OraIgnoreErrorNullKeyword() 
        {
        }

        /// <summary>
        /// IgnoreErrorNull is widened to Keyword by numeric value; OraKeyword.SEquals compares only
        /// the stored kind, not the runtime class.
        /// </summary>
        internal OraIgnoreErrorNullKeyword(IgnoreErrorNull kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal OraIgnoreErrorNullKeyword(string text, IgnoreErrorNull kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit cast operators
        /// <summary>Implicit cast from keyword kind to keyword node.</summary>
        public static implicit operator OraIgnoreErrorNullKeyword (IgnoreErrorNull kind)
        {
            return OraEmit.Instance.IgnoreErrorNullKeyword(kind);
        }

        #endregion

        #region Implementations
        static readonly int nodeIndex;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.IgnoreErrorNullKeyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }

        /// <summary>
        /// Runs once before the type is first used, after the InitToken initializer, so all
        /// instances share one nodeIndex.
        /// </summary>
        static OraIgnoreErrorNullKeyword()
        {
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraIgnoreErrorNullKeyword>
        {
            protected override OraIgnoreErrorNullKeyword CreateObject (SerializerContext ctx) {
                return new OraIgnoreErrorNullKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        const long uniqueKey = 639276723781017155;

        #endregion
    }
}
