/*
 * Represents a comparison operator as a terminal AST node; unlike the keyword nodes, it derives
 * from OraOperator. The ComparisonOperators kind is cast to Operator for the base, or passed to
 * OraEmit.Instance by the implicit conversion. The static constructor fetches the type's node
 * index once. The exported nested Serializer creates blank instances keyed by a constant.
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
	Terminal node: OraComparisonOperator
	</summary>*/
    [System.Diagnostics.DebuggerDisplay("{Text}")]
    public partial class OraComparisonOperator: OraOperator
	{
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraComparisonOperator(): base()
		{
		}

		/// <summary>
		/// The Operator cast keeps the numeric value of kind, so each ComparisonOperators member
		/// maps to the Operator member with that number.
		/// </summary>
		internal OraComparisonOperator(ComparisonOperators kind, ref EmitMetadata md)
		: base((Operator)kind, ref md)
		{
		}
		internal OraComparisonOperator(string text, ComparisonOperators kind, ref AtomMetadata md)
		: base(text, (Operator)kind, ref md)
		{
		}
		public static implicit operator OraComparisonOperator(ComparisonOperators kind)
		{
			return OraEmit.Instance.ComparisonOperator(kind, default(Comments));
		}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
				return OraConstants.ComparisonOperator;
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
		/// Sets the static readonly fields once. OraLanguageServices is touched before
		/// Atom.GetNodeIndex, so its initialization happens first.
		/// </summary>
		static OraComparisonOperator()
		{
			InitToken = OraLanguageServices.InitToken;
			nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
		}

		[Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraComparisonOperator>, ISerializerDelegate
		{
			protected override OraComparisonOperator CreateObject(SerializerContext ctx)
			{
				OraComparisonOperator obj = new OraComparisonOperator();
				return obj;
			}

            private const long uniqueKey = 639276723781011168;

            public override long Key
			{
				get { return uniqueKey;}
			}
		}
	}
}
