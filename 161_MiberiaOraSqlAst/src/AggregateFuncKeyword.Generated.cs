/*
 * Stores an AggregateFuncKeywords value as an Oracle keyword node. The value is cast to Keyword
 * for the OraKeyword base, either from emitter metadata or from source text with atom metadata.
 * The implicit conversion asks OraEmit.Instance for the node, and the exported Serializer begins
 * from a blank instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents the <c>AggregateFuncKeyword</c>.
	/// </summary>
    public class OraAggregateFuncKeyword : OraKeyword, IUnfixedAtom
    {
        #region Constructors

        protected OraAggregateFuncKeyword():base(){ }

        /// <summary>
        /// Builds the node from emitter metadata with no source text; the cast to Keyword lets the
        /// shared base class hold the value.
        /// </summary>
        internal OraAggregateFuncKeyword(AggregateFuncKeywords kind, ref EmitMetadata md): base((Keyword)kind, ref md)    {}

        internal OraAggregateFuncKeyword(string text, AggregateFuncKeywords kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md){}

        #endregion

        #region Operators

            static OraAggregateFuncKeyword()
    {
      InitToken = OraLanguageServices.InitToken;
      nodeIndex = GetNodeIndex();
    }
		/// <summary>
		/// Allows an AggregateFuncKeywords value wherever this node type is expected; a new
		/// Comments object goes to the emitter with it.
		/// </summary>
		public static implicit operator OraAggregateFuncKeyword(AggregateFuncKeywords kind)
		{
            return OraEmit.Instance.AggregateFuncKeyword(kind, new Comments());
		}

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<OraAggregateFuncKeyword>
        {
            protected override OraAggregateFuncKeyword CreateObject(SerializerContext ctx)
            {
                return new OraAggregateFuncKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }

        #endregion

    #region Non-public members

        /// <summary>
        /// Identifies the node type through its OraConstants code.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AggregateFuncKeyword; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
    

        /// <summary>
        /// The value the Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723781007699L;

        private static readonly Zenletia.Common.Nil InitToken;
        private static readonly int nodeIndex;
        #endregion
    }
}
