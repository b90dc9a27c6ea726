using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST ;

public class DsxEmit : Emit
{
	/// <summary> Factory Method for 'BpBinary'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxBpBinary BpBinary(
		DsxProperty identifier = default,
		Sequence<DsxProperty> bFields = null,
		Comments comments = default)
	{
		// Construct and return AST node
		return CreateBpBinary(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsBpBinary: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsBpBinary, comments),
			identifier: Option.New(identifier),
			bFields: bFields ?? Sequence<DsxProperty>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsBpBinaryEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsBpBinaryEnd, comments)
		);
	}

	/// <summary> Factory Method for 'BpBinary'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxBpBinary CreateBpBinary(
		DsxKeyword begin,
		DsxKeyword dsBpBinary,
		Option<DsxProperty> identifier,
		Sequence<DsxProperty> bFields,
		DsxKeyword end,
		DsxKeyword dsBpBinaryEnd)
	{
		// Construct and return AST node
		return new DsxBpBinary (
			begin: begin,
			dsBpBinary: dsBpBinary,
			identifier: identifier,
			bFields: bFields,
			end: end,
			dsBpBinaryEnd: dsBpBinaryEnd
		);
	}

	/// <summary> Factory Method for 'BpSource'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxBpSource BpSource(
		DsxProperty identifier = default,
		DsxTerminatorBlock sourceContent = default,
		Comments comments = default)
	{
		// Construct and return AST node
		return CreateBpSource(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsBpSource: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsBpSource, comments),
			identifier: Option.New(identifier),
			sourceContent: Option.New(sourceContent),
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsBpSourceEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsBpSourceEnd, comments)
		);
	}

	/// <summary> Factory Method for 'BpSource'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxBpSource CreateBpSource(
		DsxKeyword begin,
		DsxKeyword dsBpSource,
		Option<DsxProperty> identifier,
		Option<DsxTerminatorBlock> sourceContent,
		DsxKeyword end,
		DsxKeyword dsBpSourceEnd)
	{
		// Construct and return AST node
		return new DsxBpSource (
			begin: begin,
			dsBpSource: dsBpSource,
			identifier: identifier,
			sourceContent: sourceContent,
			end: end,
			dsBpSourceEnd: dsBpSourceEnd
		);
	}

	/// <summary> Factory Method for 'Comment'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxComment Comment(
		DsxLiteral text = default,

		Comments comments = default)
	{
		// Construct and return AST node
		return CreateComment(
			comment: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Comment, comments),
			text: Option.New(text)
		);
	}

	/// <summary> Factory Method for 'Comment'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxComment CreateComment(
		DsxKeyword comment,
		Option<DsxLiteral> text)
	{
		// Construct and return AST node
		return new DsxComment (
			comment: comment,
			text: text
		);
	}

	/// <summary> Factory Method for 'ExecJob'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxExecJob ExecJob(
		Sequence<DsxProperty> properties = null,
		Sequence<DsxRecord> records = null,
		Sequence<DsxComment> commentLines = null,
		Comments comments = default)
	{
		// Construct and return AST node
		return CreateExecJob(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsExecJob: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsExecJob, comments),
			properties: properties ?? Sequence<DsxProperty>.Empty,
			records: records ?? Sequence<DsxRecord>.Empty,
			commentLines: commentLines ?? Sequence<DsxComment>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsExecJobEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsExecJobEnd, comments)
		);
	}

	/// <summary> Factory Method for 'ExecJob'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxExecJob CreateExecJob(
		DsxKeyword begin,
		DsxKeyword dsExecJob,
		Sequence<DsxProperty> properties,
		Sequence<DsxRecord> records,
		Sequence<DsxComment> commentLines,
		DsxKeyword end,
		DsxKeyword dsExecJobEnd)
	{
		// Construct and return AST node
		return new DsxExecJob (
			begin: begin,
			dsExecJob: dsExecJob,
			properties: properties,
			records: records,
			commentLines: commentLines,
			end: end,
			dsExecJobEnd: dsExecJobEnd
		);
	}

	/// <summary> Factory Method for 'Header'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxHeader Header(
		Sequence<DsxProperty> properties = null,

		Comments comments = default)
	{
		// Construct and return AST node
		return CreateHeader(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			header: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Header, comments),
			properties: properties ?? Sequence<DsxProperty>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			headerEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.HeaderEnd, comments)
		);
	}

	/// <summary> Factory Method for 'Header'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxHeader CreateHeader(
		DsxKeyword begin,
		DsxKeyword header,
		Sequence<DsxProperty> properties,
		DsxKeyword end,
		DsxKeyword headerEnd)
	{
		// Construct and return AST node
		return new DsxHeader (
			begin: begin,
			header: header,
			properties: properties,
			end: end,
			headerEnd: headerEnd
		);
	}

	/// <summary> Factory Method for 'Job'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxJob Job(
		Sequence<DsxProperty> topLevelProperties = null,
		Sequence<DsxRecord> records = null,
		Comments comments = default)
	{
		// Construct and return AST node
		return CreateJob(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsJob: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsJob, comments),
			topLevelProperties: topLevelProperties ?? Sequence<DsxProperty>.Empty,
			records: records ?? Sequence<DsxRecord>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsJobEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsJobEnd, comments)
		);
	}

	/// <summary> Factory Method for 'Job'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxJob CreateJob(
		DsxKeyword begin,
		DsxKeyword dsJob,
		Sequence<DsxProperty> topLevelProperties,
		Sequence<DsxRecord> records,
		DsxKeyword end,
		DsxKeyword dsJobEnd)
	{
		// Construct and return AST node
		return new DsxJob (
			begin: begin,
			dsJob: dsJob,
			topLevelProperties: topLevelProperties,
			records: records,
			end: end,
			dsJobEnd: dsJobEnd
		);
	}

	/// <summary> Factory Method for 'ParameterSets'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxParameterSets ParameterSets(
		Sequence<DsxRecord> records = null,

		Comments comments = default)
	{
		// Construct and return AST node
		return CreateParameterSets(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsParameterSets: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsParameterSets, comments),
			records: records ?? Sequence<DsxRecord>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsParameterSetsEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsParameterSetsEnd, comments)
		);
	}

	/// <summary> Factory Method for 'ParameterSets'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxParameterSets CreateParameterSets(
		DsxKeyword begin,
		DsxKeyword dsParameterSets,
		Sequence<DsxRecord> records,
		DsxKeyword end,
		DsxKeyword dsParameterSetsEnd)
	{
		// Construct and return AST node
		return new DsxParameterSets (
			begin: begin,
			dsParameterSets: dsParameterSets,
			records: records,
			end: end,
			dsParameterSetsEnd: dsParameterSetsEnd
		);
	}

	/// <summary> Factory Method for 'Property'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxProperty Property(
		DsxIdent name,

		DsxTerminatorBlock terminatorBlock = default,
		DsxLiteral value = default)
	{
		// Construct and return AST node
		return CreateProperty(
			name: name,
			terminatorBlock: Option.New(terminatorBlock),
			value: Option.New(value)
		);
	}

	/// <summary> Factory Method for 'Property'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxProperty CreateProperty(
		DsxIdent name,
		Option<DsxTerminatorBlock> terminatorBlock,
		Option<DsxLiteral> value)
	{
		// Construct and return AST node
		return new DsxProperty (
			name: name,
			terminatorBlock: terminatorBlock,
			value: value
		);
	}

	/// <summary> Factory Method for 'Record'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxRecord Record(
		Sequence<IDsxRecordMember> elements = null,

		Comments comments = default)
	{
		// Construct and return AST node
		return CreateRecord(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsRecord: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsRecord, comments),
			elements: elements ?? Sequence<IDsxRecordMember>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsRecordEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsRecordEnd, comments)
		);
	}

	/// <summary> Factory Method for 'Record'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxRecord CreateRecord(
		DsxKeyword begin,
		DsxKeyword dsRecord,
		Sequence<IDsxRecordMember> elements,
		DsxKeyword end,
		DsxKeyword dsRecordEnd)
	{
		// Construct and return AST node
		return new DsxRecord (
			begin: begin,
			dsRecord: dsRecord,
			elements: elements,
			end: end,
			dsRecordEnd: dsRecordEnd
		);
	}

	/// <summary> Factory Method for 'Routines'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxRoutines Routines(
		Sequence<DsxRecord> records = null,

		Comments comments = default)
	{
		// Construct and return AST node
		return CreateRoutines(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsRoutines: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsRoutines, comments),
			records: records ?? Sequence<DsxRecord>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsRoutinesEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsRoutinesEnd, comments)
		);
	}

	/// <summary> Factory Method for 'Routines'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxRoutines CreateRoutines(
		DsxKeyword begin,
		DsxKeyword dsRoutines,
		Sequence<DsxRecord> records,
		DsxKeyword end,
		DsxKeyword dsRoutinesEnd)
	{
		// Construct and return AST node
		return new DsxRoutines (
			begin: begin,
			dsRoutines: dsRoutines,
			records: records,
			end: end,
			dsRoutinesEnd: dsRoutinesEnd
		);
	}

	/// <summary> Factory Method for 'Script'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxScript Script(
		DsxProperty identifier = default,
		DsxTerminatorBlock scriptContent = default,
		Comments comments = default)
	{
		// Construct and return AST node
		return CreateScript(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsScript: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsScript, comments),
			identifier: Option.New(identifier),
			scriptContent: Option.New(scriptContent),
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsScriptEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsScriptEnd, comments)
		);
	}

	/// <summary> Factory Method for 'Script'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxScript CreateScript(
		DsxKeyword begin,
		DsxKeyword dsScript,
		Option<DsxProperty> identifier,
		Option<DsxTerminatorBlock> scriptContent,
		DsxKeyword end,
		DsxKeyword dsScriptEnd)
	{
		// Construct and return AST node
		return new DsxScript (
			begin: begin,
			dsScript: dsScript,
			identifier: identifier,
			scriptContent: scriptContent,
			end: end,
			dsScriptEnd: dsScriptEnd
		);
	}

	/// <summary> Factory Method for 'SharedContainer'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxSharedContainer SharedContainer(
		Sequence<DsxProperty> topLevelProperties = null,
		Sequence<DsxRecord> records = null,
		Comments comments = default)
	{
		// Construct and return AST node
		return CreateSharedContainer(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsSharedContainer: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsSharedContainer, comments),
			topLevelProperties: topLevelProperties ?? Sequence<DsxProperty>.Empty,
			records: records ?? Sequence<DsxRecord>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsSharedContainerEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsSharedContainerEnd, comments)
		);
	}

	/// <summary> Factory Method for 'SharedContainer'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxSharedContainer CreateSharedContainer(
		DsxKeyword begin,
		DsxKeyword dsSharedContainer,
		Sequence<DsxProperty> topLevelProperties,
		Sequence<DsxRecord> records,
		DsxKeyword end,
		DsxKeyword dsSharedContainerEnd)
	{
		// Construct and return AST node
		return new DsxSharedContainer (
			begin: begin,
			dsSharedContainer: dsSharedContainer,
			topLevelProperties: topLevelProperties,
			records: records,
			end: end,
			dsSharedContainerEnd: dsSharedContainerEnd
		);
	}

	/// <summary> Factory Method for 'StageTypes'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxStageTypes StageTypes(
		Sequence<DsxRecord> records = null,

		Comments comments = default)
	{
		// Construct and return AST node
		return CreateStageTypes(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsStageTypes: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsStageTypes, comments),
			records: records ?? Sequence<DsxRecord>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsStageTypesEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsStageTypesEnd, comments)
		);
	}

	/// <summary> Factory Method for 'StageTypes'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxStageTypes CreateStageTypes(
		DsxKeyword begin,
		DsxKeyword dsStageTypes,
		Sequence<DsxRecord> records,
		DsxKeyword end,
		DsxKeyword dsStageTypesEnd)
	{
		// Construct and return AST node
		return new DsxStageTypes (
			begin: begin,
			dsStageTypes: dsStageTypes,
			records: records,
			end: end,
			dsStageTypesEnd: dsStageTypesEnd
		);
	}

	/// <summary> Factory Method for 'SubRecord'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxSubRecord SubRecord(
		Sequence<DsxProperty> properties = null,

		Comments comments = default)
	{
		// Construct and return AST node
		return CreateSubRecord(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsSubRecord: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsSubRecord, comments),
			properties: properties ?? Sequence<DsxProperty>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsSubRecordEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsSubRecordEnd, comments)
		);
	}

	/// <summary> Factory Method for 'SubRecord'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxSubRecord CreateSubRecord(
		DsxKeyword begin,
		DsxKeyword dsSubRecord,
		Sequence<DsxProperty> properties,
		DsxKeyword end,
		DsxKeyword dsSubRecordEnd)
	{
		// Construct and return AST node
		return new DsxSubRecord (
			begin: begin,
			dsSubRecord: dsSubRecord,
			properties: properties,
			end: end,
			dsSubRecordEnd: dsSubRecordEnd
		);
	}

	/// <summary> Factory Method for 'TableDefs'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxTableDefs TableDefs(
		Sequence<DsxRecord> records = null,

		Comments comments = default)
	{
		// Construct and return AST node
		return CreateTableDefs(
			begin: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.Begin, comments),
			dsTableDefs: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsTableDefs, comments),
			records: records ?? Sequence<DsxRecord>.Empty,
			end: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.End, comments),
			dsTableDefsEnd: Instance.Keyword(Snowflake.SnowConvert.Dsx.AST.Keyword.DsTableDefsEnd, comments)
		);
	}

	/// <summary> Factory Method for 'TableDefs'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxTableDefs CreateTableDefs(
		DsxKeyword begin,
		DsxKeyword dsTableDefs,
		Sequence<DsxRecord> records,
		DsxKeyword end,
		DsxKeyword dsTableDefsEnd)
	{
		// Construct and return AST node
		return new DsxTableDefs (
			begin: begin,
			dsTableDefs: dsTableDefs,
			records: records,
			end: end,
			dsTableDefsEnd: dsTableDefsEnd
		);
	}

	/// <summary> Factory Method for 'TerminatorBlock'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxTerminatorBlock TerminatorBlock(
		DsxLiteral content = default,
		Comments comments = default)
	{
		// Construct and return AST node
		return CreateTerminatorBlock(
			startTerminator: Instance.Punctuator(Snowflake.SnowConvert.Dsx.AST.Punctuator.StartTerminator, comments),
			content: Option.New(content),
			endTerminator: Instance.Punctuator(Snowflake.SnowConvert.Dsx.AST.Punctuator.EndTerminator, comments)
		);
	}

	/// <summary> Factory Method for 'TerminatorBlock'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxTerminatorBlock CreateTerminatorBlock(
		DsxPunctuator startTerminator,
		Option<DsxLiteral> content,
		DsxPunctuator endTerminator)
	{
		// Construct and return AST node
		return new DsxTerminatorBlock (
			startTerminator: startTerminator,
			content: content,
			endTerminator: endTerminator
		);
	}

	/// <summary> Factory Method for 'Unit'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public DsxUnit Unit(
		Sequence<DsxTopLevelElement> topLevelElements = null)
	{
		// Construct and return AST node
		return CreateUnit(
			topLevelElements: topLevelElements ?? Sequence<DsxTopLevelElement>.Empty
		);
	}

	/// <summary> Factory Method for 'Unit'. </summary>
	[ExcludeFromCodeCoverageAttribute]
	internal DsxUnit CreateUnit(
		Sequence<DsxTopLevelElement> topLevelElements)
	{
		// Construct and return AST node
		LocationInfo location = new LocationInfo();
		return topLevelElements.IsEmpty ? new DsxUnit(topLevelElements, ref location) : new DsxUnit(topLevelElements);
	}

	/// <summary> Factory Method for <see cref="Comments"/>. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public Comments Comments(
		Sequence<IComment> above = null,
		Sequence<IComment> left = null,
		Sequence<IComment> right = null,
		Sequence<IComment> below = null)
		=> default(Comments).Add(above: above, left: left, right: right, below: below);

	/// <summary> Factory Method for <see cref="Comments"/>. </summary>
	[ExcludeFromCodeCoverageAttribute]
	public Comments Comments(
		string atomText,
		Sequence<IComment> above = null,
		Sequence<IComment> left = null,
		Sequence<IComment> right = null,
		Sequence<IComment> below = null)
		=> default(Comments).Add(atomText: atomText, above: above, left: left, right: right, below: below);

	/// <summary> Factory Method for <see cref="DsxIdent"/>. </summary>
	[ExcludeFromCodeCoverage]
	public DsxIdent Ident(string value, Comments comments = default)
		=> new DsxIdent(value, ref CreateEmitMetadata((LanguageServices)DsxLanguageServices.Instance, comments, out EmitMetadata metadata));

	/// <summary> Factory Method for <see cref="DsxKeyword"/>. </summary>
	[ExcludeFromCodeCoverage]
	public DsxKeyword Keyword(Keyword kind, Comments comments = default)
		=> new DsxKeyword(kind, ref CreateEmitMetadata((LanguageServices)DsxLanguageServices.Instance, comments, out EmitMetadata metadata));

	/// <summary> Factory Method for <see cref="DsxLiteral"/>. </summary>
	[ExcludeFromCodeCoverage]
	public DsxLiteral Literal(string value, Comments comments = default)
		=> new DsxLiteral(value, ref CreateEmitMetadata((LanguageServices)DsxLanguageServices.Instance, comments, out EmitMetadata metadata));

	/// <summary> Factory Method for <see cref="DsxPunctuator"/>. </summary>
	[ExcludeFromCodeCoverage]
	public DsxPunctuator Punctuator(Punctuator kind, Comments comments = default)
		=> new DsxPunctuator(kind, ref CreateEmitMetadata((LanguageServices)DsxLanguageServices.Instance, comments, out EmitMetadata metadata));

	/// <summary>
	/// The constructor is private, so code outside this class cannot create its own emitter and
	/// must use the static Instance field declared below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private DsxEmit() : base() {}

	/// <summary> A default instance for <see cref="DsxEmit"/>. </summary>
	public static readonly DsxEmit Instance = new DsxEmit();
}
