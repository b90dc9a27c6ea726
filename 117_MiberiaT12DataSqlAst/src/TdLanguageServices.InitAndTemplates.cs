using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.T12Data.Sql.Tools.PrettyPrinter;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Language services implementation for TD sql programs.
    /// </summary>
    public partial class TdLanguageServices : LanguageServices
    {
        /// <summary>
        /// Initializes the language.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Nil Init()
        {
            RegisterNonCompoundCount(51);

            return Nil.Value;
        }

        /// <summary>
        /// Template reader
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
        {
            return new TdTemplateReader();
        }

        /// <summary>
        /// This is the preferred way of getting the pretty printer template.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
        {
            // The template is read on the first call and cached in the template field. Later calls
            // return the same object.
            return template ?? (template = base.ReadTemplate<TdPrettyPrinter>("TdTemplate.pp"));
        }

        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            // Resets the shared printer whenever the language set changes.
            TdPrettyPrinter.Reset();
        }

        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter
        {
            // Every caller gets the one shared printer, not a new one.
            get { return TdPrettyPrinter.Instance; }
        }

        public static TdLanguageServices Instance;
        internal static Nil InitToken;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static TdLanguageServices()
        {
            // Instance is assigned before Init runs, so anything Init reaches through Instance
            // already sees this object. Keep this order.
            Instance = new TdLanguageServices();
            // Init runs once, when the type is first touched, because it is called from the static
            // constructor.
            InitToken = Init();
        }
    }
}
