/*
 * Acts as the abstract base for statements built around a Logging keyword and an On keyword. Its
 * optional parts are the Denials, With and Text keywords and a constraint, user-list and
 * object-list clause. It stores these members and supplies the language services, but leaves
 * copying to subclasses: Copy forwards every argument to the abstract CopyLoggingBase. None of its
 * constructors checks members for null.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public abstract class TdLoggingBase : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, IT12DataAst
	{
		public readonly TdKeyword Logging;
		/// <summary>
		/// Option-wrapped fields may be empty; Logging and On are plain references with no Option
		/// wrapper.
		/// </summary>
		public readonly Option<TdKeyword> Denials;
		public readonly Option<SqlKeyword> With;
		public readonly Option<SqlKeyword> Text;
		public readonly SqlKeyword On;
		public readonly Option<TdForConstraint> ForConstraint;
		public readonly Option<TdByUsers> ByUsers;
		public readonly Option<TdOnLogAccessObjects> ObjectsLogAccess;
		private static readonly Nil InitToken;
		public const string NodeName = "LoggingBase";

		[ExcludeFromCodeCoverage]
		protected abstract TdLoggingBase CopyLoggingBase(bool? denials, bool? @with, bool? text, Option<TdForConstraint>? forConstraint, Option<TdByUsers>? byUsers, Option<TdOnLogAccessObjects>? objectsLogAccess, ICopyTrackerTokenSource trackerTokenSource);

		/// <summary>
		/// Every argument defaults to null and is forwarded unchanged; what a null, true or false
		/// value does to each optional part is decided by the subclass's CopyLoggingBase.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLoggingBase Copy(bool? denials = null, bool? @with = null, bool? text = null, Option<TdForConstraint>? forConstraint = null, Option<TdByUsers>? byUsers = null, Option<TdOnLogAccessObjects>? objectsLogAccess = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyLoggingBase(denials, @with, text, forConstraint, byUsers, objectsLogAccess, trackerTokenSource);
		}

		/// <summary>
		/// __filler separates this unlocated constructor from the located one; neither one
		/// validates its members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLoggingBase(TdKeyword logging, Option<TdKeyword> denials, Option<SqlKeyword> @with, Option<SqlKeyword> text, SqlKeyword on, Option<TdForConstraint> forConstraint, Option<TdByUsers> byUsers, Option<TdOnLogAccessObjects> objectsLogAccess, int __filler)
			: base(0)
		{
			_ = InitToken;
			Logging = logging;
			Denials = denials;
			With = @with;
			Text = text;
			On = on;
			ForConstraint = forConstraint;
			ByUsers = byUsers;
			ObjectsLogAccess = objectsLogAccess;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingBase(ref LocationInfo locationInfo, TdKeyword logging, Option<TdKeyword> denials, Option<SqlKeyword> @with, Option<SqlKeyword> text, SqlKeyword on, Option<TdForConstraint> forConstraint, Option<TdByUsers> byUsers, Option<TdOnLogAccessObjects> objectsLogAccess)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Logging = logging;
			Denials = denials;
			With = @with;
			Text = text;
			On = on;
			ForConstraint = forConstraint;
			ByUsers = byUsers;
			ObjectsLogAccess = objectsLogAccess;
		}

		/// <summary>
		/// Error-node constructors leave every member unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLoggingBase(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingBase(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingBase(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingBase(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Copies TdLanguageServices.InitToken once; every constructor then reads it through a
		/// discard.
		/// </summary>
		static TdLoggingBase()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}
	}
}
