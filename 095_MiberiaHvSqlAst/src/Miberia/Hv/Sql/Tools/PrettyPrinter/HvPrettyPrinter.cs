/*
 * Supplies the Hv SQL pretty printer as one shared instance exported for composition; its setup
 * installs four comment-placement templates into each printing context.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Hv.Sql.Ast;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

using Atom = Zenletia.Common.AST.Atom;
using IToken = Zenletia.Common.Nil;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Location = Zenletia.Common.AST.Location;

namespace Miberia.Hv.Sql.Tools.PrettyPrinter
{
	[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
	public class HvPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
	{
		#region Static initialization

		internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

		/// <summary>
		/// The above and below templates differ only in where the first optional-newline operation
		/// sits; the left and right templates repeat that pattern with optional spaces.
		/// </summary>
		private static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(
			null,
			null,
			OptNewLineOp,
			null,
			null,
			OptNewLineOp,
			null);

		private static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(
			null,
			OptNewLineOp,
			null,
			null,
			null,
			OptNewLineOp,
			null);

		private static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(
			null,
			null,
			new[] { PrintOp.OptSpace },
			null,
			null,
			new[] { PrintOp.OptSpace },
			null);

		private static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(
			null,
			new[] { PrintOp.OptSpace },
			null,
			null,
			null,
			new[] { PrintOp.OptSpace },
			null);

		private static readonly IToken InitToken = HvLanguageServices.InitToken;

		#endregion

		#region Instance implementation

		public override string Language => "HvSQL";

		protected override void SetupContext(PrettyPrinterContext ctx)
		{
			ctx.AboveCommentsTemplate = aboveCommentsTemplate;
			ctx.LeftCommentsTemplate = leftCommentsTemplate;
			ctx.RightCommentsTemplate = rightCommentsTemplate;
			ctx.BelowCommentsTemplate = belowCommentsTemplate;
		}

		[ExcludeFromCodeCoverage]
		private HvPrettyPrinter()
		{ }

		private static HvPrettyPrinter instance;
		/// <summary>
		/// A caller that finds no instance tries to install a new one. CompareExchange returns the
		/// earlier value, or null when this call won, and the trailing ?? then reads the installed
		/// one, so callers that race all get the same object.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static HvPrettyPrinter Instance
			=> instance ?? Interlocked.CompareExchange(
				ref instance,
				new HvPrettyPrinter(),
				null) ?? instance;

		/// <summary>
		/// Does nothing before the first access to Instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal static void Reset()
		{
			if (instance != null)
				instance.ResetSetup();
		}

		#endregion
	}


	public class HvPrettyPrinterDelegateProvider : HvDelegateProvider<PrettyPrinterContext>
	{
		[ExcludeFromCodeCoverage]
		public HvPrettyPrinterDelegateProvider()
		{ }
	}
}
