/*
 * Supplies the Python-to-Snowflake mapping rules as four rule sets (package, type, function and
 * field) built from six mapping delegates. The base LoadMappingsTask is given the label
 * "SparkSql->Snow" and asks for each set through the overridden getters. Each of the four sets
 * begins with the same two import mappings and then adds the mappings suited to its kind of
 * symbol.
 */
using Zenletia.Common.Tools.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Functions;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Imports;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Types;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Variables;
using Snowflake.SnowConvert.SparkCommon.Tasks.LoadMappings;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

[ExcludeFromCodeCoverage]
public class PyLoadMappingsTask : LoadMappingsTask
{
    /// <summary>
    /// Each delegate is created once per task instance. The same object is then placed in several
    /// rule sets, so any state it holds is shared across those sets.
    /// </summary>
    private readonly IExtensibleAstDelegate importNameMapping = new PyImportNameMapping();
    private readonly IExtensibleAstDelegate importFromDotNameMapping = new PyImportFromDotNameMapping();
    private readonly IExtensibleAstDelegate typeHintMapping = new PyTypeHintMapping();
    private readonly IExtensibleAstDelegate atomNameMapping = new PyAtomNameMapping();
    private readonly IExtensibleAstDelegate tailDotNameMapping = new PyTailDotNameMapping();
    private readonly IExtensibleAstDelegate funcCallMapping = new PyFuncCallMapping();

    /// <summary>
    /// The label is passed unchanged to the base class, which receives no other configuration.
    /// </summary>
    public PyLoadMappingsTask() : base("SparkSql->Snow") { }

    protected override ImmutableArray<IExtensibleAstDelegate> GetPackageRules()
    {
        // Package rules combine the import mappings with atom-name and tail-dot-name mappings; the
        // call and type-hint mappings are not included.
        return ImmutableArray.Create<IExtensibleAstDelegate>(importNameMapping,
                importFromDotNameMapping,
                atomNameMapping,
                tailDotNameMapping);
    }

    protected override ImmutableArray<IExtensibleAstDelegate> GetTypeRules()
    {
        // This is the only set that includes typeHintMapping; tailDotNameMapping and
        // funcCallMapping are left out.
        return ImmutableArray.Create<IExtensibleAstDelegate>(importNameMapping,
                importFromDotNameMapping,
                typeHintMapping,
                atomNameMapping);
    }

    protected override ImmutableArray<IExtensibleAstDelegate> GetFunctionRules()
    {
        // Function rules add funcCallMapping after the dotted-tail mapping and leave out
        // atomNameMapping.
        return ImmutableArray.Create<IExtensibleAstDelegate>(importNameMapping,
                importFromDotNameMapping,
                tailDotNameMapping,
                funcCallMapping);
    }

    protected override ImmutableArray<IExtensibleAstDelegate> GetFieldRules()
    {
        // With five delegates this is the largest set: every mapping except typeHintMapping.
        return ImmutableArray.Create<IExtensibleAstDelegate>(importNameMapping,
                importFromDotNameMapping,
                atomNameMapping,
                tailDotNameMapping,
                funcCallMapping);
    }
}
