/*
 * Defines TdParameterStyleKeyword, a TdKeyword node for ParameterStyleKeyword values. The value is
 * cast to Keyword and stored by the base class, and the class adds its own serializer, conversion
 * through TdEmit.Instance and type constants.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdParameterStyleKeyword : TdKeyword, IUnfixedAtom
    {
        /// <summary>
        /// The serializer key for this class. It must not equal any other uniqueKey.
        /// </summary>
        private const long uniqueKey = 639276723624456397L;

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdParameterStyleKeyword>
        {
            protected override TdParameterStyleKeyword CreateObject(SerializerContext ctx)
            {
                return new TdParameterStyleKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion Serialization

        #region Constructors

        private TdParameterStyleKeyword()
            : base()//allows serialization
        {
        }

        /// <summary>
        /// The cast to Keyword keeps the ParameterStyleKeyword number, so Kind reports the Keyword
        /// member with that number.
        /// </summary>
        internal TdParameterStyleKeyword(ParameterStyleKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdParameterStyleKeyword(string text, ParameterStyleKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion Constructors
		
		/// <summary>
		/// Implicit, so a ParameterStyleKeyword value can be used directly where this node is
		/// expected. The factory builds the node.
		/// </summary>
		public static implicit operator TdParameterStyleKeyword(ParameterStyleKeyword kind) {
			return TdEmit.Instance.ParameterStyleKeyword(kind);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.ParameterStyleKeyword; }
        }

		/// <summary>
		/// Initialized once per class from Atom.GetNodeIndex.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
    }
}
