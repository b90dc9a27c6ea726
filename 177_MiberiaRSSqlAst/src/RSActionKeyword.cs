/*
 * Defines the syntax tree leaf for an RSActionKeywords keyword. Two internal constructors pass
 * either the keyword text with AtomMetadata or EmitMetadata to RSKeyword, with the enum cast to
 * Keyword. An implicit conversion obtains nodes from RSEmit.Instance. A nested serializer,
 * exported through MEF, recreates instances under uniqueKey.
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
    /// Represents the RSActionKeyword keyword node.
    /// </summary>
    public class RSActionKeyword:RSKeyword  {

        /// <summary>
        /// Returned by Serializer.Key to tell this type's serializer apart; each keyword file here
        /// uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723833041944L;

        private static readonly Nil InitToken;
        /// <summary>
        /// Parameterless; within this class only Serializer.CreateObject calls it.
        /// </summary>
        protected RSActionKeyword() { }

        internal RSActionKeyword(RSActionKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal RSActionKeyword(string text, RSActionKeywords kind, ref AtomMetadata md):base(text, (Keyword)kind, ref md) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ActionKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #region Well-known atoms
        /// <summary>
        /// Set once by the static constructor and returned by NodeIndex, so all instances of this
        /// type report the same index.
        /// </summary>
        private static readonly int nodeIndex;

        static RSActionKeyword()
        {
            // Reads RSLanguageServices.InitToken before the node index is requested.
            InitToken = RSLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        #endregion

        /// <summary>
        /// Lets an RSActionKeywords value be used wherever an RSActionKeyword is expected, building
        /// the node through RSEmit.Instance.ActionKeyword.
        /// </summary>
        public static implicit operator RSActionKeyword(RSActionKeywords kind) { return RSEmit.Instance.ActionKeyword(kind); }

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSActionKeyword>, ISerializerDelegate ,IWellKnownDelegate
        {
            protected override RSActionKeyword CreateObject(SerializerContext ctx)
            {
                return new RSActionKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
    }
	
}
