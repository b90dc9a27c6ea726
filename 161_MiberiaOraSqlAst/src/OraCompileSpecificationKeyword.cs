/*
 * Models a CompileSpecification keyword as a leaf AST node based on OraKeyword. Both internal
 * constructors cast the kind to Keyword and pass metadata to the base; the second also passes
 * source text. The implicit conversion routes creation through the OraEmit singleton. The static
 * constructor fills the per-type node index. The nested Serializer is exported for composition and
 * creates bare objects for deserialization.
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
	Terminal node: OraCompileSpecificationKeyword
	</summary>*/
    [System.Diagnostics.DebuggerDisplay("{Text}")]
    public partial class OraCompileSpecificationKeyword: OraKeyword
	{
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCompileSpecificationKeyword(): base()
		{
		}

		internal OraCompileSpecificationKeyword(CompileSpecification kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
		{
		}
		internal OraCompileSpecificationKeyword(string text, CompileSpecification kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
		{
		}
		/// <summary>
		/// Allows a CompileSpecification value to stand in for this node. Each use calls the
		/// factory with default comments.
		/// </summary>
		public static implicit operator OraCompileSpecificationKeyword(CompileSpecification kind)
		{
			return OraEmit.Instance.CompileSpecificationKeyword(kind, default(Comments));
		}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
				return OraConstants.CompileSpecificationKeyword;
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
		/// <summary>
		/// Runs once per type, before first use. Reading InitToken before calling GetNodeIndex
		/// fixes the order in which the two classes are initialized.
		/// </summary>
		static OraCompileSpecificationKeyword()
		{
			InitToken = OraLanguageServices.InitToken;
			nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		}

		[Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraCompileSpecificationKeyword>, ISerializerDelegate
		{
			protected override OraCompileSpecificationKeyword CreateObject(SerializerContext ctx)
			{
				OraCompileSpecificationKeyword obj = new OraCompileSpecificationKeyword();
				return obj;
			}

            private const long uniqueKey = 639276723781011465;

            public override long Key
			{
				get { return uniqueKey;}
			}
		}
	}
}
