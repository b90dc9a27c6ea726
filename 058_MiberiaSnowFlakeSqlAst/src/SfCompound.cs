/*
 * Abstract base for Snowflake compound nodes. It hands every kind of construction (plain, located
 * error, raw-text error, block) straight to SqlCompound and reports SfLanguageServices.Instance as
 * the services of each derived node. Every constructor reads InitToken, so the static constructor
 * below has run before any node is built.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	public abstract class SfCompound
		: SqlCompound, ISfAst, ISfCompound
	{
		[ExcludeFromCodeCoverage]
		protected SfCompound(int __filler)
			: base(0)
		{ _ = InitToken; }

		#region Error SfCompound
		[ExcludeFromCodeCoverage]
		protected SfCompound(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }
		#endregion

		#region CreateErrorNode
		[ExcludeFromCodeCoverage]
		protected SfCompound(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected SfCompound(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ _ = InitToken; }
		#endregion

		#region Block
		[ExcludeFromCodeCoverage]
		protected SfCompound(PlainAtom node)
			: base(node)
		{ _ = InitToken; }
		#endregion

		public const string NodeName = "Compound";

		private static readonly Nil InitToken;

		/// <summary>
		/// Copying SfLanguageServices.InitToken here makes SfLanguageServices run its own type
		/// initialization before the first node of a derived type exists.
		/// </summary>
		static SfCompound()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		#region Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
			=> SfLanguageServices.Instance;
		#endregion
	}
}
