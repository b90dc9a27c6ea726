/*
 * Serves as the abstract base for the option entries held in TdsMLBeginMLoad.BeginOption. It adds
 * no members and only forwards each way of constructing a node (plain, located, error or raw text)
 * to TdsCompound.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.T12Data.Script.Ast
{
	public abstract class TdsMLBeginOption : TdsCompound, IMLoadAst
	{
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginOption(int __filler): base(0)
		{
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginOption(Sequence<PlainAtom> text) : base(text)
		{
			
		}
		/// <summary>
		/// Always builds an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLBeginOption(PlainAtom node) : base(node)
		{

		}
		public const string NodeName = "MLBeginOption";
	}
}
