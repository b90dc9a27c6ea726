/*
 * Assigns every DTSX syntax-tree node kind a small integer tag, built as one chain of internal
 * constants that starts at 0, with each value one more than the value before it. The chain falls
 * into three groups, in order: compound kinds (0 to 71), leaf kinds (72 to 74) and a final group
 * of base kinds (75 to 78). LastCompoundValue, _LastLeafValue and _LastValue hold the upper end of
 * each group. DtsxConstants republishes each kind as a public static readonly field with the same
 * number, and DtsxTaggedConstants republishes them again with bit 0x00010000 set. Because every
 * value is derived from its neighbour, the order of the declarations alone decides every number.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dtsx.AST{
/// <summary>
/// Provides tags and token ranges for the language.
/// </summary>
[ExcludeFromCodeCoverage]
public class DtsxConstants
{
    /// <summary>
    /// First link of the chain and the only literal value; every other tag is counted from this 0,
    /// so inserting, removing or reordering any line below shifts all later tags, the group markers
    /// and the matching DtsxTaggedConstants values.
    /// </summary>
    internal const int _BulkInsertTaskObjectData = 0 ; 
    /// <summary>
    /// Each link adds one to the line above: _FlatFileColumn is 0 + 1 = 1, _Name is 2, and so on
    /// down to _VariableValue at 67.
    /// </summary>
    internal const int _FlatFileColumn = _BulkInsertTaskObjectData + 1 ; 
    internal const int _Name = _FlatFileColumn + 1 ; 
    internal const int _ExecutePackageTaskObjectData = _Name + 1 ; 
    internal const int _ParameterAssignment = _ExecutePackageTaskObjectData + 1 ; 
    internal const int _ExpressionTaskObjectData = _ParameterAssignment + 1 ; 
    internal const int _FileSystemTaskObjectData = _ExpressionTaskObjectData + 1 ; 
    internal const int _FeeAdo = _FileSystemTaskObjectData + 1 ; 
    internal const int _FeeFve = _FeeAdo + 1 ; 
    internal const int _FeeHdfsEnumerator = _FeeFve + 1 ; 
    internal const int _FeeNodeList = _FeeHdfsEnumerator + 1 ; 
    internal const int _FeeSchemaRowset = _FeeNodeList + 1 ; 
    internal const int _FeeSmo = _FeeSchemaRowset + 1 ; 
    internal const int _Feiei = _FeeSmo + 1 ; 
    internal const int _FeieiItems = _Feiei + 1 ; 
    internal const int _FeieiItemValue = _FeieiItems + 1 ; 
    internal const int _ForEachFileEnumeratorProperties = _FeieiItemValue + 1 ; 
    internal const int _Restriction = _ForEachFileEnumeratorProperties + 1 ; 
    internal const int _Component = _Restriction + 1 ; 
    internal const int _ComponentConnection = _Component + 1 ; 
    internal const int _ConnectionManager = _ComponentConnection + 1 ; 
    internal const int _ControlFlowExecutable = _ConnectionManager + 1 ; 
    internal const int _EventHandler = _ControlFlowExecutable + 1 ; 
    internal const int _Executable = _EventHandler + 1 ; 
    internal const int _ExecutableConnectionManager = _Executable + 1 ; 
    internal const int _ConnectionManagerObjectData = _ExecutableConnectionManager + 1 ; 
    internal const int _Executables = _ConnectionManagerObjectData + 1 ; 
    internal const int _ExternalMetadataColumn = _Executables + 1 ; 
    internal const int _FEFEProperty = _ExternalMetadataColumn + 1 ; 
    internal const int _ForEachEnumerator = _FEFEProperty + 1 ; 
    internal const int _ForEachEnumeratorObjectData = _ForEachEnumerator + 1 ; 
    internal const int _ForEachVariableMapping = _ForEachEnumeratorObjectData + 1 ; 
    internal const int _Input = _ForEachVariableMapping + 1 ; 
    internal const int _InputProperties = _Input + 1 ; 
    internal const int _InputColumns = _InputProperties + 1 ; 
    internal const int _MetadataColumns = _InputColumns + 1 ; 
    internal const int _InputColumn = _MetadataColumns + 1 ; 
    internal const int _Literal = _InputColumn + 1 ; 
    internal const int _LoggingOptions = _Literal + 1 ; 
    internal const int _LoggingOptionsProperty = _LoggingOptions + 1 ; 
    internal const int _LoggingOptionsPropertyProperty = _LoggingOptionsProperty + 1 ; 
    internal const int _Output = _LoggingOptionsPropertyProperty + 1 ; 
    internal const int _OutputProperties = _Output + 1 ; 
    internal const int _OutputColumns = _OutputProperties + 1 ; 
    internal const int _OutputColumn = _OutputColumns + 1 ; 
    internal const int _OutputColumnProperties = _OutputColumn + 1 ; 
    internal const int _PackageParameter = _OutputColumnProperties + 1 ; 
    internal const int _PackageParameterProperty = _PackageParameter + 1 ; 
    internal const int _PackageParameterPropertyEncryptedValueProperty = _PackageParameterProperty + 1 ; 
    internal const int _PackageVariable = _PackageParameterPropertyEncryptedValueProperty + 1 ; 
    internal const int _PackageVariableProperty = _PackageVariable + 1 ; 
    internal const int _Pipeline = _PackageVariableProperty + 1 ; 
    internal const int _PipelineComponents = _Pipeline + 1 ; 
    internal const int _PipelinePaths = _PipelineComponents + 1 ; 
    internal const int _PipelinePath = _PipelinePaths + 1 ; 
    internal const int _PrecedenceConstraint = _PipelinePath + 1 ; 
    internal const int _Property = _PrecedenceConstraint + 1 ; 
    internal const int _PropertyExpression = _Property + 1 ; 
    internal const int _ReferenceColumn = _PropertyExpression + 1 ; 
    internal const int _ReferenceMetadata = _ReferenceColumn + 1 ; 
    internal const int _ScriptProject = _ReferenceMetadata + 1 ; 
    internal const int _ScriptProjectBinaryItem = _ScriptProject + 1 ;
    internal const int _ScriptProjectBreakpoint = _ScriptProjectBinaryItem + 1;
    internal const int _ScriptProjectProjectItem = _ScriptProjectBreakpoint + 1; 
    internal const int _SelectedLogProvider = _ScriptProjectProjectItem + 1 ;
    internal const int _SelectedLogProviders = _SelectedLogProvider + 1 ; 
    internal const int _Variable = _SelectedLogProviders + 1 ; 
    /// <summary>
    /// _VariableValue is the 68th link, 67; the groups that follow continue from it rather than
    /// restarting, so their numbers depend on the length of this whole list.
    /// </summary>
    internal const int _VariableValue = _Variable + 1 ;

    // send
    internal const int _SendMailTaskObjectData =   _VariableValue + 1; 

    // execute sql task:
    internal const int _ParameterBinding = _SendMailTaskObjectData + 1 ; 
    /// <summary>
    /// _ParameterBinding is 69, so _ResultBinding is 70.
    /// </summary>
    internal const int _ResultBinding = _ParameterBinding + 1 ; 
    /// <summary>
    /// At 71, the highest compound tag.
    /// </summary>
    internal const int _SqlTaskData = _ResultBinding + 1 ;

    /// <summary>
    /// Upper bound of the compound group, fixed to _SqlTaskData. A compound kind appended after
    /// _SqlTaskData without moving this marker would collide with _Ident: the new kind would be 71
    /// + 1 = 72, and _Ident, computed as LastCompoundValue + 1, would also be 72.
    /// </summary>
    internal const int LastCompoundValue = _SqlTaskData ;

    // Leaf values.
    internal const int _Ident = LastCompoundValue + 1 ;
    /// <summary>
    /// Leaf tags start right after LastCompoundValue, so _Ident is 72 and _Keyword is 73; the
    /// compound and leaf ranges cannot overlap while that marker points at the last compound kind.
    /// </summary>
    internal const int _Keyword = _Ident + 1 ;
    /// <summary>
    /// 74, the last leaf kind.
    /// </summary>
    internal const int _LiteralValue = _Keyword + 1 ;

    /// <summary>
    /// Upper bound of the leaf group, equal to _LiteralValue at 74. Like LastCompoundValue, it has
    /// to move if a leaf kind is added after _LiteralValue, or the first tag of the next group
    /// would repeat the new one.
    /// </summary>
    internal const int _LastLeafValue = _LiteralValue ;

    /// <summary>
    /// Starts the group after the leaves at 75, so these tags fall outside both the compound range
    /// 0..71 and the leaf range 72..74.
    /// </summary>
    internal const int _BaseExecutableObjectData = _LastLeafValue + 1 ;
    /// <summary>
    /// _Atom is 76 and _Compound is 77; _Compound is its own tag and is unrelated to
    /// LastCompoundValue, which only bounds the compound group at 71.
    /// </summary>
    internal const int _Atom = _BaseExecutableObjectData + 1 ;
    internal const int _Compound = _Atom + 1 ;

    // Compound with just a value element
    internal const int _BaseForEachEnumeratorObjectDataElement = _Compound + 1;

    /// <summary>
    /// Highest tag in the chain, 78, equal to _BaseForEachEnumeratorObjectDataElement; every
    /// untagged value lies in 0..78.
    /// </summary>
    internal const int _LastValue = _BaseForEachEnumeratorObjectDataElement ;

    /// <summary>
    /// Public mirrors of the internal chain with identical numbers, here 0. Being static readonly
    /// rather than const, other assemblies read them at run time instead of copying the value in
    /// when they compile, but they cannot serve as case labels in a switch; code in this assembly
    /// can use the internal constants for that.
    /// </summary>
    public static readonly int BulkInsertTaskObjectData = _BulkInsertTaskObjectData;
    public static readonly int FlatFileColumn = _FlatFileColumn;
    public static readonly int Name = _Name;
    public static readonly int ExecutePackageTaskObjectData = _ExecutePackageTaskObjectData;
    public static readonly int ParameterAssignment = _ParameterAssignment;
    public static readonly int ExpressionTaskObjectData = _ExpressionTaskObjectData;
    public static readonly int FileSystemTaskObjectData = _FileSystemTaskObjectData;
    public static readonly int FeeAdo = _FeeAdo;
    public static readonly int FeeFve = _FeeFve;
    public static readonly int FeeHdfsEnumerator = _FeeHdfsEnumerator;
    public static readonly int FeeNodeList = _FeeNodeList;
    public static readonly int FeeSchemaRowset = _FeeSchemaRowset;
    public static readonly int FeeSmo = _FeeSmo;
    public static readonly int Feiei = _Feiei;
    public static readonly int FeieiItems = _FeieiItems;
    public static readonly int FeieiItemValue = _FeieiItemValue;
    public static readonly int ForEachFileEnumeratorProperties = _ForEachFileEnumeratorProperties;
    public static readonly int Restriction = _Restriction;
    public static readonly int Component = _Component;
    public static readonly int ComponentConnection = _ComponentConnection;
    public static readonly int ConnectionManager = _ConnectionManager;
    public static readonly int ControlFlowExecutable = _ControlFlowExecutable;
    public static readonly int EventHandler = _EventHandler;
    public static readonly int Executable = _Executable;
    public static readonly int ExecutableConnectionManager = _ExecutableConnectionManager;
    public static readonly int ConnectionManagerObjectData = _ConnectionManagerObjectData;
    public static readonly int Executables = _Executables;
    public static readonly int ExternalMetadataColumn = _ExternalMetadataColumn;
    public static readonly int FEFEProperty = _FEFEProperty;
    public static readonly int ForEachEnumerator = _ForEachEnumerator;
    public static readonly int ForEachEnumeratorObjectData = _ForEachEnumeratorObjectData;
    public static readonly int ForEachVariableMapping = _ForEachVariableMapping;
    public static readonly int Input = _Input;
    public static readonly int InputProperties = _InputProperties;
    public static readonly int InputColumns = _InputColumns;
    public static readonly int MetadataColumns = _MetadataColumns;
    public static readonly int InputColumn = _InputColumn;
    public static readonly int Literal = _Literal;
    public static readonly int LoggingOptions = _LoggingOptions;
    public static readonly int LoggingOptionsProperty = _LoggingOptionsProperty;
    public static readonly int LoggingOptionsPropertyProperty = _LoggingOptionsPropertyProperty;
    public static readonly int Output = _Output;
    public static readonly int OutputProperties = _OutputProperties;
    public static readonly int OutputColumns = _OutputColumns;
    public static readonly int OutputColumn = _OutputColumn;
    public static readonly int OutputColumnProperties = _OutputColumnProperties;
    public static readonly int PackageParameter = _PackageParameter;
    public static readonly int PackageParameterProperty = _PackageParameterProperty;
    public static readonly int PackageParameterPropertyEncryptedValueProperty = _PackageParameterPropertyEncryptedValueProperty;
    public static readonly int PackageVariable = _PackageVariable;
    public static readonly int PackageVariableProperty = _PackageVariableProperty;
    public static readonly int Pipeline = _Pipeline;
    public static readonly int PipelineComponents = _PipelineComponents;
    public static readonly int PipelinePaths = _PipelinePaths;
    public static readonly int PipelinePath = _PipelinePath;
    public static readonly int PrecedenceConstraint = _PrecedenceConstraint;
    public static readonly int Property = _Property;
    public static readonly int PropertyExpression = _PropertyExpression;
    public static readonly int ReferenceColumn = _ReferenceColumn;
    public static readonly int ReferenceMetadata = _ReferenceMetadata;
    public static readonly int ScriptProject = _ScriptProject;
    public static readonly int ScriptProjectBinaryItem = _ScriptProjectBinaryItem;
    public static readonly int ScriptProjectBreakpoint = _ScriptProjectBreakpoint;
    public static readonly int ScriptProjectProjectItem = _ScriptProjectProjectItem;
    public static readonly int SelectedLogProvider = _SelectedLogProvider;
    public static readonly int SelectedLogProviders = _SelectedLogProviders;
    public static readonly int Variable = _Variable;
    public static readonly int VariableValue = _VariableValue;

    /// <summary>
    /// These four keep the chain order, 68 to 71, of the internal constants they copy.
    /// </summary>
    public static readonly int SendMailTaskObjectData = _SendMailTaskObjectData;
    public static readonly int ParameterBinding = _ParameterBinding;
    public static readonly int ResultBinding = _ResultBinding;
    public static readonly int SqlTaskData = _SqlTaskData;

    /// <summary>
    /// Leaf tags 72 to 74. The group markers LastCompoundValue, _LastLeafValue and _LastValue have
    /// no public counterpart, so only this assembly can read the group bounds.
    /// </summary>
    public static readonly int Ident = _Ident;
    public static readonly int Keyword = _Keyword;
    public static readonly int LiteralValue = _LiteralValue;

    /// <summary>
    /// Base kinds 75 to 78, the same numbers as their internal constants.
    /// </summary>
    public static readonly int BaseExecutableObjectData = _BaseExecutableObjectData;
    public static readonly int Atom = _Atom;
    public static readonly int Compound = _Compound;
    public static readonly int BaseForEachEnumeratorObjectDataElement = _BaseForEachEnumeratorObjectDataElement;
}

/// <summary>
/// Provides tags and token ranges for the language.
/// </summary>
[ExcludeFromCodeCoverage]
public class DtsxTaggedConstants
{
    /// <summary>
    /// Bit 16, decimal 65536. Every chain value is at most 78 and so lies below this bit, which
    /// makes OR-ing it in the same as adding 65536. The plain tag comes back by clearing the bit
    /// (value &amp; ~ExtentMask), and a value from DtsxConstants never has the bit set.
    /// </summary>
    private const int ExtentMask = 0x00010000;

    /// <summary>
    /// 0 | 65536 = 65536; each field below pairs with the DtsxConstants field of the same name and
    /// differs from it only by this bit.
    /// </summary>
    public static readonly int BulkInsertTaskObjectData = ExtentMask | DtsxConstants._BulkInsertTaskObjectData; 
    public static readonly int FlatFileColumn = ExtentMask | DtsxConstants._FlatFileColumn; 
    public static readonly int Name = ExtentMask | DtsxConstants._Name; 
    public static readonly int ExecutePackageTaskObjectData = ExtentMask | DtsxConstants._ExecutePackageTaskObjectData; 
    public static readonly int ParameterAssignment = ExtentMask | DtsxConstants._ParameterAssignment; 
    public static readonly int ExpressionTaskObjectData = ExtentMask | DtsxConstants._ExpressionTaskObjectData; 
    public static readonly int FileSystemTaskObjectData = ExtentMask | DtsxConstants._FileSystemTaskObjectData; 
    public static readonly int FeeAdo = ExtentMask | DtsxConstants._FeeAdo; 
    public static readonly int FeeFve = ExtentMask | DtsxConstants._FeeFve; 
    public static readonly int FeeHdfsEnumerator = ExtentMask | DtsxConstants._FeeHdfsEnumerator; 
    public static readonly int FeeNodeList = ExtentMask | DtsxConstants._FeeNodeList; 
    public static readonly int FeeSchemaRowset = ExtentMask | DtsxConstants._FeeSchemaRowset; 
    public static readonly int FeeSmo = ExtentMask | DtsxConstants._FeeSmo; 
    public static readonly int Feiei = ExtentMask | DtsxConstants._Feiei; 
    public static readonly int FeieiItems = ExtentMask | DtsxConstants._FeieiItems; 
    public static readonly int FeieiItemValue = ExtentMask | DtsxConstants._FeieiItemValue; 
    public static readonly int ForEachFileEnumeratorProperties = ExtentMask | DtsxConstants._ForEachFileEnumeratorProperties; 
    public static readonly int Restriction = ExtentMask | DtsxConstants._Restriction; 
    public static readonly int Component = ExtentMask | DtsxConstants._Component; 
    public static readonly int ComponentConnection = ExtentMask | DtsxConstants._ComponentConnection; 
    public static readonly int ConnectionManager = ExtentMask | DtsxConstants._ConnectionManager; 
    public static readonly int ControlFlowExecutable = ExtentMask | DtsxConstants._ControlFlowExecutable; 
    public static readonly int EventHandler = ExtentMask | DtsxConstants._EventHandler; 
    /// <summary>
    /// _Executable is 23, so this is 23 | 65536 = 65559.
    /// </summary>
    public static readonly int Executable = ExtentMask | DtsxConstants._Executable; 
    public static readonly int ExecutableConnectionManager = ExtentMask | DtsxConstants._ExecutableConnectionManager; 
    public static readonly int ConnectionManagerObjectData = ExtentMask | DtsxConstants._ConnectionManagerObjectData; 
    public static readonly int Executables = ExtentMask | DtsxConstants._Executables; 
    public static readonly int ExternalMetadataColumn = ExtentMask | DtsxConstants._ExternalMetadataColumn; 
    public static readonly int FEFEProperty = ExtentMask | DtsxConstants._FEFEProperty; 
    public static readonly int ForEachEnumerator = ExtentMask | DtsxConstants._ForEachEnumerator; 
    public static readonly int ForEachEnumeratorObjectData = ExtentMask | DtsxConstants._ForEachEnumeratorObjectData; 
    public static readonly int ForEachVariableMapping = ExtentMask | DtsxConstants._ForEachVariableMapping; 
    public static readonly int Input = ExtentMask | DtsxConstants._Input; 
    public static readonly int InputProperties = ExtentMask | DtsxConstants._InputProperties; 
    public static readonly int InputColumns = ExtentMask | DtsxConstants._InputColumns; 
    public static readonly int MetadataColumns = ExtentMask | DtsxConstants._MetadataColumns; 
    public static readonly int InputColumn = ExtentMask | DtsxConstants._InputColumn; 
    public static readonly int Literal = ExtentMask | DtsxConstants._Literal; 
    public static readonly int LoggingOptions = ExtentMask | DtsxConstants._LoggingOptions; 
    public static readonly int LoggingOptionsProperty = ExtentMask | DtsxConstants._LoggingOptionsProperty; 
    public static readonly int LoggingOptionsPropertyProperty = ExtentMask | DtsxConstants._LoggingOptionsPropertyProperty; 
    public static readonly int Output = ExtentMask | DtsxConstants._Output; 
    public static readonly int OutputProperties = ExtentMask | DtsxConstants._OutputProperties; 
    public static readonly int OutputColumns = ExtentMask | DtsxConstants._OutputColumns; 
    public static readonly int OutputColumn = ExtentMask | DtsxConstants._OutputColumn; 
    public static readonly int OutputColumnProperties = ExtentMask | DtsxConstants._OutputColumnProperties; 
    public static readonly int PackageParameter = ExtentMask | DtsxConstants._PackageParameter; 
    public static readonly int PackageParameterProperty = ExtentMask | DtsxConstants._PackageParameterProperty; 
    public static readonly int PackageParameterPropertyEncryptedValueProperty = ExtentMask | DtsxConstants._PackageParameterPropertyEncryptedValueProperty; 
    public static readonly int PackageVariable = ExtentMask | DtsxConstants._PackageVariable; 
    public static readonly int PackageVariableProperty = ExtentMask | DtsxConstants._PackageVariableProperty; 
    public static readonly int Pipeline = ExtentMask | DtsxConstants._Pipeline; 
    public static readonly int PipelineComponents = ExtentMask | DtsxConstants._PipelineComponents; 
    public static readonly int PipelinePaths = ExtentMask | DtsxConstants._PipelinePaths; 
    public static readonly int PipelinePath = ExtentMask | DtsxConstants._PipelinePath; 
    public static readonly int PrecedenceConstraint = ExtentMask | DtsxConstants._PrecedenceConstraint; 
    public static readonly int Property = ExtentMask | DtsxConstants._Property; 
    public static readonly int PropertyExpression = ExtentMask | DtsxConstants._PropertyExpression; 
    public static readonly int ReferenceColumn = ExtentMask | DtsxConstants._ReferenceColumn; 
    public static readonly int ReferenceMetadata = ExtentMask | DtsxConstants._ReferenceMetadata; 
    public static readonly int ScriptProject = ExtentMask | DtsxConstants._ScriptProject; 
    public static readonly int ScriptProjectBinaryItem = ExtentMask | DtsxConstants._ScriptProjectBinaryItem; 
    public static readonly int ScriptProjectBreakpoint = ExtentMask | DtsxConstants._ScriptProjectBreakpoint;
    public static readonly int ScriptProjectProjectItem = ExtentMask | DtsxConstants._ScriptProjectProjectItem; 
    public static readonly int SelectedLogProvider = ExtentMask | DtsxConstants._SelectedLogProvider; 
    public static readonly int SelectedLogProviders = ExtentMask | DtsxConstants._SelectedLogProviders; 
    public static readonly int Variable = ExtentMask | DtsxConstants._Variable; 
    public static readonly int VariableValue = ExtentMask | DtsxConstants._VariableValue; 

    public static readonly int SendMailTaskObjectData = ExtentMask | DtsxConstants._SendMailTaskObjectData;
    public static readonly int ParameterBinding = ExtentMask | DtsxConstants._ParameterBinding; 
    public static readonly int ResultBinding = ExtentMask | DtsxConstants._ResultBinding; 
    /// <summary>
    /// _SqlTaskData 71 gives 65607, the highest tagged compound kind.
    /// </summary>
    public static readonly int SqlTaskData = ExtentMask | DtsxConstants._SqlTaskData; 

    /// <summary>
    /// Leaf tags become 65608 (Ident), 65609 (Keyword) and 65610 (LiteralValue).
    /// </summary>
    public static readonly int Ident = ExtentMask | DtsxConstants._Ident ;
    public static readonly int Keyword = ExtentMask | DtsxConstants._Keyword ;
    public static readonly int LiteralValue = ExtentMask | DtsxConstants._LiteralValue ;

    public static readonly int BaseExecutableObjectData = ExtentMask | DtsxConstants._BaseExecutableObjectData ;
    public static readonly int Atom = ExtentMask | DtsxConstants._Atom ;
    public static readonly int Compound = ExtentMask | DtsxConstants._Compound ;
    /// <summary>
    /// 78 | 65536 = 65614, the largest value in this class.
    /// </summary>
    public static readonly int BaseForEachEnumeratorObjectDataElement = ExtentMask | DtsxConstants._BaseForEachEnumeratorObjectDataElement ;
}
}
