/*
 * Provides the Sparkscript pretty printer as a lazily created singleton that MEF discovers through
 * its Export. Before printing, SetupContext puts four shared templates into the printer context:
 * comments above and below a node are separated by optional new lines, and comments to the left
 * and right by optional spaces. Reset clears the setup of an existing instance without creating
 * one.
 */
using System;
using System.Threading;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.CodeModeling.Spark.Script.AST;
using System.ComponentModel.Composition;


namespace Snowflake.CodeModeling.Spark.Script.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class SparksPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
        #region Lazy Singleton
        /// <summary>
        ///     Singleton created on first use
        /// </summary>
        static SparksPrettyPrinter instance;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//singleton

        public static SparksPrettyPrinter Instance
        {
            get
            {
                SparksPrettyPrinter result = instance;
                if (result == null)
                {
                    SparksPrettyPrinter created = new SparksPrettyPrinter();
                    // CompareExchange installs the new printer only if instance is still null. If
                    // another thread won the race, its printer is returned and this one is
                    // discarded, so every caller sees the same object.
                    result = Interlocked.CompareExchange(ref instance, created, null) ?? created;
                }
                return result;
            }
        }
        #endregion
        /// <summary>
        /// A single shared array, reused by both the above and the below comment templates.
        /// </summary>
        internal static PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

        static AstTemplate aboveCommentsTemplate =
            Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);

        static AstTemplate belowCommentsTemplate =
            Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);

        static AstTemplate leftCommentsTemplate =
            Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);

        static AstTemplate rightCommentsTemplate =
            Template.NewSlot(null, new[] { PrintOp.OptSpace }, null, null, null, new[] { PrintOp.OptSpace }, null);

        public override string Language { get { return "Sparkscript"; } }

        /// <summary>
        /// Runs per context and only assigns references, so all contexts share the same four static
        /// templates.
        /// </summary>
        protected override void SetupContext(PrettyPrinterContext ctx)
        {
            ctx.AboveCommentsTemplate = aboveCommentsTemplate;
            ctx.LeftCommentsTemplate = leftCommentsTemplate;
            ctx.RightCommentsTemplate = rightCommentsTemplate;
            ctx.BelowCommentsTemplate = belowCommentsTemplate;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        SparksPrettyPrinter() : base(null) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        internal static void Reset()
        {
            // When no printer has been created yet, there is nothing to reset, and no instance is
            // created.
            if (instance != null)
                instance.ResetSetup();
        }

        /// <summary>
        /// Reading this field during static initialization triggers SparksLanguageServices' static
        /// initialization before the printer's statics are used.
        /// </summary>
        static Zenletia.Common.Nil InitToken = Snowflake.CodeModeling.Spark.Script.AST.SparksLanguageServices.InitToken;
    }

    /// <summary>
    /// Supplies pretty-printer delegates for Sparks nodes through the generic Sparks delegate
    /// provider, typed on PrettyPrinterContext.
    /// </summary>
    public class SparksPrettyPrinterDelegateProvider : SparksDelegateProvider<PrettyPrinterContext>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        public SparksPrettyPrinterDelegateProvider() : base() { }
    }
}
