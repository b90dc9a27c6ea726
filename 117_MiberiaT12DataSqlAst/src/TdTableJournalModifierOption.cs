using System.Linq;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Abstract base for journal modifier options; its only job beyond SqlCompound is to run the
	/// dialect's static initialization.
	/// </summary>
	public abstract class TdTableJournalModifierOption : SqlCompound, IT12DataAst
	{
		#region Non-Node Members
		public const string NodeName = "TableJournalModifierOption";

		/// <summary>
		/// This field exists only so constructors can read it, which forces the static constructor
		/// to run before any instance exists.
		/// </summary>
		private static readonly Nil InitToken;

		[ExcludeFromCodeCoverage]
		protected TdTableJournalModifierOption(int __filler)
		: base(0)
		{
			// Ensure that the static constructor is run since it is required to initialize factories
			var t = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdTableJournalModifierOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			// Ensure that the static constructor is run since it is required to initialize factories
			var t = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdTableJournalModifierOption(Sequence<PlainAtom> text)
			: base(text)
		{
			// Ensure that the static constructor is run since it is required to initialize factories
			var t = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TdTableJournalModifierOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			// Ensure that the static constructor is run since it is required to initialize factories
			var t = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdTableJournalModifierOption(PlainAtom node)
			: base(node)
		{
			// Ensure that the static constructor is run since it is required to initialize factories
			var t = InitToken;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				// Every journal modifier node reports the dialect's shared language services.
				return TdLanguageServices.Instance;
			}
		}

		#endregion Non-Node Members
		#region Static Constructors

		/// <summary>
		/// Reading TdLanguageServices.InitToken runs that type's static initialization, so the
		/// factories are set up before any node is built.
		/// </summary>
		static TdTableJournalModifierOption()
		{
			// Cache a reference to the initialization token in order to avoid the static constructor from being triggered again.
			InitToken = TdLanguageServices.InitToken;
		}

		#endregion Static constructors
	}
}
