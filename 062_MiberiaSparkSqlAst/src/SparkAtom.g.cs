using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
	#region Zenletia emitter

	/// <summary>
	/// Base for all atoms of this dialect, built on the HvAtom hierarchy.
	/// </summary>
	public abstract class SparkAtom : HvAtom, ISparkAtom
	{
		private static readonly Nil InitToken;
		/// <summary>
		/// Reading InitToken forces SparkLanguageServices to initialize before any atom of this
		/// dialect exists.
		/// </summary>
		static SparkAtom () {
			InitToken = SparkLanguageServices.InitToken;
		}

		#region Zenletia emitter constructors

		#region Parameterless constructor
		/// <summary>
		/// NOT for public use. 
		/// Provided to help Serialization framework.
		/// </summary>
		protected SparkAtom() { }
		#endregion
		#region EmitterConstructor
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Zenletia.Gold.Compliance", "GCM021:DeclareAsProductionCode", Justification = "Used by parent classes' emitter constructors.")]
		protected SparkAtom(int kind, ref EmitMetadata md)
			: base(kind, ref md)
		{ }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Zenletia.Gold.Compliance", "GCM021:DeclareAsProductionCode", Justification = "Called by Token-using constructors.")]
		protected SparkAtom(string text, int kind, ref EmitMetadata md)
			: base(text, kind, ref md)
		{ }

		/// <summary>
		/// Parser path, which carries source metadata instead of emit metadata.
		/// </summary>
		protected SparkAtom(string text, int kind, ref AtomMetadata md)
			: base(text, kind, ref md)
		{ }
		#endregion
		#endregion
	}
	#endregion
}
