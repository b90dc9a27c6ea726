/*
 * Supplies the Python pretty printer and exports it through MEF under the common PrettyPrinter
 * type. It answers the base printer's layout questions: statements start lines and blocks or class
 * bodies indent their children. It installs four comment templates on the context it is given. A
 * lazily created shared instance serves callers, and a helper prints one node straight to a
 * string.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Python.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.Tools.PrettyPrinter
{
	[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
	public class PyPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
	{
		public override string Language
		{
			get { return "Py"; }
		}

		protected override bool KeepsLayout => true;

		// A return's value list (PyStarExprs, a small statement by kind) stays on the return's line.
		protected override bool StartsLine(Zenletia.Common.AST.ICompound node) => node is PyStat and not PyStarExprs;

		/// <summary>
		/// Returns true only for PyBlock and PyClassBody, so any other compound, statements
		/// included, stays at its parent's indentation.
		/// </summary>
		protected override bool IndentsChildren(Zenletia.Common.AST.ICompound node) => node is PyBlock or PyClassBody;

		/// <summary>
		/// Returns a pretty string representation of the specified expression with the default pretty printer's options
		/// </summary>
		/// <param name="expr">The expression to print</param>
		/// <returns>A pretty string representation of the specified expression with the default pretty printer's options</returns>
		public string PrintToStringWithDefaults(IPyCompound expr)
		{
			System.IO.StringWriter result = new System.IO.StringWriter();
			// Uses PrettyPrinterOptions.Spaced(4, 4) and passes null and default for the two
			// remaining arguments, so callers need no options of their own.
			this.Print(expr, result, PrettyPrinterOptions.Spaced(4, 4), null, default);
			result.Flush();
			return result.ToString();
		}

		protected override void SetupContext(PrettyPrinterContext ctx)
		{
			// The above and below comment templates use optional line breaks, and the left and
			// right ones use optional spaces.
			ctx.AboveCommentsTemplate = AboveCommentsTemplate;
			ctx.LeftCommentsTemplate = LeftCommentsTemplate;
			ctx.RightCommentsTemplate = RightCommentsTemplate;
			ctx.BelowCommentsTemplate = BelowCommentsTemplate;
		}

		/// <summary>
		/// One array is shared by the above and below comment templates.
		/// </summary>
		internal static readonly PrintOp[] OptNewLineOp = { PrintOp.OptNewLine };

		static readonly AstTemplate AboveCommentsTemplate =
			Template.NewSlot(null, null, OptNewLineOp, null, null, OptNewLineOp, null);

		static readonly AstTemplate BelowCommentsTemplate =
			Template.NewSlot(null, OptNewLineOp, null, null, null, OptNewLineOp, null);

		static readonly AstTemplate LeftCommentsTemplate =
			Template.NewSlot(null, null, new[] { PrintOp.OptSpace }, null, null, new[] { PrintOp.OptSpace }, null);

		static readonly AstTemplate RightCommentsTemplate =
			Template.NewSlot(null, null, null, null, null, new[] { PrintOp.OptSpace }, null);

		static readonly Nil InitToken = PyLanguageServices.InitToken;

		static PyPrettyPrinter instance;

		[ExcludeFromCodeCoverage]
		public static PyPrettyPrinter Instance
		{
			get
			{
				// Reads the field once, so a null check and the return act on the same value.
				PyPrettyPrinter result = instance;
				if (result is null)
				{
					PyPrettyPrinter created = new PyPrettyPrinter();
					// If two threads race, CompareExchange publishes only the first printer; the
					// loser gets the stored one and drops its own, so all callers share one
					// object.
					result = System.Threading.Interlocked.CompareExchange(ref instance, created, null) ?? created;
				}
				return result;
			}
		}

		[ExcludeFromCodeCoverage]
		private PyPrettyPrinter(): base(null)
		{
		}

		[ExcludeFromCodeCoverage]
		internal static void Reset()
		{
			// Does nothing if Instance was never read, so Reset never creates a printer.
			if (!(instance is null))
			{
				instance.ResetSetup();
			}
		}
	}
}
