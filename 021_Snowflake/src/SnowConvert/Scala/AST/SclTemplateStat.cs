/*
 * Serves as the abstract base for statement nodes that can sit in a template body's statement
 * sequence. It adds no members and only forwards each constructor form to SclCompound, so
 * subclasses such as SclTemplateStatDcl can chain through it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;


namespace Snowflake.SnowConvert.Scala.AST{
	public abstract class SclTemplateStat: SclCompound
	{
		/// <summary>
		/// Name of the corresponding AST node
		/// </summary>
		public new const string NodeName = "TemplateStat";

		[ExcludeFromCodeCoverage]
		protected SclTemplateStat(int __filler)
		:base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclTemplateStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		:base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclTemplateStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		:base(text)
		{
		}

		/// <summary>
		/// This overload always flags the node as an error by passing isError true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclTemplateStat(ref Zenletia.Common.AST.LocationInfo locationInfo)
		:base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclTemplateStat(Zenletia.Common.AST.PlainAtom node)
		:base(node)
		{
		}
	}
}
