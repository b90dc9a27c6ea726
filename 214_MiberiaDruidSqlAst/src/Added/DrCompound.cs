// Added: DrCompound, the base of the Druid compound nodes (DrFilter, DrAggregation, DrDimension,
// DrGranularity, DrPartitionedBy ...; DrConstants.Compound, DrExtent.DrCompound), is used by the first
// commit but not held by it; written from those callers in the form of the other dialects' compound
// bases (CalCompound, HvCompound).
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Miberia.Druid.Sql.Ast
{
	/// <summary>
	/// Base class of the Druid compound nodes. It is derived from <see cref="SqlCompound"/>.
	/// </summary>
	public abstract class DrCompound : SqlCompound, IDrAst
	{
		public const string NodeName = "Compound";

		/// <summary>
		/// Reading this in every constructor makes sure DrLanguageServices is initialised before any
		/// derived node exists.
		/// </summary>
		static readonly Nil InitToken = DrLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		protected DrCompound(int __filler) : base(0)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected DrCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected DrCompound(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected DrCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected DrCompound(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>Every Druid compound reports the Druid language services.</summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => DrLanguageServices.Instance;
	}
}
