/*
 * Supplies the SysScript pretty printer as a single shared instance, created on first read of
 * Instance and exported through MEF as a PrettyPrinter. SetupContext gives every context the same
 * four static comment templates: optional new lines for comments above and below a node, and
 * optional spaces for those left and right of it. Reset redoes setup on an instance that already
 * exists.
 */
using Zenletia.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Sybase.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Miberia.Sybase.Script.Tools.PrettyPrinter;

[Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
[SuppressMessage("Usage", "CA2214:DoNotOverrideVirtualMethodsFromBaseClass",
	Justification = "This is an implementation of the singleton pattern.")]
public class SysPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
{
	static internal readonly PrintOp[] OptNewLineOp = 

		[PrintOp.OptNewLine];
	/// <summary>
	/// The below template differs from this one only by moving the first OptNewLineOp from the
	/// third argument to the second; the left and right templates repeat this pattern with
	/// OptSpace.
	/// </summary>
	static readonly AstTemplate aboveCommentsTemplate = Template.NewSlot(
null, null, OptNewLineOp, null, null, OptNewLineOp, null);
	static readonly AstTemplate belowCommentsTemplate = Template.NewSlot(
null, OptNewLineOp, null, null, null, OptNewLineOp, null);
	static readonly AstTemplate leftCommentsTemplate = Template.NewSlot(
null, null, [PrintOp.OptSpace], null, null, [PrintOp.OptSpace], null);
	static readonly AstTemplate rightCommentsTemplate = Template.NewSlot(
null, [PrintOp.OptSpace], null, null, null, [PrintOp.OptSpace], null);
	static readonly Nil InitToken = SysLanguageServices.InitToken;



	public override string Language
	{
		get { return "SysScript"; }
	}

	protected override void SetupContext(PrettyPrinterContext ctx)
	{
		ctx.AboveCommentsTemplate = aboveCommentsTemplate;
		ctx.LeftCommentsTemplate = leftCommentsTemplate;
		ctx.RightCommentsTemplate = rightCommentsTemplate;
		ctx.BelowCommentsTemplate = belowCommentsTemplate;
	}

	[ExcludeFromCodeCoverage]
	private SysPrettyPrinter() : base(null)
	{
	}

	static SysPrettyPrinter instance;

	[ExcludeFromCodeCoverage]
	[SuppressMessage("Usage", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
	public static SysPrettyPrinter Instance
	{
		get
		{
			var result = instance;
			if (result is null)
			{
				var created = new SysPrettyPrinter();
				// CompareExchange stores created only while instance is still null and returns the
				// earlier value. A thread that loses the race gets the winner's object and drops
				// its own, so every caller shares one printer.
				result = Interlocked.CompareExchange(ref instance, created, null) ?? created;
			}
			return result;
		}
	}

	[ExcludeFromCodeCoverage]
	internal static void Reset()
	{
		instance?.ResetSetup();
	}
}

/// <summary>Pretty printer delegate provider for T-SQL scripts.</summary>
public class SysPrettyPrinterDelegateProvider : SysDelegateProvider<PrettyPrinterContext>
{
	[ExcludeFromCodeCoverage]
	[SuppressMessage("Usage", "CA1062:Validate arguments of public methods")]
	public SysPrettyPrinterDelegateProvider()
	{
	}
}
