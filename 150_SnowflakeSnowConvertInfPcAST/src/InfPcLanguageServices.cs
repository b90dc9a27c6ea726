/*
 * Describes the InfPc language to the language-services base: its comment syntax, line-end
 * characters, pretty-printer template, and the table of node types and type sets. The static
 * constructor builds the single instance and then runs Init, which registers three non-compound
 * node types. CreateLanguageSetup fills a LanguageSetup with 89 single-type rows plus three
 * grouped rows, an ordered list of compound names and a name-to-index map, which line up index by
 * index. The pretty printer is a shared singleton. Its template is read once and cached, and the
 * printer is reset when the language set changes.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.InfPc.Tools.PrettyPrinter;
using Miberia.Common.Text;
using static Snowflake.SnowConvert.InfPc.AST.InfPcTaggedConstants;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Has a single member, Executable. The constant InfPcTaggedConstants.Keyword shares this name,
    /// so the sets below spell that constant out in full to reach it rather than this enum.
    /// </summary>
    public enum Keyword
    {
        Executable
    }

    /// <summary>
    /// Has a single member, String.
    /// </summary>
    public enum LiteralKind
    {
        String
    }

    public partial class InfPcLanguageServices : LanguageServices
    {
        /// <summary>
        /// Assigned by the static constructor before Init runs; no other code shown here creates an
        /// instance.
        /// </summary>
        public static InfPcLanguageServices Instance;
        /// <summary>
        /// Stores the result of Init, which the static constructor calls right after creating
        /// Instance.
        /// </summary>
        internal static Nil InitToken;

        /// <summary>
        /// Uses the same InfPc constant that CreateLanguageSetup assigns as the setup Prefix.
        /// </summary>
        protected override string InitName { get => InfPcTaggedConstants.InfPc; }

        protected override ImmutableArray<string> InitLineCommentMarks()
            => ImmutableArray.Create("--");

        /// <summary>
        /// Block comments use the XML-style comment delimiters.
        /// </summary>
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
            => ImmutableArray.Create(("<!--", "-->"));

        /// <summary>
        /// Both the opening and the closing mark for commented-out AST text are '#', and the third,
        /// optional mark is left null.
        /// </summary>
        protected override (string, string, string?) InitCommentedAstMarks()
            => ("#", "#", null);

        /// <summary>
        /// Line ends are CR, LF, NEL (U+0085), LINE SEPARATOR (U+2028) and PARAGRAPH SEPARATOR
        /// (U+2029).
        /// </summary>
        protected override EolFinder CreateEolFinder()
            => new(true, false, '\r', '\n', '\u0085', '\u2028', '\u2029');

        /// <summary>
        /// Returns a reference to the caller's out variable. [UnscopedRef] is needed because C#
        /// treats out parameters as scoped, and that would otherwise forbid returning a ref to one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
        {
            // Rows 0 to 85 each hold one compound type, in the same order as compoundNames. Rows
            // 86 to 88 hold the non-compound types Ident, Keyword and LiteralValue. The last three
            // rows group several types: the four instance-like elements, the three non-compound
            // types, and every compound type.
            int[][] sets =
            [
                [InfPcTaggedConstants.Attribute],
                [Config],
                [ConfigReference],
                [ConnectionReference],
                [Connector],
                [ConWfRunInfo],
                [Custom],
                [DailyFrequency],
                [EndOptions],
                [ErpSrcInfo],
                [ExprMacro],
                [FieldDependency],
                [Filter],
                [FlatFile],
                [Folder],
                [Group],
                [HashKey],
                [InitProp],
                [InstanceElement],
                [KeyRange],
                [Literal],
                [MacroArgument],
                [MapDependency],
                [Mapping],
                [MappingVariable],
                [Mapplet],
                [MetadataExtension],
                [NamedElement],
                [NameValuePair],
                [Partition],
                [Powrmart],
                [Recurring],
                [Repeat],
                [Repository],
                [ResourceReference],
                [ScheduleInfo],
                [ScheduleOptions],
                [Scheduler],
                [SeblJoin],
                [SeblLink],
                [SeblMvLink],
                [SeblMvLinkRel],
                [SeblSrcInfo],
                [Session],
                [SessionComponent],
                [SessionExtension],
                [SessTransformationGroup],
                [SessTransformationInst],
                [Shortcut],
                [SourceElement],
                [SourceField],
                [StartOptions],
                [Target],
                [TargetField],
                [TargetIndex],
                [TargetLoadOrder],
                [InfPcTaggedConstants.Task],
                [TaskInstance],
                [InfPcTaggedConstants.Timer],
                [Transformation],
                [TransformField],
                [TransformFieldAttrDef],
                [TransformResourceRef],
                [ValuePair],
                [Workflow],
                [WorkflowEvent],
                [WorkflowLink],
                [WorkflowVariable],
                [Worklet],
                [XmlInfo],
                [XmlText],
                [ErpInfo],
                [SapCodeBlock],
                [SapFuncInstanceParam],
                [SapFuncInstanceParamFld],
                [SapFuncParam],
                [SapFunction],
                [SapFunctionInstance],
                [SapOutputPort],
                [SapProgram],
                [SapProgramFlowObject],
                [SapStructure],
                [SapStructureField],
                [SapTableInstanceParam],
                [SapTableParam],
                [SapVariable],
                [Ident],
                [InfPcTaggedConstants.Keyword],
                [LiteralValue],
                [InstanceElement, SourceElement, Target, Transformation],
                [Ident, InfPcTaggedConstants.Keyword, LiteralValue],
                [InfPcTaggedConstants.Attribute, Config, ConfigReference, ConnectionReference, Connector, ConWfRunInfo, Custom, DailyFrequency, EndOptions, ErpSrcInfo, ExprMacro, FieldDependency, Filter, FlatFile, Folder, Group, HashKey, InitProp, InstanceElement, KeyRange, Literal, MacroArgument, MapDependency, Mapping, MappingVariable, Mapplet, MetadataExtension, NamedElement, NameValuePair, Partition, Powrmart, Recurring, Repeat, Repository, ResourceReference, ScheduleInfo, ScheduleOptions, Scheduler, SeblJoin, SeblLink, SeblMvLink, SeblMvLinkRel, SeblSrcInfo, Session, SessionComponent, SessionExtension, SessTransformationGroup, SessTransformationInst, Shortcut, SourceElement, SourceField, StartOptions, Target, TargetField, TargetIndex, TargetLoadOrder, InfPcTaggedConstants.Task, TaskInstance, InfPcTaggedConstants.Timer, Transformation, TransformField, TransformFieldAttrDef, TransformResourceRef, ValuePair, Workflow, WorkflowEvent, WorkflowLink, WorkflowVariable, Worklet, XmlInfo, XmlText, ErpInfo, SapCodeBlock, SapFuncInstanceParam, SapFuncInstanceParamFld, SapFuncParam, SapFunction, SapFunctionInstance, SapOutputPort, SapProgram, SapProgramFlowObject, SapStructure, SapStructureField, SapTableInstanceParam, SapTableParam, SapVariable],
            ];
            // Stays null, so the setup gets no DescendantsInfo array.
            int[]? suffixCount = null;
            // Listed in the same order as the first 86 rows of sets, so index 56 is Task in both.
            // Inserting or reordering a name means changing sets and compoundMap the same way.
            var compoundNames = new string[] { "Attribute", "Config", "ConfigReference", "ConnectionReference", "Connector", "ConWfRunInfo", "Custom", "DailyFrequency", "EndOptions", "ErpSrcInfo", "ExprMacro", "FieldDependency", "Filter", "FlatFile", "Folder", "Group", "HashKey", "InitProp", "InstanceElement", "KeyRange", "Literal", "MacroArgument", "MapDependency", "Mapping", "MappingVariable", "Mapplet", "MetadataExtension", "NamedElement", "NameValuePair", "Partition", "Powrmart", "Recurring", "Repeat", "Repository", "ResourceReference", "ScheduleInfo", "ScheduleOptions", "Scheduler", "SeblJoin", "SeblLink", "SeblMvLink", "SeblMvLinkRel", "SeblSrcInfo", "Session", "SessionComponent", "SessionExtension", "SessTransformationGroup", "SessTransformationInst", "Shortcut", "SourceElement", "SourceField", "StartOptions", "Target", "TargetField", "TargetIndex", "TargetLoadOrder", "Task", "TaskInstance", "Timer", "Transformation", "TransformField", "TransformFieldAttrDef", "TransformResourceRef", "ValuePair", "Workflow", "WorkflowEvent", "WorkflowLink", "WorkflowVariable", "Worklet", "XmlInfo", "XmlText", "ErpInfo", "SapCodeBlock", "SapFuncInstanceParam", "SapFuncInstanceParamFld", "SapFuncParam", "SapFunction", "SapFunctionInstance", "SapOutputPort", "SapProgram", "SapProgramFlowObject", "SapStructure", "SapStructureField", "SapTableInstanceParam", "SapTableParam", "SapVariable" };
            // Maps each compound name back to its index in compoundNames, for example "Task" to 56
            // and "SapVariable" to 85. A name added to one of the three structures but not the
            // others leaves them out of step.
            var compoundMap = new Dictionary<string, int> { { "Attribute", 0 }, { "Config", 1 }, { "ConfigReference", 2 }, { "ConnectionReference", 3 }, { "Connector", 4 }, { "ConWfRunInfo", 5 }, { "Custom", 6 }, { "DailyFrequency", 7 }, { "EndOptions", 8 }, { "ErpSrcInfo", 9 }, { "ExprMacro", 10 }, { "FieldDependency", 11 }, { "Filter", 12 }, { "FlatFile", 13 }, { "Folder", 14 }, { "Group", 15 }, { "HashKey", 16 }, { "InitProp", 17 }, { "InstanceElement", 18 }, { "KeyRange", 19 }, { "Literal", 20 }, { "MacroArgument", 21 }, { "MapDependency", 22 }, { "Mapping", 23 }, { "MappingVariable", 24 }, { "Mapplet", 25 }, { "MetadataExtension", 26 }, { "NamedElement", 27 }, { "NameValuePair", 28 }, { "Partition", 29 }, { "Powrmart", 30 }, { "Recurring", 31 }, { "Repeat", 32 }, { "Repository", 33 }, { "ResourceReference", 34 }, { "ScheduleInfo", 35 }, { "ScheduleOptions", 36 }, { "Scheduler", 37 }, { "SeblJoin", 38 }, { "SeblLink", 39 }, { "SeblMvLink", 40 }, { "SeblMvLinkRel", 41 }, { "SeblSrcInfo", 42 }, { "Session", 43 }, { "SessionComponent", 44 }, { "SessionExtension", 45 }, { "SessTransformationGroup", 46 }, { "SessTransformationInst", 47 }, { "Shortcut", 48 }, { "SourceElement", 49 }, { "SourceField", 50 }, { "StartOptions", 51 }, { "Target", 52 }, { "TargetField", 53 }, { "TargetIndex", 54 }, { "TargetLoadOrder", 55 }, { "Task", 56 }, { "TaskInstance", 57 }, { "Timer", 58 }, { "Transformation", 59 }, { "TransformField", 60 }, { "TransformFieldAttrDef", 61 }, { "TransformResourceRef", 62 }, { "ValuePair", 63 }, { "Workflow", 64 }, { "WorkflowEvent", 65 }, { "WorkflowLink", 66 }, { "WorkflowVariable", 67 }, { "Worklet", 68 }, { "XmlInfo", 69 }, { "XmlText", 70 }, { "ErpInfo", 71 }, { "SapCodeBlock", 72 }, { "SapFuncInstanceParam", 73 }, { "SapFuncInstanceParamFld", 74 }, { "SapFuncParam", 75 }, { "SapFunction", 76 }, { "SapFunctionInstance", 77 }, { "SapOutputPort", 78 }, { "SapProgram", 79 }, { "SapProgramFlowObject", 80 }, { "SapStructure", 81 }, { "SapStructureField", 82 }, { "SapTableInstanceParam", 83 }, { "SapTableParam", 84 }, { "SapVariable", 85 } };
            // Clears every field first, so any LanguageSetup member not assigned below keeps its
            // default value.
            setup = default;
            setup.Parent = null;
            setup.Extent = 0;
            // 88 is the highest zero-based index among the 89 single-type rows: 86 compounds plus
            // Ident, Keyword and LiteralValue.
            setup.LastNodeType = 88;
            setup.CompoundSets = sets;
            setup.DescendantsInfo = suffixCount;
            setup.CompoundNames = compoundNames;
            setup.CompoundMap = compoundMap;
            // Same InfPc constant that InitName returns.
            setup.Prefix = InfPcTaggedConstants.InfPc;
            return ref setup;
        }

        /// <summary>
        /// Runs once, from the static constructor; its return value only fills InitToken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static Nil Init()
        {
            // The count 3 agrees with the three non-compound rows (Ident, Keyword, LiteralValue)
            // placed after the compounds in sets.
            RegisterNonCompoundCount(3);
            return default;
        }

        /// <summary>
        /// Each call creates a new InfPcTemplateReader; unlike the pretty-printer template, it is
        /// not cached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TemplateReader GetTemplateReader()
            => new InfPcTemplateReader();

        /// <summary>
        /// On the first call, reads InfPcTemplate.pp through the InfPcPrettyPrinter type and caches
        /// it in template, so later calls return that same object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override SingleLanguageTemplate GetPrettyPrinterTemplate()
            => template ??= ReadTemplate<InfPcPrettyPrinter>("InfPcTemplate.pp");

        [ExcludeFromCodeCoverage]
        protected override void OnLanguageSetUpdated()
        {
            // Runs when the base reports a language-set update. It resets the shared
            // InfPcPrettyPrinter singleton, which is also what the PrettyPrinter property returns.
            InfPcPrettyPrinter.Reset();
        }

        [ExcludeFromCodeCoverage]
        public override IPrettyPrinter PrettyPrinter
            => InfPcPrettyPrinter.Instance;

        /// <summary>
        /// Instance is created before Init runs, so Instance is already non-null during Init and
        /// during anything Init reaches while the type initializes.
        /// </summary>
        static InfPcLanguageServices()
        {
            Instance = new InfPcLanguageServices();
            InitToken = Init();
        }
    }
}
