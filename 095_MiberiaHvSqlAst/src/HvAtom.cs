// Added: the first commit uses this class (the Hive keyword nodes, HvConstants.Atom, the delegate
// provider, and 062's SparkAtom derives from it) but does not hold it; written from its callers, in the
// form of the other atom bases (SqlAtom, SparkAtom).
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// Base for all atoms of this dialect, built on the SqlAtom hierarchy.
	/// </summary>
	public abstract class HvAtom : SqlAtom, IHvAst
	{
		private static readonly Nil InitToken;

		/// <summary>
		/// Reading InitToken forces HvLanguageServices to initialize before any atom of this dialect
		/// exists.
		/// </summary>
		static HvAtom()
		{
			InitToken = HvLanguageServices.InitToken;
		}

		/// <summary>
		/// For the serializer, which fills in kind and text afterwards.
		/// </summary>
		protected HvAtom()
		{
		}

		protected HvAtom(int kind, ref EmitMetadata md)
			: base(kind, ref md)
		{
		}

		protected HvAtom(string text, int kind, ref EmitMetadata md)
			: base(text, kind, ref md)
		{
		}

		/// <summary>
		/// Parser path, which carries source metadata instead of emit metadata.
		/// </summary>
		protected HvAtom(string text, int kind, ref AtomMetadata md)
			: base(text, kind, ref md)
		{
		}
	}
}
