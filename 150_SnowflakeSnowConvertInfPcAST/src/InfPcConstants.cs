/*
 * Assigns each InfPc node kind a distinct integer code, counting up by one from zero through a
 * single chain of internal constants, and republishes each code as a public static readonly field
 * named like the constant without its leading underscore. Alias constants mark where three
 * consecutive blocks end: codes 0 through 85, then 86 through 88, then 89 through 91.
 * InfPcTaggedConstants builds its tagged codes from the public fields here, so the numbering in
 * this file also decides the values there.
 */
namespace Snowflake.SnowConvert.InfPc.AST
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Keeps the class out of code coverage measurement, since it holds only field declarations and
	/// has no logic to exercise.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class InfPcConstants
	{
		/// <summary>
		/// These public fields are static readonly rather than const, so code in other assemblies
		/// reads each value at run time instead of compiling a copy of it in. In exchange, they
		/// cannot be used as switch case labels, but the internal underscore constants below can.
		/// Each field copies its constant, so Attribute is 0 and Compound is 91.
		/// </summary>
		public static readonly int Attribute = _Attribute;
		public static readonly int Config = _Config;
		public static readonly int ConfigReference = _ConfigReference;
		public static readonly int ConnectionReference = _ConnectionReference;
		public static readonly int Connector = _Connector;
		public static readonly int ConWfRunInfo = _ConWfRunInfo;
		public static readonly int Custom = _Custom;
		public static readonly int DailyFrequency = _DailyFrequency;
		public static readonly int EndOptions = _EndOptions;
		public static readonly int ErpSrcInfo = _ErpSrcInfo;
		public static readonly int ExprMacro = _ExprMacro;
		public static readonly int FieldDependency = _FieldDependency;
		public static readonly int Filter = _Filter;
		public static readonly int FlatFile = _FlatFile;
		public static readonly int Folder = _Folder;
		public static readonly int Group = _Group;
		public static readonly int HashKey = _HashKey;
		public static readonly int InitProp = _InitProp;
		public static readonly int InstanceElement = _InstanceElement;
		public static readonly int KeyRange = _KeyRange;
		public static readonly int Literal = _Literal;
		public static readonly int MacroArgument = _MacroArgument;
		public static readonly int MapDependency = _MapDependency;
		public static readonly int Mapping = _Mapping;
		public static readonly int MappingVariable = _MappingVariable;
		public static readonly int Mapplet = _Mapplet;
		public static readonly int MetadataExtension = _MetadataExtension;
		public static readonly int NamedElement = _NamedElement;
		public static readonly int NameValuePair = _NameValuePair;
		public static readonly int Partition = _Partition;
		public static readonly int Powrmart = _Powrmart;
		public static readonly int Recurring = _Recurring;
		public static readonly int Repeat = _Repeat;
		public static readonly int Repository = _Repository;
		public static readonly int ResourceReference = _ResourceReference;
		public static readonly int ScheduleInfo = _ScheduleInfo;
		public static readonly int ScheduleOptions = _ScheduleOptions;
		public static readonly int Scheduler = _Scheduler;
		public static readonly int SeblJoin = _SeblJoin;
		public static readonly int SeblLink = _SeblLink;
		public static readonly int SeblMvLink = _SeblMvLink;
		public static readonly int SeblMvLinkRel = _SeblMvLinkRel;
		public static readonly int SeblSrcInfo = _SeblSrcInfo;
		public static readonly int Session = _Session;
		public static readonly int SessionComponent = _SessionComponent;
		public static readonly int SessionExtension = _SessionExtension;
		public static readonly int SessTransformationGroup = _SessTransformationGroup;
		public static readonly int SessTransformationInst = _SessTransformationInst;
		public static readonly int Shortcut = _Shortcut;
		public static readonly int SourceElement = _SourceElement;
		public static readonly int SourceField = _SourceField;
		public static readonly int StartOptions = _StartOptions;
		public static readonly int Target = _Target;
		public static readonly int TargetField = _TargetField;
		public static readonly int TargetIndex = _TargetIndex;
		public static readonly int TargetLoadOrder = _TargetLoadOrder;
		public static readonly int Task = _Task;
		public static readonly int TaskInstance = _TaskInstance;
		public static readonly int Timer = _Timer;
		public static readonly int Transformation = _Transformation;
		public static readonly int TransformField = _TransformField;
		public static readonly int TransformFieldAttrDef = _TransformFieldAttrDef;
		public static readonly int TransformResourceRef = _TransformResourceRef;
		public static readonly int ValuePair = _ValuePair;
		public static readonly int Workflow = _Workflow;
		public static readonly int WorkflowEvent = _WorkflowEvent;
		public static readonly int WorkflowLink = _WorkflowLink;
		public static readonly int WorkflowVariable = _WorkflowVariable;
		public static readonly int Worklet = _Worklet;
		public static readonly int XmlInfo = _XmlInfo;
		public static readonly int XmlText = _XmlText;
		public static readonly int ErpInfo = _ErpInfo;
		public static readonly int SapCodeBlock = _SapCodeBlock;
		public static readonly int SapFuncInstanceParam = _SapFuncInstanceParam;
		public static readonly int SapFuncInstanceParamFld = _SapFuncInstanceParamFld;
		public static readonly int SapFuncParam = _SapFuncParam;
		public static readonly int SapFunction = _SapFunction;
		public static readonly int SapFunctionInstance = _SapFunctionInstance;
		public static readonly int SapOutputPort = _SapOutputPort;
		public static readonly int SapProgram = _SapProgram;
		public static readonly int SapProgramFlowObject = _SapProgramFlowObject;
		public static readonly int SapStructure = _SapStructure;
		public static readonly int SapStructureField = _SapStructureField;
		public static readonly int SapTableInstanceParam = _SapTableInstanceParam;
		public static readonly int SapTableParam = _SapTableParam;
		public static readonly int SapVariable = _SapVariable;
		/// <summary>
		/// Ident, Keyword and LiteralValue are the three kinds placed just after LastCompoundValue,
		/// holding 86, 87 and 88.
		/// </summary>
		public static readonly int Ident = _Ident;
		public static readonly int Keyword = _Keyword;
		public static readonly int LiteralValue = _LiteralValue;
		/// <summary>
		/// BasePipelineElement, Atom and Compound sit above _LastLeafValue at 89, 90 and 91, and
		/// are the last public codes.
		/// </summary>
		public static readonly int BasePipelineElement = _BasePipelineElement;
		public static readonly int Atom = _Atom;
		public static readonly int Compound = _Compound;
		/// <summary>
		/// From here on, every constant is its predecessor plus one, so values follow declaration
		/// order with no gaps. Inserting a name in the middle renumbers every name after it, which
		/// changes these values and the tagged values built from them. For example, _Mapping is the
		/// 24th entry and so gets 23.
		/// </summary>
		internal const int _Attribute = 0;
		internal const int _Config = (_Attribute + 1);
		internal const int _ConfigReference = (_Config + 1);
		internal const int _ConnectionReference = (_ConfigReference + 1);
		internal const int _Connector = (_ConnectionReference + 1);
		internal const int _ConWfRunInfo = (_Connector + 1);
		internal const int _Custom = (_ConWfRunInfo + 1);
		internal const int _DailyFrequency = (_Custom + 1);
		internal const int _EndOptions = (_DailyFrequency + 1);
		internal const int _ErpSrcInfo = (_EndOptions + 1);
		internal const int _ExprMacro = (_ErpSrcInfo + 1);
		internal const int _FieldDependency = (_ExprMacro + 1);
		internal const int _Filter = (_FieldDependency + 1);
		internal const int _FlatFile = (_Filter + 1);
		internal const int _Folder = (_FlatFile + 1);
		internal const int _Group = (_Folder + 1);
		internal const int _HashKey = (_Group + 1);
		internal const int _InitProp = (_HashKey + 1);
		internal const int _InstanceElement = (_InitProp + 1);
		internal const int _KeyRange = (_InstanceElement + 1);
		internal const int _Literal = (_KeyRange + 1);
		internal const int _MacroArgument = (_Literal + 1);
		internal const int _MapDependency = (_MacroArgument + 1);
		internal const int _Mapping = (_MapDependency + 1);
		internal const int _MappingVariable = (_Mapping + 1);
		internal const int _Mapplet = (_MappingVariable + 1);
		internal const int _MetadataExtension = (_Mapplet + 1);
		internal const int _NamedElement = (_MetadataExtension + 1);
		internal const int _NameValuePair = (_NamedElement + 1);
		internal const int _Partition = (_NameValuePair + 1);
		internal const int _Powrmart = (_Partition + 1);
		internal const int _Recurring = (_Powrmart + 1);
		internal const int _Repeat = (_Recurring + 1);
		internal const int _Repository = (_Repeat + 1);
		internal const int _ResourceReference = (_Repository + 1);
		internal const int _ScheduleInfo = (_ResourceReference + 1);
		internal const int _ScheduleOptions = (_ScheduleInfo + 1);
		internal const int _Scheduler = (_ScheduleOptions + 1);
		internal const int _SeblJoin = (_Scheduler + 1);
		internal const int _SeblLink = (_SeblJoin + 1);
		internal const int _SeblMvLink = (_SeblLink + 1);
		internal const int _SeblMvLinkRel = (_SeblMvLink + 1);
		internal const int _SeblSrcInfo = (_SeblMvLinkRel + 1);
		/// <summary>
		/// _Session works out to 43: _Attribute at 0 followed by 43 increments of one along the
		/// chain.
		/// </summary>
		internal const int _Session = (_SeblSrcInfo + 1);
		internal const int _SessionComponent = (_Session + 1);
		internal const int _SessionExtension = (_SessionComponent + 1);
		internal const int _SessTransformationGroup = (_SessionExtension + 1);
		internal const int _SessTransformationInst = (_SessTransformationGroup + 1);
		internal const int _Shortcut = (_SessTransformationInst + 1);
		internal const int _SourceElement = (_Shortcut + 1);
		internal const int _SourceField = (_SourceElement + 1);
		internal const int _StartOptions = (_SourceField + 1);
		internal const int _Target = (_StartOptions + 1);
		internal const int _TargetField = (_Target + 1);
		internal const int _TargetIndex = (_TargetField + 1);
		internal const int _TargetLoadOrder = (_TargetIndex + 1);
		internal const int _Task = (_TargetLoadOrder + 1);
		internal const int _TaskInstance = (_Task + 1);
		internal const int _Timer = (_TaskInstance + 1);
		internal const int _Transformation = (_Timer + 1);
		internal const int _TransformField = (_Transformation + 1);
		internal const int _TransformFieldAttrDef = (_TransformField + 1);
		internal const int _TransformResourceRef = (_TransformFieldAttrDef + 1);
		internal const int _ValuePair = (_TransformResourceRef + 1);
		internal const int _Workflow = (_ValuePair + 1);
		internal const int _WorkflowEvent = (_Workflow + 1);
		internal const int _WorkflowLink = (_WorkflowEvent + 1);
		internal const int _WorkflowVariable = (_WorkflowLink + 1);
		internal const int _Worklet = (_WorkflowVariable + 1);
		internal const int _XmlInfo = (_Worklet + 1);
		internal const int _XmlText = (_XmlInfo + 1);
		internal const int _ErpInfo = (_XmlText + 1);
		internal const int _SapCodeBlock = (_ErpInfo + 1);
		internal const int _SapFuncInstanceParam = (_SapCodeBlock + 1);
		internal const int _SapFuncInstanceParamFld = (_SapFuncInstanceParam + 1);
		internal const int _SapFuncParam = (_SapFuncInstanceParamFld + 1);
		internal const int _SapFunction = (_SapFuncParam + 1);
		internal const int _SapFunctionInstance = (_SapFunction + 1);
		internal const int _SapOutputPort = (_SapFunctionInstance + 1);
		internal const int _SapProgram = (_SapOutputPort + 1);
		internal const int _SapProgramFlowObject = (_SapProgram + 1);
		internal const int _SapStructure = (_SapProgramFlowObject + 1);
		internal const int _SapStructureField = (_SapStructure + 1);
		internal const int _SapTableInstanceParam = (_SapStructureField + 1);
		internal const int _SapTableParam = (_SapTableInstanceParam + 1);
		/// <summary>
		/// _SapVariable, at 85, is the last entry of the first block. A kind appended after it
		/// falls outside the range ending at LastCompoundValue unless that alias is changed to
		/// point at the new entry.
		/// </summary>
		internal const int _SapVariable = (_SapTableParam + 1);
		/// <summary>
		/// This is an alias, not a new code: it equals _SapVariable (85) and closes the first
		/// block, so a value v belongs to that block when 0 &lt;= v &lt;= LastCompoundValue. It has
		/// no public readonly counterpart, so only code in this assembly can refer to it.
		/// </summary>
		internal const int LastCompoundValue = _SapVariable;
		/// <summary>
		/// The second block continues from LastCompoundValue + 1 rather than from a fixed number,
		/// so it moves up automatically if that alias is moved to a later entry.
		/// </summary>
		internal const int _Ident = (LastCompoundValue + 1);
		internal const int _Keyword = (_Ident + 1);
		internal const int _LiteralValue = (_Keyword + 1);
		/// <summary>
		/// Alias for _LiteralValue (88), closing the block 86 through 88 that begins right after
		/// LastCompoundValue.
		/// </summary>
		internal const int _LastLeafValue = _LiteralValue;
		/// <summary>
		/// Starts the third block at _LastLeafValue + 1, which is 89.
		/// </summary>
		internal const int _BasePipelineElement = (_LastLeafValue + 1);
		internal const int _Atom = (_BasePipelineElement + 1);
		internal const int _Compound = (_Atom + 1);
		/// <summary>
		/// Alias for _Compound (91), the highest code in the class. Codes 0 through 91 give 92
		/// distinct values in all, so anything sized by kind code needs _LastValue + 1 slots.
		/// </summary>
		internal const int _LastValue = _Compound;
	}
}
