/*
 * Builds InfPc syntax-tree nodes through one shared factory object, so a caller can assemble a
 * whole tree from nested calls with named, defaulted arguments. For each node kind a public method
 * takes plain references. It wraps each optional single child with Option.New, swaps a null list
 * for the matching Sequence<T>.Empty, and hands everything to an internal Create method whose
 * parameters follow the node constructor's order. Some Create methods choose a constructor
 * overload with a fresh LocationInfo when every part of the node is absent. Leaf tokens get their
 * metadata from the base Emit.CreateEmitMetadata with InfPcLanguageServices.Instance and an
 * optional Comments value. The static Instance is the only state, and the Custom and Scheduler
 * defaults call back through it to build child nodes.
 */
using System;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Inherits from Emit, whose static CreateEmitMetadata is used by the token builders at the
    /// end. The class declares no instance fields, so each method's result depends only on its
    /// arguments and, for the two defaulting methods, on calls made through Instance.
    /// </summary>
    public class InfPcEmit : Emit
    {
        /// <summary>
        /// The one factory object. Because the constructor is private, code outside this class
        /// reaches the methods only through this field. Custom and Scheduler also use it to build
        /// their default children. It is created during the type's static initialization, before
        /// any member can be used.
        /// </summary>
        public static readonly InfPcEmit Instance = new();

        /// <summary>
        /// Empty private constructor. Its only effect is that no other code can create a second
        /// factory, which keeps Instance the single entry point. Like every member here, it is
        /// excluded from code coverage.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private InfPcEmit()
        {
        }

        /// <summary>
        /// Turns raw text into a literal node in two steps. First it builds an InfPcLiteralValue
        /// with kind 0 and default Comments through the LiteralValue(string, int) overload. Then it
        /// passes that value to Literal(InfPcLiteralValue). The text is used exactly as given, with
        /// no quoting; text that must appear quoted goes through LiteralFromString instead.
        /// </summary>
        public InfPcLiteral Literal(string value) => Literal(LiteralValue(value, 0));

        /// <summary>
        /// Follows the same path as Literal(string) but first puts one double-quote character on
        /// each side of the text. For example, the three-letter input abc becomes the
        /// five-character text "abc". Only the two ends change; characters inside the value are
        /// passed through as they are, and the kind is 0 here too.
        /// </summary>
        public InfPcLiteral LiteralFromString(string value) => Literal(LiteralValue("\"" + value + "\"", 0));

        /// <summary>
        /// Public builder for an attribute node. Name and value are required and pass through
        /// untouched. The optional partition name is wrapped with Option.New, so a caller who
        /// leaves it out hands CreateAttribute an Option made from null, not a bare null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcAttribute Attribute(InfPcLiteral name, InfPcLiteral value, InfPcLiteral partitionName = null) => CreateAttribute(name, value, Zenletia.Common.AST.Option.New(partitionName));

        /// <summary>
        /// Internal form that takes the partition name already wrapped, so code in this assembly
        /// holding an Option can skip the null handling. It calls the InfPcAttribute constructor
        /// with the same three arguments in the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcAttribute CreateAttribute(InfPcLiteral name, InfPcLiteral value, Zenletia.Common.AST.Option<InfPcLiteral> partitionName) => new InfPcAttribute(name, value, partitionName);

        /// <summary>
        /// Only the name is required. Description, default flag and version number are each wrapped
        /// with Option.New. A null attribute list becomes Sequence&lt;InfPcAttribute&gt;.Empty, so
        /// CreateConfig never receives a null list through this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcConfig Config(InfPcLiteral name, InfPcLiteral description = null, InfPcLiteral isDefault = null, InfPcLiteral versionNumber = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null) => CreateConfig(name, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(isDefault), Zenletia.Common.AST.Option.New(versionNumber), attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes);

        /// <summary>
        /// Builds the config node with its arguments in the order received. There is no emptiness
        /// test here, so a config whose optional parts are all absent still uses the ordinary
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcConfig CreateConfig(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> isDefault, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes) => new InfPcConfig(name, description, isDefault, versionNumber, attributes);

        /// <summary>
        /// The referenced object's name and its type are both required. The attribute list defaults
        /// to the Empty sequence when null, which is the only adjustment made before
        /// CreateConfigReference runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcConfigReference ConfigReference(InfPcLiteral refObjectName, InfPcLiteral type, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null) => CreateConfigReference(refObjectName, type, attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes);

        /// <summary>
        /// Direct construction of the reference node. The arguments keep the public method's order:
        /// name, type, then attributes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcConfigReference CreateConfigReference(InfPcLiteral refObjectName, InfPcLiteral type, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes) => new InfPcConfigReference(refObjectName, type, attributes);

        /// <summary>
        /// Five connection literals are required and come first, because C# only allows optional
        /// parameters after required ones. The partition name, variable and component version are
        /// wrapped with Option.New, and a null attribute list becomes Empty. Create receives them
        /// in the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcConnectionReference ConnectionReference(InfPcLiteral cnxRefName, InfPcLiteral connectionType, InfPcLiteral connectionSubType, InfPcLiteral connectionNumber, InfPcLiteral connectionName, InfPcLiteral partitionName = null, InfPcLiteral variable = null, InfPcLiteral componentVersion = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null) => CreateConnectionReference(cnxRefName, connectionType, connectionSubType, connectionNumber, connectionName, Zenletia.Common.AST.Option.New(partitionName), Zenletia.Common.AST.Option.New(variable), Zenletia.Common.AST.Option.New(componentVersion), attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes);

        /// <summary>
        /// Passes its nine values straight to the InfPcConnectionReference constructor in the order
        /// received. Code calling this internal form directly must supply a real sequence, since
        /// only the public method substitutes Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcConnectionReference CreateConnectionReference(InfPcLiteral cnxRefName, InfPcLiteral connectionType, InfPcLiteral connectionSubType, InfPcLiteral connectionNumber, InfPcLiteral connectionName, Zenletia.Common.AST.Option<InfPcLiteral> partitionName, Zenletia.Common.AST.Option<InfPcLiteral> variable, Zenletia.Common.AST.Option<InfPcLiteral> componentVersion, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes) => new InfPcConnectionReference(cnxRefName, connectionType, connectionSubType, connectionNumber, connectionName, partitionName, variable, componentVersion, attributes);

        /// <summary>
        /// All six endpoint values are required: instance, instance type and field for the from
        /// side, then the same three for the to side. There is nothing optional to wrap, so the
        /// call is forwarded unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcConnector Connector(InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral fromField, InfPcLiteral toInstance, InfPcLiteral toInstanceType, InfPcLiteral toField) => CreateConnector(fromInstance, fromInstanceType, fromField, toInstance, toInstanceType, toField);

        /// <summary>
        /// Constructs the connector with the from-side triple first and the to-side triple second.
        /// Swapping the groups would compile, since every parameter is an InfPcLiteral, but would
        /// put the to-side values in the from-side slots.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcConnector CreateConnector(InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral fromField, InfPcLiteral toInstance, InfPcLiteral toInstanceType, InfPcLiteral toField) => new InfPcConnector(fromInstance, fromInstanceType, fromField, toInstance, toInstanceType, toField);

        /// <summary>
        /// Both parts are optional and each is wrapped with Option.New. Calling ConWfRunInfo() with
        /// no arguments is therefore allowed and reaches CreateConWfRunInfo with two Options made
        /// from null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcConWfRunInfo ConWfRunInfo(InfPcLiteral conWfRunInstName = null, InfPcLiteral conWfParamFile = null) => CreateConWfRunInfo(Zenletia.Common.AST.Option.New(conWfRunInstName), Zenletia.Common.AST.Option.New(conWfParamFile));

        /// <summary>
        /// When neither the run instance name nor the parameter file HasValue, the constructor
        /// overload that takes a newly created LocationInfo is used; if either is set, the overload
        /// without it is used. A field added to this node must also join this test, or a node
        /// holding only that field would still take the LocationInfo branch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcConWfRunInfo CreateConWfRunInfo(Zenletia.Common.AST.Option<InfPcLiteral> conWfRunInstName, Zenletia.Common.AST.Option<InfPcLiteral> conWfParamFile) => !conWfRunInstName.HasValue && !conWfParamFile.HasValue ? new InfPcConWfRunInfo(conWfRunInstName, conWfParamFile, new LocationInfo()) : new InfPcConWfRunInfo(conWfRunInstName, conWfParamFile);

        /// <summary>
        /// A null daily frequency is replaced by Instance.DailyFrequency(), built with none of its
        /// three parts supplied. CreateCustom therefore always gets an object, not null, from this
        /// method. The repeat child is wrapped with Option.New like other optional children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcCustom Custom(InfPcDailyFrequency dailyFrequency = null, InfPcRepeat repeat = null) => CreateCustom(dailyFrequency is null ? Instance.DailyFrequency() : dailyFrequency, Zenletia.Common.AST.Option.New(repeat));

        /// <summary>
        /// Picks the LocationInfo overload when dailyFrequency.GetStart() returns null and repeat
        /// has no value. dailyFrequency must not be null here, because GetStart is called on it.
        /// The public Custom meets that precondition by substituting a default frequency.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcCustom CreateCustom(InfPcDailyFrequency dailyFrequency, Zenletia.Common.AST.Option<InfPcRepeat> repeat) => dailyFrequency.GetStart() is null && !repeat.HasValue ? new InfPcCustom(dailyFrequency, repeat, new LocationInfo()) : new InfPcCustom(dailyFrequency, repeat);

        /// <summary>
        /// Hours, minutes and the run-once flag are all optional and are wrapped with Option.New in
        /// that order. Custom calls this with no arguments to make its default frequency.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcDailyFrequency DailyFrequency(InfPcLiteral hours = null, InfPcLiteral minutes = null, InfPcLiteral runOnce = null) => CreateDailyFrequency(Zenletia.Common.AST.Option.New(hours), Zenletia.Common.AST.Option.New(minutes), Zenletia.Common.AST.Option.New(runOnce));

        /// <summary>
        /// Takes the LocationInfo overload only when hours, minutes and runOnce all lack a value. A
        /// frequency with just minutes set, for example, uses the plain constructor. The
        /// no-argument default that Custom requests goes through this same test.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcDailyFrequency CreateDailyFrequency(Zenletia.Common.AST.Option<InfPcLiteral> hours, Zenletia.Common.AST.Option<InfPcLiteral> minutes, Zenletia.Common.AST.Option<InfPcLiteral> runOnce) => !hours.HasValue && !minutes.HasValue && !runOnce.HasValue ? new InfPcDailyFrequency(hours, minutes, runOnce, new LocationInfo()) : new InfPcDailyFrequency(hours, minutes, runOnce);

        /// <summary>
        /// The end type is required. End-on, end-after and run-forever are optional and wrapped
        /// with Option.New, in the same order as the constructor expects.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcEndOptions EndOptions(InfPcLiteral endType, InfPcLiteral endOn = null, InfPcLiteral endAfter = null, InfPcLiteral runForever = null) => CreateEndOptions(endType, Zenletia.Common.AST.Option.New(endOn), Zenletia.Common.AST.Option.New(endAfter), Zenletia.Common.AST.Option.New(runForever));

        /// <summary>
        /// Forwards to the constructor unchanged. Because endType is always present, this node has
        /// no all-absent case and so no LocationInfo branch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcEndOptions CreateEndOptions(InfPcLiteral endType, Zenletia.Common.AST.Option<InfPcLiteral> endOn, Zenletia.Common.AST.Option<InfPcLiteral> endAfter, Zenletia.Common.AST.Option<InfPcLiteral> runForever) => new InfPcEndOptions(endType, endOn, endAfter, runForever);

        /// <summary>
        /// The node's single child is optional and wrapped with Option.New, so ErpSrcInfo() with no
        /// argument is a valid call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcErpSrcInfo ErpSrcInfo(InfPcSeblSrcInfo seblSrcInfo = null) => CreateErpSrcInfo(Zenletia.Common.AST.Option.New(seblSrcInfo));

        /// <summary>
        /// With seblSrcInfo absent, the constructor overload with a fresh LocationInfo is used;
        /// with it present, the node is built from the child alone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcErpSrcInfo CreateErpSrcInfo(Zenletia.Common.AST.Option<InfPcSeblSrcInfo> seblSrcInfo) => !seblSrcInfo.HasValue ? new InfPcErpSrcInfo(seblSrcInfo, new LocationInfo()) : new InfPcErpSrcInfo(seblSrcInfo);

        /// <summary>
        /// Name and expression are required, so they come first in the public signature.
        /// CreateExprMacro expects expression after prototype, so this method moves it from second
        /// to fifth place among the arguments. The six optional literals are wrapped, and the
        /// argument and dependency lists default to their Empty sequences.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcExprMacro ExprMacro(InfPcLiteral name, InfPcLiteral expression, InfPcLiteral description = null, InfPcLiteral objectVersion = null, InfPcLiteral prototype = null, InfPcLiteral macroType = null, InfPcLiteral returnType = null, InfPcLiteral versionNumber = null, Zenletia.Common.AST.Sequence<InfPcMacroArgument> macroArguments = null, Zenletia.Common.AST.Sequence<InfPcNamedElement> macroDependencies = null) => CreateExprMacro(name, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(objectVersion), Zenletia.Common.AST.Option.New(prototype), expression, Zenletia.Common.AST.Option.New(macroType), Zenletia.Common.AST.Option.New(returnType), Zenletia.Common.AST.Option.New(versionNumber), macroArguments is null ? Zenletia.Common.AST.Sequence<InfPcMacroArgument>.Empty : macroArguments, macroDependencies is null ? Zenletia.Common.AST.Sequence<InfPcNamedElement>.Empty : macroDependencies);

        /// <summary>
        /// Parameter order matches the InfPcExprMacro constructor: name, description, object
        /// version, prototype, expression, macro type, return type, version number, then the two
        /// lists. Because every scalar is an InfPcLiteral or an Option of one, a misordered call
        /// still compiles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcExprMacro CreateExprMacro(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> objectVersion, Zenletia.Common.AST.Option<InfPcLiteral> prototype, InfPcLiteral expression, Zenletia.Common.AST.Option<InfPcLiteral> macroType, Zenletia.Common.AST.Option<InfPcLiteral> returnType, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Sequence<InfPcMacroArgument> macroArguments, Zenletia.Common.AST.Sequence<InfPcNamedElement> macroDependencies) => new InfPcExprMacro(name, description, objectVersion, prototype, expression, macroType, returnType, versionNumber, macroArguments, macroDependencies);

        /// <summary>
        /// Both fields are required, so the method is a plain pass-through with no wrapping.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcFieldDependency FieldDependency(InfPcLiteral inputField, InfPcLiteral outputField) => CreateFieldDependency(inputField, outputField);

        /// <summary>
        /// Input field first, output field second, matching the constructor. Both are InfPcLiteral,
        /// so reversing them would not be caught at compile time.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcFieldDependency CreateFieldDependency(InfPcLiteral inputField, InfPcLiteral outputField) => new InfPcFieldDependency(inputField, outputField);

        /// <summary>
        /// Day of month, day and occurrence are each optional and wrapped with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcFilter Filter(InfPcLiteral dayOfMonth = null, InfPcLiteral day = null, InfPcLiteral occurrence = null) => CreateFilter(Zenletia.Common.AST.Option.New(dayOfMonth), Zenletia.Common.AST.Option.New(day), Zenletia.Common.AST.Option.New(occurrence));

        /// <summary>
        /// The all-absent test covers all three options. A filter with only an occurrence set, for
        /// instance, still takes the plain constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcFilter CreateFilter(Zenletia.Common.AST.Option<InfPcLiteral> dayOfMonth, Zenletia.Common.AST.Option<InfPcLiteral> day, Zenletia.Common.AST.Option<InfPcLiteral> occurrence) => !dayOfMonth.HasValue && !day.HasValue && !occurrence.HasValue ? new InfPcFilter(dayOfMonth, day, occurrence, new LocationInfo()) : new InfPcFilter(dayOfMonth, day, occurrence);

        /// <summary>
        /// Every flat-file setting is optional, and each of the twenty-four is wrapped with
        /// Option.New in parameter order, so FlatFile() with no arguments is valid. Named arguments
        /// are the practical way to call it: all settings share one type, so a positional slip
        /// silently moves a value into a neighbouring setting.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcFlatFile FlatFile(InfPcLiteral fileName = null, InfPcLiteral fileType = null, InfPcLiteral delimited = null, InfPcLiteral delimiters = null, InfPcLiteral rowDelimiter = null, InfPcLiteral delimitersInBinary = null, InfPcLiteral quoteCharacter = null, InfPcLiteral nullCharacter = null, InfPcLiteral nullCharType = null, InfPcLiteral stageFileReinit = null, InfPcLiteral stageFilePersist = null, InfPcLiteral repeatable = null, InfPcLiteral consecDelimitersAsOne = null, InfPcLiteral multiDelimitersAsAnd = null, InfPcLiteral stripTrailingBlanks = null, InfPcLiteral padBytes = null, InfPcLiteral skipLeadingBytes = null, InfPcLiteral skipTrailingBytes = null, InfPcLiteral lineSequential = null, InfPcLiteral keepEscapeChar = null, InfPcLiteral shiftSensitiveData = null, InfPcLiteral escapeCharacter = null, InfPcLiteral skipRows = null, InfPcLiteral codePage = null) => CreateFlatFile(Zenletia.Common.AST.Option.New(fileName), Zenletia.Common.AST.Option.New(fileType), Zenletia.Common.AST.Option.New(delimited), Zenletia.Common.AST.Option.New(delimiters), Zenletia.Common.AST.Option.New(rowDelimiter), Zenletia.Common.AST.Option.New(delimitersInBinary), Zenletia.Common.AST.Option.New(quoteCharacter), Zenletia.Common.AST.Option.New(nullCharacter), Zenletia.Common.AST.Option.New(nullCharType), Zenletia.Common.AST.Option.New(stageFileReinit), Zenletia.Common.AST.Option.New(stageFilePersist), Zenletia.Common.AST.Option.New(repeatable), Zenletia.Common.AST.Option.New(consecDelimitersAsOne), Zenletia.Common.AST.Option.New(multiDelimitersAsAnd), Zenletia.Common.AST.Option.New(stripTrailingBlanks), Zenletia.Common.AST.Option.New(padBytes), Zenletia.Common.AST.Option.New(skipLeadingBytes), Zenletia.Common.AST.Option.New(skipTrailingBytes), Zenletia.Common.AST.Option.New(lineSequential), Zenletia.Common.AST.Option.New(keepEscapeChar), Zenletia.Common.AST.Option.New(shiftSensitiveData), Zenletia.Common.AST.Option.New(escapeCharacter), Zenletia.Common.AST.Option.New(skipRows), Zenletia.Common.AST.Option.New(codePage));

        /// <summary>
        /// Chooses the LocationInfo overload only if all twenty-four options lack a value; any
        /// single set option, such as codePage, selects the plain overload. A new setting must be
        /// added to the parameter list, the HasValue chain and both constructor calls, or the two
        /// branches will take different argument lists and fail to compile.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcFlatFile CreateFlatFile(Zenletia.Common.AST.Option<InfPcLiteral> fileName, Zenletia.Common.AST.Option<InfPcLiteral> fileType, Zenletia.Common.AST.Option<InfPcLiteral> delimited, Zenletia.Common.AST.Option<InfPcLiteral> delimiters, Zenletia.Common.AST.Option<InfPcLiteral> rowDelimiter, Zenletia.Common.AST.Option<InfPcLiteral> delimitersInBinary, Zenletia.Common.AST.Option<InfPcLiteral> quoteCharacter, Zenletia.Common.AST.Option<InfPcLiteral> nullCharacter, Zenletia.Common.AST.Option<InfPcLiteral> nullCharType, Zenletia.Common.AST.Option<InfPcLiteral> stageFileReinit, Zenletia.Common.AST.Option<InfPcLiteral> stageFilePersist, Zenletia.Common.AST.Option<InfPcLiteral> repeatable, Zenletia.Common.AST.Option<InfPcLiteral> consecDelimitersAsOne, Zenletia.Common.AST.Option<InfPcLiteral> multiDelimitersAsAnd, Zenletia.Common.AST.Option<InfPcLiteral> stripTrailingBlanks, Zenletia.Common.AST.Option<InfPcLiteral> padBytes, Zenletia.Common.AST.Option<InfPcLiteral> skipLeadingBytes, Zenletia.Common.AST.Option<InfPcLiteral> skipTrailingBytes, Zenletia.Common.AST.Option<InfPcLiteral> lineSequential, Zenletia.Common.AST.Option<InfPcLiteral> keepEscapeChar, Zenletia.Common.AST.Option<InfPcLiteral> shiftSensitiveData, Zenletia.Common.AST.Option<InfPcLiteral> escapeCharacter, Zenletia.Common.AST.Option<InfPcLiteral> skipRows, Zenletia.Common.AST.Option<InfPcLiteral> codePage) => !fileName.HasValue && !fileType.HasValue && !delimited.HasValue && !delimiters.HasValue && !rowDelimiter.HasValue && !delimitersInBinary.HasValue && !quoteCharacter.HasValue && !nullCharacter.HasValue && !nullCharType.HasValue && !stageFileReinit.HasValue && !stageFilePersist.HasValue && !repeatable.HasValue && !consecDelimitersAsOne.HasValue && !multiDelimitersAsAnd.HasValue && !stripTrailingBlanks.HasValue && !padBytes.HasValue && !skipLeadingBytes.HasValue && !skipTrailingBytes.HasValue && !lineSequential.HasValue && !keepEscapeChar.HasValue && !shiftSensitiveData.HasValue && !escapeCharacter.HasValue && !skipRows.HasValue && !codePage.HasValue ? new InfPcFlatFile(fileName, fileType, delimited, delimiters, rowDelimiter, delimitersInBinary, quoteCharacter, nullCharacter, nullCharType, stageFileReinit, stageFilePersist, repeatable, consecDelimitersAsOne, multiDelimitersAsAnd, stripTrailingBlanks, padBytes, skipLeadingBytes, skipTrailingBytes, lineSequential, keepEscapeChar, shiftSensitiveData, escapeCharacter, skipRows, codePage, new LocationInfo()) : new InfPcFlatFile(fileName, fileType, delimited, delimiters, rowDelimiter, delimitersInBinary, quoteCharacter, nullCharacter, nullCharType, stageFileReinit, stageFilePersist, repeatable, consecDelimitersAsOne, multiDelimitersAsAnd, stripTrailingBlanks, padBytes, skipLeadingBytes, skipTrailingBytes, lineSequential, keepEscapeChar, shiftSensitiveData, escapeCharacter, skipRows, codePage);

        /// <summary>
        /// Only the folder name is required. Six optional literals are wrapped with Option.New, and
        /// each child list, from sources through metadata extensions, becomes its Empty sequence
        /// when null. A folder can therefore be built by naming just the lists that have content.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcFolder Folder(InfPcLiteral name, InfPcLiteral description = null, InfPcLiteral shared = null, InfPcLiteral owner = null, InfPcLiteral group = null, InfPcLiteral permissions = null, InfPcLiteral uuid = null, Zenletia.Common.AST.Sequence<InfPcSourceElement> sources = null, Zenletia.Common.AST.Sequence<InfPcTarget> targets = null, Zenletia.Common.AST.Sequence<InfPcTransformation> transformations = null, Zenletia.Common.AST.Sequence<InfPcMapping> mappings = null, Zenletia.Common.AST.Sequence<InfPcMapplet> mapplets = null, Zenletia.Common.AST.Sequence<InfPcShortcut> shortcuts = null, Zenletia.Common.AST.Sequence<InfPcSession> sessions = null, Zenletia.Common.AST.Sequence<InfPcWorklet> worklets = null, Zenletia.Common.AST.Sequence<InfPcWorkflow> workflows = null, Zenletia.Common.AST.Sequence<InfPcConfig> configs = null, Zenletia.Common.AST.Sequence<InfPcScheduler> schedulers = null, Zenletia.Common.AST.Sequence<InfPcTask> tasks = null, Zenletia.Common.AST.Sequence<InfPcExprMacro> exprMacros = null, Zenletia.Common.AST.Sequence<InfPcSessionExtension> sessionExtensions = null, Zenletia.Common.AST.Sequence<InfPcSessionComponent> sessionComponents = null, Zenletia.Common.AST.Sequence<InfPcInstanceElement> instances = null, Zenletia.Common.AST.Sequence<InfPcConnectionReference> connectionReferences = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null) => CreateFolder(name, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(shared), Zenletia.Common.AST.Option.New(owner), Zenletia.Common.AST.Option.New(group), Zenletia.Common.AST.Option.New(permissions), Zenletia.Common.AST.Option.New(uuid), sources is null ? Zenletia.Common.AST.Sequence<InfPcSourceElement>.Empty : sources, targets is null ? Zenletia.Common.AST.Sequence<InfPcTarget>.Empty : targets, transformations is null ? Zenletia.Common.AST.Sequence<InfPcTransformation>.Empty : transformations, mappings is null ? Zenletia.Common.AST.Sequence<InfPcMapping>.Empty : mappings, mapplets is null ? Zenletia.Common.AST.Sequence<InfPcMapplet>.Empty : mapplets, shortcuts is null ? Zenletia.Common.AST.Sequence<InfPcShortcut>.Empty : shortcuts, sessions is null ? Zenletia.Common.AST.Sequence<InfPcSession>.Empty : sessions, worklets is null ? Zenletia.Common.AST.Sequence<InfPcWorklet>.Empty : worklets, workflows is null ? Zenletia.Common.AST.Sequence<InfPcWorkflow>.Empty : workflows, configs is null ? Zenletia.Common.AST.Sequence<InfPcConfig>.Empty : configs, schedulers is null ? Zenletia.Common.AST.Sequence<InfPcScheduler>.Empty : schedulers, tasks is null ? Zenletia.Common.AST.Sequence<InfPcTask>.Empty : tasks, exprMacros is null ? Zenletia.Common.AST.Sequence<InfPcExprMacro>.Empty : exprMacros, sessionExtensions is null ? Zenletia.Common.AST.Sequence<InfPcSessionExtension>.Empty : sessionExtensions, sessionComponents is null ? Zenletia.Common.AST.Sequence<InfPcSessionComponent>.Empty : sessionComponents, instances is null ? Zenletia.Common.AST.Sequence<InfPcInstanceElement>.Empty : instances, connectionReferences is null ? Zenletia.Common.AST.Sequence<InfPcConnectionReference>.Empty : connectionReferences, attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions);

        /// <summary>
        /// Hands every argument to InfPcFolder in the same order. No emptiness test is made, so a
        /// folder with only a name still uses the ordinary constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcFolder CreateFolder(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> shared, Zenletia.Common.AST.Option<InfPcLiteral> owner, Zenletia.Common.AST.Option<InfPcLiteral> group, Zenletia.Common.AST.Option<InfPcLiteral> permissions, Zenletia.Common.AST.Option<InfPcLiteral> uuid, Zenletia.Common.AST.Sequence<InfPcSourceElement> sources, Zenletia.Common.AST.Sequence<InfPcTarget> targets, Zenletia.Common.AST.Sequence<InfPcTransformation> transformations, Zenletia.Common.AST.Sequence<InfPcMapping> mappings, Zenletia.Common.AST.Sequence<InfPcMapplet> mapplets, Zenletia.Common.AST.Sequence<InfPcShortcut> shortcuts, Zenletia.Common.AST.Sequence<InfPcSession> sessions, Zenletia.Common.AST.Sequence<InfPcWorklet> worklets, Zenletia.Common.AST.Sequence<InfPcWorkflow> workflows, Zenletia.Common.AST.Sequence<InfPcConfig> configs, Zenletia.Common.AST.Sequence<InfPcScheduler> schedulers, Zenletia.Common.AST.Sequence<InfPcTask> tasks, Zenletia.Common.AST.Sequence<InfPcExprMacro> exprMacros, Zenletia.Common.AST.Sequence<InfPcSessionExtension> sessionExtensions, Zenletia.Common.AST.Sequence<InfPcSessionComponent> sessionComponents, Zenletia.Common.AST.Sequence<InfPcInstanceElement> instances, Zenletia.Common.AST.Sequence<InfPcConnectionReference> connectionReferences, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions) => new InfPcFolder(name, description, shared, owner, group, permissions, uuid, sources, targets, transformations, mappings, mapplets, shortcuts, sessions, worklets, workflows, configs, schedulers, tasks, exprMacros, sessionExtensions, sessionComponents, instances, connectionReferences, attributes, metadataExtensions);

        /// <summary>
        /// Name, order and type are required. CreateGroup wants the description between name and
        /// order, so this method puts the wrapped description second. The wrapped expression is
        /// passed last.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcGroup Group(InfPcLiteral name, InfPcLiteral order, InfPcLiteral type, InfPcLiteral description = null, InfPcLiteral expression = null) => CreateGroup(name, Zenletia.Common.AST.Option.New(description), order, type, Zenletia.Common.AST.Option.New(expression));

        /// <summary>
        /// Matches the constructor order: name, description, order, type, expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcGroup CreateGroup(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, InfPcLiteral order, InfPcLiteral type, Zenletia.Common.AST.Option<InfPcLiteral> expression) => new InfPcGroup(name, description, order, type, expression);

        /// <summary>
        /// The name is required; the group is optional and wrapped with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcHashKey HashKey(InfPcLiteral name, InfPcLiteral group = null) => CreateHashKey(name, Zenletia.Common.AST.Option.New(group));

        /// <summary>
        /// Direct construction with the name first and the wrapped group second.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcHashKey CreateHashKey(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> group) => new InfPcHashKey(name, group);

        /// <summary>
        /// Name and value are required. Description and the user-defined flag are optional,
        /// wrapped, and passed after them in the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcInitProp InitProp(InfPcLiteral name, InfPcLiteral value, InfPcLiteral description = null, InfPcLiteral userDefined = null) => CreateInitProp(name, value, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(userDefined));

        /// <summary>
        /// Direct construction of the property node in constructor order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcInitProp CreateInitProp(InfPcLiteral name, InfPcLiteral value, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> userDefined) => new InfPcInitProp(name, value, description, userDefined);

        /// <summary>
        /// Only the name is required. Nine optional literals are wrapped and four lists default to
        /// Empty. exprMacroDependencies and associatedSourceInstances are both lists of
        /// InfPcNamedElement, so swapping them would compile; keep them in constructor order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcInstanceElement InstanceElement(InfPcLiteral name, InfPcLiteral description = null, InfPcLiteral type = null, InfPcLiteral reusable = null, InfPcLiteral transformationType = null, InfPcLiteral transformationName = null, InfPcLiteral dbdName = null, InfPcLiteral associatedDsq = null, InfPcLiteral associatedDsqType = null, InfPcLiteral instanceId = null, Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes = null, Zenletia.Common.AST.Sequence<InfPcNamedElement> exprMacroDependencies = null, Zenletia.Common.AST.Sequence<InfPcInitProp> initProps = null, Zenletia.Common.AST.Sequence<InfPcNamedElement> associatedSourceInstances = null) => CreateInstanceElement(name, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(type), Zenletia.Common.AST.Option.New(reusable), Zenletia.Common.AST.Option.New(transformationType), Zenletia.Common.AST.Option.New(transformationName), Zenletia.Common.AST.Option.New(dbdName), Zenletia.Common.AST.Option.New(associatedDsq), Zenletia.Common.AST.Option.New(associatedDsqType), Zenletia.Common.AST.Option.New(instanceId), tableAttributes is null ? Zenletia.Common.AST.Sequence<InfPcNameValuePair>.Empty : tableAttributes, exprMacroDependencies is null ? Zenletia.Common.AST.Sequence<InfPcNamedElement>.Empty : exprMacroDependencies, initProps is null ? Zenletia.Common.AST.Sequence<InfPcInitProp>.Empty : initProps, associatedSourceInstances is null ? Zenletia.Common.AST.Sequence<InfPcNamedElement>.Empty : associatedSourceInstances);

        /// <summary>
        /// Forwards all fourteen values to the InfPcInstanceElement constructor unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcInstanceElement CreateInstanceElement(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> type, Zenletia.Common.AST.Option<InfPcLiteral> reusable, Zenletia.Common.AST.Option<InfPcLiteral> transformationType, Zenletia.Common.AST.Option<InfPcLiteral> transformationName, Zenletia.Common.AST.Option<InfPcLiteral> dbdName, Zenletia.Common.AST.Option<InfPcLiteral> associatedDsq, Zenletia.Common.AST.Option<InfPcLiteral> associatedDsqType, Zenletia.Common.AST.Option<InfPcLiteral> instanceId, Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes, Zenletia.Common.AST.Sequence<InfPcNamedElement> exprMacroDependencies, Zenletia.Common.AST.Sequence<InfPcInitProp> initProps, Zenletia.Common.AST.Sequence<InfPcNamedElement> associatedSourceInstances) => new InfPcInstanceElement(name, description, type, reusable, transformationType, transformationName, dbdName, associatedDsq, associatedDsqType, instanceId, tableAttributes, exprMacroDependencies, initProps, associatedSourceInstances);

        /// <summary>
        /// Start range, end range, source instance name and group are optional. All four are
        /// wrapped with Option.New; only the name is required.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcKeyRange KeyRange(InfPcLiteral name, InfPcLiteral startRange = null, InfPcLiteral endRange = null, InfPcLiteral srcInstanceName = null, InfPcLiteral group = null) => CreateKeyRange(name, Zenletia.Common.AST.Option.New(startRange), Zenletia.Common.AST.Option.New(endRange), Zenletia.Common.AST.Option.New(srcInstanceName), Zenletia.Common.AST.Option.New(group));

        /// <summary>
        /// Direct construction in the public method's order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcKeyRange CreateKeyRange(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> startRange, Zenletia.Common.AST.Option<InfPcLiteral> endRange, Zenletia.Common.AST.Option<InfPcLiteral> srcInstanceName, Zenletia.Common.AST.Option<InfPcLiteral> group) => new InfPcKeyRange(name, startRange, endRange, srcInstanceName, group);

        /// <summary>
        /// Builds a literal node from a value that is already formed. The string-based Literal and
        /// LiteralFromString both end up here after creating that value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcLiteral Literal(InfPcLiteralValue value) => CreateLiteral(value);

        /// <summary>
        /// Wraps the value in a new InfPcLiteral with no further processing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcLiteral CreateLiteral(InfPcLiteralValue value) => new InfPcLiteral(value);

        /// <summary>
        /// The name is required. Data type, precision, scale and argument order are optional and
        /// wrapped in that order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcMacroArgument MacroArgument(InfPcLiteral name, InfPcLiteral dataType = null, InfPcLiteral precision = null, InfPcLiteral scale = null, InfPcLiteral argOrder = null) => CreateMacroArgument(name, Zenletia.Common.AST.Option.New(dataType), Zenletia.Common.AST.Option.New(precision), Zenletia.Common.AST.Option.New(scale), Zenletia.Common.AST.Option.New(argOrder));

        /// <summary>
        /// Direct construction of the macro argument node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcMacroArgument CreateMacroArgument(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> dataType, Zenletia.Common.AST.Option<InfPcLiteral> precision, Zenletia.Common.AST.Option<InfPcLiteral> scale, Zenletia.Common.AST.Option<InfPcLiteral> argOrder) => new InfPcMacroArgument(name, dataType, precision, scale, argOrder);

        /// <summary>
        /// Four required values: from instance and type, then to instance and type. There is
        /// nothing optional to wrap.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcMapDependency MapDependency(InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral toInstance, InfPcLiteral toInstanceType) => CreateMapDependency(fromInstance, fromInstanceType, toInstance, toInstanceType);

        /// <summary>
        /// Same order as the constructor. All four parameters are InfPcLiteral, so the from and to
        /// pairs must not be swapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcMapDependency CreateMapDependency(InfPcLiteral fromInstance, InfPcLiteral fromInstanceType, InfPcLiteral toInstance, InfPcLiteral toInstanceType) => new InfPcMapDependency(fromInstance, fromInstanceType, toInstance, toInstanceType);

        /// <summary>
        /// The name is required. Six optional literals are wrapped with Option.New, and eight child
        /// lists default to Empty, ending with the mapping variables.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcMapping Mapping(InfPcLiteral name, InfPcLiteral description = null, InfPcLiteral objectVersion = null, InfPcLiteral isValid = null, InfPcLiteral isProfileMapping = null, InfPcLiteral versionNumber = null, InfPcLiteral crcValue = null, Zenletia.Common.AST.Sequence<InfPcTransformation> transformations = null, Zenletia.Common.AST.Sequence<InfPcInstanceElement> instances = null, Zenletia.Common.AST.Sequence<InfPcConnector> connectors = null, Zenletia.Common.AST.Sequence<InfPcMapDependency> mapDependencies = null, Zenletia.Common.AST.Sequence<InfPcTargetLoadOrder> targetLoadOrders = null, Zenletia.Common.AST.Sequence<InfPcErpInfo> erpInfos = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null, Zenletia.Common.AST.Sequence<InfPcMappingVariable> mappingVariables = null) => CreateMapping(name, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(objectVersion), Zenletia.Common.AST.Option.New(isValid), Zenletia.Common.AST.Option.New(isProfileMapping), Zenletia.Common.AST.Option.New(versionNumber), Zenletia.Common.AST.Option.New(crcValue), transformations is null ? Zenletia.Common.AST.Sequence<InfPcTransformation>.Empty : transformations, instances is null ? Zenletia.Common.AST.Sequence<InfPcInstanceElement>.Empty : instances, connectors is null ? Zenletia.Common.AST.Sequence<InfPcConnector>.Empty : connectors, mapDependencies is null ? Zenletia.Common.AST.Sequence<InfPcMapDependency>.Empty : mapDependencies, targetLoadOrders is null ? Zenletia.Common.AST.Sequence<InfPcTargetLoadOrder>.Empty : targetLoadOrders, erpInfos is null ? Zenletia.Common.AST.Sequence<InfPcErpInfo>.Empty : erpInfos, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions, mappingVariables is null ? Zenletia.Common.AST.Sequence<InfPcMappingVariable>.Empty : mappingVariables);

        /// <summary>
        /// Direct construction in the public order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcMapping CreateMapping(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> objectVersion, Zenletia.Common.AST.Option<InfPcLiteral> isValid, Zenletia.Common.AST.Option<InfPcLiteral> isProfileMapping, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Option<InfPcLiteral> crcValue, Zenletia.Common.AST.Sequence<InfPcTransformation> transformations, Zenletia.Common.AST.Sequence<InfPcInstanceElement> instances, Zenletia.Common.AST.Sequence<InfPcConnector> connectors, Zenletia.Common.AST.Sequence<InfPcMapDependency> mapDependencies, Zenletia.Common.AST.Sequence<InfPcTargetLoadOrder> targetLoadOrders, Zenletia.Common.AST.Sequence<InfPcErpInfo> erpInfos, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions, Zenletia.Common.AST.Sequence<InfPcMappingVariable> mappingVariables) => new InfPcMapping(name, description, objectVersion, isValid, isProfileMapping, versionNumber, crcValue, transformations, instances, connectors, mapDependencies, targetLoadOrders, erpInfos, metadataExtensions, mappingVariables);

        /// <summary>
        /// Name, data type and precision are required, so precision comes before the optional
        /// description here. The seven optional literals are wrapped and passed in the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcMappingVariable MappingVariable(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral precision, InfPcLiteral description = null, InfPcLiteral scale = null, InfPcLiteral defaultValue = null, InfPcLiteral aggFunction = null, InfPcLiteral userDefined = null, InfPcLiteral isParam = null, InfPcLiteral isExpressionVariable = null) => CreateMappingVariable(name, dataType, precision, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(scale), Zenletia.Common.AST.Option.New(defaultValue), Zenletia.Common.AST.Option.New(aggFunction), Zenletia.Common.AST.Option.New(userDefined), Zenletia.Common.AST.Option.New(isParam), Zenletia.Common.AST.Option.New(isExpressionVariable));

        /// <summary>
        /// Direct construction of the mapping variable.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcMappingVariable CreateMappingVariable(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral precision, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> scale, Zenletia.Common.AST.Option<InfPcLiteral> defaultValue, Zenletia.Common.AST.Option<InfPcLiteral> aggFunction, Zenletia.Common.AST.Option<InfPcLiteral> userDefined, Zenletia.Common.AST.Option<InfPcLiteral> isParam, Zenletia.Common.AST.Option<InfPcLiteral> isExpressionVariable) => new InfPcMappingVariable(name, dataType, precision, description, scale, defaultValue, aggFunction, userDefined, isParam, isExpressionVariable);

        /// <summary>
        /// The name is required. Five optional literals are wrapped and six lists default to Empty.
        /// Unlike Mapping, the mapping variables come fourth among the lists, not last, so code
        /// that copies one call to the other must reorder them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcMapplet Mapplet(InfPcLiteral name, InfPcLiteral description = null, InfPcLiteral objectVersion = null, InfPcLiteral isValid = null, InfPcLiteral versionNumber = null, InfPcLiteral crcValue = null, Zenletia.Common.AST.Sequence<InfPcTransformation> transformations = null, Zenletia.Common.AST.Sequence<InfPcInstanceElement> instances = null, Zenletia.Common.AST.Sequence<InfPcConnector> connectors = null, Zenletia.Common.AST.Sequence<InfPcMappingVariable> mappingVariables = null, Zenletia.Common.AST.Sequence<InfPcErpInfo> erpInfos = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null) => CreateMapplet(name, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(objectVersion), Zenletia.Common.AST.Option.New(isValid), Zenletia.Common.AST.Option.New(versionNumber), Zenletia.Common.AST.Option.New(crcValue), transformations is null ? Zenletia.Common.AST.Sequence<InfPcTransformation>.Empty : transformations, instances is null ? Zenletia.Common.AST.Sequence<InfPcInstanceElement>.Empty : instances, connectors is null ? Zenletia.Common.AST.Sequence<InfPcConnector>.Empty : connectors, mappingVariables is null ? Zenletia.Common.AST.Sequence<InfPcMappingVariable>.Empty : mappingVariables, erpInfos is null ? Zenletia.Common.AST.Sequence<InfPcErpInfo>.Empty : erpInfos, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions);

        /// <summary>
        /// Direct construction in the public order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcMapplet CreateMapplet(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> objectVersion, Zenletia.Common.AST.Option<InfPcLiteral> isValid, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Option<InfPcLiteral> crcValue, Zenletia.Common.AST.Sequence<InfPcTransformation> transformations, Zenletia.Common.AST.Sequence<InfPcInstanceElement> instances, Zenletia.Common.AST.Sequence<InfPcConnector> connectors, Zenletia.Common.AST.Sequence<InfPcMappingVariable> mappingVariables, Zenletia.Common.AST.Sequence<InfPcErpInfo> erpInfos, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions) => new InfPcMapplet(name, description, objectVersion, isValid, versionNumber, crcValue, transformations, instances, connectors, mappingVariables, erpInfos, metadataExtensions);

        /// <summary>
        /// Name, vendor name, domain name, data type and value are required. The eight remaining
        /// literals are optional and are wrapped in the order given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcMetadataExtension MetadataExtension(InfPcLiteral name, InfPcLiteral vendorName, InfPcLiteral domainName, InfPcLiteral dataType, InfPcLiteral value, InfPcLiteral maxLength = null, InfPcLiteral description = null, InfPcLiteral isShareRead = null, InfPcLiteral isShareWrite = null, InfPcLiteral isClientVisible = null, InfPcLiteral isClientEditable = null, InfPcLiteral isReusable = null, InfPcLiteral componentVersion = null) => CreateMetadataExtension(name, vendorName, domainName, dataType, value, Zenletia.Common.AST.Option.New(maxLength), Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(isShareRead), Zenletia.Common.AST.Option.New(isShareWrite), Zenletia.Common.AST.Option.New(isClientVisible), Zenletia.Common.AST.Option.New(isClientEditable), Zenletia.Common.AST.Option.New(isReusable), Zenletia.Common.AST.Option.New(componentVersion));

        /// <summary>
        /// Direct construction of the metadata extension.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcMetadataExtension CreateMetadataExtension(InfPcLiteral name, InfPcLiteral vendorName, InfPcLiteral domainName, InfPcLiteral dataType, InfPcLiteral value, Zenletia.Common.AST.Option<InfPcLiteral> maxLength, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> isShareRead, Zenletia.Common.AST.Option<InfPcLiteral> isShareWrite, Zenletia.Common.AST.Option<InfPcLiteral> isClientVisible, Zenletia.Common.AST.Option<InfPcLiteral> isClientEditable, Zenletia.Common.AST.Option<InfPcLiteral> isReusable, Zenletia.Common.AST.Option<InfPcLiteral> componentVersion) => new InfPcMetadataExtension(name, vendorName, domainName, dataType, value, maxLength, description, isShareRead, isShareWrite, isClientVisible, isClientEditable, isReusable, componentVersion);

        /// <summary>
        /// A node that carries only a name. It fills lists that hold bare references, such as macro
        /// dependencies, keywords and target index fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcNamedElement NamedElement(InfPcLiteral name) => CreateNamedElement(name);

        /// <summary>
        /// Direct construction from the name alone.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcNamedElement CreateNamedElement(InfPcLiteral name) => new InfPcNamedElement(name);

        /// <summary>
        /// Both name and value are required; pass-through with no wrapping.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcNameValuePair NameValuePair(InfPcLiteral name, InfPcLiteral value) => CreateNameValuePair(name, value);

        /// <summary>
        /// Direct construction, name first and value second.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcNameValuePair CreateNameValuePair(InfPcLiteral name, InfPcLiteral value) => new InfPcNameValuePair(name, value);

        /// <summary>
        /// The name is required. The description is wrapped, and a null key-range list becomes
        /// Sequence&lt;InfPcKeyRange&gt;.Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcPartition Partition(InfPcLiteral name, InfPcLiteral description = null, Zenletia.Common.AST.Sequence<InfPcKeyRange> keyRanges = null) => CreatePartition(name, Zenletia.Common.AST.Option.New(description), keyRanges is null ? Zenletia.Common.AST.Sequence<InfPcKeyRange>.Empty : keyRanges);

        /// <summary>
        /// Direct construction of the partition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcPartition CreatePartition(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Sequence<InfPcKeyRange> keyRanges) => new InfPcPartition(name, description, keyRanges);

        /// <summary>
        /// Top of the containment built here: a Powrmart holds repositories, which hold folders.
        /// Creation date and repository version are required, the repository list defaults to
        /// Empty, and the parse failure reason is wrapped and passed last.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcPowrmart Powrmart(InfPcLiteral creationDate, InfPcLiteral repositoryVersion, Zenletia.Common.AST.Sequence<InfPcRepository> repositories = null, InfPcLiteral parseFailureReason = null) => CreatePowrmart(creationDate, repositoryVersion, repositories is null ? Zenletia.Common.AST.Sequence<InfPcRepository>.Empty : repositories, Zenletia.Common.AST.Option.New(parseFailureReason));

        /// <summary>
        /// Direct construction in the same order as the public method.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcPowrmart CreatePowrmart(InfPcLiteral creationDate, InfPcLiteral repositoryVersion, Zenletia.Common.AST.Sequence<InfPcRepository> repositories, Zenletia.Common.AST.Option<InfPcLiteral> parseFailureReason) => new InfPcPowrmart(creationDate, repositoryVersion, repositories, parseFailureReason);

        /// <summary>
        /// Days, hours and minutes are all optional and wrapped with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcRecurring Recurring(InfPcLiteral days = null, InfPcLiteral hours = null, InfPcLiteral minutes = null) => CreateRecurring(Zenletia.Common.AST.Option.New(days), Zenletia.Common.AST.Option.New(hours), Zenletia.Common.AST.Option.New(minutes));

        /// <summary>
        /// All three absent selects the LocationInfo overload. Recurring(hours: h) sets one option,
        /// so it takes the plain constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcRecurring CreateRecurring(Zenletia.Common.AST.Option<InfPcLiteral> days, Zenletia.Common.AST.Option<InfPcLiteral> hours, Zenletia.Common.AST.Option<InfPcLiteral> minutes) => !days.HasValue && !hours.HasValue && !minutes.HasValue ? new InfPcRecurring(days, hours, minutes, new LocationInfo()) : new InfPcRecurring(days, hours, minutes);

        /// <summary>
        /// Type and interval are wrapped, and a null filter list becomes
        /// Sequence&lt;InfPcFilter&gt;.Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcRepeat Repeat(InfPcLiteral type = null, InfPcLiteral interval = null, Zenletia.Common.AST.Sequence<InfPcFilter> filters = null) => CreateRepeat(Zenletia.Common.AST.Option.New(type), Zenletia.Common.AST.Option.New(interval), filters is null ? Zenletia.Common.AST.Sequence<InfPcFilter>.Empty : filters);

        /// <summary>
        /// Emptiness of the list counts here too: the LocationInfo overload is taken only when type
        /// and interval have no value and filters.IsEmpty is true. A repeat with one filter and
        /// nothing else therefore uses the plain constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcRepeat CreateRepeat(Zenletia.Common.AST.Option<InfPcLiteral> type, Zenletia.Common.AST.Option<InfPcLiteral> interval, Zenletia.Common.AST.Sequence<InfPcFilter> filters) => !type.HasValue && !interval.HasValue && filters.IsEmpty ? new InfPcRepeat(type, interval, filters, new LocationInfo()) : new InfPcRepeat(type, interval, filters);

        /// <summary>
        /// The name is required. Database type, code page, version and parent repository are
        /// wrapped, and the folder list defaults to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcRepository Repository(InfPcLiteral name, InfPcLiteral databaseType = null, InfPcLiteral codePage = null, InfPcLiteral version = null, InfPcLiteral parentRepository = null, Zenletia.Common.AST.Sequence<InfPcFolder> folders = null) => CreateRepository(name, Zenletia.Common.AST.Option.New(databaseType), Zenletia.Common.AST.Option.New(codePage), Zenletia.Common.AST.Option.New(version), Zenletia.Common.AST.Option.New(parentRepository), folders is null ? Zenletia.Common.AST.Sequence<InfPcFolder>.Empty : folders);

        /// <summary>
        /// Direct construction in the public order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcRepository CreateRepository(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> databaseType, Zenletia.Common.AST.Option<InfPcLiteral> codePage, Zenletia.Common.AST.Option<InfPcLiteral> version, Zenletia.Common.AST.Option<InfPcLiteral> parentRepository, Zenletia.Common.AST.Sequence<InfPcFolder> folders) => new InfPcRepository(name, databaseType, codePage, version, parentRepository, folders);

        /// <summary>
        /// Type comes first and name second, both required.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcResourceReference ResourceReference(InfPcLiteral type, InfPcLiteral name) => CreateResourceReference(type, name);

        /// <summary>
        /// Direct construction as (type, name), unlike most nodes here, which start with the name.
        /// Both are InfPcLiteral, so named arguments protect against a swap.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcResourceReference CreateResourceReference(InfPcLiteral type, InfPcLiteral name) => new InfPcResourceReference(type, name);

        /// <summary>
        /// All four parts are optional, including the start, schedule and end option children, and
        /// each is wrapped with Option.New. Scheduler calls this with no arguments to produce its
        /// default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcScheduleInfo ScheduleInfo(InfPcLiteral scheduleType = null, InfPcStartOptions startOptions = null, InfPcScheduleOptions scheduleOptions = null, InfPcEndOptions endOptions = null) => CreateScheduleInfo(Zenletia.Common.AST.Option.New(scheduleType), Zenletia.Common.AST.Option.New(startOptions), Zenletia.Common.AST.Option.New(scheduleOptions), Zenletia.Common.AST.Option.New(endOptions));

        /// <summary>
        /// Uses the LocationInfo overload when none of the four options has a value. The default
        /// that Scheduler builds goes through this test and takes that branch whenever all four
        /// Options report no value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcScheduleInfo CreateScheduleInfo(Zenletia.Common.AST.Option<InfPcLiteral> scheduleType, Zenletia.Common.AST.Option<InfPcStartOptions> startOptions, Zenletia.Common.AST.Option<InfPcScheduleOptions> scheduleOptions, Zenletia.Common.AST.Option<InfPcEndOptions> endOptions) => !scheduleType.HasValue && !startOptions.HasValue && !scheduleOptions.HasValue && !endOptions.HasValue ? new InfPcScheduleInfo(scheduleType, startOptions, scheduleOptions, endOptions, new LocationInfo()) : new InfPcScheduleInfo(scheduleType, startOptions, scheduleOptions, endOptions);

        /// <summary>
        /// The schedule type is required. The recurring and custom children are optional and
        /// wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcScheduleOptions ScheduleOptions(InfPcLiteral scheduleType, InfPcRecurring recurring = null, InfPcCustom custom = null) => CreateScheduleOptions(scheduleType, Zenletia.Common.AST.Option.New(recurring), Zenletia.Common.AST.Option.New(custom));

        /// <summary>
        /// Direct construction of the schedule options node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcScheduleOptions CreateScheduleOptions(InfPcLiteral scheduleType, Zenletia.Common.AST.Option<InfPcRecurring> recurring, Zenletia.Common.AST.Option<InfPcCustom> custom) => new InfPcScheduleOptions(scheduleType, recurring, custom);

        /// <summary>
        /// Name and reusable are required. A null scheduleInfo is replaced by
        /// Instance.ScheduleInfo(), so CreateScheduler never receives null for it through this
        /// method. The wrapped description is moved to second place, because CreateScheduler
        /// expects name, description, reusable.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcScheduler Scheduler(InfPcLiteral name, InfPcLiteral reusable, InfPcLiteral description = null, InfPcLiteral versionNumber = null, InfPcScheduleInfo scheduleInfo = null) => CreateScheduler(name, Zenletia.Common.AST.Option.New(description), reusable, Zenletia.Common.AST.Option.New(versionNumber), scheduleInfo is null ? Instance.ScheduleInfo() : scheduleInfo);

        /// <summary>
        /// scheduleInfo is a plain reference here, not an Option. That is why the public method
        /// substitutes a default object instead of wrapping a possible null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcScheduler CreateScheduler(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, InfPcLiteral reusable, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, InfPcScheduleInfo scheduleInfo) => new InfPcScheduler(name, description, reusable, versionNumber, scheduleInfo);

        /// <summary>
        /// Five literals are required and outerJoinRel is the only optional one. CreateSeblJoin
        /// expects it between fkTable and srcCol, so it moves from last place to fourth.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSeblJoin SeblJoin(InfPcLiteral name, InfPcLiteral pkTable, InfPcLiteral fkTable, InfPcLiteral srcCol, InfPcLiteral destCol, InfPcLiteral outerJoinRel = null) => CreateSeblJoin(name, pkTable, fkTable, Zenletia.Common.AST.Option.New(outerJoinRel), srcCol, destCol);

        /// <summary>
        /// Constructor order: name, pkTable, fkTable, outerJoinRel, srcCol, destCol.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSeblJoin CreateSeblJoin(InfPcLiteral name, InfPcLiteral pkTable, InfPcLiteral fkTable, Zenletia.Common.AST.Option<InfPcLiteral> outerJoinRel, InfPcLiteral srcCol, InfPcLiteral destCol) => new InfPcSeblJoin(name, pkTable, fkTable, outerJoinRel, srcCol, destCol);

        /// <summary>
        /// Nine literals are required. The optional primaryId is wrapped and passed last in both
        /// signatures.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSeblLink SeblLink(InfPcLiteral name, InfPcLiteral parentBc, InfPcLiteral childBc, InfPcLiteral destBcBaseTable, InfPcLiteral srcCol, InfPcLiteral destCol, InfPcLiteral interChildCol, InfPcLiteral interParentCol, InfPcLiteral interTable, InfPcLiteral primaryId = null) => CreateSeblLink(name, parentBc, childBc, destBcBaseTable, srcCol, destCol, interChildCol, interParentCol, interTable, Zenletia.Common.AST.Option.New(primaryId));

        /// <summary>
        /// Direct construction of the link node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSeblLink CreateSeblLink(InfPcLiteral name, InfPcLiteral parentBc, InfPcLiteral childBc, InfPcLiteral destBcBaseTable, InfPcLiteral srcCol, InfPcLiteral destCol, InfPcLiteral interChildCol, InfPcLiteral interParentCol, InfPcLiteral interTable, Zenletia.Common.AST.Option<InfPcLiteral> primaryId) => new InfPcSeblLink(name, parentBc, childBc, destBcBaseTable, srcCol, destCol, interChildCol, interParentCol, interTable, primaryId);

        /// <summary>
        /// Five literals are required. The optional primaryId is wrapped and kept last.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSeblMvLink SeblMvLink(InfPcLiteral bcName, InfPcLiteral mvLink, InfPcLiteral destLink, InfPcLiteral destBc, InfPcLiteral srcField, InfPcLiteral primaryId = null) => CreateSeblMvLink(bcName, mvLink, destLink, destBc, srcField, Zenletia.Common.AST.Option.New(primaryId));

        /// <summary>
        /// Direct construction in the public order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSeblMvLink CreateSeblMvLink(InfPcLiteral bcName, InfPcLiteral mvLink, InfPcLiteral destLink, InfPcLiteral destBc, InfPcLiteral srcField, Zenletia.Common.AST.Option<InfPcLiteral> primaryId) => new InfPcSeblMvLink(bcName, mvLink, destLink, destBc, srcField, primaryId);

        /// <summary>
        /// field is required, so it comes first here. CreateSeblMvLinkRel takes the two wrapped
        /// optional links first and field last, so the order flips between the two signatures.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSeblMvLinkRel SeblMvLinkRel(InfPcLiteral field, InfPcLiteral srcMvLink = null, InfPcLiteral destMvLink = null) => CreateSeblMvLinkRel(Zenletia.Common.AST.Option.New(srcMvLink), Zenletia.Common.AST.Option.New(destMvLink), field);

        /// <summary>
        /// Constructor order is srcMvLink, destMvLink, field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSeblMvLinkRel CreateSeblMvLinkRel(Zenletia.Common.AST.Option<InfPcLiteral> srcMvLink, Zenletia.Common.AST.Option<InfPcLiteral> destMvLink, InfPcLiteral field) => new InfPcSeblMvLinkRel(srcMvLink, destMvLink, field);

        /// <summary>
        /// All four parts are lists, and each null becomes its Empty sequence. SeblSrcInfo() with
        /// no arguments therefore reaches CreateSeblSrcInfo with four Empty sequences.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSeblSrcInfo SeblSrcInfo(Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins = null, Zenletia.Common.AST.Sequence<InfPcSeblLink> links = null, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks = null, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels = null) => CreateSeblSrcInfo(joins is null ? Zenletia.Common.AST.Sequence<InfPcSeblJoin>.Empty : joins, links is null ? Zenletia.Common.AST.Sequence<InfPcSeblLink>.Empty : links, mvLinks is null ? Zenletia.Common.AST.Sequence<InfPcSeblMvLink>.Empty : mvLinks, mvLinkRels is null ? Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel>.Empty : mvLinkRels);

        /// <summary>
        /// Tests IsEmpty on all four lists instead of HasValue. The LocationInfo overload is taken
        /// only when every list is empty; a single join selects the plain constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSeblSrcInfo CreateSeblSrcInfo(Zenletia.Common.AST.Sequence<InfPcSeblJoin> joins, Zenletia.Common.AST.Sequence<InfPcSeblLink> links, Zenletia.Common.AST.Sequence<InfPcSeblMvLink> mvLinks, Zenletia.Common.AST.Sequence<InfPcSeblMvLinkRel> mvLinkRels) => joins.IsEmpty && links.IsEmpty && mvLinks.IsEmpty && mvLinkRels.IsEmpty ? new InfPcSeblSrcInfo(joins, links, mvLinks, mvLinkRels, new LocationInfo()) : new InfPcSeblSrcInfo(joins, links, mvLinks, mvLinkRels);

        /// <summary>
        /// Name, reusable and mappingName are required. The public order puts mappingName third,
        /// but CreateSession expects it fifth, after the wrapped description, reusable and isValid.
        /// configReference is a single child wrapped with Option.New, and the six lists default to
        /// Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSession Session(InfPcLiteral name, InfPcLiteral reusable, InfPcLiteral mappingName, InfPcLiteral description = null, InfPcLiteral isValid = null, InfPcLiteral mappingVersion = null, InfPcLiteral sortOrder = null, InfPcLiteral parent = null, InfPcLiteral parentType = null, InfPcLiteral versionNumber = null, Zenletia.Common.AST.Sequence<InfPcTask> tasks = null, Zenletia.Common.AST.Sequence<InfPcSessTransformationInst> sessTransformationInsts = null, InfPcConfigReference configReference = null, Zenletia.Common.AST.Sequence<InfPcSessionComponent> sessionComponents = null, Zenletia.Common.AST.Sequence<InfPcSessionExtension> sessionExtensions = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null) => CreateSession(name, Zenletia.Common.AST.Option.New(description), reusable, Zenletia.Common.AST.Option.New(isValid), mappingName, Zenletia.Common.AST.Option.New(mappingVersion), Zenletia.Common.AST.Option.New(sortOrder), Zenletia.Common.AST.Option.New(parent), Zenletia.Common.AST.Option.New(parentType), Zenletia.Common.AST.Option.New(versionNumber), tasks is null ? Zenletia.Common.AST.Sequence<InfPcTask>.Empty : tasks, sessTransformationInsts is null ? Zenletia.Common.AST.Sequence<InfPcSessTransformationInst>.Empty : sessTransformationInsts, Zenletia.Common.AST.Option.New(configReference), sessionComponents is null ? Zenletia.Common.AST.Sequence<InfPcSessionComponent>.Empty : sessionComponents, sessionExtensions is null ? Zenletia.Common.AST.Sequence<InfPcSessionExtension>.Empty : sessionExtensions, attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions);

        /// <summary>
        /// Constructor order: name, description, reusable, isValid, mappingName, the remaining
        /// options, then the lists, with configReference between the transformation instances and
        /// the session components.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSession CreateSession(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, InfPcLiteral reusable, Zenletia.Common.AST.Option<InfPcLiteral> isValid, InfPcLiteral mappingName, Zenletia.Common.AST.Option<InfPcLiteral> mappingVersion, Zenletia.Common.AST.Option<InfPcLiteral> sortOrder, Zenletia.Common.AST.Option<InfPcLiteral> parent, Zenletia.Common.AST.Option<InfPcLiteral> parentType, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Sequence<InfPcTask> tasks, Zenletia.Common.AST.Sequence<InfPcSessTransformationInst> sessTransformationInsts, Zenletia.Common.AST.Option<InfPcConfigReference> configReference, Zenletia.Common.AST.Sequence<InfPcSessionComponent> sessionComponents, Zenletia.Common.AST.Sequence<InfPcSessionExtension> sessionExtensions, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions) => new InfPcSession(name, description, reusable, isValid, mappingName, mappingVersion, sortOrder, parent, parentType, versionNumber, tasks, sessTransformationInsts, configReference, sessionComponents, sessionExtensions, attributes, metadataExtensions);

        /// <summary>
        /// Type, referenced object name and reusable are required. isNone and the task child are
        /// wrapped, and the value pairs and attributes default to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSessionComponent SessionComponent(InfPcLiteral type, InfPcLiteral refObjectName, InfPcLiteral reusable, InfPcLiteral isNone = null, InfPcTask task = null, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null) => CreateSessionComponent(type, refObjectName, reusable, Zenletia.Common.AST.Option.New(isNone), Zenletia.Common.AST.Option.New(task), valuePairs is null ? Zenletia.Common.AST.Sequence<InfPcValuePair>.Empty : valuePairs, attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes);

        /// <summary>
        /// Direct construction of the session component.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSessionComponent CreateSessionComponent(InfPcLiteral type, InfPcLiteral refObjectName, InfPcLiteral reusable, Zenletia.Common.AST.Option<InfPcLiteral> isNone, Zenletia.Common.AST.Option<InfPcTask> task, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes) => new InfPcSessionComponent(type, refObjectName, reusable, isNone, task, valuePairs, attributes);

        /// <summary>
        /// Five literals are required, three optional literals are wrapped, and the connection
        /// reference and attribute lists default to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSessionExtension SessionExtension(InfPcLiteral name, InfPcLiteral type, InfPcLiteral subType, InfPcLiteral sInstanceName, InfPcLiteral transformationType, InfPcLiteral dsqInstName = null, InfPcLiteral dsqInstType = null, InfPcLiteral componentVersion = null, Zenletia.Common.AST.Sequence<InfPcConnectionReference> connectionReferences = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null) => CreateSessionExtension(name, type, subType, sInstanceName, transformationType, Zenletia.Common.AST.Option.New(dsqInstName), Zenletia.Common.AST.Option.New(dsqInstType), Zenletia.Common.AST.Option.New(componentVersion), connectionReferences is null ? Zenletia.Common.AST.Sequence<InfPcConnectionReference>.Empty : connectionReferences, attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes);

        /// <summary>
        /// Direct construction in the public order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSessionExtension CreateSessionExtension(InfPcLiteral name, InfPcLiteral type, InfPcLiteral subType, InfPcLiteral sInstanceName, InfPcLiteral transformationType, Zenletia.Common.AST.Option<InfPcLiteral> dsqInstName, Zenletia.Common.AST.Option<InfPcLiteral> dsqInstType, Zenletia.Common.AST.Option<InfPcLiteral> componentVersion, Zenletia.Common.AST.Sequence<InfPcConnectionReference> connectionReferences, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes) => new InfPcSessionExtension(name, type, subType, sInstanceName, transformationType, dsqInstName, dsqInstType, componentVersion, connectionReferences, attributes);

        /// <summary>
        /// The group is required; the partition type is optional and wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSessTransformationGroup SessTransformationGroup(InfPcLiteral group, InfPcLiteral partitionType = null) => CreateSessTransformationGroup(group, Zenletia.Common.AST.Option.New(partitionType));

        /// <summary>
        /// Direct construction, group first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSessTransformationGroup CreateSessTransformationGroup(InfPcLiteral group, Zenletia.Common.AST.Option<InfPcLiteral> partitionType) => new InfPcSessTransformationGroup(group, partitionType);

        /// <summary>
        /// Instance name, transformation name and type are required. Four optional literals are
        /// wrapped, and five lists, from groups to attributes, default to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSessTransformationInst SessTransformationInst(InfPcLiteral sInstanceName, InfPcLiteral transformationName, InfPcLiteral transformationType, InfPcLiteral partitionType = null, InfPcLiteral isRepartitionPoint = null, InfPcLiteral stage = null, InfPcLiteral pipeline = null, Zenletia.Common.AST.Sequence<InfPcSessTransformationGroup> sessTransformationGroups = null, Zenletia.Common.AST.Sequence<InfPcPartition> partitions = null, Zenletia.Common.AST.Sequence<InfPcHashKey> hashKeys = null, Zenletia.Common.AST.Sequence<InfPcFlatFile> flatFiles = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null) => CreateSessTransformationInst(sInstanceName, transformationName, transformationType, Zenletia.Common.AST.Option.New(partitionType), Zenletia.Common.AST.Option.New(isRepartitionPoint), Zenletia.Common.AST.Option.New(stage), Zenletia.Common.AST.Option.New(pipeline), sessTransformationGroups is null ? Zenletia.Common.AST.Sequence<InfPcSessTransformationGroup>.Empty : sessTransformationGroups, partitions is null ? Zenletia.Common.AST.Sequence<InfPcPartition>.Empty : partitions, hashKeys is null ? Zenletia.Common.AST.Sequence<InfPcHashKey>.Empty : hashKeys, flatFiles is null ? Zenletia.Common.AST.Sequence<InfPcFlatFile>.Empty : flatFiles, attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes);

        /// <summary>
        /// Direct construction of the session transformation instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSessTransformationInst CreateSessTransformationInst(InfPcLiteral sInstanceName, InfPcLiteral transformationName, InfPcLiteral transformationType, Zenletia.Common.AST.Option<InfPcLiteral> partitionType, Zenletia.Common.AST.Option<InfPcLiteral> isRepartitionPoint, Zenletia.Common.AST.Option<InfPcLiteral> stage, Zenletia.Common.AST.Option<InfPcLiteral> pipeline, Zenletia.Common.AST.Sequence<InfPcSessTransformationGroup> sessTransformationGroups, Zenletia.Common.AST.Sequence<InfPcPartition> partitions, Zenletia.Common.AST.Sequence<InfPcHashKey> hashKeys, Zenletia.Common.AST.Sequence<InfPcFlatFile> flatFiles, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes) => new InfPcSessTransformationInst(sInstanceName, transformationName, transformationType, partitionType, isRepartitionPoint, stage, pipeline, sessTransformationGroups, partitions, hashKeys, flatFiles, attributes);

        /// <summary>
        /// Six literals are required and seven are optional. CreateShortcut interleaves them:
        /// dbdName after name, referencedDbd after refObjectName, objectSubType after objectType,
        /// then folderName and the last three optionals.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcShortcut Shortcut(InfPcLiteral name, InfPcLiteral repositoryName, InfPcLiteral refObjectName, InfPcLiteral referenceType, InfPcLiteral objectType, InfPcLiteral folderName, InfPcLiteral dbdName = null, InfPcLiteral referencedDbd = null, InfPcLiteral objectSubType = null, InfPcLiteral folderVersionName = null, InfPcLiteral commentSequence = null, InfPcLiteral versionNumber = null, InfPcLiteral templateId = null) => CreateShortcut(name, Zenletia.Common.AST.Option.New(dbdName), repositoryName, refObjectName, Zenletia.Common.AST.Option.New(referencedDbd), referenceType, objectType, Zenletia.Common.AST.Option.New(objectSubType), folderName, Zenletia.Common.AST.Option.New(folderVersionName), Zenletia.Common.AST.Option.New(commentSequence), Zenletia.Common.AST.Option.New(versionNumber), Zenletia.Common.AST.Option.New(templateId));

        /// <summary>
        /// Constructor order, as listed by the parameters.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcShortcut CreateShortcut(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> dbdName, InfPcLiteral repositoryName, InfPcLiteral refObjectName, Zenletia.Common.AST.Option<InfPcLiteral> referencedDbd, InfPcLiteral referenceType, InfPcLiteral objectType, Zenletia.Common.AST.Option<InfPcLiteral> objectSubType, InfPcLiteral folderName, Zenletia.Common.AST.Option<InfPcLiteral> folderVersionName, Zenletia.Common.AST.Option<InfPcLiteral> commentSequence, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Option<InfPcLiteral> templateId) => new InfPcShortcut(name, dbdName, repositoryName, refObjectName, referencedDbd, referenceType, objectType, objectSubType, folderName, folderVersionName, commentSequence, versionNumber, templateId);

        /// <summary>
        /// Name and databaseType are required; databaseType moves to eighth place in
        /// CreateSourceElement, after six wrapped optional literals. flatFile and xmlInfo are
        /// single children wrapped with Option.New, and four lists default to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSourceElement SourceElement(InfPcLiteral name, InfPcLiteral databaseType, InfPcLiteral dbdName = null, InfPcLiteral businessName = null, InfPcLiteral description = null, InfPcLiteral objectVersion = null, InfPcLiteral ownerName = null, InfPcLiteral ibmComp = null, InfPcLiteral databaseSubType = null, InfPcLiteral versionNumber = null, InfPcLiteral componentVersion = null, InfPcLiteral crcValue = null, InfPcFlatFile flatFile = null, InfPcXmlInfo xmlInfo = null, Zenletia.Common.AST.Sequence<InfPcGroup> groups = null, Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes = null, Zenletia.Common.AST.Sequence<InfPcSourceField> sourceFields = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null) => CreateSourceElement(name, Zenletia.Common.AST.Option.New(dbdName), Zenletia.Common.AST.Option.New(businessName), Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(objectVersion), Zenletia.Common.AST.Option.New(ownerName), Zenletia.Common.AST.Option.New(ibmComp), databaseType, Zenletia.Common.AST.Option.New(databaseSubType), Zenletia.Common.AST.Option.New(versionNumber), Zenletia.Common.AST.Option.New(componentVersion), Zenletia.Common.AST.Option.New(crcValue), Zenletia.Common.AST.Option.New(flatFile), Zenletia.Common.AST.Option.New(xmlInfo), groups is null ? Zenletia.Common.AST.Sequence<InfPcGroup>.Empty : groups, tableAttributes is null ? Zenletia.Common.AST.Sequence<InfPcNameValuePair>.Empty : tableAttributes, sourceFields is null ? Zenletia.Common.AST.Sequence<InfPcSourceField>.Empty : sourceFields, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions);

        /// <summary>
        /// Direct construction of the source element.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSourceElement CreateSourceElement(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> dbdName, Zenletia.Common.AST.Option<InfPcLiteral> businessName, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> objectVersion, Zenletia.Common.AST.Option<InfPcLiteral> ownerName, Zenletia.Common.AST.Option<InfPcLiteral> ibmComp, InfPcLiteral databaseType, Zenletia.Common.AST.Option<InfPcLiteral> databaseSubType, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Option<InfPcLiteral> componentVersion, Zenletia.Common.AST.Option<InfPcLiteral> crcValue, Zenletia.Common.AST.Option<InfPcFlatFile> flatFile, Zenletia.Common.AST.Option<InfPcXmlInfo> xmlInfo, Zenletia.Common.AST.Sequence<InfPcGroup> groups, Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes, Zenletia.Common.AST.Sequence<InfPcSourceField> sourceFields, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions) => new InfPcSourceElement(name, dbdName, businessName, description, objectVersion, ownerName, ibmComp, databaseType, databaseSubType, versionNumber, componentVersion, crcValue, flatFile, xmlInfo, groups, tableAttributes, sourceFields, metadataExtensions);

        /// <summary>
        /// Only the name is required; the other twenty-six literals are wrapped. sourceFields holds
        /// InfPcSourceField values, so fields can nest inside fields to any depth the caller
        /// builds.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSourceField SourceField(InfPcLiteral name, InfPcLiteral businessName = null, InfPcLiteral description = null, InfPcLiteral dataType = null, InfPcLiteral keyType = null, InfPcLiteral precision = null, InfPcLiteral scale = null, InfPcLiteral nullable = null, InfPcLiteral usage = null, InfPcLiteral usageFlags = null, InfPcLiteral level = null, InfPcLiteral fieldType = null, InfPcLiteral pictureText = null, InfPcLiteral occurs = null, InfPcLiteral redefines = null, InfPcLiteral referencedTable = null, InfPcLiteral referencedField = null, InfPcLiteral referencedDbd = null, InfPcLiteral offset = null, InfPcLiteral length = null, InfPcLiteral physicalOffset = null, InfPcLiteral physicalLength = null, InfPcLiteral fieldNumber = null, InfPcLiteral fieldProperty = null, InfPcLiteral hidden = null, InfPcLiteral group = null, InfPcLiteral shiftState = null, Zenletia.Common.AST.Sequence<InfPcSourceField> sourceFields = null, Zenletia.Common.AST.Sequence<InfPcNameValuePair> fieldAttributes = null) => CreateSourceField(name, Zenletia.Common.AST.Option.New(businessName), Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(dataType), Zenletia.Common.AST.Option.New(keyType), Zenletia.Common.AST.Option.New(precision), Zenletia.Common.AST.Option.New(scale), Zenletia.Common.AST.Option.New(nullable), Zenletia.Common.AST.Option.New(usage), Zenletia.Common.AST.Option.New(usageFlags), Zenletia.Common.AST.Option.New(level), Zenletia.Common.AST.Option.New(fieldType), Zenletia.Common.AST.Option.New(pictureText), Zenletia.Common.AST.Option.New(occurs), Zenletia.Common.AST.Option.New(redefines), Zenletia.Common.AST.Option.New(referencedTable), Zenletia.Common.AST.Option.New(referencedField), Zenletia.Common.AST.Option.New(referencedDbd), Zenletia.Common.AST.Option.New(offset), Zenletia.Common.AST.Option.New(length), Zenletia.Common.AST.Option.New(physicalOffset), Zenletia.Common.AST.Option.New(physicalLength), Zenletia.Common.AST.Option.New(fieldNumber), Zenletia.Common.AST.Option.New(fieldProperty), Zenletia.Common.AST.Option.New(hidden), Zenletia.Common.AST.Option.New(group), Zenletia.Common.AST.Option.New(shiftState), sourceFields is null ? Zenletia.Common.AST.Sequence<InfPcSourceField>.Empty : sourceFields, fieldAttributes is null ? Zenletia.Common.AST.Sequence<InfPcNameValuePair>.Empty : fieldAttributes);

        /// <summary>
        /// Direct construction in the public order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSourceField CreateSourceField(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> businessName, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> dataType, Zenletia.Common.AST.Option<InfPcLiteral> keyType, Zenletia.Common.AST.Option<InfPcLiteral> precision, Zenletia.Common.AST.Option<InfPcLiteral> scale, Zenletia.Common.AST.Option<InfPcLiteral> nullable, Zenletia.Common.AST.Option<InfPcLiteral> usage, Zenletia.Common.AST.Option<InfPcLiteral> usageFlags, Zenletia.Common.AST.Option<InfPcLiteral> level, Zenletia.Common.AST.Option<InfPcLiteral> fieldType, Zenletia.Common.AST.Option<InfPcLiteral> pictureText, Zenletia.Common.AST.Option<InfPcLiteral> occurs, Zenletia.Common.AST.Option<InfPcLiteral> redefines, Zenletia.Common.AST.Option<InfPcLiteral> referencedTable, Zenletia.Common.AST.Option<InfPcLiteral> referencedField, Zenletia.Common.AST.Option<InfPcLiteral> referencedDbd, Zenletia.Common.AST.Option<InfPcLiteral> offset, Zenletia.Common.AST.Option<InfPcLiteral> length, Zenletia.Common.AST.Option<InfPcLiteral> physicalOffset, Zenletia.Common.AST.Option<InfPcLiteral> physicalLength, Zenletia.Common.AST.Option<InfPcLiteral> fieldNumber, Zenletia.Common.AST.Option<InfPcLiteral> fieldProperty, Zenletia.Common.AST.Option<InfPcLiteral> hidden, Zenletia.Common.AST.Option<InfPcLiteral> group, Zenletia.Common.AST.Option<InfPcLiteral> shiftState, Zenletia.Common.AST.Sequence<InfPcSourceField> sourceFields, Zenletia.Common.AST.Sequence<InfPcNameValuePair> fieldAttributes) => new InfPcSourceField(name, businessName, description, dataType, keyType, precision, scale, nullable, usage, usageFlags, level, fieldType, pictureText, occurs, redefines, referencedTable, referencedField, referencedDbd, offset, length, physicalOffset, physicalLength, fieldNumber, fieldProperty, hidden, group, shiftState, sourceFields, fieldAttributes);

        /// <summary>
        /// Start date and start time are both optional and wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcStartOptions StartOptions(InfPcLiteral startDate = null, InfPcLiteral startTime = null) => CreateStartOptions(Zenletia.Common.AST.Option.New(startDate), Zenletia.Common.AST.Option.New(startTime));

        /// <summary>
        /// The LocationInfo overload is chosen when both options lack a value; setting either one
        /// selects the plain constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcStartOptions CreateStartOptions(Zenletia.Common.AST.Option<InfPcLiteral> startDate, Zenletia.Common.AST.Option<InfPcLiteral> startTime) => !startDate.HasValue && !startTime.HasValue ? new InfPcStartOptions(startDate, startTime, new LocationInfo()) : new InfPcStartOptions(startDate, startTime);

        /// <summary>
        /// Name and databaseType are required. CreateTarget places databaseType eighth, after six
        /// optional literals. The keyword list is passed before the wrapped flatFile and xmlInfo,
        /// and six lists in total default to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTarget Target(InfPcLiteral name, InfPcLiteral databaseType, InfPcLiteral businessName = null, InfPcLiteral description = null, InfPcLiteral objectVersion = null, InfPcLiteral constraint = null, InfPcLiteral tableOptions = null, InfPcLiteral tableType = null, InfPcLiteral versionNumber = null, InfPcLiteral componentVersion = null, InfPcLiteral crcValue = null, Zenletia.Common.AST.Sequence<InfPcNamedElement> keywords = null, InfPcFlatFile flatFile = null, InfPcXmlInfo xmlInfo = null, Zenletia.Common.AST.Sequence<InfPcGroup> groups = null, Zenletia.Common.AST.Sequence<InfPcTargetField> targetFields = null, Zenletia.Common.AST.Sequence<InfPcTargetIndex> targetIndexes = null, Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null) => CreateTarget(name, Zenletia.Common.AST.Option.New(businessName), Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(objectVersion), Zenletia.Common.AST.Option.New(constraint), Zenletia.Common.AST.Option.New(tableOptions), Zenletia.Common.AST.Option.New(tableType), databaseType, Zenletia.Common.AST.Option.New(versionNumber), Zenletia.Common.AST.Option.New(componentVersion), Zenletia.Common.AST.Option.New(crcValue), keywords is null ? Zenletia.Common.AST.Sequence<InfPcNamedElement>.Empty : keywords, Zenletia.Common.AST.Option.New(flatFile), Zenletia.Common.AST.Option.New(xmlInfo), groups is null ? Zenletia.Common.AST.Sequence<InfPcGroup>.Empty : groups, targetFields is null ? Zenletia.Common.AST.Sequence<InfPcTargetField>.Empty : targetFields, targetIndexes is null ? Zenletia.Common.AST.Sequence<InfPcTargetIndex>.Empty : targetIndexes, tableAttributes is null ? Zenletia.Common.AST.Sequence<InfPcNameValuePair>.Empty : tableAttributes, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions);

        /// <summary>
        /// Direct construction of the target.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTarget CreateTarget(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> businessName, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> objectVersion, Zenletia.Common.AST.Option<InfPcLiteral> constraint, Zenletia.Common.AST.Option<InfPcLiteral> tableOptions, Zenletia.Common.AST.Option<InfPcLiteral> tableType, InfPcLiteral databaseType, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Option<InfPcLiteral> componentVersion, Zenletia.Common.AST.Option<InfPcLiteral> crcValue, Zenletia.Common.AST.Sequence<InfPcNamedElement> keywords, Zenletia.Common.AST.Option<InfPcFlatFile> flatFile, Zenletia.Common.AST.Option<InfPcXmlInfo> xmlInfo, Zenletia.Common.AST.Sequence<InfPcGroup> groups, Zenletia.Common.AST.Sequence<InfPcTargetField> targetFields, Zenletia.Common.AST.Sequence<InfPcTargetIndex> targetIndexes, Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions) => new InfPcTarget(name, businessName, description, objectVersion, constraint, tableOptions, tableType, databaseType, versionNumber, componentVersion, crcValue, keywords, flatFile, xmlInfo, groups, targetFields, targetIndexes, tableAttributes, metadataExtensions);

        /// <summary>
        /// Name, dataType and precision are required. CreateTargetField interleaves optionals among
        /// them: name, businessName, description, dataType, keyType, precision, and so on. So
        /// dataType moves to fourth place and precision to sixth.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTargetField TargetField(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral precision, InfPcLiteral businessName = null, InfPcLiteral description = null, InfPcLiteral keyType = null, InfPcLiteral scale = null, InfPcLiteral fieldNumber = null, InfPcLiteral nullable = null, InfPcLiteral pictureText = null, InfPcLiteral referencedTable = null, InfPcLiteral referencedField = null, InfPcLiteral group = null, InfPcLiteral isFilenameField = null, Zenletia.Common.AST.Sequence<InfPcNameValuePair> fieldAttributes = null) => CreateTargetField(name, Zenletia.Common.AST.Option.New(businessName), Zenletia.Common.AST.Option.New(description), dataType, Zenletia.Common.AST.Option.New(keyType), precision, Zenletia.Common.AST.Option.New(scale), Zenletia.Common.AST.Option.New(fieldNumber), Zenletia.Common.AST.Option.New(nullable), Zenletia.Common.AST.Option.New(pictureText), Zenletia.Common.AST.Option.New(referencedTable), Zenletia.Common.AST.Option.New(referencedField), Zenletia.Common.AST.Option.New(group), Zenletia.Common.AST.Option.New(isFilenameField), fieldAttributes is null ? Zenletia.Common.AST.Sequence<InfPcNameValuePair>.Empty : fieldAttributes);

        /// <summary>
        /// Direct construction in constructor order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTargetField CreateTargetField(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> businessName, Zenletia.Common.AST.Option<InfPcLiteral> description, InfPcLiteral dataType, Zenletia.Common.AST.Option<InfPcLiteral> keyType, InfPcLiteral precision, Zenletia.Common.AST.Option<InfPcLiteral> scale, Zenletia.Common.AST.Option<InfPcLiteral> fieldNumber, Zenletia.Common.AST.Option<InfPcLiteral> nullable, Zenletia.Common.AST.Option<InfPcLiteral> pictureText, Zenletia.Common.AST.Option<InfPcLiteral> referencedTable, Zenletia.Common.AST.Option<InfPcLiteral> referencedField, Zenletia.Common.AST.Option<InfPcLiteral> group, Zenletia.Common.AST.Option<InfPcLiteral> isFilenameField, Zenletia.Common.AST.Sequence<InfPcNameValuePair> fieldAttributes) => new InfPcTargetField(name, businessName, description, dataType, keyType, precision, scale, fieldNumber, nullable, pictureText, referencedTable, referencedField, group, isFilenameField, fieldAttributes);

        /// <summary>
        /// The name is required. Unique and description are wrapped, and a null index field list
        /// becomes Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTargetIndex TargetIndex(InfPcLiteral name, InfPcLiteral unique = null, InfPcLiteral description = null, Zenletia.Common.AST.Sequence<InfPcNamedElement> targetIndexFields = null) => CreateTargetIndex(name, Zenletia.Common.AST.Option.New(unique), Zenletia.Common.AST.Option.New(description), targetIndexFields is null ? Zenletia.Common.AST.Sequence<InfPcNamedElement>.Empty : targetIndexFields);

        /// <summary>
        /// Direct construction of the index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTargetIndex CreateTargetIndex(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> unique, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Sequence<InfPcNamedElement> targetIndexFields) => new InfPcTargetIndex(name, unique, description, targetIndexFields);

        /// <summary>
        /// The target instance is required; the load order is optional and wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTargetLoadOrder TargetLoadOrder(InfPcLiteral targetInstance, InfPcLiteral order = null) => CreateTargetLoadOrder(targetInstance, Zenletia.Common.AST.Option.New(order));

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTargetLoadOrder CreateTargetLoadOrder(InfPcLiteral targetInstance, Zenletia.Common.AST.Option<InfPcLiteral> order) => new InfPcTargetLoadOrder(targetInstance, order);

        /// <summary>
        /// Name, type and reusable are required. CreateTask puts the wrapped description second,
        /// before type. The timer is a single child wrapped with Option.New, and four lists default
        /// to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTask Task(InfPcLiteral name, InfPcLiteral type, InfPcLiteral reusable, InfPcLiteral description = null, InfPcLiteral parent = null, InfPcLiteral parentType = null, InfPcLiteral versionNumber = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null, Zenletia.Common.AST.Sequence<InfPcNamedElement> exprMacroDependencies = null, InfPcTimer timer = null, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs = null, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences = null) => CreateTask(name, Zenletia.Common.AST.Option.New(description), type, reusable, Zenletia.Common.AST.Option.New(parent), Zenletia.Common.AST.Option.New(parentType), Zenletia.Common.AST.Option.New(versionNumber), attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes, exprMacroDependencies is null ? Zenletia.Common.AST.Sequence<InfPcNamedElement>.Empty : exprMacroDependencies, Zenletia.Common.AST.Option.New(timer), valuePairs is null ? Zenletia.Common.AST.Sequence<InfPcValuePair>.Empty : valuePairs, resourceReferences is null ? Zenletia.Common.AST.Sequence<InfPcResourceReference>.Empty : resourceReferences);

        /// <summary>
        /// Direct construction of the task.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTask CreateTask(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, InfPcLiteral type, InfPcLiteral reusable, Zenletia.Common.AST.Option<InfPcLiteral> parent, Zenletia.Common.AST.Option<InfPcLiteral> parentType, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes, Zenletia.Common.AST.Sequence<InfPcNamedElement> exprMacroDependencies, Zenletia.Common.AST.Option<InfPcTimer> timer, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences) => new InfPcTask(name, description, type, reusable, parent, parentType, versionNumber, attributes, exprMacroDependencies, timer, valuePairs, resourceReferences);

        /// <summary>
        /// Five literals are required, including description, which is optional on most other
        /// nodes. isEnabled is optional and moves between taskName and reusable in
        /// CreateTaskInstance. configReference is wrapped, and seven lists default to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTaskInstance TaskInstance(InfPcLiteral name, InfPcLiteral description, InfPcLiteral taskType, InfPcLiteral taskName, InfPcLiteral reusable, InfPcLiteral isEnabled = null, InfPcLiteral treatInputLinkAsAnd = null, InfPcLiteral failParentIfInstanceFails = null, InfPcLiteral failParentIfInstanceDidNotRun = null, InfPcLiteral serverOverride = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null, Zenletia.Common.AST.Sequence<InfPcWorkflowVariable> workflowVariables = null, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs = null, InfPcConfigReference configReference = null, Zenletia.Common.AST.Sequence<InfPcSessionComponent> sessionComponents = null, Zenletia.Common.AST.Sequence<InfPcSessionExtension> sessionExtensions = null, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences = null, Zenletia.Common.AST.Sequence<InfPcTransformResourceRef> transformResourceRefs = null) => CreateTaskInstance(name, description, taskType, taskName, Zenletia.Common.AST.Option.New(isEnabled), reusable, Zenletia.Common.AST.Option.New(treatInputLinkAsAnd), Zenletia.Common.AST.Option.New(failParentIfInstanceFails), Zenletia.Common.AST.Option.New(failParentIfInstanceDidNotRun), Zenletia.Common.AST.Option.New(serverOverride), attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes, workflowVariables is null ? Zenletia.Common.AST.Sequence<InfPcWorkflowVariable>.Empty : workflowVariables, valuePairs is null ? Zenletia.Common.AST.Sequence<InfPcValuePair>.Empty : valuePairs, Zenletia.Common.AST.Option.New(configReference), sessionComponents is null ? Zenletia.Common.AST.Sequence<InfPcSessionComponent>.Empty : sessionComponents, sessionExtensions is null ? Zenletia.Common.AST.Sequence<InfPcSessionExtension>.Empty : sessionExtensions, resourceReferences is null ? Zenletia.Common.AST.Sequence<InfPcResourceReference>.Empty : resourceReferences, transformResourceRefs is null ? Zenletia.Common.AST.Sequence<InfPcTransformResourceRef>.Empty : transformResourceRefs);

        /// <summary>
        /// Direct construction of the task instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTaskInstance CreateTaskInstance(InfPcLiteral name, InfPcLiteral description, InfPcLiteral taskType, InfPcLiteral taskName, Zenletia.Common.AST.Option<InfPcLiteral> isEnabled, InfPcLiteral reusable, Zenletia.Common.AST.Option<InfPcLiteral> treatInputLinkAsAnd, Zenletia.Common.AST.Option<InfPcLiteral> failParentIfInstanceFails, Zenletia.Common.AST.Option<InfPcLiteral> failParentIfInstanceDidNotRun, Zenletia.Common.AST.Option<InfPcLiteral> serverOverride, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes, Zenletia.Common.AST.Sequence<InfPcWorkflowVariable> workflowVariables, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs, Zenletia.Common.AST.Option<InfPcConfigReference> configReference, Zenletia.Common.AST.Sequence<InfPcSessionComponent> sessionComponents, Zenletia.Common.AST.Sequence<InfPcSessionExtension> sessionExtensions, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences, Zenletia.Common.AST.Sequence<InfPcTransformResourceRef> transformResourceRefs) => new InfPcTaskInstance(name, description, taskType, taskName, isEnabled, reusable, treatInputLinkAsAnd, failParentIfInstanceFails, failParentIfInstanceDidNotRun, serverOverride, attributes, workflowVariables, valuePairs, configReference, sessionComponents, sessionExtensions, resourceReferences, transformResourceRefs);

        /// <summary>
        /// The timer type is required. The start options and recurring children are optional and
        /// wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTimer Timer(InfPcLiteral timerType, InfPcStartOptions startOptions = null, InfPcRecurring recurring = null) => CreateTimer(timerType, Zenletia.Common.AST.Option.New(startOptions), Zenletia.Common.AST.Option.New(recurring));

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTimer CreateTimer(InfPcLiteral timerType, Zenletia.Common.AST.Option<InfPcStartOptions> startOptions, Zenletia.Common.AST.Option<InfPcRecurring> recurring) => new InfPcTimer(timerType, startOptions, recurring);

        /// <summary>
        /// Name and type are required. Thirteen optional literals are wrapped and nine lists
        /// default to Empty. The single flatFile child sits between the field dependencies and the
        /// macro dependencies in both signatures.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTransformation Transformation(InfPcLiteral name, InfPcLiteral type, InfPcLiteral description = null, InfPcLiteral objectVersion = null, InfPcLiteral reusable = null, InfPcLiteral isVsamNormalizer = null, InfPcLiteral refSourceName = null, InfPcLiteral refDbdName = null, InfPcLiteral templateId = null, InfPcLiteral templateName = null, InfPcLiteral parent = null, InfPcLiteral parentType = null, InfPcLiteral versionNumber = null, InfPcLiteral componentVersion = null, InfPcLiteral crcValue = null, Zenletia.Common.AST.Sequence<InfPcGroup> groups = null, Zenletia.Common.AST.Sequence<InfPcSourceField> sourceFields = null, Zenletia.Common.AST.Sequence<InfPcTransformField> transformFields = null, Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes = null, Zenletia.Common.AST.Sequence<InfPcInitProp> initProps = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null, Zenletia.Common.AST.Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs = null, Zenletia.Common.AST.Sequence<InfPcFieldDependency> fieldDependencies = null, InfPcFlatFile flatFile = null, Zenletia.Common.AST.Sequence<InfPcNamedElement> exprMacroDependencies = null) => CreateTransformation(name, type, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(objectVersion), Zenletia.Common.AST.Option.New(reusable), Zenletia.Common.AST.Option.New(isVsamNormalizer), Zenletia.Common.AST.Option.New(refSourceName), Zenletia.Common.AST.Option.New(refDbdName), Zenletia.Common.AST.Option.New(templateId), Zenletia.Common.AST.Option.New(templateName), Zenletia.Common.AST.Option.New(parent), Zenletia.Common.AST.Option.New(parentType), Zenletia.Common.AST.Option.New(versionNumber), Zenletia.Common.AST.Option.New(componentVersion), Zenletia.Common.AST.Option.New(crcValue), groups is null ? Zenletia.Common.AST.Sequence<InfPcGroup>.Empty : groups, sourceFields is null ? Zenletia.Common.AST.Sequence<InfPcSourceField>.Empty : sourceFields, transformFields is null ? Zenletia.Common.AST.Sequence<InfPcTransformField>.Empty : transformFields, tableAttributes is null ? Zenletia.Common.AST.Sequence<InfPcNameValuePair>.Empty : tableAttributes, initProps is null ? Zenletia.Common.AST.Sequence<InfPcInitProp>.Empty : initProps, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions, transformFieldAttrDefs is null ? Zenletia.Common.AST.Sequence<InfPcTransformFieldAttrDef>.Empty : transformFieldAttrDefs, fieldDependencies is null ? Zenletia.Common.AST.Sequence<InfPcFieldDependency>.Empty : fieldDependencies, Zenletia.Common.AST.Option.New(flatFile), exprMacroDependencies is null ? Zenletia.Common.AST.Sequence<InfPcNamedElement>.Empty : exprMacroDependencies);

        /// <summary>
        /// Direct construction of the transformation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTransformation CreateTransformation(InfPcLiteral name, InfPcLiteral type, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> objectVersion, Zenletia.Common.AST.Option<InfPcLiteral> reusable, Zenletia.Common.AST.Option<InfPcLiteral> isVsamNormalizer, Zenletia.Common.AST.Option<InfPcLiteral> refSourceName, Zenletia.Common.AST.Option<InfPcLiteral> refDbdName, Zenletia.Common.AST.Option<InfPcLiteral> templateId, Zenletia.Common.AST.Option<InfPcLiteral> templateName, Zenletia.Common.AST.Option<InfPcLiteral> parent, Zenletia.Common.AST.Option<InfPcLiteral> parentType, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Option<InfPcLiteral> componentVersion, Zenletia.Common.AST.Option<InfPcLiteral> crcValue, Zenletia.Common.AST.Sequence<InfPcGroup> groups, Zenletia.Common.AST.Sequence<InfPcSourceField> sourceFields, Zenletia.Common.AST.Sequence<InfPcTransformField> transformFields, Zenletia.Common.AST.Sequence<InfPcNameValuePair> tableAttributes, Zenletia.Common.AST.Sequence<InfPcInitProp> initProps, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions, Zenletia.Common.AST.Sequence<InfPcTransformFieldAttrDef> transformFieldAttrDefs, Zenletia.Common.AST.Sequence<InfPcFieldDependency> fieldDependencies, Zenletia.Common.AST.Option<InfPcFlatFile> flatFile, Zenletia.Common.AST.Sequence<InfPcNamedElement> exprMacroDependencies) => new InfPcTransformation(name, type, description, objectVersion, reusable, isVsamNormalizer, refSourceName, refDbdName, templateId, templateName, parent, parentType, versionNumber, componentVersion, crcValue, groups, sourceFields, transformFields, tableAttributes, initProps, metadataExtensions, transformFieldAttrDefs, fieldDependencies, flatFile, exprMacroDependencies);

        /// <summary>
        /// Name, data type, port type and precision are required. Twenty optional literals are
        /// wrapped in order, and the single attribute list defaults to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTransformField TransformField(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral portType, InfPcLiteral precision, InfPcLiteral description = null, InfPcLiteral scale = null, InfPcLiteral pictureText = null, InfPcLiteral defaultValue = null, InfPcLiteral expression = null, InfPcLiteral expressionType = null, InfPcLiteral expressionDescription = null, InfPcLiteral fieldNumber = null, InfPcLiteral refSourceField = null, InfPcLiteral mappletGroup = null, InfPcLiteral refField = null, InfPcLiteral refTransformation = null, InfPcLiteral refInstanceType = null, InfPcLiteral sequenceGeneratorValue = null, InfPcLiteral group = null, InfPcLiteral outputGroup = null, InfPcLiteral isSortKey = null, InfPcLiteral sortDirection = null, InfPcLiteral ignoreNullInputs = null, InfPcLiteral ignoreInCompare = null, Zenletia.Common.AST.Sequence<InfPcNameValuePair> transformFieldAttrs = null) => CreateTransformField(name, dataType, portType, precision, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(scale), Zenletia.Common.AST.Option.New(pictureText), Zenletia.Common.AST.Option.New(defaultValue), Zenletia.Common.AST.Option.New(expression), Zenletia.Common.AST.Option.New(expressionType), Zenletia.Common.AST.Option.New(expressionDescription), Zenletia.Common.AST.Option.New(fieldNumber), Zenletia.Common.AST.Option.New(refSourceField), Zenletia.Common.AST.Option.New(mappletGroup), Zenletia.Common.AST.Option.New(refField), Zenletia.Common.AST.Option.New(refTransformation), Zenletia.Common.AST.Option.New(refInstanceType), Zenletia.Common.AST.Option.New(sequenceGeneratorValue), Zenletia.Common.AST.Option.New(group), Zenletia.Common.AST.Option.New(outputGroup), Zenletia.Common.AST.Option.New(isSortKey), Zenletia.Common.AST.Option.New(sortDirection), Zenletia.Common.AST.Option.New(ignoreNullInputs), Zenletia.Common.AST.Option.New(ignoreInCompare), transformFieldAttrs is null ? Zenletia.Common.AST.Sequence<InfPcNameValuePair>.Empty : transformFieldAttrs);

        /// <summary>
        /// Direct construction of the transform field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTransformField CreateTransformField(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral portType, InfPcLiteral precision, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> scale, Zenletia.Common.AST.Option<InfPcLiteral> pictureText, Zenletia.Common.AST.Option<InfPcLiteral> defaultValue, Zenletia.Common.AST.Option<InfPcLiteral> expression, Zenletia.Common.AST.Option<InfPcLiteral> expressionType, Zenletia.Common.AST.Option<InfPcLiteral> expressionDescription, Zenletia.Common.AST.Option<InfPcLiteral> fieldNumber, Zenletia.Common.AST.Option<InfPcLiteral> refSourceField, Zenletia.Common.AST.Option<InfPcLiteral> mappletGroup, Zenletia.Common.AST.Option<InfPcLiteral> refField, Zenletia.Common.AST.Option<InfPcLiteral> refTransformation, Zenletia.Common.AST.Option<InfPcLiteral> refInstanceType, Zenletia.Common.AST.Option<InfPcLiteral> sequenceGeneratorValue, Zenletia.Common.AST.Option<InfPcLiteral> group, Zenletia.Common.AST.Option<InfPcLiteral> outputGroup, Zenletia.Common.AST.Option<InfPcLiteral> isSortKey, Zenletia.Common.AST.Option<InfPcLiteral> sortDirection, Zenletia.Common.AST.Option<InfPcLiteral> ignoreNullInputs, Zenletia.Common.AST.Option<InfPcLiteral> ignoreInCompare, Zenletia.Common.AST.Sequence<InfPcNameValuePair> transformFieldAttrs) => new InfPcTransformField(name, dataType, portType, precision, description, scale, pictureText, defaultValue, expression, expressionType, expressionDescription, fieldNumber, refSourceField, mappletGroup, refField, refTransformation, refInstanceType, sequenceGeneratorValue, group, outputGroup, isSortKey, sortDirection, ignoreNullInputs, ignoreInCompare, transformFieldAttrs);

        /// <summary>
        /// Name, type, data type and order are required. Description and default value are optional
        /// and wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTransformFieldAttrDef TransformFieldAttrDef(InfPcLiteral name, InfPcLiteral type, InfPcLiteral dataType, InfPcLiteral order, InfPcLiteral description = null, InfPcLiteral defaultValue = null) => CreateTransformFieldAttrDef(name, type, dataType, order, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(defaultValue));

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTransformFieldAttrDef CreateTransformFieldAttrDef(InfPcLiteral name, InfPcLiteral type, InfPcLiteral dataType, InfPcLiteral order, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> defaultValue) => new InfPcTransformFieldAttrDef(name, type, dataType, order, description, defaultValue);

        /// <summary>
        /// Every part is optional: the two literals are wrapped and the resource reference list
        /// defaults to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTransformResourceRef TransformResourceRef(InfPcLiteral sInstanceName = null, InfPcLiteral transformationType = null, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences = null) => CreateTransformResourceRef(Zenletia.Common.AST.Option.New(sInstanceName), Zenletia.Common.AST.Option.New(transformationType), resourceReferences is null ? Zenletia.Common.AST.Sequence<InfPcResourceReference>.Empty : resourceReferences);

        /// <summary>
        /// The LocationInfo overload requires both options to lack a value and the list to be
        /// empty. One resource reference alone selects the plain constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcTransformResourceRef CreateTransformResourceRef(Zenletia.Common.AST.Option<InfPcLiteral> sInstanceName, Zenletia.Common.AST.Option<InfPcLiteral> transformationType, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences) => !sInstanceName.HasValue && !transformationType.HasValue && resourceReferences.IsEmpty ? new InfPcTransformResourceRef(sInstanceName, transformationType, resourceReferences, new LocationInfo()) : new InfPcTransformResourceRef(sInstanceName, transformationType, resourceReferences);

        /// <summary>
        /// Name and value are required. The comments, execution order and reverse assignment
        /// literals are optional and wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcValuePair ValuePair(InfPcLiteral name, InfPcLiteral value, InfPcLiteral commentsOpt = null, InfPcLiteral execOrder = null, InfPcLiteral reverseAssignment = null) => CreateValuePair(name, value, Zenletia.Common.AST.Option.New(commentsOpt), Zenletia.Common.AST.Option.New(execOrder), Zenletia.Common.AST.Option.New(reverseAssignment));

        /// <summary>
        /// Direct construction of the value pair.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcValuePair CreateValuePair(InfPcLiteral name, InfPcLiteral value, Zenletia.Common.AST.Option<InfPcLiteral> commentsOpt, Zenletia.Common.AST.Option<InfPcLiteral> execOrder, Zenletia.Common.AST.Option<InfPcLiteral> reverseAssignment) => new InfPcValuePair(name, value, commentsOpt, execOrder, reverseAssignment);

        /// <summary>
        /// Only the name is required. Fourteen optional literals and the scheduler child are
        /// wrapped, and ten lists default to Empty. Unlike Scheduler's scheduleInfo, a missing
        /// scheduler here is wrapped rather than replaced with a default object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcWorkflow Workflow(InfPcLiteral name, InfPcLiteral description = null, InfPcLiteral serverName = null, InfPcLiteral serverDomainName = null, InfPcLiteral suspensionEmail = null, InfPcLiteral schedulerName = null, InfPcLiteral reusableScheduler = null, InfPcLiteral isValid = null, InfPcLiteral isEnabled = null, InfPcLiteral suspendOnError = null, InfPcLiteral tasksMustRunOnServer = null, InfPcLiteral versionNumber = null, InfPcLiteral isService = null, InfPcLiteral isRunnableService = null, InfPcLiteral serviceLevelName = null, InfPcScheduler scheduler = null, Zenletia.Common.AST.Sequence<InfPcTask> tasks = null, Zenletia.Common.AST.Sequence<InfPcSession> sessions = null, Zenletia.Common.AST.Sequence<InfPcWorklet> worklets = null, Zenletia.Common.AST.Sequence<InfPcTaskInstance> taskInstances = null, Zenletia.Common.AST.Sequence<InfPcWorkflowLink> workflowLinks = null, Zenletia.Common.AST.Sequence<InfPcWorkflowVariable> workflowVariables = null, Zenletia.Common.AST.Sequence<InfPcWorkflowEvent> workflowEvents = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null, Zenletia.Common.AST.Sequence<InfPcConWfRunInfo> conWfRunInfos = null) => CreateWorkflow(name, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(serverName), Zenletia.Common.AST.Option.New(serverDomainName), Zenletia.Common.AST.Option.New(suspensionEmail), Zenletia.Common.AST.Option.New(schedulerName), Zenletia.Common.AST.Option.New(reusableScheduler), Zenletia.Common.AST.Option.New(isValid), Zenletia.Common.AST.Option.New(isEnabled), Zenletia.Common.AST.Option.New(suspendOnError), Zenletia.Common.AST.Option.New(tasksMustRunOnServer), Zenletia.Common.AST.Option.New(versionNumber), Zenletia.Common.AST.Option.New(isService), Zenletia.Common.AST.Option.New(isRunnableService), Zenletia.Common.AST.Option.New(serviceLevelName), Zenletia.Common.AST.Option.New(scheduler), tasks is null ? Zenletia.Common.AST.Sequence<InfPcTask>.Empty : tasks, sessions is null ? Zenletia.Common.AST.Sequence<InfPcSession>.Empty : sessions, worklets is null ? Zenletia.Common.AST.Sequence<InfPcWorklet>.Empty : worklets, taskInstances is null ? Zenletia.Common.AST.Sequence<InfPcTaskInstance>.Empty : taskInstances, workflowLinks is null ? Zenletia.Common.AST.Sequence<InfPcWorkflowLink>.Empty : workflowLinks, workflowVariables is null ? Zenletia.Common.AST.Sequence<InfPcWorkflowVariable>.Empty : workflowVariables, workflowEvents is null ? Zenletia.Common.AST.Sequence<InfPcWorkflowEvent>.Empty : workflowEvents, attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions, conWfRunInfos is null ? Zenletia.Common.AST.Sequence<InfPcConWfRunInfo>.Empty : conWfRunInfos);

        /// <summary>
        /// Direct construction of the workflow.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcWorkflow CreateWorkflow(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> serverName, Zenletia.Common.AST.Option<InfPcLiteral> serverDomainName, Zenletia.Common.AST.Option<InfPcLiteral> suspensionEmail, Zenletia.Common.AST.Option<InfPcLiteral> schedulerName, Zenletia.Common.AST.Option<InfPcLiteral> reusableScheduler, Zenletia.Common.AST.Option<InfPcLiteral> isValid, Zenletia.Common.AST.Option<InfPcLiteral> isEnabled, Zenletia.Common.AST.Option<InfPcLiteral> suspendOnError, Zenletia.Common.AST.Option<InfPcLiteral> tasksMustRunOnServer, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Option<InfPcLiteral> isService, Zenletia.Common.AST.Option<InfPcLiteral> isRunnableService, Zenletia.Common.AST.Option<InfPcLiteral> serviceLevelName, Zenletia.Common.AST.Option<InfPcScheduler> scheduler, Zenletia.Common.AST.Sequence<InfPcTask> tasks, Zenletia.Common.AST.Sequence<InfPcSession> sessions, Zenletia.Common.AST.Sequence<InfPcWorklet> worklets, Zenletia.Common.AST.Sequence<InfPcTaskInstance> taskInstances, Zenletia.Common.AST.Sequence<InfPcWorkflowLink> workflowLinks, Zenletia.Common.AST.Sequence<InfPcWorkflowVariable> workflowVariables, Zenletia.Common.AST.Sequence<InfPcWorkflowEvent> workflowEvents, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions, Zenletia.Common.AST.Sequence<InfPcConWfRunInfo> conWfRunInfos) => new InfPcWorkflow(name, description, serverName, serverDomainName, suspensionEmail, schedulerName, reusableScheduler, isValid, isEnabled, suspendOnError, tasksMustRunOnServer, versionNumber, isService, isRunnableService, serviceLevelName, scheduler, tasks, sessions, worklets, taskInstances, workflowLinks, workflowVariables, workflowEvents, attributes, metadataExtensions, conWfRunInfos);

        /// <summary>
        /// The name is required; the description is optional and wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcWorkflowEvent WorkflowEvent(InfPcLiteral name, InfPcLiteral description = null) => CreateWorkflowEvent(name, Zenletia.Common.AST.Option.New(description));

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcWorkflowEvent CreateWorkflowEvent(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description) => new InfPcWorkflowEvent(name, description);

        /// <summary>
        /// The from and to tasks are required. The condition is wrapped, and the macro dependency
        /// list defaults to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcWorkflowLink WorkflowLink(InfPcLiteral fromTask, InfPcLiteral toTask, InfPcLiteral condition = null, Zenletia.Common.AST.Sequence<InfPcNamedElement> exprMacroDependencies = null) => CreateWorkflowLink(fromTask, toTask, Zenletia.Common.AST.Option.New(condition), exprMacroDependencies is null ? Zenletia.Common.AST.Sequence<InfPcNamedElement>.Empty : exprMacroDependencies);

        /// <summary>
        /// Direct construction of the link, from-task first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcWorkflowLink CreateWorkflowLink(InfPcLiteral fromTask, InfPcLiteral toTask, Zenletia.Common.AST.Option<InfPcLiteral> condition, Zenletia.Common.AST.Sequence<InfPcNamedElement> exprMacroDependencies) => new InfPcWorkflowLink(fromTask, toTask, condition, exprMacroDependencies);

        /// <summary>
        /// Name and userDefined are required. CreateWorkflowVariable puts the wrapped description
        /// second, before userDefined. The other four optionals follow in order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcWorkflowVariable WorkflowVariable(InfPcLiteral name, InfPcLiteral userDefined, InfPcLiteral description = null, InfPcLiteral dataType = null, InfPcLiteral defaultValue = null, InfPcLiteral isPersistent = null, InfPcLiteral isNull = null) => CreateWorkflowVariable(name, Zenletia.Common.AST.Option.New(description), userDefined, Zenletia.Common.AST.Option.New(dataType), Zenletia.Common.AST.Option.New(defaultValue), Zenletia.Common.AST.Option.New(isPersistent), Zenletia.Common.AST.Option.New(isNull));

        /// <summary>
        /// Direct construction in constructor order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcWorkflowVariable CreateWorkflowVariable(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, InfPcLiteral userDefined, Zenletia.Common.AST.Option<InfPcLiteral> dataType, Zenletia.Common.AST.Option<InfPcLiteral> defaultValue, Zenletia.Common.AST.Option<InfPcLiteral> isPersistent, Zenletia.Common.AST.Option<InfPcLiteral> isNull) => new InfPcWorkflowVariable(name, description, userDefined, dataType, defaultValue, isPersistent, isNull);

        /// <summary>
        /// Name and reusable are required, and the wrapped description moves to second place. Nine
        /// lists default to Empty; the worklets list holds InfPcWorklet values, so worklets can
        /// nest.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcWorklet Worklet(InfPcLiteral name, InfPcLiteral reusable, InfPcLiteral description = null, InfPcLiteral isValid = null, InfPcLiteral parent = null, InfPcLiteral parentType = null, InfPcLiteral versionNumber = null, Zenletia.Common.AST.Sequence<InfPcTask> tasks = null, Zenletia.Common.AST.Sequence<InfPcSession> sessions = null, Zenletia.Common.AST.Sequence<InfPcWorklet> worklets = null, Zenletia.Common.AST.Sequence<InfPcTaskInstance> taskInstances = null, Zenletia.Common.AST.Sequence<InfPcWorkflowLink> workflowLinks = null, Zenletia.Common.AST.Sequence<InfPcWorkflowVariable> workflowVariables = null, Zenletia.Common.AST.Sequence<InfPcWorkflowEvent> workflowEvents = null, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = null, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions = null) => CreateWorklet(name, Zenletia.Common.AST.Option.New(description), reusable, Zenletia.Common.AST.Option.New(isValid), Zenletia.Common.AST.Option.New(parent), Zenletia.Common.AST.Option.New(parentType), Zenletia.Common.AST.Option.New(versionNumber), tasks is null ? Zenletia.Common.AST.Sequence<InfPcTask>.Empty : tasks, sessions is null ? Zenletia.Common.AST.Sequence<InfPcSession>.Empty : sessions, worklets is null ? Zenletia.Common.AST.Sequence<InfPcWorklet>.Empty : worklets, taskInstances is null ? Zenletia.Common.AST.Sequence<InfPcTaskInstance>.Empty : taskInstances, workflowLinks is null ? Zenletia.Common.AST.Sequence<InfPcWorkflowLink>.Empty : workflowLinks, workflowVariables is null ? Zenletia.Common.AST.Sequence<InfPcWorkflowVariable>.Empty : workflowVariables, workflowEvents is null ? Zenletia.Common.AST.Sequence<InfPcWorkflowEvent>.Empty : workflowEvents, attributes is null ? Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty : attributes, metadataExtensions is null ? Zenletia.Common.AST.Sequence<InfPcMetadataExtension>.Empty : metadataExtensions);

        /// <summary>
        /// Direct construction of the worklet.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcWorklet CreateWorklet(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, InfPcLiteral reusable, Zenletia.Common.AST.Option<InfPcLiteral> isValid, Zenletia.Common.AST.Option<InfPcLiteral> parent, Zenletia.Common.AST.Option<InfPcLiteral> parentType, Zenletia.Common.AST.Option<InfPcLiteral> versionNumber, Zenletia.Common.AST.Sequence<InfPcTask> tasks, Zenletia.Common.AST.Sequence<InfPcSession> sessions, Zenletia.Common.AST.Sequence<InfPcWorklet> worklets, Zenletia.Common.AST.Sequence<InfPcTaskInstance> taskInstances, Zenletia.Common.AST.Sequence<InfPcWorkflowLink> workflowLinks, Zenletia.Common.AST.Sequence<InfPcWorkflowVariable> workflowVariables, Zenletia.Common.AST.Sequence<InfPcWorkflowEvent> workflowEvents, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes, Zenletia.Common.AST.Sequence<InfPcMetadataExtension> metadataExtensions) => new InfPcWorklet(name, description, reusable, isValid, parent, parentType, versionNumber, tasks, sessions, worklets, taskInstances, workflowLinks, workflowVariables, workflowEvents, attributes, metadataExtensions);

        /// <summary>
        /// Every part is optional: type and text are wrapped, and the text list defaults to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcXmlInfo XmlInfo(InfPcLiteral type = null, InfPcLiteral text = null, Zenletia.Common.AST.Sequence<InfPcXmlText> xmlTexts = null) => CreateXmlInfo(Zenletia.Common.AST.Option.New(type), Zenletia.Common.AST.Option.New(text), xmlTexts is null ? Zenletia.Common.AST.Sequence<InfPcXmlText>.Empty : xmlTexts);

        /// <summary>
        /// The LocationInfo overload requires both options absent and xmlTexts.IsEmpty true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcXmlInfo CreateXmlInfo(Zenletia.Common.AST.Option<InfPcLiteral> type, Zenletia.Common.AST.Option<InfPcLiteral> text, Zenletia.Common.AST.Sequence<InfPcXmlText> xmlTexts) => !type.HasValue && !text.HasValue && xmlTexts.IsEmpty ? new InfPcXmlInfo(type, text, xmlTexts, new LocationInfo()) : new InfPcXmlInfo(type, text, xmlTexts);

        /// <summary>
        /// Type and text are required. The namespace is optional and needs the @ prefix because
        /// namespace is a C# keyword. CreateXmlText expects it between type and text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcXmlText XmlText(InfPcLiteral type, InfPcLiteral text, InfPcLiteral @namespace = null) => CreateXmlText(type, Zenletia.Common.AST.Option.New(@namespace), text);

        /// <summary>
        /// Constructor order: type, namespace, text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcXmlText CreateXmlText(InfPcLiteral type, Zenletia.Common.AST.Option<InfPcLiteral> @namespace, InfPcLiteral text) => new InfPcXmlText(type, @namespace, text);

        /// <summary>
        /// All six parts are lists, and each null becomes its Empty sequence. ErpInfo() with no
        /// arguments is valid.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcErpInfo ErpInfo(Zenletia.Common.AST.Sequence<InfPcSapFunction> sapFunctions = null, Zenletia.Common.AST.Sequence<InfPcSapStructure> sapStructures = null, Zenletia.Common.AST.Sequence<InfPcSapProgram> sapPrograms = null, Zenletia.Common.AST.Sequence<InfPcSapOutputPort> sapOutputPorts = null, Zenletia.Common.AST.Sequence<InfPcSapVariable> sapVariables = null, Zenletia.Common.AST.Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects = null) => CreateErpInfo(sapFunctions is null ? Zenletia.Common.AST.Sequence<InfPcSapFunction>.Empty : sapFunctions, sapStructures is null ? Zenletia.Common.AST.Sequence<InfPcSapStructure>.Empty : sapStructures, sapPrograms is null ? Zenletia.Common.AST.Sequence<InfPcSapProgram>.Empty : sapPrograms, sapOutputPorts is null ? Zenletia.Common.AST.Sequence<InfPcSapOutputPort>.Empty : sapOutputPorts, sapVariables is null ? Zenletia.Common.AST.Sequence<InfPcSapVariable>.Empty : sapVariables, sapProgramFlowObjects is null ? Zenletia.Common.AST.Sequence<InfPcSapProgramFlowObject>.Empty : sapProgramFlowObjects);

        /// <summary>
        /// Tests IsEmpty on all six lists. Only when every list is empty is the LocationInfo
        /// overload used.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcErpInfo CreateErpInfo(Zenletia.Common.AST.Sequence<InfPcSapFunction> sapFunctions, Zenletia.Common.AST.Sequence<InfPcSapStructure> sapStructures, Zenletia.Common.AST.Sequence<InfPcSapProgram> sapPrograms, Zenletia.Common.AST.Sequence<InfPcSapOutputPort> sapOutputPorts, Zenletia.Common.AST.Sequence<InfPcSapVariable> sapVariables, Zenletia.Common.AST.Sequence<InfPcSapProgramFlowObject> sapProgramFlowObjects) => sapFunctions.IsEmpty && sapStructures.IsEmpty && sapPrograms.IsEmpty && sapOutputPorts.IsEmpty && sapVariables.IsEmpty && sapProgramFlowObjects.IsEmpty ? new InfPcErpInfo(sapFunctions, sapStructures, sapPrograms, sapOutputPorts, sapVariables, sapProgramFlowObjects, new LocationInfo()) : new InfPcErpInfo(sapFunctions, sapStructures, sapPrograms, sapOutputPorts, sapVariables, sapProgramFlowObjects);

        /// <summary>
        /// Name and dsqInstName are required. CreateSapCodeBlock puts dsqInstName last, after the
        /// wrapped description and code block content.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapCodeBlock SapCodeBlock(InfPcLiteral name, InfPcLiteral dsqInstName, InfPcLiteral description = null, InfPcLiteral codeBlockContent = null) => CreateSapCodeBlock(name, Zenletia.Common.AST.Option.New(description), Zenletia.Common.AST.Option.New(codeBlockContent), dsqInstName);

        /// <summary>
        /// Constructor order: name, description, content, dsqInstName.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapCodeBlock CreateSapCodeBlock(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Option<InfPcLiteral> codeBlockContent, InfPcLiteral dsqInstName) => new InfPcSapCodeBlock(name, description, codeBlockContent, dsqInstName);

        /// <summary>
        /// Name, type and valueType are required. The optional value is wrapped and placed third,
        /// before valueType, in the Create call. A null field list becomes Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapFuncInstanceParam SapFuncInstanceParam(InfPcLiteral name, InfPcLiteral type, InfPcLiteral valueType, InfPcLiteral value = null, Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds = null) => CreateSapFuncInstanceParam(name, type, Zenletia.Common.AST.Option.New(value), valueType, funcInstanceParamFlds is null ? Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParamFld>.Empty : funcInstanceParamFlds);

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapFuncInstanceParam CreateSapFuncInstanceParam(InfPcLiteral name, InfPcLiteral type, Zenletia.Common.AST.Option<InfPcLiteral> value, InfPcLiteral valueType, Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds) => new InfPcSapFuncInstanceParam(name, type, value, valueType, funcInstanceParamFlds);

        /// <summary>
        /// Name and valueType are required. The wrapped value moves to second place in the Create
        /// call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapFuncInstanceParamFld SapFuncInstanceParamFld(InfPcLiteral name, InfPcLiteral valueType, InfPcLiteral value = null) => CreateSapFuncInstanceParamFld(name, Zenletia.Common.AST.Option.New(value), valueType);

        /// <summary>
        /// Constructor order: name, value, valueType.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapFuncInstanceParamFld CreateSapFuncInstanceParamFld(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> value, InfPcLiteral valueType) => new InfPcSapFuncInstanceParamFld(name, value, valueType);

        /// <summary>
        /// Name, type and subType are required. The wrapped isReference goes between type and
        /// subType in the Create call, and the other seven optionals follow.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapFuncParam SapFuncParam(InfPcLiteral name, InfPcLiteral type, InfPcLiteral subType, InfPcLiteral isReference = null, InfPcLiteral def = null, InfPcLiteral dataType = null, InfPcLiteral precision = null, InfPcLiteral scale = null, InfPcLiteral isOptional = null, InfPcLiteral defaultValue = null, InfPcLiteral order = null) => CreateSapFuncParam(name, type, Zenletia.Common.AST.Option.New(isReference), subType, Zenletia.Common.AST.Option.New(def), Zenletia.Common.AST.Option.New(dataType), Zenletia.Common.AST.Option.New(precision), Zenletia.Common.AST.Option.New(scale), Zenletia.Common.AST.Option.New(isOptional), Zenletia.Common.AST.Option.New(defaultValue), Zenletia.Common.AST.Option.New(order));

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapFuncParam CreateSapFuncParam(InfPcLiteral name, InfPcLiteral type, Zenletia.Common.AST.Option<InfPcLiteral> isReference, InfPcLiteral subType, Zenletia.Common.AST.Option<InfPcLiteral> def, Zenletia.Common.AST.Option<InfPcLiteral> dataType, Zenletia.Common.AST.Option<InfPcLiteral> precision, Zenletia.Common.AST.Option<InfPcLiteral> scale, Zenletia.Common.AST.Option<InfPcLiteral> isOptional, Zenletia.Common.AST.Option<InfPcLiteral> defaultValue, Zenletia.Common.AST.Option<InfPcLiteral> order) => new InfPcSapFuncParam(name, type, isReference, subType, def, dataType, precision, scale, isOptional, defaultValue, order);

        /// <summary>
        /// The name is required. The description is wrapped, and the parameter and table parameter
        /// lists default to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapFunction SapFunction(InfPcLiteral name, InfPcLiteral description = null, Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams = null, Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams = null) => CreateSapFunction(name, Zenletia.Common.AST.Option.New(description), sapFuncParams is null ? Zenletia.Common.AST.Sequence<InfPcSapFuncParam>.Empty : sapFuncParams, sapTableParams is null ? Zenletia.Common.AST.Sequence<InfPcSapTableParam>.Empty : sapTableParams);

        /// <summary>
        /// Direct construction of the function node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapFunction CreateSapFunction(InfPcLiteral name, Zenletia.Common.AST.Option<InfPcLiteral> description, Zenletia.Common.AST.Sequence<InfPcSapFuncParam> sapFuncParams, Zenletia.Common.AST.Sequence<InfPcSapTableParam> sapTableParams) => new InfPcSapFunction(name, description, sapFuncParams, sapTableParams);

        /// <summary>
        /// Function name and dsqInstName are required. The two parameter lists default to Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapFunctionInstance SapFunctionInstance(InfPcLiteral functionName, InfPcLiteral dsqInstName, Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams = null, Zenletia.Common.AST.Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams = null) => CreateSapFunctionInstance(functionName, dsqInstName, sapFuncInstanceParams is null ? Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParam>.Empty : sapFuncInstanceParams, sapTableInstanceParams is null ? Zenletia.Common.AST.Sequence<InfPcSapTableInstanceParam>.Empty : sapTableInstanceParams);

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapFunctionInstance CreateSapFunctionInstance(InfPcLiteral functionName, InfPcLiteral dsqInstName, Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParam> sapFuncInstanceParams, Zenletia.Common.AST.Sequence<InfPcSapTableInstanceParam> sapTableInstanceParams) => new InfPcSapFunctionInstance(functionName, dsqInstName, sapFuncInstanceParams, sapTableInstanceParams);

        /// <summary>
        /// dsqInstName is the only required value, so it comes first publicly. CreateSapOutputPort
        /// puts it last, after the three wrapped names.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapOutputPort SapOutputPort(InfPcLiteral dsqInstName, InfPcLiteral portName = null, InfPcLiteral fieldName = null, InfPcLiteral varName = null) => CreateSapOutputPort(Zenletia.Common.AST.Option.New(portName), Zenletia.Common.AST.Option.New(fieldName), Zenletia.Common.AST.Option.New(varName), dsqInstName);

        /// <summary>
        /// Constructor order: port name, field name, variable name, dsqInstName.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapOutputPort CreateSapOutputPort(Zenletia.Common.AST.Option<InfPcLiteral> portName, Zenletia.Common.AST.Option<InfPcLiteral> fieldName, Zenletia.Common.AST.Option<InfPcLiteral> varName, InfPcLiteral dsqInstName) => new InfPcSapOutputPort(portName, fieldName, varName, dsqInstName);

        /// <summary>
        /// Name and program type are required. The remaining five literals are optional and
        /// wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapProgram SapProgram(InfPcLiteral name, InfPcLiteral programType, InfPcLiteral installTime = null, InfPcLiteral hostName = null, InfPcLiteral userName = null, InfPcLiteral clientSpace = null, InfPcLiteral isValid = null) => CreateSapProgram(name, programType, Zenletia.Common.AST.Option.New(installTime), Zenletia.Common.AST.Option.New(hostName), Zenletia.Common.AST.Option.New(userName), Zenletia.Common.AST.Option.New(clientSpace), Zenletia.Common.AST.Option.New(isValid));

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapProgram CreateSapProgram(InfPcLiteral name, InfPcLiteral programType, Zenletia.Common.AST.Option<InfPcLiteral> installTime, Zenletia.Common.AST.Option<InfPcLiteral> hostName, Zenletia.Common.AST.Option<InfPcLiteral> userName, Zenletia.Common.AST.Option<InfPcLiteral> clientSpace, Zenletia.Common.AST.Option<InfPcLiteral> isValid) => new InfPcSapProgram(name, programType, installTime, hostName, userName, clientSpace, isValid);

        /// <summary>
        /// Seven literals are required. The function instance and code block children are optional
        /// and wrapped, in that order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapProgramFlowObject SapProgramFlowObject(InfPcLiteral refSourceName, InfPcLiteral refDbdName, InfPcLiteral refSourceInstName, InfPcLiteral type, InfPcLiteral joinBitmap, InfPcLiteral order, InfPcLiteral dsqInstName, InfPcSapFunctionInstance sapFunctionInstance = null, InfPcSapCodeBlock sapCodeBlock = null) => CreateSapProgramFlowObject(refSourceName, refDbdName, refSourceInstName, type, joinBitmap, order, dsqInstName, Zenletia.Common.AST.Option.New(sapFunctionInstance), Zenletia.Common.AST.Option.New(sapCodeBlock));

        /// <summary>
        /// Direct construction of the flow object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapProgramFlowObject CreateSapProgramFlowObject(InfPcLiteral refSourceName, InfPcLiteral refDbdName, InfPcLiteral refSourceInstName, InfPcLiteral type, InfPcLiteral joinBitmap, InfPcLiteral order, InfPcLiteral dsqInstName, Zenletia.Common.AST.Option<InfPcSapFunctionInstance> sapFunctionInstance, Zenletia.Common.AST.Option<InfPcSapCodeBlock> sapCodeBlock) => new InfPcSapProgramFlowObject(refSourceName, refDbdName, refSourceInstName, type, joinBitmap, order, dsqInstName, sapFunctionInstance, sapCodeBlock);

        /// <summary>
        /// The name is required; a null field list becomes Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapStructure SapStructure(InfPcLiteral name, Zenletia.Common.AST.Sequence<InfPcSapStructureField> sapStructureFields = null) => CreateSapStructure(name, sapStructureFields is null ? Zenletia.Common.AST.Sequence<InfPcSapStructureField>.Empty : sapStructureFields);

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapStructure CreateSapStructure(InfPcLiteral name, Zenletia.Common.AST.Sequence<InfPcSapStructureField> sapStructureFields) => new InfPcSapStructure(name, sapStructureFields);

        /// <summary>
        /// Name and data type are required. Precision, scale and order are optional and wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapStructureField SapStructureField(InfPcLiteral name, InfPcLiteral dataType, InfPcLiteral precision = null, InfPcLiteral scale = null, InfPcLiteral order = null) => CreateSapStructureField(name, dataType, Zenletia.Common.AST.Option.New(precision), Zenletia.Common.AST.Option.New(scale), Zenletia.Common.AST.Option.New(order));

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapStructureField CreateSapStructureField(InfPcLiteral name, InfPcLiteral dataType, Zenletia.Common.AST.Option<InfPcLiteral> precision, Zenletia.Common.AST.Option<InfPcLiteral> scale, Zenletia.Common.AST.Option<InfPcLiteral> order) => new InfPcSapStructureField(name, dataType, precision, scale, order);

        /// <summary>
        /// Same shape as SapFuncInstanceParam: the wrapped value moves to third place, before
        /// valueType, and a null field list becomes Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapTableInstanceParam SapTableInstanceParam(InfPcLiteral name, InfPcLiteral type, InfPcLiteral valueType, InfPcLiteral value = null, Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds = null) => CreateSapTableInstanceParam(name, type, Zenletia.Common.AST.Option.New(value), valueType, sapFuncInstanceParamFlds is null ? Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParamFld>.Empty : sapFuncInstanceParamFlds);

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapTableInstanceParam CreateSapTableInstanceParam(InfPcLiteral name, InfPcLiteral type, Zenletia.Common.AST.Option<InfPcLiteral> value, InfPcLiteral valueType, Zenletia.Common.AST.Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds) => new InfPcSapTableInstanceParam(name, type, value, valueType, sapFuncInstanceParamFlds);

        /// <summary>
        /// Name and type are required. def, isOptional and order are optional and wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapTableParam SapTableParam(InfPcLiteral name, InfPcLiteral type, InfPcLiteral def = null, InfPcLiteral isOptional = null, InfPcLiteral order = null) => CreateSapTableParam(name, type, Zenletia.Common.AST.Option.New(def), Zenletia.Common.AST.Option.New(isOptional), Zenletia.Common.AST.Option.New(order));

        /// <summary>
        /// Direct construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapTableParam CreateSapTableParam(InfPcLiteral name, InfPcLiteral type, Zenletia.Common.AST.Option<InfPcLiteral> def, Zenletia.Common.AST.Option<InfPcLiteral> isOptional, Zenletia.Common.AST.Option<InfPcLiteral> order) => new InfPcSapTableParam(name, type, def, isOptional, order);

        /// <summary>
        /// Name, subType and dsqInstName are required. CreateSapVariable takes dsqInstName last,
        /// after six wrapped optionals.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcSapVariable SapVariable(InfPcLiteral name, InfPcLiteral subType, InfPcLiteral dsqInstName, InfPcLiteral varDef = null, InfPcLiteral dataType = null, InfPcLiteral scale = null, InfPcLiteral precision = null, InfPcLiteral defaultValue = null, InfPcLiteral isOutputPort = null) => CreateSapVariable(name, subType, Zenletia.Common.AST.Option.New(varDef), Zenletia.Common.AST.Option.New(dataType), Zenletia.Common.AST.Option.New(scale), Zenletia.Common.AST.Option.New(precision), Zenletia.Common.AST.Option.New(defaultValue), Zenletia.Common.AST.Option.New(isOutputPort), dsqInstName);

        /// <summary>
        /// Constructor order ends with dsqInstName.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal InfPcSapVariable CreateSapVariable(InfPcLiteral name, InfPcLiteral subType, Zenletia.Common.AST.Option<InfPcLiteral> varDef, Zenletia.Common.AST.Option<InfPcLiteral> dataType, Zenletia.Common.AST.Option<InfPcLiteral> scale, Zenletia.Common.AST.Option<InfPcLiteral> precision, Zenletia.Common.AST.Option<InfPcLiteral> defaultValue, Zenletia.Common.AST.Option<InfPcLiteral> isOutputPort, InfPcLiteral dsqInstName) => new InfPcSapVariable(name, subType, varDef, dataType, scale, precision, defaultValue, isOutputPort, dsqInstName);

        /// <summary>
        /// Builds a Comments value by starting from default(Comments) and calling Add with the four
        /// position lists. No Empty substitution happens here, unlike the node builders, so omitted
        /// lists reach Add as null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.Comments Comments(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> above = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> left = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> right = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> below = null) => default(Zenletia.Common.AST.Comments).Add(above, left, right, below);

        /// <summary>
        /// Same as the previous overload but passes atomText to Add ahead of the four position
        /// lists.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.Comments Comments(string atomText, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> above = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> left = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> right = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> below = null) => default(Zenletia.Common.AST.Comments).Add(atomText, above, left, right, below);

        /// <summary>
        /// Creates an identifier token from its text. Its metadata comes from
        /// Emit.CreateEmitMetadata with InfPcLanguageServices.Instance and the supplied comments,
        /// or default Comments when none are given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcIdent Ident(string value, Zenletia.Common.AST.Comments comments = default) => new InfPcIdent(value, Emit.CreateEmitMetadata(InfPcLanguageServices.Instance, comments));

        /// <summary>
        /// Creates a keyword token of the given kind, with metadata built the same way as for
        /// identifiers.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcKeyword Keyword(AST.Keyword kind, Zenletia.Common.AST.Comments comments = default) => new InfPcKeyword(kind, Emit.CreateEmitMetadata(InfPcLanguageServices.Instance, comments));

        /// <summary>
        /// Creates a literal value that has only a kind and no text, using the same metadata path
        /// as the other tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcLiteralValue LiteralValue(int kind, Zenletia.Common.AST.Comments comments = default) => new InfPcLiteralValue(kind, Emit.CreateEmitMetadata(InfPcLanguageServices.Instance, comments));

        /// <summary>
        /// Creates a literal value with text and kind. Literal(string) and LiteralFromString call
        /// this with kind 0 and default comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcLiteralValue LiteralValue(string text, int kind, Zenletia.Common.AST.Comments comments = default) => new InfPcLiteralValue(text, kind, Emit.CreateEmitMetadata(InfPcLanguageServices.Instance, comments));
    }
}
