/*
 * Abstract base for result-sets definition items. It holds the optional AS keyword that both
 * subclasses carry. The public Copy forwards to the abstract CopyResultSetsDefinitionItem, so a
 * caller holding the base type still gets the subclass's own copy, with the same bool? rule for
 * Aas. The constructors match those of the subclasses and pass through to TSqlCompound.
 */
using System.CodeDom.Compiler;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
	public abstract class TSqlResultSetsDefinitionItem : TSqlCompound,ITSqlAst
	{

		/// <summary>
		/// Empty when no AS keyword is present. Only the two non-error constructors assign it.
		/// </summary>
		public readonly Option<SqlKeyword> Aas;
		
		public const string NodeName = "ResultSetsDefinitionItem";
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected abstract TSqlResultSetsDefinitionItem CopyResultSetsDefinitionItem(bool? aas, ICopyTrackerTokenSource trackerTokenSource);

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlResultSetsDefinitionItem Copy(bool? aas = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Dispatches to the subclass override. A null aas keeps the current keyword.
			return CopyResultSetsDefinitionItem(aas, trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionItem(Option<SqlKeyword> aas, int __filler) : base(0)
		{
			this.Aas = aas;
		}

		/// <summary>
		/// Passes isError as false, unlike the single-argument location constructor, which passes
		/// true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionItem(ref LocationInfo locationInfo, Option<SqlKeyword> aas) : base(ref locationInfo, false)
		{
			this.Aas = aas;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionItem(Sequence<PlainAtom> text)
			: base(text)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlResultSetsDefinitionItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		
		protected TSqlResultSetsDefinitionItem(PlainAtom node) : base(node)
		{
		}

	}
}
