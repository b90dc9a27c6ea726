/*
 * Defines the terminal AST node for a CommonSequenceKeyword value, derived from OraKeyword. The
 * kind is cast to Keyword and passed to the base, or routed through OraEmit.Instance by the
 * implicit conversion. The static constructor sets a per-type node index that NodeIndex returns.
 * The nested Serializer is exported as an ISerializerDelegate and builds empty instances.
 */
using System.ComponentModel.Composition;
using System.Resources;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
	/*<summary>
	Terminal node: OraCommonSequenceKeyword
	</summary>*/
    [System.Diagnostics.DebuggerDisplay("{Text}")]
    public partial class OraCommonSequenceKeyword: OraKeyword
	{
        /// <summary>
        /// Private, yet still callable from the nested Serializer, because a nested type can reach
        /// the private members of the type that contains it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private OraCommonSequenceKeyword(): base()
		{
		}

		/// <summary>
		/// The cast keeps the numeric value, so the base gets the Keyword member with the same
		/// number as kind.
		/// </summary>
		internal OraCommonSequenceKeyword(CommonSequenceKeyword kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
		{
		}
		internal OraCommonSequenceKeyword(string text, CommonSequenceKeyword kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
		{
		}
		public static implicit operator OraCommonSequenceKeyword(CommonSequenceKeyword kind)
		{
			return OraEmit.Instance.CommonSequenceKeyword(kind, default(Comments));
		}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
				return OraConstants.CommonSequenceKeyword;
			}
		}

		static readonly int nodeIndex;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
		{
			get
			{
				return nodeIndex;
			}
		}
		
		static readonly Nil InitToken;
		static OraCommonSequenceKeyword()
		{
			InitToken = OraLanguageServices.InitToken;
			nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		}

		[Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraCommonSequenceKeyword>, ISerializerDelegate
		{
			protected override OraCommonSequenceKeyword CreateObject(SerializerContext ctx)
			{
				OraCommonSequenceKeyword obj = new OraCommonSequenceKeyword();
				return obj;
			}

            private const long uniqueKey = 639276723781011016;

            public override long Key
			{
				get { return uniqueKey;}
			}
		}
	}
}
