/*
 * Defines the syntax tree leaf for an RSAutoNone keyword. The internal constructors cast the kind
 * to Keyword for RSKeyword, with source text and AtomMetadata or with EmitMetadata. An implicit
 * operator turns an RSAutoNone value into a node through RSEmit.Instance. A nested MEF-exported
 * serializer recreates instances under uniqueKey.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents the RSAutoNoneKeyword keyword node.
    /// </summary>
    public class RSAutoNoneKeyword:RSKeyword  {

        /// <summary>
        /// Distinguishes this type's serializer through Serializer.Key; the other keyword files use
        /// different constants.
        /// </summary>
        private const long uniqueKey = 639276723833042650L;

        private static readonly Nil InitToken;
        /// <summary>
        /// Only Serializer.CreateObject inside this class calls it.
        /// </summary>
        protected RSAutoNoneKeyword() { }

        internal RSAutoNoneKeyword(string text, RSAutoNone kind, ref AtomMetadata md):base(text, (Keyword)kind, ref md) { }
        internal RSAutoNoneKeyword(RSAutoNone kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.AutoNoneKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #region Well-known atoms
        /// <summary>
        /// Obtained once from Atom.GetNodeIndex in the static constructor and returned by
        /// NodeIndex.
        /// </summary>
        private static readonly int nodeIndex;

        static RSAutoNoneKeyword()
        {
            InitToken = RSLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        #endregion

        /// <summary>
        /// Lets an RSAutoNone value stand in for an RSAutoNoneKeyword; the node comes from
        /// RSEmit.Instance.AutoNoneKeyword.
        /// </summary>
        public static implicit operator RSAutoNoneKeyword(RSAutoNone kind) { return RSEmit.Instance.AutoNoneKeyword(kind); }

        #region Serialization

        /// <summary>
        /// Exported through MEF as ISerializerDelegate; CreateObject uses the protected constructor
        /// and Key returns uniqueKey.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSAutoNoneKeyword>, ISerializerDelegate ,IWellKnownDelegate 
        {
            protected override RSAutoNoneKeyword CreateObject(SerializerContext ctx)
            {
                return new RSAutoNoneKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }
	
}
