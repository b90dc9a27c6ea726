/*
 * Wraps a CompatibleLatest keyword in a terminal OraKeyword node that the debugger displays by its
 * Text. Nodes come from the internal constructors, which cast the kind to Keyword, or from the
 * implicit conversion through OraEmit.Instance. A node index fetched once in the static
 * constructor is shared by all instances. The exported Serializer creates empty instances and
 * supplies a fixed key.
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
	Terminal node: OraCompatibleLatestKeyword
	</summary>*/
    [System.Diagnostics.DebuggerDisplay("{Text}")]
    public partial class OraCompatibleLatestKeyword: OraKeyword
	{
        /// <summary>
        /// Private, but the nested Serializer can still call it, since nested types may use the
        /// private members of their enclosing type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private OraCompatibleLatestKeyword(): base()
		{
		}

		internal OraCompatibleLatestKeyword(CompatibleLatest kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
		{
		}
		internal OraCompatibleLatestKeyword(string text, CompatibleLatest kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
		{
		}
		/// <summary>
		/// Passes the default Comments value, so the conversion attaches no comments of its own.
		/// </summary>
		public static implicit operator OraCompatibleLatestKeyword(CompatibleLatest kind)
		{
			return OraEmit.Instance.CompatibleLatestKeyword(kind, default(Comments));
		}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
				return OraConstants.CompatibleLatestKeyword;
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
		static OraCompatibleLatestKeyword()
		{
			InitToken = OraLanguageServices.InitToken;
			nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		}

		[Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraCompatibleLatestKeyword>, ISerializerDelegate
		{
			protected override OraCompatibleLatestKeyword CreateObject(SerializerContext ctx)
			{
				OraCompatibleLatestKeyword obj = new OraCompatibleLatestKeyword();
				return obj;
			}

            private const long uniqueKey = 639276723781011316;

            public override long Key
			{
				get { return uniqueKey;}
			}
		}
	}
}
