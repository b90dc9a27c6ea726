/*
 * Wraps a TSqlSecurableClass value as a TSqlKeyword atom with the IUnfixedAtom marker. Both
 * internal constructors cast the kind to Keyword, an unchecked numeric conversion, before calling
 * the base. AstType and NodeIndex give per-class constants, and the implicit operator defers to
 * TSqlEmit.Instance. A nested Serializer exported for MEF rebuilds nodes from an empty instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlSecurableClassKeyword
    /// </summary>
    public class TSqlSecurableClassKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlSecurableClassKeyword() { }

        /// <summary>
        /// Takes source text with AtomMetadata; the EmitMetadata overload below passes only the
        /// kind.
        /// </summary>
        internal TSqlSecurableClassKeyword(string text, TSqlSecurableClass kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlSecurableClassKeyword(TSqlSecurableClass kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        public static implicit operator TSqlSecurableClassKeyword(TSqlSecurableClass kind)
        {
            return TSqlEmit.Instance.SecurableClassKeyword(kind);
        }

        #endregion

        #region Ast definitions


        /// <summary>
        /// Returns the same value for every kind, so the AST type identifies only the class, not
        /// the kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.SecurableClassKeyword;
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

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlSecurableClassKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlSecurableClassKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlSecurableClassKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Key reported by Serializer.Key, different from the other keys in these files.
        /// </summary>
        private const long uniqueKey = 639276723842741414L;

        #endregion
    }
}
