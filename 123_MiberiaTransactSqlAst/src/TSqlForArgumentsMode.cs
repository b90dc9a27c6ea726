/*
 * Serves as the abstract base shared by both FOR-arguments variants, forwarding each constructor
 * form to SqlCompound and reporting the T-SQL language services. Every constructor reads the
 * static InitToken, which the static constructor copies from TSqlLanguageServices, so creating any
 * node of this family first touches that services type.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public abstract class TSqlForArgumentsMode : SqlCompound, ITSqlAst
	{
		public const string NodeName = "ForArgumentsMode";

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsMode(int __filler)
			: base(0)
		{
			// Reading the token makes sure the static constructor has run before the node is set
			// up.
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsMode(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsMode(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes true to the base, so nodes made through this form are error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsMode(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlForArgumentsMode(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services => TSqlLanguageServices.Instance;
		#region TypeInfo Overrides
		static readonly Nil InitToken;
		#endregion TypeInfo Overrides

		static TSqlForArgumentsMode()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}
	}
}
