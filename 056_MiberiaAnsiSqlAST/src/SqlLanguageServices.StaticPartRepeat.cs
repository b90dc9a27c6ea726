/*
 * Supplies SQL-specific services to the shared language-services base: a template reader, a lazily
 * loaded pretty-printer template and the printer singleton, with the static constructor creating
 * the single instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlLanguageServices : LanguageServices
    {
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            RegisterNonCompoundCount(99);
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
            // Reads the template file on the first call only, then returns the cached object.
            return template ?? (template = ReadTemplate<SqlPrettyPrinter>("SqlTemplate.pp"));
        }

        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            SqlPrettyPrinter.Reset();
        }

        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter { get { return SqlPrettyPrinter.Instance; } }

        static SqlLanguageServices()
        {
            // Instance is set before Init runs, so the count is registered with the singleton
            // already in place.
            Instance = new SqlLanguageServices();
            InitToken = Init();
        }
    }
}
