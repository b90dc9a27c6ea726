/*
 * Turns the conversion context's variable definitions and the SSIS project parameters into an
 * indented JSON document. The document has a package section, plus a project section when project
 * parameters exist. Each section maps a definition's ConstantReference to an entry holding the
 * value, data type, parameter flag and source value. The stored value and source path are taken
 * from the result of WindowsPathStageBinder.Rewrite rather than from the definition itself.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Newtonsoft.Json;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables
{
    [Export("SsisToDbt", typeof(ITaskConfigJsonGenerator))]
    public class SsisTaskConfigJsonGenerator : ITaskConfigJsonGenerator
    {
        private readonly ISsisProjectParameterService ssisProjectParameterService;

        [ImportingConstructor]
        public SsisTaskConfigJsonGenerator(ISsisProjectParameterService ssisProjectParameterService)
        {
            this.ssisProjectParameterService = ssisProjectParameterService;
        }

        public string BuildConfigJson(IOrchestrationConversionContext context)
        {
            // Definitions in the Project namespace are left out here, because project parameters
            // are fetched separately from the parameter service below.
            var packageVariables = context.AllDefinitions
                .Where(v => v.Namespace != "Project")
                .ToList();

            var projectParameters = ssisProjectParameterService
                .ParametersForProjectPath(context.CurrentFilePath)
                .ToList();

            // Returning null rather than an empty object tells the caller there is nothing to
            // configure.
            if (packageVariables.Count == 0 && projectParameters.Count == 0)
            {
                return null;
            }

            // The package entries are copied into a SortedDictionary so their keys serialize in
            // sorted order. The package key is always written; for example, with no package
            // variables and two project parameters, the output is an empty package object plus a
            // two-entry project section.
            var packageConfigSection = new SortedDictionary<string, VariableConfigEntry>(
                BuildVariableConfigSection(packageVariables));

            var configuration = new Dictionary<string, object>
            {
                ["package"] = packageConfigSection
            };

            if (projectParameters.Count > 0)
            {
                configuration["project"] = BuildVariableConfigSection(projectParameters);
            }

            return JsonConvert.SerializeObject(configuration, Formatting.Indented);
        }

        private static Dictionary<string, VariableConfigEntry> BuildVariableConfigSection(
            List<EtlVariableDefinition> variables)
        {
            // The rewrite result is indexed by each definition to get the value and original path,
            // so every definition passed in needs an entry there.
            var rewritten = WindowsPathStageBinder.Rewrite(variables);

            // ToDictionary throws if two definitions share the same ConstantReference.
            return variables.ToDictionary(
                v => v.ConstantReference,
                v => new VariableConfigEntry
                {
                    Value = rewritten[v].Value,
                    Type = v.DataType,
                    IsParameter = v.IsParameter,
                    SourceValue = rewritten[v].OriginalPath
                });
        }
    }
}
