/*
 * Pretty printer for the Snowflake Mapping Grammar, exported to MEF under the common PrettyPrinter
 * type. It defines slot templates that wrap comments with optional new lines, and SetupContext
 * installs them into each PrettyPrinterContext. A single lazily created instance is shared, and
 * Reset clears that instance's setup without discarding it.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.SnowMapGrammar.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Snowflake.SnowConvert.SnowMapGrammar.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class SMapPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
    {
		#region Common operations

		/// <summary>
		/// One shared array holding a single optional new-line operation, reused by every template
		/// below.
		/// </summary>
		internal static readonly Zenletia.Common.Tools.PrettyPrinter.PrintOp[] OptNewLineOp = new PrintOp[] { PrintOp.OptNewLine }; 

		#endregion

		public override string Language { get { return "Snowflake Mapping Grammar"; } }

		/// <summary>
		/// The Above and Left comment templates use the same argument layout, as do the Below and
		/// Right templates.
		/// </summary>
		static readonly Zenletia.Common.Tools.PrettyPrinter.AstTemplate AboveCommentsTemplate = Zenletia.Common.Tools.PrettyPrinter.Template.NewSlot(null, null,
		    OptNewLineOp,
		    null, null,
		    OptNewLineOp,
		    null); 

		static readonly Zenletia.Common.Tools.PrettyPrinter.AstTemplate BelowCommentsTemplate = Zenletia.Common.Tools.PrettyPrinter.Template.NewSlot(null,
		    OptNewLineOp,
		    null,
		    null,
		    null,
		    OptNewLineOp,
		    null); 

		static readonly Zenletia.Common.Tools.PrettyPrinter.AstTemplate LeftCommentsTemplate = Zenletia.Common.Tools.PrettyPrinter.Template.NewSlot(null, null,
		    OptNewLineOp,
		    null, null,
		    OptNewLineOp,
		    null); 

		static readonly Zenletia.Common.Tools.PrettyPrinter.AstTemplate RightCommentsTemplate = Zenletia.Common.Tools.PrettyPrinter.Template.NewSlot(null,
		    OptNewLineOp,
		    null,
		    null,
		    null,
		    OptNewLineOp,
		    null); 

		static readonly Zenletia.Common.Tools.PrettyPrinter.AstTemplate NewLineInComments = Zenletia.Common.Tools.PrettyPrinter.Template.NewSlot(null, null,
		    null,
		    null, null,
		    OptNewLineOp,
		    null); 

		/// <summary>
		/// Each template is cast to BaseSlotTemplate when it is stored in the context.
		/// </summary>
		protected override void SetupContext(PrettyPrinterContext ctx)
		{
		    ctx.AboveCommentsTemplate = (BaseSlotTemplate)AboveCommentsTemplate;
		    ctx.LeftCommentsTemplate = (BaseSlotTemplate)LeftCommentsTemplate;
		    ctx.RightCommentsTemplate = (BaseSlotTemplate)RightCommentsTemplate;
		    ctx.BelowCommentsTemplate = (BaseSlotTemplate)BelowCommentsTemplate;
		}

		#region Language tokens

        static readonly Nil InitToken = SMapLanguageServices.InitToken;
		#endregion
		#region Singleton

    static SMapPrettyPrinter instance;

        [ExcludeFromCodeCoverage]
        SMapPrettyPrinter() : base(null)
        {
        }

        /// <summary>
        /// If two threads race, both may construct a printer, but CompareExchange keeps only the
        /// first one stored, and every caller returns that one.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public static SMapPrettyPrinter Instance
		{
			get
			{
				if (instance is null)
					Interlocked.CompareExchange(ref instance, new SMapPrettyPrinter(), null);
				return instance;
			}
		}
		
        /// <summary>
        /// Does nothing when no instance has been created yet.
        /// </summary>
        [ExcludeFromCodeCoverage]
			internal static void Reset()
		{
			if (instance != null)
				instance.ResetSetup();
		}

		#endregion
	}
}
