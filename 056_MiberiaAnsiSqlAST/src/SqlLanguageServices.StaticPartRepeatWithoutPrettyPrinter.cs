using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.Tools.PrettyPrinter;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// A Sql <see cref="LanguageServices"/> implementation.
	/// </summary>
	public class SqlLanguageServices : LanguageServices
	{
		/// <summary>
		/// The static constructor runs once, before first use, so the instance exists and the count
		/// is registered before any caller reaches them.
		/// </summary>
		static SqlLanguageServices()
		{
			Instance = new SqlLanguageServices();
			InitToken = Init();
		}

		/// <summary>
		/// Initializes static members of the <see cref="SqlLanguageServices"/> class.
		/// This is only executed once for the first object craeted from this class or
		/// even just as soon as the first static member of this class is invoked when no
		/// object has been created whatsoever.
		/// </summary>
		/// <returns>Initialization token!</returns>
		[ExcludeFromCodeCoverage]
		private static Nil Init()
		{
			// The keyword node kind count is registered here, once per process.
			RegisterNonCompoundCount(101);
			return default(Nil);
		}

		[ExcludeFromCodeCoverage]
		protected override TemplateReader GetTemplateReader()
		{
			return new SqlTemplateReader();
		}

		/// <summary>
		/// Call this method in order to get the prettyprinter's template for this implemetation.
		/// </summary>
		/// <returns>A <see cref="SingleLanguageTemplate"/> instance.</returns>
		[ExcludeFromCodeCoverage]
		public override SingleLanguageTemplate GetPrettyPrinterTemplate()
		{
			// The template is read from the bundled file on first call and cached; later calls
			// return the same instance.
			return
				template ??
				(template = ReadTemplate<SqlPrettyPrinter>("SqlTemplate.pp"));
		}

		[ExcludeFromCodeCoverage]
		protected override void OnLanguageSetUpdated()
		{
			// The shared printer is reset so it does not keep output state from the previous
			// language set.
			SqlPrettyPrinter.Reset();
		}

		[ExcludeFromCodeCoverage]
		public override IPrettyPrinter PrettyPrinter
		{
			get { return SqlPrettyPrinter.Instance; }
		}
	}
}
