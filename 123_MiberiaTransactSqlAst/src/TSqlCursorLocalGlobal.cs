/*
 * Abstract base for cursor option nodes that consist of one keyword, shared by the local and
 * global subclasses. It stores the keyword, ties construction to TSqlLanguageServices through
 * InitToken and reports TSqlLanguageServices.Instance as its services. Copy delegates to each
 * subclass so that the copy keeps the concrete type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
	public abstract class TSqlCursorLocalGlobal : SqlCursorOption, ITSqlAst
	{
		/// <summary>
		/// Left null by the error-node constructors, which take no keyword.
		/// </summary>
		public readonly SqlKeyword Keyword;

		private static readonly Nil InitToken;

		public const string NodeName = "CursorLocalGlobal";

		static TSqlCursorLocalGlobal()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected abstract TSqlCursorLocalGlobal CopyCursorLocalGlobal(ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Callers holding only the base type still get a copy of the concrete subclass through
        /// CopyCursorLocalGlobal.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public TSqlCursorLocalGlobal Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    return CopyCursorLocalGlobal(trackerTokenSource);
		}

        /// <summary>
        /// Stores the keyword without a null check, which happens in the subclasses' internal
        /// constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocalGlobal(SqlKeyword keyword, int __filler) : base(0)
		{
			_ = InitToken;
			Keyword = keyword;
		}

        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocalGlobal(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Keyword = keyword;
		}

        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocalGlobal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocalGlobal(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocalGlobal(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected TSqlCursorLocalGlobal(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}
	}
}
