/*
 * Represents a ContainerMapDefault keyword as a leaf AST node derived from OraKeyword. Instances
 * are made through the internal constructors, which cast the kind to Keyword, or through the
 * implicit conversion, which calls the OraEmit singleton. NodeIndex returns one value for the
 * whole type, taken from Atom in the static constructor. An exported nested Serializer provides
 * empty objects for deserialization and reports a fixed key.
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
	Terminal node: OraContainerMapDefaultKeyword
	</summary>*/
    [System.Diagnostics.DebuggerDisplay("{Text}")]
    public partial class OraContainerMapDefaultKeyword: OraKeyword
	{
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraContainerMapDefaultKeyword(): base()
		{
		}

		internal OraContainerMapDefaultKeyword(ContainerMapDefault kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
		{
		}
		internal OraContainerMapDefaultKeyword(string text, ContainerMapDefault kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
		{
		}
		/// <summary>
		/// Each conversion asks the factory for a node and passes the default Comments value.
		/// </summary>
		public static implicit operator OraContainerMapDefaultKeyword(ContainerMapDefault kind)
		{
			return OraEmit.Instance.ContainerMapDefaultKeyword(kind, default(Comments));
		}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
				return OraConstants.ContainerMapDefaultKeyword;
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
		/// Assigns the static readonly fields once. OraLanguageServices is read before
		/// Atom.GetNodeIndex, so it is initialized first.
		/// </summary>
		static OraContainerMapDefaultKeyword()
		{
			InitToken = OraLanguageServices.InitToken;
			nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		}

		[Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraContainerMapDefaultKeyword>, ISerializerDelegate
		{
			/// <summary>
			/// Builds the object through the parameterless constructor, with no kind or text set by
			/// this method.
			/// </summary>
			protected override OraContainerMapDefaultKeyword CreateObject(SerializerContext ctx)
			{
				OraContainerMapDefaultKeyword obj = new OraContainerMapDefaultKeyword();
				return obj;
			}

            private const long uniqueKey = 639276723781011780;

            public override long Key
			{
				get { return uniqueKey;}
			}
		}
	}
}
