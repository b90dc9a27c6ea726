/*
 * Name queries on this definition node are answered by its wrapped TmplDef member.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
	public partial class SclDefTmplDef
	: SclDef
	{
		public override string GetName() => TmplDef.GetName();
		/// <summary>
		/// Unlike the type-definition variant, this returns the wrapped member's full name list.
		/// </summary>
		public override string[] GetNames() => TmplDef.GetNames();
		public override string GetTypeName() => TmplDef.GetTypeName();
	}
}
