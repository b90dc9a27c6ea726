/*
 * Sets up the SQL language services singleton with its template reader and pretty printer; the
 * static constructor creates the instance before running Init, and the pretty-printer template is
 * read once and then cached.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.Tools.PrettyPrinter;

namespace Miberia.AnsiSql.AST
{
	public partial class SqlLanguageServices : LanguageServices
	{
		[ExcludeFromCodeCoverage]
		private static Nil Init()
		{
			RegisterNonCompoundCount(86);
			return default(Nil);
		}

		[ExcludeFromCodeCoverage]
		protected override TemplateReader GetTemplateReader()
		{
			return new SqlTemplateReader();
		}

		[ExcludeFromCodeCoverage]
		public override SingleLanguageTemplate GetPrettyPrinterTemplate()
		{
			// The template is read only on the first call, while the field is null, and the stored
			// value is returned afterward.
			return template ??= ReadTemplate<SqlPrettyPrinter>("SqlTemplate.pp");
		}

		[ExcludeFromCodeCoverage]
		protected override void OnLanguageSetUpdated()
		{
			SqlPrettyPrinter.Reset();
		}

		[ExcludeFromCodeCoverage]
		public override IPrettyPrinter PrettyPrinter
		{
			get
			{
				return SqlPrettyPrinter.Instance;
			}
		}

		public static SqlLanguageServices Instance;
		internal static Nil InitToken;
		static SqlLanguageServices()
		{
			Instance = new SqlLanguageServices();
			// Init runs after Instance is assigned, so Instance is already set when
			// RegisterNonCompoundCount is called.
			InitToken = Init();
		}
	}
}
