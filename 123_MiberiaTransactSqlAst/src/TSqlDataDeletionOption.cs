/*
 * Abstract base for every item in the comma-separated DeletionOptions list of
 * TSqlDataDeletionBody. It adds no children or behavior; its protected constructors forward each
 * TSqlCompound construction form, including the error-node forms, to concrete options.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  public abstract class TSqlDataDeletionOption:TSqlCompound
  {
		public const string NodeName = "DataDeletionOption";

		/// <summary>
		/// The int argument is ignored, and the base always receives 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionOption(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDataDeletionOption(PlainAtom node)
			: base(node)
		{
		}
	}
}
