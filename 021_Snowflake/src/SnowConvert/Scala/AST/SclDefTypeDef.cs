/*
 * Name and type-name queries on this definition node come from its TypeDef member, while its name
 * list stays empty.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
	// Type aliases
	public partial class SclDefTypeDef
	: SclDef
	{
		/// <summary>
		/// Returns a new empty array on each call instead of asking TypeDef.
		/// </summary>
		public override string[] GetNames() => new string[0];
		public override string GetName() => TypeDef.GetName();
		public override string GetTypeName() => TypeDef.GetTypeName();
	}
}
