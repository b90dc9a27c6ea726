/*
 * Publishes a tagged code for each node kind in InfPcConstants, under the same field names, by
 * OR-ing ExtentMask into that kind's value. Because ExtentMask is 0x0000, every OR leaves the
 * value unchanged and each tagged code equals the plain one. For example, Mapping is 0 | 23 = 23.
 * The fields read InfPcConstants' public static readonly fields, so their values are worked out
 * when this class is initialized at run time and follow any renumbering there without recompiling
 * code that reads them.
 */
namespace Snowflake.SnowConvert.InfPc.AST
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Keeps the class out of code coverage measurement; it contains declarations only.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class InfPcTaggedConstants
	{
		/// <summary>The name of the language and the prefix of its node names (InfPcLanguageServices reads it).</summary>
		public const string InfPc = "InfPc";

		/// <summary>
		/// Each initializer reads the matching InfPcConstants field, which first runs that class's
		/// static initialization so the value is set before the OR. ExtentMask is declared at the
		/// bottom, but because it is const its value is substituted into these expressions at
		/// compile time, so its position does not affect the results.
		/// </summary>
		public static readonly int Attribute = (ExtentMask | InfPcConstants.Attribute);
		public static readonly int Config = (ExtentMask | InfPcConstants.Config);
		public static readonly int ConfigReference = (ExtentMask | InfPcConstants.ConfigReference);
		public static readonly int ConnectionReference = (ExtentMask | InfPcConstants.ConnectionReference);
		public static readonly int Connector = (ExtentMask | InfPcConstants.Connector);
		public static readonly int ConWfRunInfo = (ExtentMask | InfPcConstants.ConWfRunInfo);
		public static readonly int Custom = (ExtentMask | InfPcConstants.Custom);
		public static readonly int DailyFrequency = (ExtentMask | InfPcConstants.DailyFrequency);
		public static readonly int EndOptions = (ExtentMask | InfPcConstants.EndOptions);
		public static readonly int ErpSrcInfo = (ExtentMask | InfPcConstants.ErpSrcInfo);
		public static readonly int ExprMacro = (ExtentMask | InfPcConstants.ExprMacro);
		public static readonly int FieldDependency = (ExtentMask | InfPcConstants.FieldDependency);
		public static readonly int Filter = (ExtentMask | InfPcConstants.Filter);
		public static readonly int FlatFile = (ExtentMask | InfPcConstants.FlatFile);
		public static readonly int Folder = (ExtentMask | InfPcConstants.Folder);
		public static readonly int Group = (ExtentMask | InfPcConstants.Group);
		public static readonly int HashKey = (ExtentMask | InfPcConstants.HashKey);
		public static readonly int InitProp = (ExtentMask | InfPcConstants.InitProp);
		public static readonly int InstanceElement = (ExtentMask | InfPcConstants.InstanceElement);
		public static readonly int KeyRange = (ExtentMask | InfPcConstants.KeyRange);
		public static readonly int Literal = (ExtentMask | InfPcConstants.Literal);
		public static readonly int MacroArgument = (ExtentMask | InfPcConstants.MacroArgument);
		public static readonly int MapDependency = (ExtentMask | InfPcConstants.MapDependency);
		public static readonly int Mapping = (ExtentMask | InfPcConstants.Mapping);
		public static readonly int MappingVariable = (ExtentMask | InfPcConstants.MappingVariable);
		public static readonly int Mapplet = (ExtentMask | InfPcConstants.Mapplet);
		public static readonly int MetadataExtension = (ExtentMask | InfPcConstants.MetadataExtension);
		public static readonly int NamedElement = (ExtentMask | InfPcConstants.NamedElement);
		public static readonly int NameValuePair = (ExtentMask | InfPcConstants.NameValuePair);
		public static readonly int Partition = (ExtentMask | InfPcConstants.Partition);
		public static readonly int Powrmart = (ExtentMask | InfPcConstants.Powrmart);
		public static readonly int Recurring = (ExtentMask | InfPcConstants.Recurring);
		public static readonly int Repeat = (ExtentMask | InfPcConstants.Repeat);
		public static readonly int Repository = (ExtentMask | InfPcConstants.Repository);
		public static readonly int ResourceReference = (ExtentMask | InfPcConstants.ResourceReference);
		public static readonly int ScheduleInfo = (ExtentMask | InfPcConstants.ScheduleInfo);
		public static readonly int ScheduleOptions = (ExtentMask | InfPcConstants.ScheduleOptions);
		public static readonly int Scheduler = (ExtentMask | InfPcConstants.Scheduler);
		public static readonly int SeblJoin = (ExtentMask | InfPcConstants.SeblJoin);
		public static readonly int SeblLink = (ExtentMask | InfPcConstants.SeblLink);
		public static readonly int SeblMvLink = (ExtentMask | InfPcConstants.SeblMvLink);
		public static readonly int SeblMvLinkRel = (ExtentMask | InfPcConstants.SeblMvLinkRel);
		public static readonly int SeblSrcInfo = (ExtentMask | InfPcConstants.SeblSrcInfo);
		/// <summary>
		/// Session is 0x0000 | 43 = 43, the same value as InfPcConstants.Session.
		/// </summary>
		public static readonly int Session = (ExtentMask | InfPcConstants.Session);
		public static readonly int SessionComponent = (ExtentMask | InfPcConstants.SessionComponent);
		public static readonly int SessionExtension = (ExtentMask | InfPcConstants.SessionExtension);
		public static readonly int SessTransformationGroup = (ExtentMask | InfPcConstants.SessTransformationGroup);
		public static readonly int SessTransformationInst = (ExtentMask | InfPcConstants.SessTransformationInst);
		public static readonly int Shortcut = (ExtentMask | InfPcConstants.Shortcut);
		public static readonly int SourceElement = (ExtentMask | InfPcConstants.SourceElement);
		public static readonly int SourceField = (ExtentMask | InfPcConstants.SourceField);
		public static readonly int StartOptions = (ExtentMask | InfPcConstants.StartOptions);
		public static readonly int Target = (ExtentMask | InfPcConstants.Target);
		public static readonly int TargetField = (ExtentMask | InfPcConstants.TargetField);
		public static readonly int TargetIndex = (ExtentMask | InfPcConstants.TargetIndex);
		public static readonly int TargetLoadOrder = (ExtentMask | InfPcConstants.TargetLoadOrder);
		public static readonly int Task = (ExtentMask | InfPcConstants.Task);
		public static readonly int TaskInstance = (ExtentMask | InfPcConstants.TaskInstance);
		public static readonly int Timer = (ExtentMask | InfPcConstants.Timer);
		public static readonly int Transformation = (ExtentMask | InfPcConstants.Transformation);
		public static readonly int TransformField = (ExtentMask | InfPcConstants.TransformField);
		public static readonly int TransformFieldAttrDef = (ExtentMask | InfPcConstants.TransformFieldAttrDef);
		public static readonly int TransformResourceRef = (ExtentMask | InfPcConstants.TransformResourceRef);
		public static readonly int ValuePair = (ExtentMask | InfPcConstants.ValuePair);
		public static readonly int Workflow = (ExtentMask | InfPcConstants.Workflow);
		public static readonly int WorkflowEvent = (ExtentMask | InfPcConstants.WorkflowEvent);
		public static readonly int WorkflowLink = (ExtentMask | InfPcConstants.WorkflowLink);
		public static readonly int WorkflowVariable = (ExtentMask | InfPcConstants.WorkflowVariable);
		public static readonly int Worklet = (ExtentMask | InfPcConstants.Worklet);
		public static readonly int XmlInfo = (ExtentMask | InfPcConstants.XmlInfo);
		/// <summary>
		/// XmlText is 0x0000 | 70 = 70, matching its position as the 71st entry in the
		/// InfPcConstants chain.
		/// </summary>
		public static readonly int XmlText = (ExtentMask | InfPcConstants.XmlText);
		public static readonly int ErpInfo = (ExtentMask | InfPcConstants.ErpInfo);
		public static readonly int SapCodeBlock = (ExtentMask | InfPcConstants.SapCodeBlock);
		public static readonly int SapFuncInstanceParam = (ExtentMask | InfPcConstants.SapFuncInstanceParam);
		public static readonly int SapFuncInstanceParamFld = (ExtentMask | InfPcConstants.SapFuncInstanceParamFld);
		public static readonly int SapFuncParam = (ExtentMask | InfPcConstants.SapFuncParam);
		public static readonly int SapFunction = (ExtentMask | InfPcConstants.SapFunction);
		public static readonly int SapFunctionInstance = (ExtentMask | InfPcConstants.SapFunctionInstance);
		public static readonly int SapOutputPort = (ExtentMask | InfPcConstants.SapOutputPort);
		public static readonly int SapProgram = (ExtentMask | InfPcConstants.SapProgram);
		public static readonly int SapProgramFlowObject = (ExtentMask | InfPcConstants.SapProgramFlowObject);
		public static readonly int SapStructure = (ExtentMask | InfPcConstants.SapStructure);
		public static readonly int SapStructureField = (ExtentMask | InfPcConstants.SapStructureField);
		public static readonly int SapTableInstanceParam = (ExtentMask | InfPcConstants.SapTableInstanceParam);
		public static readonly int SapTableParam = (ExtentMask | InfPcConstants.SapTableParam);
		/// <summary>
		/// SapVariable is 85, the end of the first block in InfPcConstants. Its tagged value stays
		/// 85, since the mask adds no bits.
		/// </summary>
		public static readonly int SapVariable = (ExtentMask | InfPcConstants.SapVariable);
		/// <summary>
		/// Ident, Keyword and LiteralValue tag the codes 86, 87 and 88. The range aliases
		/// LastCompoundValue, _LastLeafValue and _LastValue are internal to InfPcConstants and have
		/// no tagged copies here.
		/// </summary>
		public static readonly int Ident = (ExtentMask | InfPcConstants.Ident);
		public static readonly int Keyword = (ExtentMask | InfPcConstants.Keyword);
		public static readonly int LiteralValue = (ExtentMask | InfPcConstants.LiteralValue);
		public static readonly int BasePipelineElement = (ExtentMask | InfPcConstants.BasePipelineElement);
		public static readonly int Atom = (ExtentMask | InfPcConstants.Atom);
		/// <summary>
		/// Compound tags 91, the largest code. Values up to 91 occupy the low seven bits, so any of
		/// those bits set in ExtentMask would merge into the kind code and could give two kinds the
		/// same tagged value, as 0 | 1 and 1 | 1 both give 1.
		/// </summary>
		public static readonly int Compound = (ExtentMask | InfPcConstants.Compound);
		/// <summary>
		/// It is private, so outside code sees only the combined values. With every bit clear, the
		/// OR changes nothing; a nonzero mask would change all tagged codes at once while leaving
		/// InfPcConstants as it is.
		/// </summary>
		private const int ExtentMask = 0x0000;
	}
}
