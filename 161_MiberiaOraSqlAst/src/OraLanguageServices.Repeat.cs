/*
 * Plugs the Ora SQL dialect into the shared language-services framework: the static constructor
 * creates the singleton and runs registration, the pretty-printer template is read from
 * OraTemplate.pp once and cached, and the printer is reset when the language set changes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Ora.Sql.Tools.PrettyPrinter;

namespace Miberia.Ora.Sql.Ast
{
    public class OraLanguageServices : LanguageServices
    {
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            RegisterNonCompoundCount(154);
            return default(Nil);
        }

        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new OraTemplateReader();
        }

        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The first call reads the template and stores it in the template field; later calls
            // return that cached value.
            return template ?? (template = ReadTemplate<OraPrettyPrinter>("OraTemplate.pp"));
        }

        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            OraPrettyPrinter.Reset();
        }

        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter => OraPrettyPrinter.Instance;

        static OraLanguageServices()
        {
            // Instance is assigned before Init runs, and Init's result is kept in InitToken, so
            // registration happens once, inside this static constructor.
            Instance = new OraLanguageServices();
            InitToken = Init();
        }
    }
}
