/*
 * Holds a trait's parent types separated by with, and returns each annotated type's name in
 * sequence order.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Snowflake.SnowConvert.Scala.AST;

public partial class SclTraitParents : SclCompound {

	public readonly Sequence<SclAnnotType, SclWith> AnnotTypes;

	public string[] GetNames() => AnnotTypes.Select(a => a.GetName()).ToArray();



}
