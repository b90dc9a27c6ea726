/*
 * Builds the nodes of a DTSX package syntax tree, from single literals and tokens up to
 * executables, pipelines, connection managers and their child collections, through one shared
 * factory object. Each node kind has a public builder that takes required values first and
 * optional ones defaulting to null. It wraps optional scalars with Option.New, turns null
 * sequences into Sequence<T>.Empty, and in some cases builds an empty child node as a default. It
 * then forwards everything, in the constructor's own parameter order, to an internal Create
 * method. Where every argument is optional, the Create method checks whether all were left out
 * and, if so, calls the constructor overload that also takes a default LocationInfo by ref. Leaf
 * tokens (identifiers, keywords, literal values) instead get EmitMetadata built by
 * Emit.CreateEmitMetadata from the DTSX language services and any attached comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
namespace Snowflake.SnowConvert.Dtsx.AST{
    /// <summary>
    /// Subclass of Emit, which supplies the static CreateEmitMetadata used by the token builders at
    /// the end; this class declares no instance fields, only one public builder and one internal
    /// Create method per node type.
    /// </summary>
    public class DtsxEmit: Emit{
        /// <summary>
        /// The only instance that can exist, because the constructor is private; callers reach
        /// every builder through DtsxEmit.Instance, and since the builders read and write no
        /// fields, the one object can be shared freely.
        /// </summary>
        public static readonly DtsxEmit Instance = new DtsxEmit();
        /// <summary>
        /// Private so that no second factory can be created and Instance stays the single entry
        /// point; it does no work, so it is kept out of coverage figures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private DtsxEmit() {
        }
        /// <summary>
        /// Turns raw text into a literal node in two steps: LiteralValue(value, 0) makes a
        /// DtsxLiteralValue token with kind 0 and default comments, then the
        /// Literal(DtsxLiteralValue) overload further down wraps that token in a DtsxLiteral. The
        /// text is stored exactly as given, without adding quotes.
        /// </summary>
        public DtsxLiteral Literal(string value){
            // The string overload of LiteralValue is chosen because value is a string; its
            // comments parameter takes its default, so no comments are attached to the token.
            return Literal(this.LiteralValue(value, 0));
        }
        /// <summary>
        /// Quoted variant of Literal(string): it surrounds the text with double quotes and then
        /// follows the same two-step path through LiteralValue and Literal(DtsxLiteralValue).
        /// </summary>
        public DtsxLiteral LiteralString(string value){
            // Worked example: the input Pkg becomes the five-character text "Pkg" including both
            // quote marks, and that text is what the resulting DtsxLiteral holds. Nothing else in
            // the value is changed.
            return Literal($"\"{value}\"");
        }
        /// <summary>
        /// Bulk insert task data needs only destinationTableName; the other seventeen literals
        /// default to null, so callers name just the settings they have, for example
        /// BulkInsertTaskObjectData(table, fieldTerminator: term).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxBulkInsertTaskObjectData BulkInsertTaskObjectData(DtsxLiteral destinationTableName, DtsxLiteral sourceConnection = null, DtsxLiteral destinationConnection = null, DtsxLiteral dataFileType = null, DtsxLiteral fieldTerminator = null, DtsxLiteral rowTerminator = null, DtsxLiteral firstRow = null, DtsxLiteral lastRow = null, DtsxLiteral maximumErrors = null, DtsxLiteral batchSize = null, DtsxLiteral checkConstraints = null, DtsxLiteral keepNulls = null, DtsxLiteral keepIdentity = null, DtsxLiteral tableLock = null, DtsxLiteral fireTriggers = null, DtsxLiteral sortedData = null, DtsxLiteral formatFile = null, DtsxLiteral codePage = null) {
            // The constructor order puts sourceConnection and destinationConnection before
            // destinationTableName, so the one required value moves from first place here to third
            // place in the Create call. A new field has to be added in the same slot here, in the
            // Create signature and in the constructor call, or literals of the same type land in
            // the wrong field without any compile error.
            return this.CreateBulkInsertTaskObjectData(Option.New<DtsxLiteral>(sourceConnection), Option.New<DtsxLiteral>(destinationConnection), destinationTableName, Option.New<DtsxLiteral>(dataFileType), Option.New<DtsxLiteral>(fieldTerminator), Option.New<DtsxLiteral>(rowTerminator), Option.New<DtsxLiteral>(firstRow), Option.New<DtsxLiteral>(lastRow), Option.New<DtsxLiteral>(maximumErrors), Option.New<DtsxLiteral>(batchSize), Option.New<DtsxLiteral>(checkConstraints), Option.New<DtsxLiteral>(keepNulls), Option.New<DtsxLiteral>(keepIdentity), Option.New<DtsxLiteral>(tableLock), Option.New<DtsxLiteral>(fireTriggers), Option.New<DtsxLiteral>(sortedData), Option.New<DtsxLiteral>(formatFile), Option.New<DtsxLiteral>(codePage));
        }
        /// <summary>
        /// No all-empty check is made here, because destinationTableName is a required argument;
        /// the constructor without LocationInfo is the only one this path uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxBulkInsertTaskObjectData CreateBulkInsertTaskObjectData(Option<DtsxLiteral> sourceConnection, Option<DtsxLiteral> destinationConnection, DtsxLiteral destinationTableName, Option<DtsxLiteral> dataFileType, Option<DtsxLiteral> fieldTerminator, Option<DtsxLiteral> rowTerminator, Option<DtsxLiteral> firstRow, Option<DtsxLiteral> lastRow, Option<DtsxLiteral> maximumErrors, Option<DtsxLiteral> batchSize, Option<DtsxLiteral> checkConstraints, Option<DtsxLiteral> keepNulls, Option<DtsxLiteral> keepIdentity, Option<DtsxLiteral> tableLock, Option<DtsxLiteral> fireTriggers, Option<DtsxLiteral> sortedData, Option<DtsxLiteral> formatFile, Option<DtsxLiteral> codePage) {
            return new DtsxBulkInsertTaskObjectData(sourceConnection, destinationConnection, destinationTableName, dataFileType, fieldTerminator, rowTerminator, firstRow, lastRow, maximumErrors, batchSize, checkConstraints, keepNulls, keepIdentity, tableLock, fireTriggers, sortedData, formatFile, codePage);
        }
        /// <summary>
        /// Flat file column builder: dtsid, objectName and creationName are required and the nine
        /// remaining literals are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFlatFileColumn FlatFileColumn(DtsxLiteral dtsid, DtsxLiteral objectName, DtsxLiteral creationName, DtsxLiteral description = null, DtsxLiteral columnType = null, DtsxLiteral columnDelimiter = null, DtsxLiteral columnWidth = null, DtsxLiteral maximumWidth = null, DtsxLiteral dataType = null, DtsxLiteral dataPrecision = null, DtsxLiteral dataScale = null, DtsxLiteral textQualified = null) {
            // In the constructor order description sits between objectName and creationName, so
            // the optional description is wrapped and passed third while creationName goes fourth.
            // Every argument here is a DtsxLiteral, so swapping two of them would still compile;
            // keep this call in step with CreateFlatFileColumn's signature when changing either.
            return this.CreateFlatFileColumn(dtsid, objectName, Option.New<DtsxLiteral>(description), creationName, Option.New<DtsxLiteral>(columnType), Option.New<DtsxLiteral>(columnDelimiter), Option.New<DtsxLiteral>(columnWidth), Option.New<DtsxLiteral>(maximumWidth), Option.New<DtsxLiteral>(dataType), Option.New<DtsxLiteral>(dataPrecision), Option.New<DtsxLiteral>(dataScale), Option.New<DtsxLiteral>(textQualified));
        }
        /// <summary>
        /// Straight pass-through to the constructor; a column always has its three required
        /// literals, so there is no empty case to detect.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxFlatFileColumn CreateFlatFileColumn(DtsxLiteral dtsid, DtsxLiteral objectName, Option<DtsxLiteral> description, DtsxLiteral creationName, Option<DtsxLiteral> columnType, Option<DtsxLiteral> columnDelimiter, Option<DtsxLiteral> columnWidth, Option<DtsxLiteral> maximumWidth, Option<DtsxLiteral> dataType, Option<DtsxLiteral> dataPrecision, Option<DtsxLiteral> dataScale, Option<DtsxLiteral> textQualified) {
            return new DtsxFlatFileColumn(dtsid, objectName, description, creationName, columnType, columnDelimiter, columnWidth, maximumWidth, dataType, dataPrecision, dataScale, textQualified);
        }
        /// <summary>
        /// Unlike most builders, Name takes a DtsxLiteralValue token rather than a DtsxLiteral
        /// node, so callers pass the result of LiteralValue directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxName Name(DtsxLiteralValue name) {
            return this.CreateName(name);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxName CreateName(DtsxLiteralValue name) {
            return new DtsxName(name);
        }
        /// <summary>
        /// Every argument of the execute-package task data is optional: three literals and a list
        /// of parameter assignments, which is replaced by Sequence.Empty when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxExecutePackageTaskObjectData ExecutePackageTaskObjectData(DtsxLiteral packageName = null, DtsxLiteral useProjectReference = null, DtsxLiteral connection = null, Sequence<DtsxParameterAssignment> parameterAssignments = null) {
            // After this call the Create method never sees a null list, which lets it test
            // parameterAssignments.IsEmpty without a null check.
            return this.CreateExecutePackageTaskObjectData(Option.New<DtsxLiteral>(packageName), Option.New<DtsxLiteral>(useProjectReference), Option.New<DtsxLiteral>(connection), parameterAssignments ?? Sequence<DtsxParameterAssignment>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxExecutePackageTaskObjectData CreateExecutePackageTaskObjectData(Option<DtsxLiteral> packageName, Option<DtsxLiteral> useProjectReference, Option<DtsxLiteral> connection, Sequence<DtsxParameterAssignment> parameterAssignments) {
            // The node counts as empty only when none of packageName, useProjectReference or
            // connection holds a value and there are no parameter assignments. A single assignment
            // with all three literals absent makes the && false, so the plain constructor is used.
            if ((!(packageName.HasValue || (useProjectReference.HasValue || connection.HasValue)) && parameterAssignments.IsEmpty)) {
                // A default LocationInfo is held in a local because the constructor overload takes
                // it by ref, and a ref argument must be a variable rather than a default
                // expression; each call gets a fresh one.
                LocationInfo info = default(LocationInfo);
                return new DtsxExecutePackageTaskObjectData(packageName, useProjectReference, connection, parameterAssignments, ref info);
            }
            // Reached as soon as any literal is present or at least one parameter assignment
            // exists.
            return new DtsxExecutePackageTaskObjectData(packageName, useProjectReference, connection, parameterAssignments);
        }
        /// <summary>
        /// Both the parameter name and the bound variable or parameter name are required; these
        /// nodes are collected into the parameterAssignments list of the execute-package task data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxParameterAssignment ParameterAssignment(DtsxLiteral parameterName, DtsxLiteral bindedVariableOrParameterName) {
            return this.CreateParameterAssignment(parameterName, bindedVariableOrParameterName);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxParameterAssignment CreateParameterAssignment(DtsxLiteral parameterName, DtsxLiteral bindedVariableOrParameterName) {
            return new DtsxParameterAssignment(parameterName, bindedVariableOrParameterName);
        }
        /// <summary>
        /// Expression task data holds a single required expression literal, so there is no optional
        /// wrapping and no empty case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxExpressionTaskObjectData ExpressionTaskObjectData(DtsxLiteral expression) {
            return this.CreateExpressionTaskObjectData(expression);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxExpressionTaskObjectData CreateExpressionTaskObjectData(DtsxLiteral expression) {
            return new DtsxExpressionTaskObjectData(expression);
        }
        /// <summary>
        /// File system task data has eight optional literals and nothing required; each is wrapped
        /// with Option.New before the Create call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFileSystemTaskObjectData FileSystemTaskObjectData(DtsxLiteral taskOperationType = null, DtsxLiteral taskSourcePath = null, DtsxLiteral taskIsSourceVariable = null, DtsxLiteral taskDestinationPath = null, DtsxLiteral taskIsDestinationVariable = null, DtsxLiteral taskOverwriteDestFile = null, DtsxLiteral operationName = null, DtsxLiteral taskFileAttributes = null) {
            return this.CreateFileSystemTaskObjectData(Option.New<DtsxLiteral>(taskOperationType), Option.New<DtsxLiteral>(taskSourcePath), Option.New<DtsxLiteral>(taskIsSourceVariable), Option.New<DtsxLiteral>(taskDestinationPath), Option.New<DtsxLiteral>(taskIsDestinationVariable), Option.New<DtsxLiteral>(taskOverwriteDestFile), Option.New<DtsxLiteral>(operationName), Option.New<DtsxLiteral>(taskFileAttributes));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFileSystemTaskObjectData CreateFileSystemTaskObjectData(Option<DtsxLiteral> taskOperationType, Option<DtsxLiteral> taskSourcePath, Option<DtsxLiteral> taskIsSourceVariable, Option<DtsxLiteral> taskDestinationPath, Option<DtsxLiteral> taskIsDestinationVariable, Option<DtsxLiteral> taskOverwriteDestFile, Option<DtsxLiteral> operationName, Option<DtsxLiteral> taskFileAttributes) {
            // The negated chain of ORs is true only when none of the eight literals has a value.
            // Worked trace: with only operationName set, its HasValue makes the inner OR true, the
            // ! turns the condition false, and the node is built with the constructor that takes
            // no LocationInfo.
            if ((!(taskOperationType.HasValue || (taskSourcePath.HasValue || (taskIsSourceVariable.HasValue || (taskDestinationPath.HasValue || (taskIsDestinationVariable.HasValue || (taskOverwriteDestFile.HasValue || (operationName.HasValue || taskFileAttributes.HasValue))))))))) {
                // Fresh default LocationInfo, passed by ref as the constructor overload requires.
                LocationInfo info = default(LocationInfo);
                return new DtsxFileSystemTaskObjectData(taskOperationType, taskSourcePath, taskIsSourceVariable, taskDestinationPath, taskIsDestinationVariable, taskOverwriteDestFile, operationName, taskFileAttributes, ref info);
            }
            return new DtsxFileSystemTaskObjectData(taskOperationType, taskSourcePath, taskIsSourceVariable, taskDestinationPath, taskIsDestinationVariable, taskOverwriteDestFile, operationName, taskFileAttributes);
        }
        /// <summary>
        /// Both enumType and varName are required literals and are forwarded in the same order, so
        /// this pair of methods does no reshaping.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeAdo FeeAdo(DtsxLiteral enumType, DtsxLiteral varName) {
            return this.CreateFeeAdo(enumType, varName);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFeeAdo CreateFeeAdo(DtsxLiteral enumType, DtsxLiteral varName) {
            return new DtsxFeeAdo(enumType, varName);
        }
        /// <summary>
        /// One required literal, variableName, passed straight through to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeFve FeeFve(DtsxLiteral variableName) {
            return this.CreateFeeFve(variableName);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFeeFve CreateFeeFve(DtsxLiteral variableName) {
            return new DtsxFeeFve(variableName);
        }
        /// <summary>
        /// HDFS enumerator settings: all five literals are optional, so a call with no arguments is
        /// allowed and produces the empty form handled in the Create method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeHdfsEnumerator FeeHdfsEnumerator(DtsxLiteral connection = null, DtsxLiteral retrieveFileName = null, DtsxLiteral fileNameFilter = null, DtsxLiteral isRecursive = null, DtsxLiteral directoryPath = null) {
            return this.CreateFeeHdfsEnumerator(Option.New<DtsxLiteral>(connection), Option.New<DtsxLiteral>(retrieveFileName), Option.New<DtsxLiteral>(fileNameFilter), Option.New<DtsxLiteral>(isRecursive), Option.New<DtsxLiteral>(directoryPath));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFeeHdfsEnumerator CreateFeeHdfsEnumerator(Option<DtsxLiteral> connection, Option<DtsxLiteral> retrieveFileName, Option<DtsxLiteral> fileNameFilter, Option<DtsxLiteral> isRecursive, Option<DtsxLiteral> directoryPath) {
            // Empty when connection, retrieveFileName, fileNameFilter, isRecursive and
            // directoryPath are all absent; any one of them present selects the plain constructor.
            if ((!(connection.HasValue || (retrieveFileName.HasValue || (fileNameFilter.HasValue || (isRecursive.HasValue || directoryPath.HasValue)))))) {
                LocationInfo info = default(LocationInfo);
                return new DtsxFeeHdfsEnumerator(connection, retrieveFileName, fileNameFilter, isRecursive, directoryPath, ref info);
            }
            return new DtsxFeeHdfsEnumerator(connection, retrieveFileName, fileNameFilter, isRecursive, directoryPath);
        }
        /// <summary>
        /// All eight literals of the node-list enumerator are required and keep the same order in
        /// the Create call and the constructor, so there are no optional values or defaults here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeNodeList FeeNodeList(DtsxLiteral enumerationType, DtsxLiteral outerXPathSourceType, DtsxLiteral outerXPathString, DtsxLiteral innerElementType, DtsxLiteral innerXPathSourceType, DtsxLiteral innerXPathString, DtsxLiteral sourceType, DtsxLiteral sourceDocument) {
            return this.CreateFeeNodeList(enumerationType, outerXPathSourceType, outerXPathString, innerElementType, innerXPathSourceType, innerXPathString, sourceType, sourceDocument);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFeeNodeList CreateFeeNodeList(DtsxLiteral enumerationType, DtsxLiteral outerXPathSourceType, DtsxLiteral outerXPathString, DtsxLiteral innerElementType, DtsxLiteral innerXPathSourceType, DtsxLiteral innerXPathString, DtsxLiteral sourceType, DtsxLiteral sourceDocument) {
            return new DtsxFeeNodeList(enumerationType, outerXPathSourceType, outerXPathString, innerElementType, innerXPathSourceType, innerXPathString, sourceType, sourceDocument);
        }
        /// <summary>
        /// Schema rowset enumerator: connection and schema are required, restrictions is optional
        /// and becomes Sequence.Empty when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeSchemaRowset FeeSchemaRowset(DtsxLiteral connection, DtsxLiteral schema, Sequence<DtsxRestriction> restrictions = null) {
            // The constructor takes restrictions first, so the list moves from last place in this
            // signature to first place in the Create call.
            return this.CreateFeeSchemaRowset(restrictions ?? Sequence<DtsxRestriction>.Empty, connection, schema);
        }
        /// <summary>
        /// No empty check, since connection and schema are always passed in; an empty restriction
        /// list is simply stored as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxFeeSchemaRowset CreateFeeSchemaRowset(Sequence<DtsxRestriction> restrictions, DtsxLiteral connection, DtsxLiteral schema) {
            return new DtsxFeeSchemaRowset(restrictions, connection, schema);
        }
        /// <summary>
        /// Single required literal passed unchanged to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeSmo FeeSmo(DtsxLiteral enumURN) {
            return this.CreateFeeSmo(enumURN);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFeeSmo CreateFeeSmo(DtsxLiteral enumURN) {
            return new DtsxFeeSmo(enumURN);
        }
        /// <summary>
        /// A null list of item values becomes Sequence.Empty, which then steers CreateFeiei into
        /// its LocationInfo branch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeiei Feiei(Sequence<DtsxFeieiItemValue> feieiItemValues = null) {
            return this.CreateFeiei(feieiItemValues ?? Sequence<DtsxFeieiItemValue>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFeiei CreateFeiei(Sequence<DtsxFeieiItemValue> feieiItemValues) {
            // With no item values the node carries no content and is built with a default
            // LocationInfo; one or more values use the plain constructor.
            if (feieiItemValues.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxFeiei(feieiItemValues, ref info);
            }
            return new DtsxFeiei(feieiItemValues);
        }
        /// <summary>
        /// Groups Feiei nodes into one collection: FeieiItemValue nodes go into Feiei, and Feiei
        /// nodes go into FeieiItems, so the three builders are used innermost first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeieiItems FeieiItems(Sequence<DtsxFeiei> feieiItems = null) {
            return this.CreateFeieiItems(feieiItems ?? Sequence<DtsxFeiei>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFeieiItems CreateFeieiItems(Sequence<DtsxFeiei> feieiItems) {
            // Same empty rule as CreateFeiei: an empty list of Feiei nodes selects the
            // LocationInfo overload.
            if (feieiItems.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxFeieiItems(feieiItems, ref info);
            }
            return new DtsxFeieiItems(feieiItems);
        }
        /// <summary>
        /// Both type and value are required; the resulting node is one entry of a Feiei list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeieiItemValue FeieiItemValue(DtsxLiteral type, DtsxLiteral value) {
            return this.CreateFeieiItemValue(type, value);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFeieiItemValue CreateFeieiItemValue(DtsxLiteral type, DtsxLiteral value) {
            return new DtsxFeieiItemValue(type, value);
        }
        /// <summary>
        /// Collects FEFEProperty nodes built by FEFEProperty further down; a null list becomes
        /// Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxForEachFileEnumeratorProperties ForEachFileEnumeratorProperties(Sequence<DtsxFEFEProperty> properties = null) {
            return this.CreateForEachFileEnumeratorProperties(properties ?? Sequence<DtsxFEFEProperty>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxForEachFileEnumeratorProperties CreateForEachFileEnumeratorProperties(Sequence<DtsxFEFEProperty> properties) {
            // An empty property list selects the constructor taking a default LocationInfo.
            if (properties.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxForEachFileEnumeratorProperties(properties, ref info);
            }
            return new DtsxForEachFileEnumeratorProperties(properties);
        }
        /// <summary>
        /// Index and value are both required; restrictions built here are what FeeSchemaRowset
        /// accepts in its restrictions list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxRestriction Restriction(DtsxLiteral index, DtsxLiteral value) {
            return this.CreateRestriction(index, value);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxRestriction CreateRestriction(DtsxLiteral index, DtsxLiteral value) {
            return new DtsxRestriction(index, value);
        }
        /// <summary>
        /// Pipeline component: dTSID, creationName and componentClassID are required, ten literals
        /// are optional, and four child lists (properties, connections, inputs, outputs) default to
        /// empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxComponent Component(DtsxLiteral dTSID, DtsxLiteral creationName, DtsxLiteral componentClassID, DtsxLiteral description = null, DtsxLiteral objectName = null, DtsxLiteral refId = null, DtsxLiteral name = null, DtsxLiteral localeId = null, DtsxLiteral usesDispositions = null, DtsxLiteral validateExternalMetadata = null, DtsxLiteral version = null, DtsxLiteral pipelineVersion = null, DtsxLiteral contactInfo = null, Sequence<DtsxProperty> properties = null, Sequence<DtsxComponentConnection> connections = null, Sequence<DtsxInput> inputs = null, Sequence<DtsxOutput> outputs = null) {
            // The constructor order starts with description, puts dTSID and creationName second
            // and third, and places componentClassID seventh after name; the four child lists go
            // last, each replaced by Sequence.Empty when null.
            return this.CreateComponent(Option.New<DtsxLiteral>(description), dTSID, creationName, Option.New<DtsxLiteral>(objectName), Option.New<DtsxLiteral>(refId), Option.New<DtsxLiteral>(name), componentClassID, Option.New<DtsxLiteral>(localeId), Option.New<DtsxLiteral>(usesDispositions), Option.New<DtsxLiteral>(validateExternalMetadata), Option.New<DtsxLiteral>(version), Option.New<DtsxLiteral>(pipelineVersion), Option.New<DtsxLiteral>(contactInfo), properties ?? Sequence<DtsxProperty>.Empty, connections ?? Sequence<DtsxComponentConnection>.Empty, inputs ?? Sequence<DtsxInput>.Empty, outputs ?? Sequence<DtsxOutput>.Empty);
        }
        /// <summary>
        /// Plain pass-through; a component always has its required literals, so no empty form is
        /// chosen.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxComponent CreateComponent(Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> refId, Option<DtsxLiteral> name, DtsxLiteral componentClassID, Option<DtsxLiteral> localeId, Option<DtsxLiteral> usesDispositions, Option<DtsxLiteral> validateExternalMetadata, Option<DtsxLiteral> version, Option<DtsxLiteral> pipelineVersion, Option<DtsxLiteral> contactInfo, Sequence<DtsxProperty> properties, Sequence<DtsxComponentConnection> connections, Sequence<DtsxInput> inputs, Sequence<DtsxOutput> outputs) {
            return new DtsxComponent(description, dTSID, creationName, objectName, refId, name, componentClassID, localeId, usesDispositions, validateExternalMetadata, version, pipelineVersion, contactInfo, properties, connections, inputs, outputs);
        }
        /// <summary>
        /// Component connection: refId is required, and name, description and connectionManagerID
        /// are optional, keeping the same order in the Create call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxComponentConnection ComponentConnection(DtsxLiteral refId, DtsxLiteral name = null, DtsxLiteral description = null, DtsxLiteral connectionManagerID = null) {
            return this.CreateComponentConnection(refId, Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(connectionManagerID));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxComponentConnection CreateComponentConnection(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> connectionManagerID) {
            return new DtsxComponentConnection(refId, name, description, connectionManagerID);
        }
        /// <summary>
        /// Connection manager settings: seventeen optional literals plus an optional list of flat
        /// file columns; nothing is required, so it can be called with no arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxConnectionManager ConnectionManager(DtsxLiteral retain = null, DtsxLiteral connectionString = null, DtsxLiteral fileUsageType = null, DtsxLiteral format = null, DtsxLiteral localeID = null, DtsxLiteral unicode = null, DtsxLiteral headerRowsToSkip = null, DtsxLiteral headerRowDelimiter = null, DtsxLiteral columnNamesInFirstDataRow = null, DtsxLiteral rowDelimiter = null, DtsxLiteral dataRowsToSkip = null, DtsxLiteral textQualifier = null, DtsxLiteral codePage = null, DtsxLiteral serverName = null, DtsxLiteral useFile = null, DtsxLiteral useEncryption = null, DtsxLiteral retainData = null, Sequence<DtsxFlatFileColumn> flatFileColumns = null) {
            // Each literal is wrapped with Option.New and a null column list becomes
            // Sequence.Empty, so the Create method can test HasValue and IsEmpty directly.
            return this.CreateConnectionManager(Option.New<DtsxLiteral>(retain), Option.New<DtsxLiteral>(connectionString), Option.New<DtsxLiteral>(fileUsageType), Option.New<DtsxLiteral>(format), Option.New<DtsxLiteral>(localeID), Option.New<DtsxLiteral>(unicode), Option.New<DtsxLiteral>(headerRowsToSkip), Option.New<DtsxLiteral>(headerRowDelimiter), Option.New<DtsxLiteral>(columnNamesInFirstDataRow), Option.New<DtsxLiteral>(rowDelimiter), Option.New<DtsxLiteral>(dataRowsToSkip), Option.New<DtsxLiteral>(textQualifier), Option.New<DtsxLiteral>(codePage), Option.New<DtsxLiteral>(serverName), Option.New<DtsxLiteral>(useFile), Option.New<DtsxLiteral>(useEncryption), Option.New<DtsxLiteral>(retainData), flatFileColumns ?? Sequence<DtsxFlatFileColumn>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxConnectionManager CreateConnectionManager(Option<DtsxLiteral> retain, Option<DtsxLiteral> connectionString, Option<DtsxLiteral> fileUsageType, Option<DtsxLiteral> format, Option<DtsxLiteral> localeID, Option<DtsxLiteral> unicode, Option<DtsxLiteral> headerRowsToSkip, Option<DtsxLiteral> headerRowDelimiter, Option<DtsxLiteral> columnNamesInFirstDataRow, Option<DtsxLiteral> rowDelimiter, Option<DtsxLiteral> dataRowsToSkip, Option<DtsxLiteral> textQualifier, Option<DtsxLiteral> codePage, Option<DtsxLiteral> serverName, Option<DtsxLiteral> useFile, Option<DtsxLiteral> useEncryption, Option<DtsxLiteral> retainData, Sequence<DtsxFlatFileColumn> flatFileColumns) {
            // The node is empty only when all seventeen literals are absent and flatFileColumns
            // has no entries. A manager with just a connectionString makes the negated OR false,
            // so the plain constructor is used.
            if ((!(retain.HasValue || (connectionString.HasValue || (fileUsageType.HasValue || (format.HasValue || (localeID.HasValue || (unicode.HasValue || (headerRowsToSkip.HasValue || (headerRowDelimiter.HasValue || (columnNamesInFirstDataRow.HasValue || (rowDelimiter.HasValue || (dataRowsToSkip.HasValue || (textQualifier.HasValue || (codePage.HasValue || (serverName.HasValue || (useFile.HasValue || (useEncryption.HasValue || retainData.HasValue)))))))))))))))) && flatFileColumns.IsEmpty)) {
                // Fresh default LocationInfo for the by-ref constructor parameter.
                LocationInfo info = default(LocationInfo);
                return new DtsxConnectionManager(retain, connectionString, fileUsageType, format, localeID, unicode, headerRowsToSkip, headerRowDelimiter, columnNamesInFirstDataRow, rowDelimiter, dataRowsToSkip, textQualifier, codePage, serverName, useFile, useEncryption, retainData, flatFileColumns, ref info);
            }
            return new DtsxConnectionManager(retain, connectionString, fileUsageType, format, localeID, unicode, headerRowsToSkip, headerRowDelimiter, columnNamesInFirstDataRow, rowDelimiter, dataRowsToSkip, textQualifier, codePage, serverName, useFile, useEncryption, retainData, flatFileColumns);
        }
        /// <summary>
        /// Control-flow executable: executableType and refId are required; nine child lists and
        /// twenty-six literals are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxControlFlowExecutable ControlFlowExecutable(DtsxLiteral executableType, DtsxLiteral refId, Sequence<DtsxForEachEnumerator> forEachEnumerator = null, Sequence<DtsxVariable> variables = null, Sequence<DtsxLoggingOptions> loggingOptions = null, Sequence<DtsxPropertyExpression> propertyExpressions = null, Sequence<DtsxExecutables> executables = null, Sequence<DtsxPrecedenceConstraint> precedenceConstraints = null, Sequence<DtsxForEachVariableMapping> forEachVariableMappings = null, Sequence<DtsxEventHandler> eventHandlers = null, Sequence<DtsxBaseExecutableObjectData> objectData = null, DtsxLiteral threadHint = null, DtsxLiteral disableEventHandlers = null, DtsxLiteral forceExecValue = null, DtsxLiteral execValue = null, DtsxLiteral forceExecutionResult = null, DtsxLiteral disabled = null, DtsxLiteral failPackageOnFailure = null, DtsxLiteral failParentOnFailure = null, DtsxLiteral maxErrorCount = null, DtsxLiteral iSOLevel = null, DtsxLiteral localeID = null, DtsxLiteral transactionOption = null, DtsxLiteral delayValidation = null, DtsxLiteral execValueType = null, DtsxLiteral description = null, DtsxLiteral dTSID = null, DtsxLiteral creationName = null, DtsxLiteral objectName = null, DtsxLiteral executionLocation = null, DtsxLiteral executionAddress = null, DtsxLiteral taskContact = null, DtsxLiteral initExpression = null, DtsxLiteral evalExpression = null, DtsxLiteral assignExpression = null, DtsxLiteral maxConcurrent = null, DtsxLiteral lockName = null) {
            // The constructor takes the nine child lists first, then executableType and refId,
            // then the literals, so the two required values move from the front of this signature
            // to positions ten and eleven. Unlike Executable and EventHandler, loggingOptions and
            // executables are lists here rather than single optional nodes.
            return this.CreateControlFlowExecutable(forEachEnumerator ?? Sequence<DtsxForEachEnumerator>.Empty, variables ?? Sequence<DtsxVariable>.Empty, loggingOptions ?? Sequence<DtsxLoggingOptions>.Empty, propertyExpressions ?? Sequence<DtsxPropertyExpression>.Empty, executables ?? Sequence<DtsxExecutables>.Empty, precedenceConstraints ?? Sequence<DtsxPrecedenceConstraint>.Empty, forEachVariableMappings ?? Sequence<DtsxForEachVariableMapping>.Empty, eventHandlers ?? Sequence<DtsxEventHandler>.Empty, objectData ?? Sequence<DtsxBaseExecutableObjectData>.Empty, executableType, refId, Option.New<DtsxLiteral>(threadHint), Option.New<DtsxLiteral>(disableEventHandlers), Option.New<DtsxLiteral>(forceExecValue), Option.New<DtsxLiteral>(execValue), Option.New<DtsxLiteral>(forceExecutionResult), Option.New<DtsxLiteral>(disabled), Option.New<DtsxLiteral>(failPackageOnFailure), Option.New<DtsxLiteral>(failParentOnFailure), Option.New<DtsxLiteral>(maxErrorCount), Option.New<DtsxLiteral>(iSOLevel), Option.New<DtsxLiteral>(localeID), Option.New<DtsxLiteral>(transactionOption), Option.New<DtsxLiteral>(delayValidation), Option.New<DtsxLiteral>(execValueType), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(dTSID), Option.New<DtsxLiteral>(creationName), Option.New<DtsxLiteral>(objectName), Option.New<DtsxLiteral>(executionLocation), Option.New<DtsxLiteral>(executionAddress), Option.New<DtsxLiteral>(taskContact), Option.New<DtsxLiteral>(initExpression), Option.New<DtsxLiteral>(evalExpression), Option.New<DtsxLiteral>(assignExpression), Option.New<DtsxLiteral>(maxConcurrent), Option.New<DtsxLiteral>(lockName));
        }
        /// <summary>
        /// Forwards all thirty-seven values in constructor order; there is no empty check, since
        /// the two required literals are always passed in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxControlFlowExecutable CreateControlFlowExecutable(Sequence<DtsxForEachEnumerator> forEachEnumerator, Sequence<DtsxVariable> variables, Sequence<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Sequence<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxForEachVariableMapping> forEachVariableMappings, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxBaseExecutableObjectData> objectData, DtsxLiteral executableType, DtsxLiteral refId, Option<DtsxLiteral> threadHint, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> execValueType, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> executionLocation, Option<DtsxLiteral> executionAddress, Option<DtsxLiteral> taskContact, Option<DtsxLiteral> initExpression, Option<DtsxLiteral> evalExpression, Option<DtsxLiteral> assignExpression, Option<DtsxLiteral> maxConcurrent, Option<DtsxLiteral> lockName) {
            return new DtsxControlFlowExecutable(forEachEnumerator, variables, loggingOptions, propertyExpressions, executables, precedenceConstraints, forEachVariableMappings, eventHandlers, objectData, executableType, refId, threadHint, disableEventHandlers, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, description, dTSID, creationName, objectName, executionLocation, executionAddress, taskContact, initExpression, evalExpression, assignExpression, maxConcurrent, lockName);
        }
        /// <summary>
        /// Event handler: dTSID, creationName, eventName and refId are required; fifteen literals,
        /// three lists, and the single loggingOptions and executables nodes are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxEventHandler EventHandler(DtsxLiteral dTSID, DtsxLiteral creationName, DtsxLiteral eventName, DtsxLiteral refId, DtsxLiteral description = null, DtsxLiteral objectName = null, DtsxLiteral forceExecValue = null, DtsxLiteral execValue = null, DtsxLiteral forceExecutionResult = null, DtsxLiteral disabled = null, DtsxLiteral failPackageOnFailure = null, DtsxLiteral failParentOnFailure = null, DtsxLiteral maxErrorCount = null, DtsxLiteral iSOLevel = null, DtsxLiteral localeID = null, DtsxLiteral transactionOption = null, DtsxLiteral delayValidation = null, DtsxLiteral execValueType = null, DtsxLiteral eventID = null, Sequence<DtsxPropertyExpression> propertyExpressions = null, Sequence<DtsxVariable> variables = null, DtsxLoggingOptions loggingOptions = null, DtsxExecutables executables = null, Sequence<DtsxPrecedenceConstraint> precedenceConstraints = null) {
            // eventName and refId move behind eventID in the constructor order. loggingOptions and
            // executables are only wrapped with Option.New, not replaced with freshly built empty
            // nodes the way Input fills in its children, while the three lists become
            // Sequence.Empty when null.
            return this.CreateEventHandler(Option.New<DtsxLiteral>(description), dTSID, creationName, Option.New<DtsxLiteral>(objectName), Option.New<DtsxLiteral>(forceExecValue), Option.New<DtsxLiteral>(execValue), Option.New<DtsxLiteral>(forceExecutionResult), Option.New<DtsxLiteral>(disabled), Option.New<DtsxLiteral>(failPackageOnFailure), Option.New<DtsxLiteral>(failParentOnFailure), Option.New<DtsxLiteral>(maxErrorCount), Option.New<DtsxLiteral>(iSOLevel), Option.New<DtsxLiteral>(localeID), Option.New<DtsxLiteral>(transactionOption), Option.New<DtsxLiteral>(delayValidation), Option.New<DtsxLiteral>(execValueType), Option.New<DtsxLiteral>(eventID), eventName, refId, propertyExpressions ?? Sequence<DtsxPropertyExpression>.Empty, variables ?? Sequence<DtsxVariable>.Empty, Option.New<DtsxLoggingOptions>(loggingOptions), Option.New<DtsxExecutables>(executables), precedenceConstraints ?? Sequence<DtsxPrecedenceConstraint>.Empty);
        }
        /// <summary>
        /// Plain pass-through of twenty-four values; the required literals rule out an empty case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxEventHandler CreateEventHandler(Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> execValueType, Option<DtsxLiteral> eventID, DtsxLiteral eventName, DtsxLiteral refId, Sequence<DtsxPropertyExpression> propertyExpressions, Sequence<DtsxVariable> variables, Option<DtsxLoggingOptions> loggingOptions, Option<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints) {
            return new DtsxEventHandler(description, dTSID, creationName, objectName, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, eventID, eventName, refId, propertyExpressions, variables, loggingOptions, executables, precedenceConstraints);
        }
        /// <summary>
        /// Package-level executable: refId, executableType, execValueType, dTSID and creationName
        /// are required; thirty-three literals, eight lists and two single child nodes are
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxExecutable Executable(DtsxLiteral refId, DtsxLiteral executableType, DtsxLiteral execValueType, DtsxLiteral dTSID, DtsxLiteral creationName, DtsxLiteral disableEventHandlers = null, DtsxLiteral forceExecValue = null, DtsxLiteral execValue = null, DtsxLiteral forceExecutionResult = null, DtsxLiteral disabled = null, DtsxLiteral failPackageOnFailure = null, DtsxLiteral failParentOnFailure = null, DtsxLiteral maxErrorCount = null, DtsxLiteral iSOLevel = null, DtsxLiteral localeID = null, DtsxLiteral transactionOption = null, DtsxLiteral delayValidation = null, DtsxLiteral description = null, DtsxLiteral objectName = null, DtsxLiteral versionComments = null, DtsxLiteral creatorName = null, DtsxLiteral creatorComputerName = null, DtsxLiteral creationDate = null, DtsxLiteral packageType = null, DtsxLiteral protectionLevel = null, DtsxLiteral maxConcurrentExecutables = null, DtsxLiteral packagePriorityClass = null, DtsxLiteral versionMajor = null, DtsxLiteral versionMinor = null, DtsxLiteral versionBuild = null, DtsxLiteral versionGUID = null, DtsxLiteral enableConfig = null, DtsxLiteral checkpointFileName = null, DtsxLiteral saveCheckpoints = null, DtsxLiteral checkpointUsage = null, DtsxLiteral suppressConfigurationWarnings = null, DtsxLiteral lastModifiedProductVersion = null, Sequence<DtsxProperty> properties = null, Sequence<DtsxExecutableConnectionManager> connectionManagers = null, Sequence<DtsxVariable> variables = null, DtsxLoggingOptions loggingOptions = null, Sequence<DtsxPropertyExpression> propertyExpressions = null, DtsxExecutables executables = null, Sequence<DtsxPrecedenceConstraint> precedenceConstraints = null, Sequence<DtsxEventHandler> eventHandlers = null, Sequence<DtsxPackageParameter> packageParameters = null, Sequence<DtsxPackageVariable> packageVariables = null, DtsxLiteral designTimeProperties = null) {
            // execValueType is required but goes fifteenth in the constructor order, between
            // delayValidation and description, and dTSID and creationName follow description.
            // designTimeProperties is last both here and in the constructor. loggingOptions and
            // executables are wrapped in Option, while the eight lists become Sequence.Empty.
            return this.CreateExecutable(refId, executableType, Option.New<DtsxLiteral>(disableEventHandlers), Option.New<DtsxLiteral>(forceExecValue), Option.New<DtsxLiteral>(execValue), Option.New<DtsxLiteral>(forceExecutionResult), Option.New<DtsxLiteral>(disabled), Option.New<DtsxLiteral>(failPackageOnFailure), Option.New<DtsxLiteral>(failParentOnFailure), Option.New<DtsxLiteral>(maxErrorCount), Option.New<DtsxLiteral>(iSOLevel), Option.New<DtsxLiteral>(localeID), Option.New<DtsxLiteral>(transactionOption), Option.New<DtsxLiteral>(delayValidation), execValueType, Option.New<DtsxLiteral>(description), dTSID, creationName, Option.New<DtsxLiteral>(objectName), Option.New<DtsxLiteral>(versionComments), Option.New<DtsxLiteral>(creatorName), Option.New<DtsxLiteral>(creatorComputerName), Option.New<DtsxLiteral>(creationDate), Option.New<DtsxLiteral>(packageType), Option.New<DtsxLiteral>(protectionLevel), Option.New<DtsxLiteral>(maxConcurrentExecutables), Option.New<DtsxLiteral>(packagePriorityClass), Option.New<DtsxLiteral>(versionMajor), Option.New<DtsxLiteral>(versionMinor), Option.New<DtsxLiteral>(versionBuild), Option.New<DtsxLiteral>(versionGUID), Option.New<DtsxLiteral>(enableConfig), Option.New<DtsxLiteral>(checkpointFileName), Option.New<DtsxLiteral>(saveCheckpoints), Option.New<DtsxLiteral>(checkpointUsage), Option.New<DtsxLiteral>(suppressConfigurationWarnings), Option.New<DtsxLiteral>(lastModifiedProductVersion), properties ?? Sequence<DtsxProperty>.Empty, connectionManagers ?? Sequence<DtsxExecutableConnectionManager>.Empty, variables ?? Sequence<DtsxVariable>.Empty, Option.New<DtsxLoggingOptions>(loggingOptions), propertyExpressions ?? Sequence<DtsxPropertyExpression>.Empty, Option.New<DtsxExecutables>(executables), precedenceConstraints ?? Sequence<DtsxPrecedenceConstraint>.Empty, eventHandlers ?? Sequence<DtsxEventHandler>.Empty, packageParameters ?? Sequence<DtsxPackageParameter>.Empty, packageVariables ?? Sequence<DtsxPackageVariable>.Empty, Option.New<DtsxLiteral>(designTimeProperties));
        }
        /// <summary>
        /// Forwards all forty-eight values unchanged; with five required literals there is no empty
        /// form to pick.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxExecutable CreateExecutable(DtsxLiteral refId, DtsxLiteral executableType, Option<DtsxLiteral> disableEventHandlers, Option<DtsxLiteral> forceExecValue, Option<DtsxLiteral> execValue, Option<DtsxLiteral> forceExecutionResult, Option<DtsxLiteral> disabled, Option<DtsxLiteral> failPackageOnFailure, Option<DtsxLiteral> failParentOnFailure, Option<DtsxLiteral> maxErrorCount, Option<DtsxLiteral> iSOLevel, Option<DtsxLiteral> localeID, Option<DtsxLiteral> transactionOption, Option<DtsxLiteral> delayValidation, DtsxLiteral execValueType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> versionComments, Option<DtsxLiteral> creatorName, Option<DtsxLiteral> creatorComputerName, Option<DtsxLiteral> creationDate, Option<DtsxLiteral> packageType, Option<DtsxLiteral> protectionLevel, Option<DtsxLiteral> maxConcurrentExecutables, Option<DtsxLiteral> packagePriorityClass, Option<DtsxLiteral> versionMajor, Option<DtsxLiteral> versionMinor, Option<DtsxLiteral> versionBuild, Option<DtsxLiteral> versionGUID, Option<DtsxLiteral> enableConfig, Option<DtsxLiteral> checkpointFileName, Option<DtsxLiteral> saveCheckpoints, Option<DtsxLiteral> checkpointUsage, Option<DtsxLiteral> suppressConfigurationWarnings, Option<DtsxLiteral> lastModifiedProductVersion, Sequence<DtsxProperty> properties, Sequence<DtsxExecutableConnectionManager> connectionManagers, Sequence<DtsxVariable> variables, Option<DtsxLoggingOptions> loggingOptions, Sequence<DtsxPropertyExpression> propertyExpressions, Option<DtsxExecutables> executables, Sequence<DtsxPrecedenceConstraint> precedenceConstraints, Sequence<DtsxEventHandler> eventHandlers, Sequence<DtsxPackageParameter> packageParameters, Sequence<DtsxPackageVariable> packageVariables, Option<DtsxLiteral> designTimeProperties) {
            return new DtsxExecutable(refId, executableType, disableEventHandlers, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, description, dTSID, creationName, objectName, versionComments, creatorName, creatorComputerName, creationDate, packageType, protectionLevel, maxConcurrentExecutables, packagePriorityClass, versionMajor, versionMinor, versionBuild, versionGUID, enableConfig, checkpointFileName, saveCheckpoints, checkpointUsage, suppressConfigurationWarnings, lastModifiedProductVersion, properties, connectionManagers, variables, loggingOptions, propertyExpressions, executables, precedenceConstraints, eventHandlers, packageParameters, packageVariables, designTimeProperties);
        }
        /// <summary>
        /// Connection manager entry of an executable: dTSID and creationName are required;
        /// description, objectName, delayValidation, refId, property expressions and objectData are
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxExecutableConnectionManager ExecutableConnectionManager(DtsxLiteral dTSID, DtsxLiteral creationName, DtsxLiteral description = null, DtsxLiteral objectName = null, DtsxLiteral delayValidation = null, DtsxLiteral refId = null, Sequence<DtsxPropertyExpression> propertyExpressions = null, DtsxConnectionManagerObjectData objectData = null) {
            // An omitted objectData is replaced by ConnectionManagerObjectData() with no
            // connection manager, which takes that builder's LocationInfo branch. The node
            // therefore always gets an object-data child from this method, never a null one.
            return this.CreateExecutableConnectionManager(Option.New<DtsxLiteral>(description), dTSID, creationName, Option.New<DtsxLiteral>(objectName), Option.New<DtsxLiteral>(delayValidation), Option.New<DtsxLiteral>(refId), propertyExpressions ?? Sequence<DtsxPropertyExpression>.Empty, objectData ?? this.ConnectionManagerObjectData());
        }
        /// <summary>
        /// The constructor receives objectData as a plain node, not an Option, which is why the
        /// public builder fills it in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxExecutableConnectionManager CreateExecutableConnectionManager(Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> delayValidation, Option<DtsxLiteral> refId, Sequence<DtsxPropertyExpression> propertyExpressions, DtsxConnectionManagerObjectData objectData) {
            return new DtsxExecutableConnectionManager(description, dTSID, creationName, objectName, delayValidation, refId, propertyExpressions, objectData);
        }
        /// <summary>
        /// Wraps an optional DtsxConnectionManager; with no argument it produces the empty form
        /// used as the default in ExecutableConnectionManager.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxConnectionManagerObjectData ConnectionManagerObjectData(DtsxConnectionManager connectionManager = null) {
            return this.CreateConnectionManagerObjectData(Option.New<DtsxConnectionManager>(connectionManager));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxConnectionManagerObjectData CreateConnectionManagerObjectData(Option<DtsxConnectionManager> connectionManager) {
            // Empty exactly when no connection manager was supplied.
            if ((!connectionManager.HasValue)) {
                LocationInfo info = default(LocationInfo);
                return new DtsxConnectionManagerObjectData(connectionManager, ref info);
            }
            return new DtsxConnectionManagerObjectData(connectionManager);
        }
        /// <summary>
        /// Holds control-flow executables, each of which can again carry DtsxExecutables in its
        /// executables list, so nested containers are built bottom-up by alternating this builder
        /// and ControlFlowExecutable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxExecutables Executables(Sequence<DtsxControlFlowExecutable> executables = null) {
            return this.CreateExecutables(executables ?? Sequence<DtsxControlFlowExecutable>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxExecutables CreateExecutables(Sequence<DtsxControlFlowExecutable> executables) {
            // An empty list selects the constructor with a default LocationInfo, and the same
            // happens when the list was omitted.
            if (executables.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxExecutables(executables, ref info);
            }
            return new DtsxExecutables(executables);
        }
        /// <summary>
        /// External metadata column: refId and dataType are required; the remaining seven literals
        /// and the property list are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxExternalMetadataColumn ExternalMetadataColumn(DtsxLiteral refId, DtsxLiteral dataType, DtsxLiteral name = null, DtsxLiteral description = null, DtsxLiteral mappedColumnId = null, DtsxLiteral precision = null, DtsxLiteral scale = null, DtsxLiteral length = null, DtsxLiteral codePage = null, Sequence<DtsxProperty> properties = null) {
            // dataType moves to eighth position, after length, to follow the constructor order;
            // properties becomes Sequence.Empty when null.
            return this.CreateExternalMetadataColumn(refId, Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(mappedColumnId), Option.New<DtsxLiteral>(precision), Option.New<DtsxLiteral>(scale), Option.New<DtsxLiteral>(length), dataType, Option.New<DtsxLiteral>(codePage), properties ?? Sequence<DtsxProperty>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxExternalMetadataColumn CreateExternalMetadataColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> mappedColumnId, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> length, DtsxLiteral dataType, Option<DtsxLiteral> codePage, Sequence<DtsxProperty> properties) {
            return new DtsxExternalMetadataColumn(refId, name, description, mappedColumnId, precision, scale, length, dataType, codePage, properties);
        }
        /// <summary>
        /// For-each file enumerator property: folder, fileSpec, fileNameRetrievalType and recurse
        /// are all optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFEFEProperty FEFEProperty(DtsxLiteral folder = null, DtsxLiteral fileSpec = null, DtsxLiteral fileNameRetrievalType = null, DtsxLiteral recurse = null) {
            return this.CreateFEFEProperty(Option.New<DtsxLiteral>(folder), Option.New<DtsxLiteral>(fileSpec), Option.New<DtsxLiteral>(fileNameRetrievalType), Option.New<DtsxLiteral>(recurse));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxFEFEProperty CreateFEFEProperty(Option<DtsxLiteral> folder, Option<DtsxLiteral> fileSpec, Option<DtsxLiteral> fileNameRetrievalType, Option<DtsxLiteral> recurse) {
            // Empty when none of the four literals has a value; for instance, a property with only
            // folder set uses the plain constructor.
            if ((!(folder.HasValue || (fileSpec.HasValue || (fileNameRetrievalType.HasValue || recurse.HasValue)))))
{
                LocationInfo info = default(LocationInfo);
                return new DtsxFEFEProperty(folder, fileSpec, fileNameRetrievalType, recurse, ref info);
            }
            return new DtsxFEFEProperty(folder, fileSpec, fileNameRetrievalType, recurse);
        }
        /// <summary>
        /// For-each enumerator: dTSID and creationName are required; description, objectName,
        /// property expressions and objectData are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxForEachEnumerator ForEachEnumerator(DtsxLiteral dTSID, DtsxLiteral creationName, DtsxLiteral description = null, DtsxLiteral objectName = null, Sequence<DtsxPropertyExpression> propertyExpressions = null, DtsxForEachEnumeratorObjectData objectData = null) {
            // An omitted objectData is built by ForEachEnumeratorObjectData() with no element, so
            // the enumerator always receives an object-data node from this path.
            return this.CreateForEachEnumerator(dTSID, creationName, Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(objectName), propertyExpressions ?? Sequence<DtsxPropertyExpression>.Empty, objectData ?? this.ForEachEnumeratorObjectData());
        }
        [ExcludeFromCodeCoverage]
        internal DtsxForEachEnumerator CreateForEachEnumerator(DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> description, Option<DtsxLiteral> objectName, Sequence<DtsxPropertyExpression> propertyExpressions, DtsxForEachEnumeratorObjectData objectData) {
            return new DtsxForEachEnumerator(dTSID, creationName, description, objectName, propertyExpressions, objectData);
        }
        /// <summary>
        /// Wraps one optional enumerator element typed as
        /// DtsxBaseForEachEnumeratorObjectDataElement; with no argument it yields the empty form
        /// used as the default above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxForEachEnumeratorObjectData ForEachEnumeratorObjectData(DtsxBaseForEachEnumeratorObjectDataElement foreachElement = null) {
            return this.CreateForEachEnumeratorObjectData(Option.New<DtsxBaseForEachEnumeratorObjectDataElement>(foreachElement));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxForEachEnumeratorObjectData CreateForEachEnumeratorObjectData(Option<DtsxBaseForEachEnumeratorObjectDataElement> foreachElement) {
            // Empty exactly when no element was given, in which case the default LocationInfo
            // overload is used.
            if ((!foreachElement.HasValue)){
                LocationInfo info = default(LocationInfo);
                return new DtsxForEachEnumeratorObjectData(foreachElement, ref info);
            }
            return new DtsxForEachEnumeratorObjectData(foreachElement);
        }
        /// <summary>
        /// Variable mapping: all five literals are required and keep the same order through to the
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxForEachVariableMapping ForEachVariableMapping(DtsxLiteral creationName, DtsxLiteral dTSID, DtsxLiteral objectName, DtsxLiteral valueIndex, DtsxLiteral variableName) {
            return this.CreateForEachVariableMapping(creationName, dTSID, objectName, valueIndex, variableName);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxForEachVariableMapping CreateForEachVariableMapping(DtsxLiteral creationName, DtsxLiteral dTSID, DtsxLiteral objectName, DtsxLiteral valueIndex, DtsxLiteral variableName) {
            return new DtsxForEachVariableMapping(creationName, dTSID, objectName, valueIndex, variableName);
        }
        /// <summary>
        /// Data-flow input: refId is required; seven literals and three child nodes (properties,
        /// inputColumns, externalMetadataColumns) are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxInput Input(DtsxLiteral refId, DtsxLiteral name = null, DtsxLiteral description = null, DtsxLiteral hasSideEffects = null, DtsxLiteral dangling = null, DtsxLiteral errorOrTruncationOperation = null, DtsxLiteral errorRowDisposition = null, DtsxLiteral truncationRowDisposition = null, DtsxInputProperties properties = null, DtsxInputColumns inputColumns = null, DtsxMetadataColumns externalMetadataColumns = null) {
            // Each omitted child is built by its own builder with no arguments: InputProperties()
            // and InputColumns() get an empty list, and MetadataColumns() gets no isUsed and no
            // columns, so all three take their LocationInfo branch. Output, by contrast, only
            // wraps the same kinds of children in Option.
            return this.CreateInput(refId, Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(hasSideEffects), Option.New<DtsxLiteral>(dangling), Option.New<DtsxLiteral>(errorOrTruncationOperation), Option.New<DtsxLiteral>(errorRowDisposition), Option.New<DtsxLiteral>(truncationRowDisposition), properties ?? this.InputProperties(), inputColumns ?? this.InputColumns(), externalMetadataColumns ?? this.MetadataColumns());
        }
        /// <summary>
        /// The constructor takes the three children as plain nodes, which is why the public builder
        /// must fill them in rather than pass Option values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInput CreateInput(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> hasSideEffects, Option<DtsxLiteral> dangling, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, DtsxInputProperties properties, DtsxInputColumns inputColumns, DtsxMetadataColumns externalMetadataColumns) {
            return new DtsxInput(refId, name, description, hasSideEffects, dangling, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, properties, inputColumns, externalMetadataColumns);
        }
        /// <summary>
        /// Property list of an input; a null list becomes Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxInputProperties InputProperties(Sequence<DtsxProperty> properties = null) {
            return this.CreateInputProperties(properties ?? Sequence<DtsxProperty>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxInputProperties CreateInputProperties(Sequence<DtsxProperty> properties) {
            // No properties means the empty form with a default LocationInfo; this is also what
            // Input uses as its default properties child.
            if (properties.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxInputProperties(properties, ref info);
            }
            return new DtsxInputProperties(properties);
        }
        /// <summary>
        /// Column list of an input; a null list becomes Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxInputColumns InputColumns(Sequence<DtsxInputColumn> columns = null) {
            return this.CreateInputColumns(columns ?? Sequence<DtsxInputColumn>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxInputColumns CreateInputColumns(Sequence<DtsxInputColumn> columns) {
            // An empty column list selects the LocationInfo overload, matching the default that
            // Input builds.
            if (columns.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxInputColumns(columns, ref info);
            }
            return new DtsxInputColumns(columns);
        }
        /// <summary>
        /// External metadata columns, used by both Input and Output: an optional isUsed literal and
        /// an optional list of columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxMetadataColumns MetadataColumns(DtsxLiteral isUsed = null, Sequence<DtsxExternalMetadataColumn> columns = null) {
            return this.CreateMetadataColumns(Option.New<DtsxLiteral>(isUsed), columns ?? Sequence<DtsxExternalMetadataColumn>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxMetadataColumns CreateMetadataColumns(Option<DtsxLiteral> isUsed, Sequence<DtsxExternalMetadataColumn> columns) {
            // Empty only when isUsed has no value and the column list is empty; an isUsed flag
            // with no columns still counts as content and uses the plain constructor.
            if ((!isUsed.HasValue && columns.IsEmpty)) {
                LocationInfo info = default(LocationInfo);
                return new DtsxMetadataColumns(isUsed, columns, ref info);
            }
            return new DtsxMetadataColumns(isUsed, columns);
        }
        /// <summary>
        /// Input column: refId and lineageId are required; fifteen literals and a property list are
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxInputColumn InputColumn(DtsxLiteral refId, DtsxLiteral lineageId, DtsxLiteral name = null, DtsxLiteral description = null, DtsxLiteral errorOrTruncationOperation = null, DtsxLiteral errorRowDisposition = null, DtsxLiteral truncationRowDisposition = null, DtsxLiteral externalMetadataColumnId = null, DtsxLiteral usageType = null, DtsxLiteral cachedName = null, DtsxLiteral cachedSortKeyPosition = null, DtsxLiteral cachedPrecision = null, DtsxLiteral cachedScale = null, DtsxLiteral cachedLength = null, DtsxLiteral cachedDataType = null, DtsxLiteral cachedCodepage = null, DtsxLiteral cachedComparisonFlags = null, Sequence<DtsxProperty> properties = null) {
            // lineageId moves to fourth position, after name and description, to match the
            // constructor; properties becomes Sequence.Empty when null.
            return this.CreateInputColumn(refId, Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(description), lineageId, Option.New<DtsxLiteral>(errorOrTruncationOperation), Option.New<DtsxLiteral>(errorRowDisposition), Option.New<DtsxLiteral>(truncationRowDisposition), Option.New<DtsxLiteral>(externalMetadataColumnId), Option.New<DtsxLiteral>(usageType), Option.New<DtsxLiteral>(cachedName), Option.New<DtsxLiteral>(cachedSortKeyPosition), Option.New<DtsxLiteral>(cachedPrecision), Option.New<DtsxLiteral>(cachedScale), Option.New<DtsxLiteral>(cachedLength), Option.New<DtsxLiteral>(cachedDataType), Option.New<DtsxLiteral>(cachedCodepage), Option.New<DtsxLiteral>(cachedComparisonFlags), properties ?? Sequence<DtsxProperty>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxInputColumn CreateInputColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, DtsxLiteral lineageId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, Option<DtsxLiteral> usageType, Option<DtsxLiteral> cachedName, Option<DtsxLiteral> cachedSortKeyPosition, Option<DtsxLiteral> cachedPrecision, Option<DtsxLiteral> cachedScale, Option<DtsxLiteral> cachedLength, Option<DtsxLiteral> cachedDataType, Option<DtsxLiteral> cachedCodepage, Option<DtsxLiteral> cachedComparisonFlags, Sequence<DtsxProperty> properties) {
            return new DtsxInputColumn(refId, name, description, lineageId, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, externalMetadataColumnId, usageType, cachedName, cachedSortKeyPosition, cachedPrecision, cachedScale, cachedLength, cachedDataType, cachedCodepage, cachedComparisonFlags, properties);
        }
        /// <summary>
        /// Wraps an existing token in a literal node; Literal(string) and LiteralString reach this
        /// overload after building the token with LiteralValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxLiteral Literal(DtsxLiteralValue value) {
            return this.CreateLiteral(value);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxLiteral CreateLiteral(DtsxLiteralValue value) {
            return new DtsxLiteral(value);
        }
        /// <summary>
        /// Logging options: two optional lists, one optional DtsxSelectedLogProviders node and
        /// three optional literals; nothing is required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxLoggingOptions LoggingOptions(Sequence<DtsxLoggingOptionsProperty> properties = null, Sequence<DtsxPropertyExpression> propertyExpressions = null, DtsxSelectedLogProviders selectedLogProviders = null, DtsxLiteral loggingMode = null, DtsxLiteral filterKind = null, DtsxLiteral eventFilter = null) {
            return this.CreateLoggingOptions(properties ?? Sequence<DtsxLoggingOptionsProperty>.Empty, propertyExpressions ?? Sequence<DtsxPropertyExpression>.Empty, Option.New<DtsxSelectedLogProviders>(selectedLogProviders), Option.New<DtsxLiteral>(loggingMode), Option.New<DtsxLiteral>(filterKind), Option.New<DtsxLiteral>(eventFilter));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxLoggingOptions CreateLoggingOptions(Sequence<DtsxLoggingOptionsProperty> properties, Sequence<DtsxPropertyExpression> propertyExpressions, Option<DtsxSelectedLogProviders> selectedLogProviders, Option<DtsxLiteral> loggingMode, Option<DtsxLiteral> filterKind, Option<DtsxLiteral> eventFilter) {
            // Empty when both lists have no entries and none of selectedLogProviders, loggingMode,
            // filterKind or eventFilter is present. Options with only loggingMode set fail the
            // test and use the plain constructor.
            if ((properties.IsEmpty && (propertyExpressions.IsEmpty && (!(selectedLogProviders.HasValue || (loggingMode.HasValue || (filterKind.HasValue || eventFilter.HasValue))))))) {
                LocationInfo info = default(LocationInfo);
                return new DtsxLoggingOptions(properties, propertyExpressions, selectedLogProviders, loggingMode, filterKind, eventFilter, ref info);
            }
            return new DtsxLoggingOptions(properties, propertyExpressions, selectedLogProviders, loggingMode, filterKind, eventFilter);
        }
        /// <summary>
        /// Logging property: textContents and name are required; the nested property list, dataType
        /// and eventName are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxLoggingOptionsProperty LoggingOptionsProperty(DtsxLiteral textContents, DtsxLiteral name, Sequence<DtsxLoggingOptionsPropertyProperty> property = null, DtsxLiteral dataType = null, DtsxLiteral eventName = null) {
            // The constructor places the nested list between textContents and name, so name moves
            // from second to third position in the Create call.
            return this.CreateLoggingOptionsProperty(textContents, property ?? Sequence<DtsxLoggingOptionsPropertyProperty>.Empty, name, Option.New<DtsxLiteral>(dataType), Option.New<DtsxLiteral>(eventName));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxLoggingOptionsProperty CreateLoggingOptionsProperty(DtsxLiteral textContents, Sequence<DtsxLoggingOptionsPropertyProperty> property, DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> eventName) {
            return new DtsxLoggingOptionsProperty(textContents, property, name, dataType, eventName);
        }
        /// <summary>
        /// Nested logging property: textContents and name are required and dataType is optional;
        /// these nodes fill the property list of LoggingOptionsProperty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxLoggingOptionsPropertyProperty LoggingOptionsPropertyProperty(DtsxLiteral textContents, DtsxLiteral name, DtsxLiteral dataType = null) {
            return this.CreateLoggingOptionsPropertyProperty(textContents, name, Option.New<DtsxLiteral>(dataType));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxLoggingOptionsPropertyProperty CreateLoggingOptionsPropertyProperty(DtsxLiteral textContents, DtsxLiteral name, Option<DtsxLiteral> dataType) {
            return new DtsxLoggingOptionsPropertyProperty(textContents, name, dataType);
        }
        /// <summary>
        /// Data-flow output: refId is required; twelve literals and three child nodes are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutput Output(DtsxLiteral refId, DtsxLiteral name = null, DtsxLiteral description = null, DtsxLiteral hasSideEffects = null, DtsxLiteral dangling = null, DtsxLiteral errorOrTruncationOperation = null, DtsxLiteral errorRowDisposition = null, DtsxLiteral truncationRowDisposition = null, DtsxLiteral exclusionGroup = null, DtsxLiteral synchronousInputId = null, DtsxLiteral deleteOutputOnPathDetached = null, DtsxLiteral isErrorOut = null, DtsxLiteral isSorted = null, DtsxOutputProperties properties = null, DtsxOutputColumns outputColumns = null, DtsxMetadataColumns externalMetadataColumns = null) {
            // Unlike Input, the properties, outputColumns and externalMetadataColumns children are
            // only wrapped with Option.New, with no default nodes built, so the constructor
            // receives Option values for them.
            return this.CreateOutput(refId, Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(hasSideEffects), Option.New<DtsxLiteral>(dangling), Option.New<DtsxLiteral>(errorOrTruncationOperation), Option.New<DtsxLiteral>(errorRowDisposition), Option.New<DtsxLiteral>(truncationRowDisposition), Option.New<DtsxLiteral>(exclusionGroup), Option.New<DtsxLiteral>(synchronousInputId), Option.New<DtsxLiteral>(deleteOutputOnPathDetached), Option.New<DtsxLiteral>(isErrorOut), Option.New<DtsxLiteral>(isSorted), Option.New<DtsxOutputProperties>(properties), Option.New<DtsxOutputColumns>(outputColumns), Option.New<DtsxMetadataColumns>(externalMetadataColumns));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxOutput CreateOutput(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> hasSideEffects, Option<DtsxLiteral> dangling, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> exclusionGroup, Option<DtsxLiteral> synchronousInputId, Option<DtsxLiteral> deleteOutputOnPathDetached, Option<DtsxLiteral> isErrorOut, Option<DtsxLiteral> isSorted, Option<DtsxOutputProperties> properties, Option<DtsxOutputColumns> outputColumns, Option<DtsxMetadataColumns> externalMetadataColumns) {
            return new DtsxOutput(refId, name, description, hasSideEffects, dangling, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, exclusionGroup, synchronousInputId, deleteOutputOnPathDetached, isErrorOut, isSorted, properties, outputColumns, externalMetadataColumns);
        }
        /// <summary>
        /// Property list of an output; a null list becomes Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutputProperties OutputProperties(Sequence<DtsxProperty> properties = null) {
            return this.CreateOutputProperties(properties ?? Sequence<DtsxProperty>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxOutputProperties CreateOutputProperties(Sequence<DtsxProperty> properties) {
            // An empty list selects the constructor with a default LocationInfo.
            if (properties.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxOutputProperties(properties, ref info);
            }
            return new DtsxOutputProperties(properties);
        }
        /// <summary>
        /// Column list of an output, filled with nodes from OutputColumn.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutputColumns OutputColumns(Sequence<DtsxOutputColumn> columns = null) {
            return this.CreateOutputColumns(columns ?? Sequence<DtsxOutputColumn>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxOutputColumns CreateOutputColumns(Sequence<DtsxOutputColumn> columns) {
            // An empty column list selects the LocationInfo overload.
            if (columns.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxOutputColumns(columns, ref info);
            }
            return new DtsxOutputColumns(columns);
        }
        /// <summary>
        /// Output column: refId and lineageId are required; sixteen literals and one optional
        /// properties node are accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutputColumn OutputColumn(DtsxLiteral refId, DtsxLiteral lineageId, DtsxLiteral name = null, DtsxLiteral description = null, DtsxLiteral mappedColumnId = null, DtsxLiteral errorOrTruncationOperation = null, DtsxLiteral errorRowDisposition = null, DtsxLiteral truncationRowDisposition = null, DtsxLiteral externalMetadataColumnId = null, DtsxLiteral precision = null, DtsxLiteral scale = null, DtsxLiteral length = null, DtsxLiteral dataType = null, DtsxLiteral codePage = null, DtsxLiteral sortKeyPosition = null, DtsxLiteral comparisonFlags = null, DtsxLiteral specialFlags = null, DtsxOutputColumnProperties properties = null) {
            // lineageId moves to ninth position, after externalMetadataColumnId, to follow the
            // constructor; properties is a single DtsxOutputColumnProperties node wrapped in
            // Option, not a list.
            return this.CreateOutputColumn(refId, Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(mappedColumnId), Option.New<DtsxLiteral>(errorOrTruncationOperation), Option.New<DtsxLiteral>(errorRowDisposition), Option.New<DtsxLiteral>(truncationRowDisposition), Option.New<DtsxLiteral>(externalMetadataColumnId), lineageId, Option.New<DtsxLiteral>(precision), Option.New<DtsxLiteral>(scale), Option.New<DtsxLiteral>(length), Option.New<DtsxLiteral>(dataType), Option.New<DtsxLiteral>(codePage), Option.New<DtsxLiteral>(sortKeyPosition), Option.New<DtsxLiteral>(comparisonFlags), Option.New<DtsxLiteral>(specialFlags), Option.New<DtsxOutputColumnProperties>(properties));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxOutputColumn CreateOutputColumn(DtsxLiteral refId, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> mappedColumnId, Option<DtsxLiteral> errorOrTruncationOperation, Option<DtsxLiteral> errorRowDisposition, Option<DtsxLiteral> truncationRowDisposition, Option<DtsxLiteral> externalMetadataColumnId, DtsxLiteral lineageId, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> length, Option<DtsxLiteral> dataType, Option<DtsxLiteral> codePage, Option<DtsxLiteral> sortKeyPosition, Option<DtsxLiteral> comparisonFlags, Option<DtsxLiteral> specialFlags, Option<DtsxOutputColumnProperties> properties) {
            return new DtsxOutputColumn(refId, name, description, mappedColumnId, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, externalMetadataColumnId, lineageId, precision, scale, length, dataType, codePage, sortKeyPosition, comparisonFlags, specialFlags, properties);
        }
        /// <summary>
        /// Property list of an output column; a null list becomes Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxOutputColumnProperties OutputColumnProperties(Sequence<DtsxProperty> properties = null) {
            return this.CreateOutputColumnProperties(properties ?? Sequence<DtsxProperty>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxOutputColumnProperties CreateOutputColumnProperties(Sequence<DtsxProperty> properties) {
            // An empty list selects the constructor with a default LocationInfo.
            if (properties.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxOutputColumnProperties(properties, ref info);
            }
            return new DtsxOutputColumnProperties(properties);
        }
        /// <summary>
        /// Package parameter: creationName, dataType, dTSID and objectName are required;
        /// description, required, sensitive and the property list are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPackageParameter PackageParameter(DtsxLiteral creationName, DtsxLiteral dataType, DtsxLiteral dTSID, DtsxLiteral objectName, DtsxLiteral description = null, DtsxLiteral required = null, DtsxLiteral sensitive = null, Sequence<DtsxPackageParameterProperty> property = null) {
            // description moves to third place, between dataType and dTSID, to match the
            // constructor order.
            return this.CreatePackageParameter(creationName, dataType, Option.New<DtsxLiteral>(description), dTSID, objectName, Option.New<DtsxLiteral>(required), Option.New<DtsxLiteral>(sensitive), property ?? Sequence<DtsxPackageParameterProperty>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPackageParameter CreatePackageParameter(DtsxLiteral creationName, DtsxLiteral dataType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral objectName, Option<DtsxLiteral> required, Option<DtsxLiteral> sensitive, Sequence<DtsxPackageParameterProperty> property) {
            return new DtsxPackageParameter(creationName, dataType, description, dTSID, objectName, required, sensitive, property);
        }
        /// <summary>
        /// Parameter property: name and textContents are required; dataType and the nested
        /// encrypted-value list are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPackageParameterProperty PackageParameterProperty(DtsxLiteral name, DtsxLiteral textContents, DtsxLiteral dataType = null, Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property = null) {
            // The optional dataType goes first in the constructor order, ahead of the two required
            // literals.
            return this.CreatePackageParameterProperty(Option.New<DtsxLiteral>(dataType), name, textContents, property ?? Sequence<DtsxPackageParameterPropertyEncryptedValueProperty>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPackageParameterProperty CreatePackageParameterProperty(Option<DtsxLiteral> dataType, DtsxLiteral name, DtsxLiteral textContents, Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property) {
            return new DtsxPackageParameterProperty(dataType, name, textContents, property);
        }
        /// <summary>
        /// Encrypted value property: only textContents is required, and it moves from first to last
        /// place in the Create call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPackageParameterPropertyEncryptedValueProperty PackageParameterPropertyEncryptedValueProperty(DtsxLiteral textContents, DtsxLiteral dataType = null, DtsxLiteral name = null, DtsxLiteral encrypted = null) {
            return this.CreatePackageParameterPropertyEncryptedValueProperty(Option.New<DtsxLiteral>(dataType), Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(encrypted), textContents);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPackageParameterPropertyEncryptedValueProperty CreatePackageParameterPropertyEncryptedValueProperty(Option<DtsxLiteral> dataType, Option<DtsxLiteral> name, Option<DtsxLiteral> encrypted, DtsxLiteral textContents) {
            return new DtsxPackageParameterPropertyEncryptedValueProperty(dataType, name, encrypted, textContents);
        }
        /// <summary>
        /// Package variable: both the property list and the property-expression list are optional
        /// and become Sequence.Empty when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPackageVariable PackageVariable(Sequence<DtsxPackageVariableProperty> property = null, Sequence<DtsxPropertyExpression> propertyExpression = null) {
            return this.CreatePackageVariable(property ?? Sequence<DtsxPackageVariableProperty>.Empty, propertyExpression ?? Sequence<DtsxPropertyExpression>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPackageVariable CreatePackageVariable(Sequence<DtsxPackageVariableProperty> property, Sequence<DtsxPropertyExpression> propertyExpression) {
            // Empty only when both lists have no entries; a single property or expression selects
            // the plain constructor.
            if ((property.IsEmpty && propertyExpression.IsEmpty)){
                LocationInfo info = default(LocationInfo);
                return new DtsxPackageVariable(property, propertyExpression, ref info);
            }
            return new DtsxPackageVariable(property, propertyExpression);
        }
        /// <summary>
        /// Variable property: name and textContents are required; the optional dataType sits
        /// between them in the constructor order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPackageVariableProperty PackageVariableProperty(DtsxLiteral name, DtsxLiteral textContents, DtsxLiteral dataType = null) {
            return this.CreatePackageVariableProperty(name, Option.New<DtsxLiteral>(dataType), textContents);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPackageVariableProperty CreatePackageVariableProperty(DtsxLiteral name, Option<DtsxLiteral> dataType, DtsxLiteral textContents) {
            return new DtsxPackageVariableProperty(name, dataType, textContents);
        }
        /// <summary>
        /// Data-flow pipeline: id is required; nine literals, the components node and the paths
        /// node are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPipeline Pipeline(DtsxLiteral id, DtsxLiteral name = null, DtsxLiteral version = null, DtsxLiteral description = null, DtsxLiteral defaultBufferMaxRows = null, DtsxLiteral engineThreads = null, DtsxLiteral defaultBufferSize = null, DtsxLiteral bLOBTempStoragePath = null, DtsxLiteral bufferTempStoragePath = null, DtsxLiteral runInOptimizedMode = null, DtsxPipelineComponents components = null, DtsxPipelinePaths paths = null) {
            // An omitted components node is built by PipelineComponents() as an empty collection,
            // so the pipeline always gets one from this path. paths, unlike components, is only
            // wrapped with Option.New and gets no built default.
            return this.CreatePipeline(id, Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(version), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(defaultBufferMaxRows), Option.New<DtsxLiteral>(engineThreads), Option.New<DtsxLiteral>(defaultBufferSize), Option.New<DtsxLiteral>(bLOBTempStoragePath), Option.New<DtsxLiteral>(bufferTempStoragePath), Option.New<DtsxLiteral>(runInOptimizedMode), components ?? this.PipelineComponents(), Option.New<DtsxPipelinePaths>(paths));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPipeline CreatePipeline(DtsxLiteral id, Option<DtsxLiteral> name, Option<DtsxLiteral> version, Option<DtsxLiteral> description, Option<DtsxLiteral> defaultBufferMaxRows, Option<DtsxLiteral> engineThreads, Option<DtsxLiteral> defaultBufferSize, Option<DtsxLiteral> bLOBTempStoragePath, Option<DtsxLiteral> bufferTempStoragePath, Option<DtsxLiteral> runInOptimizedMode, DtsxPipelineComponents components, Option<DtsxPipelinePaths> paths) {
            return new DtsxPipeline(id, name, version, description, defaultBufferMaxRows, engineThreads, defaultBufferSize, bLOBTempStoragePath, bufferTempStoragePath, runInOptimizedMode, components, paths);
        }
        /// <summary>
        /// Component collection of a pipeline; a null list becomes Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPipelineComponents PipelineComponents(Sequence<DtsxComponent> components = null) {
            return this.CreatePipelineComponents(components ?? Sequence<DtsxComponent>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPipelineComponents CreatePipelineComponents(Sequence<DtsxComponent> components) {
            // An empty list selects the LocationInfo overload; this is the default Pipeline builds
            // when no components are passed.
            if (components.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxPipelineComponents(components, ref info);
            }
            return new DtsxPipelineComponents(components);
        }
        /// <summary>
        /// Path collection of a pipeline; a null list becomes Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPipelinePaths PipelinePaths(Sequence<DtsxPipelinePath> paths = null) {
            return this.CreatePipelinePaths(paths ?? Sequence<DtsxPipelinePath>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPipelinePaths CreatePipelinePaths(Sequence<DtsxPipelinePath> paths) {
            // An empty list selects the constructor with a default LocationInfo.
            if (paths.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxPipelinePaths(paths, ref info);
            }
            return new DtsxPipelinePaths(paths);
        }
        /// <summary>
        /// Pipeline path: refId is required; id, name, description, startId and endId are optional
        /// and keep their order in the Create call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPipelinePath PipelinePath(DtsxLiteral refId, DtsxLiteral id = null, DtsxLiteral name = null, DtsxLiteral description = null, DtsxLiteral startId = null, DtsxLiteral endId = null) {
            return this.CreatePipelinePath(refId, Option.New<DtsxLiteral>(id), Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(startId), Option.New<DtsxLiteral>(endId));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPipelinePath CreatePipelinePath(DtsxLiteral refId, Option<DtsxLiteral> id, Option<DtsxLiteral> name, Option<DtsxLiteral> description, Option<DtsxLiteral> startId, Option<DtsxLiteral> endId) {
            return new DtsxPipelinePath(refId, id, name, description, startId, endId);
        }
        /// <summary>
        /// Precedence constraint: dTSID, creationName, from, to and refId are required; the
        /// property-expression list and six literals are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPrecedenceConstraint PrecedenceConstraint(DtsxLiteral dTSID, DtsxLiteral creationName, DtsxLiteral from, DtsxLiteral to, DtsxLiteral refId, Sequence<DtsxPropertyExpression> propertyExpression = null, DtsxLiteral description = null, DtsxLiteral objectName = null, DtsxLiteral value = null, DtsxLiteral evalOp = null, DtsxLiteral logicalAnd = null, DtsxLiteral expression = null) {
            // The constructor starts with the property-expression list and ends with from, to and
            // refId, so those three required literals move from the front of this signature to the
            // end of the call.
            return this.CreatePrecedenceConstraint(propertyExpression ?? Sequence<DtsxPropertyExpression>.Empty, Option.New<DtsxLiteral>(description), dTSID, creationName, Option.New<DtsxLiteral>(objectName), Option.New<DtsxLiteral>(value), Option.New<DtsxLiteral>(evalOp), Option.New<DtsxLiteral>(logicalAnd), Option.New<DtsxLiteral>(expression), from, to, refId);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPrecedenceConstraint CreatePrecedenceConstraint(Sequence<DtsxPropertyExpression> propertyExpression, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> value, Option<DtsxLiteral> evalOp, Option<DtsxLiteral> logicalAnd, Option<DtsxLiteral> expression, DtsxLiteral from, DtsxLiteral to, DtsxLiteral refId) {
            return new DtsxPrecedenceConstraint(propertyExpression, description, dTSID, creationName, objectName, value, evalOp, logicalAnd, expression, from, to, refId);
        }
        /// <summary>
        /// Property node: textContents and name are required; eight literals, an embedded SQL
        /// compound and reference metadata are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxProperty Property(DtsxLiteral textContents, DtsxLiteral name, DtsxLiteral dataType = null, DtsxLiteral state = null, DtsxLiteral isArray = null, DtsxLiteral description = null, DtsxLiteral typeConverter = null, DtsxLiteral uITypeEditor = null, DtsxLiteral containsID = null, DtsxLiteral expressionType = null, ICompound embeddedSql = null, DtsxReferenceMetadata referenceMetadata = null) {
            // embeddedSql is wrapped as Option<ICompound>, so any node implementing ICompound can
            // be attached; referenceMetadata is wrapped as an optional single node.
            return this.CreateProperty(textContents, name, Option.New<DtsxLiteral>(dataType), Option.New<DtsxLiteral>(state), Option.New<DtsxLiteral>(isArray), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(typeConverter), Option.New<DtsxLiteral>(uITypeEditor), Option.New<DtsxLiteral>(containsID), Option.New<DtsxLiteral>(expressionType), Option.New<ICompound>(embeddedSql), Option.New<DtsxReferenceMetadata>(referenceMetadata));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxProperty CreateProperty(DtsxLiteral textContents, DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> state, Option<DtsxLiteral> isArray, Option<DtsxLiteral> description, Option<DtsxLiteral> typeConverter, Option<DtsxLiteral> uITypeEditor, Option<DtsxLiteral> containsID, Option<DtsxLiteral> expressionType, Option<ICompound> embeddedSql, Option<DtsxReferenceMetadata> referenceMetadata) {
            return new DtsxProperty(textContents, name, dataType, state, isArray, description, typeConverter, uITypeEditor, containsID, expressionType, embeddedSql, referenceMetadata);
        }
        /// <summary>
        /// Property expression: textContents and name are both required and passed unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPropertyExpression PropertyExpression(DtsxLiteral textContents, DtsxLiteral name) {
            return this.CreatePropertyExpression(textContents, name);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxPropertyExpression CreatePropertyExpression(DtsxLiteral textContents, DtsxLiteral name) {
            return new DtsxPropertyExpression(textContents, name);
        }
        /// <summary>
        /// Reference column: name is required; dataType, length, precision, scale and codePage are
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxReferenceColumn ReferenceColumn(DtsxLiteral name, DtsxLiteral dataType = null, DtsxLiteral length = null, DtsxLiteral precision = null, DtsxLiteral scale = null, DtsxLiteral codePage = null) {
            return this.CreateReferenceColumn(name, Option.New<DtsxLiteral>(dataType), Option.New<DtsxLiteral>(length), Option.New<DtsxLiteral>(precision), Option.New<DtsxLiteral>(scale), Option.New<DtsxLiteral>(codePage));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxReferenceColumn CreateReferenceColumn(DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> length, Option<DtsxLiteral> precision, Option<DtsxLiteral> scale, Option<DtsxLiteral> codePage) {
            return new DtsxReferenceColumn(name, dataType, length, precision, scale, codePage);
        }
        /// <summary>
        /// Column list for reference metadata, which Property accepts as its referenceMetadata; a
        /// null list becomes Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxReferenceMetadata ReferenceMetadata(Sequence<DtsxReferenceColumn> columns = null) {
            return this.CreateReferenceMetadata(columns ?? Sequence<DtsxReferenceColumn>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxReferenceMetadata CreateReferenceMetadata(Sequence<DtsxReferenceColumn> columns) {
            // An empty list selects the constructor with a default LocationInfo.
            if (columns.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxReferenceMetadata(columns, ref info);
            }
            return new DtsxReferenceMetadata(columns);
        }
        /// <summary>
        /// Script project: two optional lists, an optional binary item and seven optional literals;
        /// nothing is required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxScriptProject ScriptProject(Sequence<DtsxScriptProjectProjectItem> projectItems = null, Sequence<DtsxScriptProjectBreakpoint> breakpoints = null, DtsxScriptProjectBinaryItem binaryItem = null, DtsxLiteral name = null, DtsxLiteral vSTAMajorVersion = null, DtsxLiteral vSTAMinorVersion = null, DtsxLiteral language = null, DtsxLiteral entryPoint = null, DtsxLiteral readOnlyVariables = null, DtsxLiteral readWriteVariables = null) {
            return this.CreateScriptProject(projectItems ?? Sequence<DtsxScriptProjectProjectItem>.Empty, breakpoints ?? Sequence<DtsxScriptProjectBreakpoint>.Empty, Option.New<DtsxScriptProjectBinaryItem>(binaryItem), Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(vSTAMajorVersion), Option.New<DtsxLiteral>(vSTAMinorVersion), Option.New<DtsxLiteral>(language), Option.New<DtsxLiteral>(entryPoint), Option.New<DtsxLiteral>(readOnlyVariables), Option.New<DtsxLiteral>(readWriteVariables));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxScriptProject CreateScriptProject(Sequence<DtsxScriptProjectProjectItem> projectItems, Sequence<DtsxScriptProjectBreakpoint> breakpoints, Option<DtsxScriptProjectBinaryItem> binaryItem, Option<DtsxLiteral> name, Option<DtsxLiteral> vSTAMajorVersion, Option<DtsxLiteral> vSTAMinorVersion, Option<DtsxLiteral> language, Option<DtsxLiteral> entryPoint, Option<DtsxLiteral> readOnlyVariables, Option<DtsxLiteral> readWriteVariables) {
            // Empty when both lists have no entries and none of binaryItem and the seven literals
            // is present; a project with only a language literal uses the plain constructor.
            if ((projectItems.IsEmpty && (breakpoints.IsEmpty && (!(binaryItem.HasValue || (name.HasValue || (vSTAMajorVersion.HasValue || (vSTAMinorVersion.HasValue || (language.HasValue || (entryPoint.HasValue || (readOnlyVariables.HasValue || readWriteVariables.HasValue))))))))))) {
                LocationInfo info = default(LocationInfo);
                return new DtsxScriptProject(projectItems, breakpoints, binaryItem, name, vSTAMajorVersion, vSTAMinorVersion, language, entryPoint, readOnlyVariables, readWriteVariables, ref info);
            }
            return new DtsxScriptProject(projectItems, breakpoints, binaryItem, name, vSTAMajorVersion, vSTAMinorVersion, language, entryPoint, readOnlyVariables, readWriteVariables);
        }
        /// <summary>
        /// Binary item of a script project: textContents is required and name is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxScriptProjectBinaryItem ScriptProjectBinaryItem(DtsxLiteral textContents, DtsxLiteral name = null) {
            return this.CreateScriptProjectBinaryItem(textContents, Option.New<DtsxLiteral>(name));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxScriptProjectBinaryItem CreateScriptProjectBinaryItem(DtsxLiteral textContents, Option<DtsxLiteral> name) {
            return new DtsxScriptProjectBinaryItem(textContents, name);
        }
        /// <summary>
        /// Script breakpoint: all eleven literals are optional, so a call with no arguments yields
        /// the empty form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxScriptProjectBreakpoint ScriptProjectBreakpoint(DtsxLiteral name = null, DtsxLiteral enabled = null, DtsxLiteral function = null, DtsxLiteral file = null, DtsxLiteral line = null, DtsxLiteral column = null, DtsxLiteral condition = null, DtsxLiteral conditionType = null, DtsxLiteral language = null, DtsxLiteral hitCount = null, DtsxLiteral hitCountType = null) {
            return this.CreateScriptProjectBreakpoint(Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(enabled), Option.New<DtsxLiteral>(function), Option.New<DtsxLiteral>(file), Option.New<DtsxLiteral>(line), Option.New<DtsxLiteral>(column), Option.New<DtsxLiteral>(condition), Option.New<DtsxLiteral>(conditionType), Option.New<DtsxLiteral>(language), Option.New<DtsxLiteral>(hitCount), Option.New<DtsxLiteral>(hitCountType));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxScriptProjectBreakpoint CreateScriptProjectBreakpoint(Option<DtsxLiteral> name, Option<DtsxLiteral> enabled, Option<DtsxLiteral> function, Option<DtsxLiteral> file, Option<DtsxLiteral> line, Option<DtsxLiteral> column, Option<DtsxLiteral> condition, Option<DtsxLiteral> conditionType, Option<DtsxLiteral> language, Option<DtsxLiteral> hitCount, Option<DtsxLiteral> hitCountType) {
            // The negated OR over all eleven literals is true only when every one is absent;
            // setting, say, just line makes it false.
            if ((!(name.HasValue || (enabled.HasValue || (function.HasValue || (file.HasValue || (line.HasValue || (column.HasValue || (condition.HasValue || (conditionType.HasValue || (language.HasValue || (hitCount.HasValue || hitCountType.HasValue))))))))))))
{
                // Fresh default LocationInfo for the by-ref constructor parameter.
                LocationInfo info = default(LocationInfo);
                return new DtsxScriptProjectBreakpoint(name, enabled, function, file, line, column, condition, conditionType, language, hitCount, hitCountType, ref info);
            }
            return new DtsxScriptProjectBreakpoint(name, enabled, function, file, line, column, condition, conditionType, language, hitCount, hitCountType);
        }
        /// <summary>
        /// Project item of a script project: textContents is required; name and encoding are
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxScriptProjectProjectItem ScriptProjectProjectItem(DtsxLiteral textContents, DtsxLiteral name = null, DtsxLiteral encoding = null) {
            return this.CreateScriptProjectProjectItem(textContents, Option.New<DtsxLiteral>(name), Option.New<DtsxLiteral>(encoding));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxScriptProjectProjectItem CreateScriptProjectProjectItem(DtsxLiteral textContents, Option<DtsxLiteral> name, Option<DtsxLiteral> encoding) {
            return new DtsxScriptProjectProjectItem(textContents, name, encoding);
        }
        /// <summary>
        /// Selected log provider with one optional literal, instanceID.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxSelectedLogProvider SelectedLogProvider(DtsxLiteral instanceID = null) {
            return this.CreateSelectedLogProvider(Option.New<DtsxLiteral>(instanceID));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxSelectedLogProvider CreateSelectedLogProvider(Option<DtsxLiteral> instanceID) {
            // Empty exactly when instanceID is absent.
            if ((!instanceID.HasValue)) {
                LocationInfo info = default(LocationInfo);
                return new DtsxSelectedLogProvider(instanceID, ref info);
            }
            return new DtsxSelectedLogProvider(instanceID);
        }
        /// <summary>
        /// Collection of selected log providers; this is the single node LoggingOptions accepts as
        /// selectedLogProviders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxSelectedLogProviders SelectedLogProviders(Sequence<DtsxSelectedLogProvider> selectedLogProvider = null) {
            return this.CreateSelectedLogProviders(selectedLogProvider ?? Sequence<DtsxSelectedLogProvider>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxSelectedLogProviders CreateSelectedLogProviders(Sequence<DtsxSelectedLogProvider> selectedLogProvider) {
            // An empty list selects the constructor with a default LocationInfo.
            if (selectedLogProvider.IsEmpty) {
                LocationInfo info = default(LocationInfo);
                return new DtsxSelectedLogProviders(selectedLogProvider, ref info);
            }
            return new DtsxSelectedLogProviders(selectedLogProvider);
        }
        /// <summary>
        /// Variable: creationName and the namespace literal are required; nine literals and the
        /// value list are optional. The @ prefix lets the C# keyword namespace serve as a parameter
        /// name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxVariable Variable(DtsxLiteral creationName, DtsxLiteral @namespace, DtsxLiteral dataType = null, DtsxLiteral expression = null, DtsxLiteral evaluateAsExpression = null, DtsxLiteral readOnly = null, DtsxLiteral raiseChangedEvent = null, DtsxLiteral includeInDebugDump = null, DtsxLiteral description = null, DtsxLiteral dTSID = null, DtsxLiteral objectName = null, Sequence<DtsxVariableValue> variableValue = null) {
            // The required literals keep their leading positions; variableValue becomes
            // Sequence.Empty when null.
            return this.CreateVariable(creationName, @namespace, Option.New<DtsxLiteral>(dataType), Option.New<DtsxLiteral>(expression), Option.New<DtsxLiteral>(evaluateAsExpression), Option.New<DtsxLiteral>(readOnly), Option.New<DtsxLiteral>(raiseChangedEvent), Option.New<DtsxLiteral>(includeInDebugDump), Option.New<DtsxLiteral>(description), Option.New<DtsxLiteral>(dTSID), Option.New<DtsxLiteral>(objectName), variableValue ?? Sequence<DtsxVariableValue>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxVariable CreateVariable(DtsxLiteral creationName, DtsxLiteral @namespace, Option<DtsxLiteral> dataType, Option<DtsxLiteral> expression, Option<DtsxLiteral> evaluateAsExpression, Option<DtsxLiteral> readOnly, Option<DtsxLiteral> raiseChangedEvent, Option<DtsxLiteral> includeInDebugDump, Option<DtsxLiteral> description, Option<DtsxLiteral> dTSID, Option<DtsxLiteral> objectName, Sequence<DtsxVariableValue> variableValue) {
            return new DtsxVariable(creationName, @namespace, dataType, expression, evaluateAsExpression, readOnly, raiseChangedEvent, includeInDebugDump, description, dTSID, objectName, variableValue);
        }
        /// <summary>
        /// Variable value: valueType and textContents are required; dataType and expressionType are
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxVariableValue VariableValue(DtsxLiteral valueType, DtsxLiteral textContents, DtsxLiteral dataType = null, DtsxLiteral expressionType = null) {
            // The constructor order is dataType, valueType, expressionType, textContents, so
            // optional and required values alternate in the call.
            return this.CreateVariableValue(Option.New<DtsxLiteral>(dataType), valueType, Option.New<DtsxLiteral>(expressionType), textContents);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxVariableValue CreateVariableValue(Option<DtsxLiteral> dataType, DtsxLiteral valueType, Option<DtsxLiteral> expressionType, DtsxLiteral textContents) {
            return new DtsxVariableValue(dataType, valueType, expressionType, textContents);
        }
        /// <summary>
        /// Send-mail task data: toLine is required and the ten other literals are optional, keeping
        /// their order through to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxSendMailTaskObjectData SendMailTaskObjectData(DtsxLiteral toLine, DtsxLiteral fromLine = null, DtsxLiteral cCLine = null, DtsxLiteral bCCLine = null, DtsxLiteral subject = null, DtsxLiteral messageSource = null, DtsxLiteral messageSourceType = null, DtsxLiteral priority = null, DtsxLiteral fileAttachments = null, DtsxLiteral smtpConnection = null, DtsxLiteral bodyFormat = null) {
            return this.CreateSendMailTaskObjectData(toLine, Option.New<DtsxLiteral>(fromLine), Option.New<DtsxLiteral>(cCLine), Option.New<DtsxLiteral>(bCCLine), Option.New<DtsxLiteral>(subject), Option.New<DtsxLiteral>(messageSource), Option.New<DtsxLiteral>(messageSourceType), Option.New<DtsxLiteral>(priority), Option.New<DtsxLiteral>(fileAttachments), Option.New<DtsxLiteral>(smtpConnection), Option.New<DtsxLiteral>(bodyFormat));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxSendMailTaskObjectData CreateSendMailTaskObjectData(DtsxLiteral toLine, Option<DtsxLiteral> fromLine, Option<DtsxLiteral> cCLine, Option<DtsxLiteral> bCCLine, Option<DtsxLiteral> subject, Option<DtsxLiteral> messageSource, Option<DtsxLiteral> messageSourceType, Option<DtsxLiteral> priority, Option<DtsxLiteral> fileAttachments, Option<DtsxLiteral> smtpConnection, Option<DtsxLiteral> bodyFormat) {
            return new DtsxSendMailTaskObjectData(toLine, fromLine, cCLine, bCCLine, subject, messageSource, messageSourceType, priority, fileAttachments, smtpConnection, bodyFormat);
        }
        /// <summary>
        /// Parameter binding of SQL task data: parameterName is required; the variable name,
        /// direction, dataType and size are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxParameterBinding ParameterBinding(DtsxLiteral parameterName, DtsxLiteral dtsVariableName = null, DtsxLiteral parameterDirection = null, DtsxLiteral dataType = null, DtsxLiteral parameterSize = null) {
            return this.CreateParameterBinding(parameterName, Option.New<DtsxLiteral>(dtsVariableName), Option.New<DtsxLiteral>(parameterDirection), Option.New<DtsxLiteral>(dataType), Option.New<DtsxLiteral>(parameterSize));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxParameterBinding CreateParameterBinding(DtsxLiteral parameterName, Option<DtsxLiteral> dtsVariableName, Option<DtsxLiteral> parameterDirection, Option<DtsxLiteral> dataType, Option<DtsxLiteral> parameterSize) {
            return new DtsxParameterBinding(parameterName, dtsVariableName, parameterDirection, dataType, parameterSize);
        }
        /// <summary>
        /// Result binding of SQL task data: resultName is required and the variable name is
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxResultBinding ResultBinding(DtsxLiteral resultName, DtsxLiteral dtsVariableName = null) {
            return this.CreateResultBinding(resultName, Option.New<DtsxLiteral>(dtsVariableName));
        }
        [ExcludeFromCodeCoverage]
        internal DtsxResultBinding CreateResultBinding(DtsxLiteral resultName, Option<DtsxLiteral> dtsVariableName) {
            return new DtsxResultBinding(resultName, dtsVariableName);
        }
        /// <summary>
        /// SQL task data: six optional literals and the parameter and result binding lists; nothing
        /// is required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxSqlTaskData SqlTaskData(DtsxLiteral connection = null, DtsxLiteral timeOut = null, DtsxLiteral sqlStatementSource = null, DtsxLiteral sqlStmtSourceType = null, DtsxLiteral isStoredProc = null, DtsxLiteral resultSetType = null, Sequence<DtsxParameterBinding> parameterBinding = null, Sequence<DtsxResultBinding> resultBinding = null) {
            return this.CreateSqlTaskData(Option.New<DtsxLiteral>(connection), Option.New<DtsxLiteral>(timeOut), Option.New<DtsxLiteral>(sqlStatementSource), Option.New<DtsxLiteral>(sqlStmtSourceType), Option.New<DtsxLiteral>(isStoredProc), Option.New<DtsxLiteral>(resultSetType), parameterBinding ?? Sequence<DtsxParameterBinding>.Empty, resultBinding ?? Sequence<DtsxResultBinding>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal DtsxSqlTaskData CreateSqlTaskData(Option<DtsxLiteral> connection, Option<DtsxLiteral> timeOut, Option<DtsxLiteral> sqlStatementSource, Option<DtsxLiteral> sqlStmtSourceType, Option<DtsxLiteral> isStoredProc, Option<DtsxLiteral> resultSetType, Sequence<DtsxParameterBinding> parameterBinding, Sequence<DtsxResultBinding> resultBinding) {
            // Empty only when none of the six literals is present and both binding lists have no
            // entries; a single result binding is enough to select the plain constructor.
            if ((!(connection.HasValue || (timeOut.HasValue || (sqlStatementSource.HasValue || (sqlStmtSourceType.HasValue || (isStoredProc.HasValue || resultSetType.HasValue))))) && (parameterBinding.IsEmpty && resultBinding.IsEmpty))) {
                LocationInfo info = default(LocationInfo);
                return new DtsxSqlTaskData(connection, timeOut, sqlStatementSource, sqlStmtSourceType, isStoredProc, resultSetType, parameterBinding, resultBinding, ref info);
            }
            return new DtsxSqlTaskData(connection, timeOut, sqlStatementSource, sqlStmtSourceType, isStoredProc, resultSetType, parameterBinding, resultBinding);
        }
        /// <summary>
        /// Builds a Comments value from the four positional lists by starting from
        /// default(Comments) and returning what Add produces. Null lists are passed on to Add as
        /// they are, unlike the node builders, which replace null lists with Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null) {
            Comments comments = default(Comments);
            return comments.Add(above, left, right, below);
        }
        /// <summary>
        /// Same as the overload above, but also passes atomText through to Add along with the four
        /// lists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null) {
            Comments comments = default(Comments);
            return comments.Add(atomText, above, left, right, below);
        }
        /// <summary>
        /// Identifier token: the text plus optional comments, which default to an empty Comments
        /// value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxIdent Ident(string value, Zenletia.Common.AST.Comments comments = default(Comments)) {
            // metadata starts as a default EmitMetadata local so it can be passed by ref.
            // CreateEmitMetadata fills it using the DTSX language services and the comments, and
            // its by-ref result goes to the token constructor; each call uses its own local.
            EmitMetadata metadata = default;
            return new DtsxIdent(value, ref Emit.CreateEmitMetadata(DtsxLanguageServices.Instance, comments, ref metadata));
        }
        /// <summary>
        /// Keyword token of the given kind, built with the same metadata steps as Ident.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxKeyword Keyword(Keyword kind, Zenletia.Common.AST.Comments comments = default(Comments)) {
            EmitMetadata metadata = default;
            return new DtsxKeyword(kind, ref Emit.CreateEmitMetadata(DtsxLanguageServices.Instance, comments, ref metadata));
        }
        /// <summary>
        /// Literal value token with a kind but no text; the metadata is built the same way as for
        /// Ident.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxLiteralValue LiteralValue(int kind, Zenletia.Common.AST.Comments comments = default(Comments)) {
            EmitMetadata metadata = default;
            return new DtsxLiteralValue(kind, ref Emit.CreateEmitMetadata(DtsxLanguageServices.Instance, comments, ref metadata));
        }
        /// <summary>
        /// Literal value token with both text and kind; Literal(string) reaches this overload with
        /// kind 0 and no comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxLiteralValue LiteralValue(string text, int kind, Zenletia.Common.AST.Comments comments = default(Comments)) {
            EmitMetadata metadata = default;
            return new DtsxLiteralValue(text, kind, ref Emit.CreateEmitMetadata(DtsxLanguageServices.Instance, comments, ref metadata));
        }
    }
}
