/*
 * Provides the JSON language's pretty printer, exported through MEF as a PrettyPrinter and reached
 * as a lazily created singleton. SetupContext gives each context it receives the four comment
 * templates, which place comments with optional newlines above and below a node and with optional
 * spaces to its left and right. Reset leaves the instance alone if none exists, and otherwise asks
 * the existing one to reset its setup.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Json.Tools.PrettyPrinter
{

    [
      Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))
    ]
    public class JsonPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {

        public override string Language => "Json";

        private static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

        /// <summary>
        /// The above and below templates share the optional newline in the sixth slot and differ
        /// only in where their earlier newline sits.
        /// </summary>
        private static readonly AstTemplate AboveCommentsTemplate = Template.NewSlot
        (
            null,
            null,
            OptNewLineOp,
            null,
            null,
            OptNewLineOp,
            null
        );

        private static readonly AstTemplate BelowCommentsTemplate = Template.NewSlot
        (
            null,
            OptNewLineOp,
            null,
            null,
            null,
            OptNewLineOp,
            null
        );

        private static readonly AstTemplate LeftCommentsTemplate = Template.NewSlot
        (
            null,
            null,
            new[] { PrintOp.OptSpace },
            null,
            null,
            new[] { PrintOp.OptSpace },
            null
        );

        private static readonly AstTemplate RightCommentsTemplate = Template.NewSlot
        (
            null,
            null,
            null,
            null,
            null,
            new[] { PrintOp.OptSpace },
            null
        );

        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = AboveCommentsTemplate;
            ctx.LeftCommentsTemplate = LeftCommentsTemplate;
            ctx.RightCommentsTemplate = RightCommentsTemplate;
            ctx.BelowCommentsTemplate = BelowCommentsTemplate;
        }

        /// <summary>
        /// Reading JsonLanguageServices.InitToken in a static initializer makes that type
        /// initialize along with this one.
        /// </summary>
        private static readonly Nil InitToken = AST.JsonLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        private JsonPrettyPrinter() : base(null)
        {
        }

        private static JsonPrettyPrinter instance;

        [ExcludeFromCodeCoverage]
        public static JsonPrettyPrinter Instance
        {
            get
            {
                var current = instance;
                if (current is null)
                {
                    var created = new JsonPrettyPrinter();
                    // If two threads race, only the first instance is stored. CompareExchange
                    // hands that instance to the losing thread, while the winning thread gets null
                    // and falls back to created, so all callers share one printer.
                    current = System.Threading.Interlocked.CompareExchange(ref instance, created, null)
                        ?? created;
                }
                return current;
            }
        }

        [ExcludeFromCodeCoverage]
        internal static void Reset()
        {
            // Does not create an instance just to reset it.
            if (instance is not null)
                instance.ResetSetup();
        }
    }
}
