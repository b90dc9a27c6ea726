/*
 * Collects Python-side (Py*) and Scala-side (Scl*) AST delegates into four rule groups (package,
 * type, function and field) and hands them to the base LoadMappingsTask under the label
 * "Spark->Snowpark". Each delegate is created once as a readonly field, and the same instance is
 * returned from every group that lists it, so one object can serve several groups. For example,
 * importNameMapping and importFromDotNameMapping appear in all four groups, while typeHintMapping
 * appears only in the type group.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Functions;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Imports;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Types;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Variables;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions.Operators;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Imports;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Types;
using Snowflake.SnowConvert.SparkCommon.Tasks.LoadMappings;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <inheritdoc />
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class PySclLoadMappingsTask
  : LoadMappingsTask
{
  /// <summary>
  /// This delegate and the next one are the only ones listed in all four rule groups (package,
  /// type, function and field).
  /// </summary>
  private readonly IExtensibleAstDelegate importNameMapping = new PyImportNameMapping();
  private readonly IExtensibleAstDelegate importFromDotNameMapping = new PyImportFromDotNameMapping();
  /// <summary>
  /// Listed only in GetTypeRules.
  /// </summary>
  private readonly IExtensibleAstDelegate typeHintMapping = new PyTypeHintMapping();
  /// <summary>
  /// Shared by the package, type and field groups, but not by the function group.
  /// </summary>
  private readonly IExtensibleAstDelegate atomNameMapping = new PyAtomNameMapping();
  /// <summary>
  /// Shared by the package, function and field groups, but not by the type group.
  /// </summary>
  private readonly IExtensibleAstDelegate tailDotNameMapping = new PyTailDotNameMapping();
  /// <summary>
  /// Used by the function and field groups only.
  /// </summary>
  private readonly IExtensibleAstDelegate funcCallMapping = new PyFuncCallMapping();

  /// <summary>
  /// This delegate and the three import replacers after it are listed only in GetPackageRules.
  /// </summary>
  private readonly IExtensibleAstDelegate importExprIdReplacer = new SclImportExprIdReplacer();
  private readonly IExtensibleAstDelegate importExprSelectorReplacer = new SclImportExprSelectorReplacer();
  private readonly IExtensibleAstDelegate importExprUnderscoreReplacer = new SclImportExprUnderscoreReplacer();
  private readonly IExtensibleAstDelegate importSelectorReplacer = new SclImportSelectorReplacer();
  /// <summary>
  /// The only Scala-side delegate in GetTypeRules.
  /// </summary>
  private readonly IExtensibleAstDelegate simpleTypeStableIdReplacer = new SclSimpleTypeStableIdReplacer();
  /// <summary>
  /// This delegate and the other replacers declared down to tailCallFunctionReplacer are listed
  /// only in GetFunctionRules.
  /// </summary>
  private readonly IExtensibleAstDelegate binaryExprReplacer = new SclBinaryExprReplacer();
  private readonly IExtensibleAstDelegate tailExprDotIdReplacer = new SclTailExprDotIdReplacer();
  private readonly IExtensibleAstDelegate path1IdReplacer = new SclPath1IdReplacer();
  private readonly IExtensibleAstDelegate pathReplacer = new SclPathReplacer();
  private readonly IExtensibleAstDelegate tailCallFunctionReplacer = new SclTailCallFunctionReplacer();

  /// <summary>
  /// Initializes a new instance of the <see cref="PySclLoadMappingsTask"/> class.
  /// </summary>
  public PySclLoadMappingsTask() : base("Spark->Snowpark")
  {
  }

  ///<inheritDoc />
  protected override ImmutableArray<IExtensibleAstDelegate> GetPackageRules() => [
    importNameMapping,
    importFromDotNameMapping,
    atomNameMapping,
    tailDotNameMapping,
    importExprIdReplacer,
    importExprSelectorReplacer,
    importExprUnderscoreReplacer,
    importSelectorReplacer
  ];

  ///<inheritDoc />
  protected override ImmutableArray<IExtensibleAstDelegate> GetTypeRules() => [
    importNameMapping,
    importFromDotNameMapping,
    typeHintMapping,
    atomNameMapping,
    simpleTypeStableIdReplacer
  ];

  ///<inheritDoc />
  protected override ImmutableArray<IExtensibleAstDelegate> GetFunctionRules() => [
    importNameMapping,
    importFromDotNameMapping,
    tailDotNameMapping,
    funcCallMapping,
    tailCallFunctionReplacer,
    binaryExprReplacer,
    tailExprDotIdReplacer,
    path1IdReplacer,
    pathReplacer
  ];

  ///<inheritDoc />
  protected override ImmutableArray<IExtensibleAstDelegate> GetFieldRules() => [
    importNameMapping,
    importFromDotNameMapping,
    atomNameMapping,
    tailDotNameMapping,
    funcCallMapping
  ];
}
