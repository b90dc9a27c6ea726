/*
 * Holds a CompressNoCompress keyword as a terminal OraKeyword node. The kind is cast to Keyword
 * for the base by the internal constructors, or handed to OraEmit.Instance by the implicit
 * conversion. The static constructor sets a node index shared across every instance of the type.
 * The exported nested Serializer yields blank instances and a constant key.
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
	Terminal node: OraCompressNoCompressKeyword
	</summary>*/
    [System.Diagnostics.DebuggerDisplay("{Text}")]
    public partial class OraCompressNoCompressKeyword: OraKeyword
	{
        /// <summary>
        /// Private, yet usable by the nested Serializer, because nested types can access the
        /// private members of their containing type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private OraCompressNoCompressKeyword(): base()
		{
		}

		/// <summary>
		/// The cast keeps the numeric value, so each CompressNoCompress member maps to the Keyword
		/// member with the same number.
		/// </summary>
		internal OraCompressNoCompressKeyword(CompressNoCompress kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
		{
		}
		internal OraCompressNoCompressKeyword(string text, CompressNoCompress kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
		{
		}
		public static implicit operator OraCompressNoCompressKeyword(CompressNoCompress kind)
		{
			return OraEmit.Instance.CompressNoCompressKeyword(kind, default(Comments));
		}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
				return OraConstants.CompressNoCompressKeyword;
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
		static OraCompressNoCompressKeyword()
		{
			InitToken = OraLanguageServices.InitToken;
			nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		}

		[Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraCompressNoCompressKeyword>, ISerializerDelegate
		{
			protected override OraCompressNoCompressKeyword CreateObject(SerializerContext ctx)
			{
				OraCompressNoCompressKeyword obj = new OraCompressNoCompressKeyword();
				return obj;
			}

            private const long uniqueKey = 639276723781011627;

            public override long Key
			{
				get { return uniqueKey;}
			}
		}
	}
}
