/*
 * Represents a keyword from TSqlRaiserrorOption as a TSqlKeyword atom with the IUnfixedAtom
 * marker. An enum value becomes a node in one of two ways. The internal constructors cast it to
 * Keyword, and the implicit operator asks TSqlEmit.Instance to build it. For serialization, a
 * nested MEF-exported Serializer creates an empty instance and identifies itself by uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlRaiserrorOptionKeyword
    /// </summary>
    public class TSqlRaiserrorOptionKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        /// <summary>
        /// Serializer.CreateObject is the caller of this parameterless constructor in this file.
        /// </summary>
        protected TSqlRaiserrorOptionKeyword() { }

        internal TSqlRaiserrorOptionKeyword(string text, TSqlRaiserrorOption kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlRaiserrorOptionKeyword(TSqlRaiserrorOption kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        public static implicit operator TSqlRaiserrorOptionKeyword(TSqlRaiserrorOption kind)
        {
            return TSqlEmit.Instance.RaiserrorOptionKeyword(kind);
        }

        #endregion

        #region Ast definitions


        /// <summary>
        /// Returns TSqlConstants.RaiserrorOptionKeyword whatever the instance's kind, so all nodes
        /// of this class share one AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.RaiserrorOptionKeyword;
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
        /// Filled in once by Atom.GetNodeIndex when the class initializes.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlRaiserrorOptionKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlRaiserrorOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlRaiserrorOptionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        private const long uniqueKey = 639276723842740420L;

        #endregion
    }
}
