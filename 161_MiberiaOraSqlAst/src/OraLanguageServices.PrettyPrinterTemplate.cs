/*
 * Registers the Ora SQL language with the shared language services. A static constructor creates
 * the single instance and then runs a one-time registration step, while the pretty-printer
 * template is read on first request and cached.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Ora.Sql.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraLanguageServices : LanguageServices
    {
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            RegisterNonCompoundCount(157);

            return default;
        }

        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new OraTemplateReader();
        }
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The template is read only on the first call, or whenever the cached field is null,
            // and reused afterwards.
            return template ??= ReadTemplate<OraPrettyPrinter>("OraTemplate.pp");
        }
        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            // Resets the shared pretty printer whenever the language set changes.
            OraPrettyPrinter.Reset();
        }

        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => OraPrettyPrinter.Instance;

        public static OraLanguageServices Instance;
        internal static Nil InitToken;

        static OraLanguageServices()
        {
            // The instance is assigned before Init runs, so the singleton already exists during
            // registration.
            Instance = new OraLanguageServices();
            InitToken = Init();
        }
    }
}
