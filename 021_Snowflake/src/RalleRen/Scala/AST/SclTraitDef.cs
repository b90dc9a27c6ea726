/*
 * Models a Scala trait definition, exposing its name and the name of its optional template.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST;

public partial class SclTraitDef : SclCompound {

	public readonly SclIdent Id;
	public readonly Option<SclTypeParamClause> TypeParamClause;
	public readonly Option<SclTraitTemplateOpt> TraitTemplateOpt;

	/// <summary>
	/// A missing clause gives null, which concatenates as empty, leaving only the identifier's
	/// name.
	/// </summary>
	public override string GetName() => Id.GetName() + TypeParamClause.Value?.GetName();

	public string[] GetNames() => [GetName()];

	public string GetTypeName() => TraitTemplateOpt.Value?.GetName();

}
