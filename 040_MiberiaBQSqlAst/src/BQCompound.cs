/*
 * Abstract base for BigQuery compound syntax nodes such as BQCollate and BQColumnDefinitionList,
 * tying them to the ANSI SQL compound base and to BQLanguageServices.
 */
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.BQ.Sql.Ast
{
	public abstract class BQCompound : Miberia.AnsiSql.AST.SqlCompound, IBQAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, IBQCompound, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Miberia.AnsiSql.AST.ISql
	{
		public new const string NodeName = "Compound";
		/// <summary>
		/// Each constructor reads InitToken and discards the value. Reading the static field forces
		/// this type's static initializer, which reads BQLanguageServices.InitToken, so that
		/// initialization has run before any node is created.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCompound(int __filler) : base(0)
		{
			_ = BQCompound.InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCompound(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = BQCompound.InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCompound(Sequence<PlainAtom> text) : base(text)
		{
			_ = BQCompound.InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCompound(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = BQCompound.InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected BQCompound(PlainAtom node) : base(node)
		{
			_ = BQCompound.InitToken;
		}
		
		/// <summary>
		/// Derived nodes report BQLanguageServices.Instance unless they override this property.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return BQLanguageServices.Instance; } }
		private static readonly Nil InitToken = BQLanguageServices.InitToken;
	}
}
