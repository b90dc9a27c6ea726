/*
 * Supplies the pretty printer's template reader with a table that groups InfPc node type ids under
 * base type names. Setup builds a dictionary from string keys to int arrays drawn from
 * InfPcConstants and hands it back through the protected override.
 */
using Zenletia.Common.Tools.PrettyPrinter;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Excluded from coverage measurement; the class adds nothing beyond the data returned by
    /// Setup.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InfPcTemplateReader : TemplateReader
    {
        /// <summary>
        /// Builds a new dictionary and new arrays on each call, so changing a returned table has no
        /// effect on later calls.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            // The collection initializer calls Add per entry, so a second entry with an existing
            // key throws ArgumentException when Setup runs. Ids need not be unique across lists:
            // InstanceElement, SourceElement, Target and Transformation sit under both
            // BasePipelineElement and Compound.
            var result=new Dictionary<string, int[]>()
            {
				{ "BasePipelineElement", new int[] { InfPcConstants.InstanceElement, InfPcConstants.SourceElement, InfPcConstants.Target, InfPcConstants.Transformation } },
				{ "Atom", new int[] { InfPcConstants.Ident, InfPcConstants.Keyword, InfPcConstants.LiteralValue } },
				{ "Compound", new int[] { InfPcConstants.Attribute, InfPcConstants.Config, InfPcConstants.ConfigReference, InfPcConstants.ConnectionReference, InfPcConstants.Connector, InfPcConstants.ConWfRunInfo, InfPcConstants.Custom, InfPcConstants.DailyFrequency, InfPcConstants.EndOptions, InfPcConstants.ErpSrcInfo, InfPcConstants.ExprMacro, InfPcConstants.FieldDependency, InfPcConstants.Filter, InfPcConstants.FlatFile, InfPcConstants.Folder, InfPcConstants.Group, InfPcConstants.HashKey, InfPcConstants.InitProp, InfPcConstants.InstanceElement, InfPcConstants.KeyRange, InfPcConstants.Literal, InfPcConstants.MacroArgument, InfPcConstants.MapDependency, InfPcConstants.Mapping, InfPcConstants.MappingVariable, InfPcConstants.Mapplet, InfPcConstants.MetadataExtension, InfPcConstants.NamedElement, InfPcConstants.NameValuePair, InfPcConstants.Partition, InfPcConstants.Powrmart, InfPcConstants.Recurring, InfPcConstants.Repeat, InfPcConstants.Repository, InfPcConstants.ResourceReference, InfPcConstants.ScheduleInfo, InfPcConstants.ScheduleOptions, InfPcConstants.Scheduler, InfPcConstants.SeblJoin, InfPcConstants.SeblLink, InfPcConstants.SeblMvLink, InfPcConstants.SeblMvLinkRel, InfPcConstants.SeblSrcInfo, InfPcConstants.Session, InfPcConstants.SessionComponent, InfPcConstants.SessionExtension, InfPcConstants.SessTransformationGroup, InfPcConstants.SessTransformationInst, InfPcConstants.Shortcut, InfPcConstants.SourceElement, InfPcConstants.SourceField, InfPcConstants.StartOptions, InfPcConstants.Target, InfPcConstants.TargetField, InfPcConstants.TargetIndex, InfPcConstants.TargetLoadOrder, InfPcConstants.Task, InfPcConstants.TaskInstance, InfPcConstants.Timer, InfPcConstants.Transformation, InfPcConstants.TransformField, InfPcConstants.TransformFieldAttrDef, InfPcConstants.TransformResourceRef, InfPcConstants.ValuePair, InfPcConstants.Workflow, InfPcConstants.WorkflowEvent, InfPcConstants.WorkflowLink, InfPcConstants.WorkflowVariable, InfPcConstants.Worklet, InfPcConstants.XmlInfo, InfPcConstants.XmlText, InfPcConstants.ErpInfo, InfPcConstants.SapCodeBlock, InfPcConstants.SapFuncInstanceParam, InfPcConstants.SapFuncInstanceParamFld, InfPcConstants.SapFuncParam, InfPcConstants.SapFunction, InfPcConstants.SapFunctionInstance, InfPcConstants.SapOutputPort, InfPcConstants.SapProgram, InfPcConstants.SapProgramFlowObject, InfPcConstants.SapStructure, InfPcConstants.SapStructureField, InfPcConstants.SapTableInstanceParam, InfPcConstants.SapTableParam, InfPcConstants.SapVariable } },
            };
            // Ids within each array keep the order written in the initializer.
            return result;
        }
    }
}
