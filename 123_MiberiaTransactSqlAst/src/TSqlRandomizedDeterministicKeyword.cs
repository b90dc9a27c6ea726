/*
 * Wraps values of TSqlDeterministicRandomized as TSqlKeyword nodes that also implement
 * IUnfixedAtom. Each constructor casts the enum to Keyword before calling the base, and that
 * numeric conversion performs no checks. Instances come from those constructors, from the implicit
 * operator through TSqlEmit.Instance, or from the MEF-exported Serializer, which starts with an
 * empty object.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlRandomizedDeterministicKeyword
    /// </summary>
    public class TSqlRandomizedDeterministicKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlRandomizedDeterministicKeyword() { }

        internal TSqlRandomizedDeterministicKeyword(string text, TSqlDeterministicRandomized kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        /// <summary>
        /// Unlike the overload above, no text is supplied here; only the kind and EmitMetadata go
        /// to the base.
        /// </summary>
        internal TSqlRandomizedDeterministicKeyword(TSqlDeterministicRandomized kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        /// <summary>
        /// The conversion result is whatever TSqlEmit.Instance.RandomizedDeterministicKeyword
        /// returns for the value.
        /// </summary>
        public static implicit operator TSqlRandomizedDeterministicKeyword(TSqlDeterministicRandomized kind)
        {
            return TSqlEmit.Instance.RandomizedDeterministicKeyword(kind);
        }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.RandomizedDeterministicKeyword;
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
        /// Per-class value computed at static initialization and shared by all instances through
        /// NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlRandomizedDeterministicKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlRandomizedDeterministicKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlRandomizedDeterministicKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Serializer.Key returns this constant; each serializer in these files has its own.
        /// </summary>
        private const long uniqueKey = 639276723842740594L;

        #endregion
    }
}
