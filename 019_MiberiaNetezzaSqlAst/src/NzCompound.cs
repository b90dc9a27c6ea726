/*
 * Abstract base for the Netezza compound AST nodes. Every constructor forwards to SqlCompound and
 * then reads InitToken, and Services returns the NzLanguageServices instance. Copying that
 * service's token at type start-up makes NzLanguageServices initialize before any node of this
 * kind is built.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Constants = Miberia.Netezza.Sql.Ast.NzConstants;

namespace Miberia.Netezza.Sql.Ast
{
	/// <summary>
	/// Compound root class. 
	/// <para>
	/// Inherited members from <see cref="SqlCompound"/>:
	/// </para>
	/// <inheritdoc cref="SqlCompound" path="/node()"/>
	/// </summary>
	public abstract class NzCompound : SqlCompound, INzCompound
	{
		public const string NodeName = "Compound";

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzCompound(int __filler) : base(0)
		{
			Nil __test = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzCompound(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		    Nil __test = InitToken;
		}
		
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzCompound(Sequence<PlainAtom> text)
			: base(text)
		{
		    Nil __test = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzCompound(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		    // This overload passes true for isError, so it always builds an error node for the
		    // given location.
		    Nil __test = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzCompound(PlainAtom node)
			: base(node)
		{
		    Nil __test = InitToken;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => NzLanguageServices.Instance;

		static readonly Nil InitToken;

		/// <summary>
		/// Reading NzLanguageServices.InitToken here runs that type's initialization first.
		/// </summary>
		static NzCompound()
		{
			InitToken = NzLanguageServices.InitToken;
		}
	}
}
