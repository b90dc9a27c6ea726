/*
 * A run of whitespace kept as a comment-like node, holding its text and location through the
 * CustomComment base. Structural equality compares only the text. The class reports the WhiteSpace
 * type code and a node index computed once, and it exports a serializer that starts from a blank
 * instance made by the private parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Transact.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Nil = Zenletia.Common.Nil;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsWhiteSpace : CustomComment, ITSqlsComment
    {
        #region Constructors for the Factory:
        TSqlsWhiteSpace() { }

        internal TSqlsWhiteSpace(string spaces, ref LocationInfo loc)
            : base(spaces, ref loc)
        {
        }
        #endregion

        public override bool SEquals(IAst other)
        {
            // Location is ignored: two whitespace nodes with equal Text are equal, and a null or
            // non-whitespace argument yields false.
            TSqlsWhiteSpace othr = other as TSqlsWhiteSpace;
            return othr != null && othr.Text == Text;
        }

        #region Some class members necessary for some services and main subsystems:

        /// <summary>
        /// Static initializers run in textual order, so reading this field initializes
        /// TSqlsLanguageServices before nodeIndex below is computed.
        /// </summary>
        static readonly Nil InitToken = TSqlsLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlsConstants.WhiteSpace; } }

        /// <summary>
        /// Computed once when the type is initialized, and returned by every instance.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        #endregion

        #region Serialization
        const long uniqueKey = 639276723910460471L;

        [Export(typeof(ISerializerDelegate))]
        class Serializer : CustomComment.Serializer<TSqlsWhiteSpace>
        {
            protected override TSqlsWhiteSpace CreateObject(SerializerContext ctx)
            {
                return new TSqlsWhiteSpace();
            }

            public override long Key { get { return TSqlsWhiteSpace.uniqueKey; } }
        }
        #endregion
    }
}
