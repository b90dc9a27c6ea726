/*
 * Exports the DsBasicExpr pretty printer and hands out one shared, lazily created instance of it.
 * Also declares a delegate provider typed to PrettyPrinterContext, which adds nothing of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Zenletia.Common.Tools.PrettyPrinter;
using System.ComponentModel.Composition;
using Snowflake.Ds.DsBasicExpr.AST;
using Snowflake.Ds.DsBasicExpr.Tools.PrettyPrinter;
namespace Snowflake.Ds.DsBasicExpr.Tools.PrettyPrinter
{
    [Export(typeof(Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter))]
    public class DsBasicExprPrettyPrinter : Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter
	{
		public override string Language => "DsBasicExpr";
        static readonly Zenletia.Common.Nil InitToken = DsBasicExprLanguageServices.InitToken;

		/// <summary>
		/// No language-specific context setup is added.
		/// </summary>
		protected override void SetupContext(PrettyPrinterContext ctx)
		{
		}
		[ExcludeFromCodeCoverage]
		private DsBasicExprPrettyPrinter() : base(null)
		{
		}

		static DsBasicExprPrettyPrinter instance;
		/// <summary>
		/// If instance is null, CompareExchange stores a new printer and returns null, so the
		/// trailing ?? reads the stored one. A thread that loses the race gets the winner's
		/// printer, and its own copy is discarded.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static DsBasicExprPrettyPrinter Instance =>
            instance ?? Interlocked.CompareExchange(ref instance, new DsBasicExprPrettyPrinter(), null) ?? instance;

		[ExcludeFromCodeCoverage]
		internal static void Reset()
		{
			// Only a printer that already exists has its setup reset; Reset never creates one.
			if(instance != null)
			{
				instance.ResetSetup();
			}
		}
    }
	public class DsBasicExprPrettyPrinterDelegateProvider : DsBasicExprDelegateProvider<PrettyPrinterContext>
    {
		[ExcludeFromCodeCoverage]
		public DsBasicExprPrettyPrinterDelegateProvider() : base()
        {
        }
    }
}
