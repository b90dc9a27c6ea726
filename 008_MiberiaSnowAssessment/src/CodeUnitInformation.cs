/*
 * Gathers the report data for one code unit. The constructor captures location, line counts, names
 * and identity values once from the node and the report context. Issue counts, codes and effort
 * are read from the shared issue tracker each time they are requested, so they include every issue
 * added up to that moment. UpdateCodeUnitInformation must run before GenerateAdditionalDetails for
 * the converted kind and name to appear. ReportAdditionalDetails flattens everything into string
 * pairs and attaches them to the node or nodes.
 */
using System.Globalization;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

public class CodeUnitInformation : ISqlCodeUnitInformationBuilder
{
    /// <summary>
    /// Joins UDF names and code:count pairs into one string, so a set holding A and B becomes "A |
    /// B".
    /// </summary>
    private const string Separator = " | ";

    private readonly string objectName;
    private readonly IObjectDefinition objectDefinition;
    private readonly ISqlCodeUnitIssueTracker codeUnitIssueTracker;
    private readonly IObjectNameConfiguration objectNameConfiguration;

    public string Id { get; protected init; } = string.Empty;
    /// <summary>
    /// Stays empty until UpdateCodeUnitInformation receives a result that is an ISqlCodeUnit.
    /// </summary>
    public string SnowflakeCodeUnit { get; private set; } = string.Empty;
    /// <summary>
    /// Starts as the identity's target name, copied in the constructor, and is replaced only by a
    /// non-empty converted name.
    /// </summary>
    public string SnowflakeBaseName { get; private set; } = string.Empty;

    /// <summary>
    /// Every stored value is set here once; properties without setters cannot change after
    /// construction.
    /// </summary>
    public CodeUnitInformation(
        ICompound node,
        ISnowReportContext snowReportContext,
        ILocationService locationService,
        IObjectDefinition objectDefinition,
        IObjectNameConfiguration nameConfiguration,
        CodeUnitIdentity codeUnitIdentity,
        string id,
        ISqlCodeUnitIssueTracker codeUnitIssueTracker,
        IMigrationDataService migrationDataService)
    {
        Category = codeUnitIdentity.Category.ToText();
        CodeUnitCategory = codeUnitIdentity.CodeUnitCategory;
        CodeUnitType = codeUnitIdentity.CodeUnitType;
        DeploymentOrder = codeUnitIdentity.DeploymentOrder;
        EndLineNumber = locationService.GetNodeEndLine(node, snowReportContext.CurrentFileLocator);
        this.codeUnitIssueTracker = codeUnitIssueTracker;
        Ewis = [];
        // The file name is stored relative to the context's input path rather than as the full
        // current file name.
        FileName = snowReportContext.InputPath.GetRelativePath(snowReportContext.CurrentFileName);
        FileType = snowReportContext.CurrentFileType;
        Id = id;
        // Only out-of-scope top-level units and CREATE TABLE nodes count as out of scope; this
        // flag is separate from the "OUT OF SCOPE" category that GenerateAdditionalDetails checks
        // for UDFs.
        IsOutOfScope = node is ISqlOutOfScopeTopLevelCodeUnit or ISqlCreateTable;
        // The key is the local clock in ticks at construction; the public setter lets callers
        // replace it.
        Key = DateTime.Now.Ticks;
        // The comment directly above the node wins over the node's own start, so the line can
        // precede the first code line.
        LineNumber = GetLine(node, snowReportContext, locationService);
        var lineCount = locationService.GetLineCountInfo(node, snowReportContext.CurrentFileLocator);
        CommentLinesOfCode = lineCount.CommentLines;
        // Comment lines are counted in LinesOfCode as well, so 10 code lines and 3 comment lines
        // give 13 here and 3 in CommentLinesOfCode.
        LinesOfCode = lineCount.CodeLines + lineCount.CommentLines;
        NestingLevel = snowReportContext.NestingLevel;
        this.objectDefinition = objectDefinition;
        this.objectName = codeUnitIdentity.Name;
        this.objectNameConfiguration = nameConfiguration;

        // GetNames yields database, schema and name in that order; for named top-level nodes the
        // name configuration splits the name, with null for its last two arguments.
        var names = GetNames(node, (name, parameters) =>
        {
            var keyName = nameConfiguration.GetObjectNames(name, parameters, null, null);
            return keyName;
        }, snowReportContext);
        // Indexing assumes three entries. A null slot falls back to the value decorated on the
        // node for the item instance, then to empty; the "N/A" strings from GetNames are not null
        // and are kept.
        Name = names[2] ?? string.Empty;
        Schema = names[1] ?? node.GetCodeUnitSchema(snowReportContext.ItemInstance) ?? string.Empty;
        Database = names[0] ?? node.GetCodeUnitDatabase(snowReportContext.ItemInstance) ?? string.Empty;
        Location = node.GetCreateTableLocationPath(snowReportContext.ItemInstance) ?? string.Empty;
        StoredAs = node.GetCreateTableStoredAsValue(snowReportContext.ItemInstance) ?? string.Empty;

        // Embedded definitions read the dotted implicit hierarchy name: "S.P" sets Package to "P"
        // and, if Schema is still empty, Schema to "S"; a single segment "P" sets only Package.
        if (node is ISqlEmbeddedObjectDefinition)
        {
            var hierarchyNames = snowReportContext.GetImplicitHierarchyName().Split(".");
            Package = hierarchyNames[^1];

            if (string.IsNullOrEmpty(this.Schema) && hierarchyNames.Length > 1)
                this.Schema = hierarchyNames[^2];
        }

        OriginalNode = node;
        ObjectDb = codeUnitIdentity.ObjectDb;
        // The parent is whatever unit is on top of the hierarchy now, so an enclosing unit must be
        // pushed before its children are built; at the outermost level both values are empty.
        ParentCategory = snowReportContext.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.CodeUnitCategory ?? string.Empty;
        ParentID = snowReportContext.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.Id ?? string.Empty;
        PartitionKey = snowReportContext.PartitionKey;
        MigrationId = migrationDataService.MigrationId;
        Type = codeUnitIdentity.Type.GetFriendlyName();
        Udfs = [];
        SnowflakeName = codeUnitIdentity.SnowflakeName ?? string.Empty;
        SnowflakeBaseName = SnowflakeName;
        SnowflakeSchema = codeUnitIdentity.SnowflakeSchema ?? string.Empty;
        SnowflakeDatabase = codeUnitIdentity.SnowflakeDatabase ?? string.Empty;
        SourceDatabase = codeUnitIdentity.SourceDatabase ?? string.Empty;
        SourceSchema = codeUnitIdentity.SourceSchema ?? string.Empty;
        SourceName = codeUnitIdentity.SourceName ?? string.Empty;
        SourceLanguage = codeUnitIdentity.SourceLanguage ?? string.Empty;
    }

    /// <summary>
    /// Parameterless constructor
    /// </summary>
    public CodeUnitInformation()
    {
        // Only Udfs is set here. Members that read the tracker or objectDefinition, including Size
        // and GenerateAdditionalDetails, need the full constructor.
        Udfs = [];
    }

    public string Name { get; }
    public string Type { get; }
    public string Database { get; }
    public string Schema { get; }
    public string Package { get; }
    /// <summary>
    /// Size and SizeEffort are recomputed from LinesOfCode and Type on each read.
    /// </summary>
    public string Size => objectDefinition.GetObjectSize(LinesOfCode, Type);
    public int LinesOfCode { get; }
    public int CommentLinesOfCode { get; }
    public IList<string> Ewis { get; }
    public string Category { get; }
    public string PartitionKey { get; }
    /// <summary>
    /// These tracker-backed values are not cached, so they reflect issues added through AddEwi up
    /// to the moment of reading.
    /// </summary>
    public int EwisNumber => codeUnitIssueTracker.GetTotalIssuesCount();
    public int EwiCount => codeUnitIssueTracker.GetIssueTypeCount("SSC-EWI");
    public int NorvevexCount => codeUnitIssueTracker.GetIssueTypeCount("SSC-NORVEVEX");
    public int PrfCount => codeUnitIssueTracker.GetIssueTypeCount("SSC-PRF");
    public string HighestEwiSeverity => codeUnitIssueTracker.GetHighestSeverity("SSC-EWI");
    public int LineNumber { get; }
    public string FileType { get; }
    public string FileName { get; }
    public HashSet<string> Udfs { get; }
    public string UdfsUsed => JoinSet(Udfs);
    public string TotalIssueCodes => codeUnitIssueTracker.GetTotalIssueCodes();
    public string EwiCodes => codeUnitIssueTracker.GetIssueTypeCodes("SSC-EWI");
    public string NorvevexCodes => codeUnitIssueTracker.GetIssueTypeCodes("SSC-NORVEVEX");
    public string PrfCodes => codeUnitIssueTracker.GetIssueTypeCodes("SSC-PRF");

    /// <summary>
    /// Renders each code with its count: counts {A:2, B:1} give "A:2 | B:1", and no issues give an
    /// empty string.
    /// </summary>
    public string IssueCountsByCode
    {
        get
        {
            var counts = codeUnitIssueTracker.GetAllIssueCountsByCode();
            return counts.Count == 0
                ? string.Empty
                : string.Join(Separator, counts.Select(kv => $"{kv.Key}:{kv.Value}"));
        }
    }

    public long Key { get; set; }
    public string ObjectDb { get; }
    public IAst OriginalNode { get; }
    /// <summary>
    /// An optional second node that receives the same details as OriginalNode in
    /// ReportAdditionalDetails.
    /// </summary>
    public IAst AssessmentOriginNode { get; set; }
    public ICompound ConvertedNode { get; private set; }
    public string CodeUnitCategory { get; }
    public int NestingLevel { get; }
    public bool IsOutOfScope { get; }
    public string CodeUnitType { get; }
    public string SourceDatabase { get; }
    public string SourceSchema { get; }
    public string SourceName { get; }
    public string SnowflakeDatabase { get; private set; }
    public string SnowflakeSchema { get; private set; }
    public string SnowflakeName { get; private set; }
    public int ConversionErrors => codeUnitIssueTracker.GetIssueCodeCount("SSC-EWI-0013");
    public int ParsingEwis => codeUnitIssueTracker.GetIssueSubTypeCount("SSC-EWI", "Parsing");
    public int OtherEwis => codeUnitIssueTracker.GetIssueSubTypeCount("SSC-EWI", "Other");
    public int EndLineNumber { get; }
    public string ParentID { get; }
    public string ParentCategory { get; }
    public string DeploymentOrder { get; }
    public string SourceLanguage { get; }
    public string MigrationId { get; }
    public double SizeEffort => objectDefinition.GetObjectManualEffort(LinesOfCode, Type);
    public double EwiEffort => codeUnitIssueTracker.GetOverallIssueEffort();
    public string StoredAs { get; }
    public string Location { get; }
    /// <summary>
    /// Written to the details only when set to a non-empty value.
    /// </summary>
    public string? IntrinsicConversionStatus { get; set; }

    /// <summary>
    /// Builds the report record. The values are strings, and SizeEffort uses the invariant culture
    /// so the decimal mark does not change with locale.
    /// </summary>
    /// <summary>
    /// Records what the code unit became once converted: the kind of the converted node (its element kind, e.g.
    /// CreateProcedure) and its name. (Added for 125's CodeUnitStateHandler, which calls it when a code unit is left.)
    /// </summary>
    public void UpdateCodeUnitInformation(ICompound result, ISnowReportContext ctx)
    {
        // Only ISqlCodeUnit results record an element kind; any other result leaves the previous
        // value.
        if (result is ISqlCodeUnit convertedUnit)
        {
            SnowflakeCodeUnit = convertedUnit.GetElementKind().ToString();
        }

        // A result that is not a named element, has no name, or yields an empty simple-qualified
        // name keeps the earlier base name.
        if ((result as ISqlNamedElement)?.GetName()?.GetName(NameFormat.SimpleQualified) is { Length: > 0 } convertedName)
        {
            SnowflakeBaseName = convertedName;
        }
    }

    /// <summary>
    /// Builds a new record on each call from current values, so issue counts and converted names
    /// reflect the state at call time.
    /// </summary>
    public AdditionalDetails GenerateAdditionalDetails()
    {
        var node = new AdditionalDetails();
        node.Add("CodeUnit", this.CodeUnitType);
        node.Add("CodeUnitCategory", this.CodeUnitCategory);
        node.Add("ConversionErrors", this.ConversionErrors.ToString());
        node.Add("DeploymentOrder", this.DeploymentOrder);
        node.Add("EndLineNumber", this.EndLineNumber.ToString());
        node.Add("CodeUnitName", this.Name);
        node.Add("HighLevelObject", this.Type.ToUpper());
        node.Add("ObjectDB", this.ObjectDb);
        node.Add("FileName", this.FileName);
        node.Add("FileType", this.FileType);
        node.Add("HighLevelObject", this.Type.ToUpper());
        node.Add("IsOutOfScope", this.IsOutOfScope.ToString());
        node.Add("LineNumber", this.LineNumber.ToString());
        node.Add("LinesOfCode", this.LinesOfCode.ToString());
        node.Add("EwiCount", this.EwiCount.ToString());
        node.Add("NorvevexCount", this.NorvevexCount.ToString());
        node.Add("PrfCount", this.PrfCount.ToString());
        node.Add("HighestEWISeverity", this.HighestEwiSeverity);
        // The test is on CodeUnitCategory, not IsOutOfScope, so a CREATE TABLE still lists its
        // UDFs unless its category is "OUT OF SCOPE".
        node.Add("UDFsUsed", this.CodeUnitCategory == "OUT OF SCOPE" ? "N/A" : this.UdfsUsed);
        node.Add("EwiCodes", this.EwiCodes);
        node.Add("NorvevexCodes", this.NorvevexCodes);
        node.Add("PrfCodes", this.PrfCodes);
        node.Add("IssueCountsByCode", this.IssueCountsByCode);
        node.Add("NestingLevel", this.NestingLevel.ToString());
        node.Add("ObjectCategory", this.Category);
        node.Add("CodeUnitId", this.Id);
        node.Add("OtherEwis", this.OtherEwis.ToString());
        node.Add("ParentCategory", this.ParentCategory);
        node.Add("ParentID", this.ParentID);
        node.Add("ParsingEwis", this.ParsingEwis.ToString());
        node.Add("PartitionKey", this.PartitionKey);
        node.Add("Size", this.Size);
        node.Add("SizeEffort", this.SizeEffort.ToString(CultureInfo.InvariantCulture));
        node.Add("SnowflakeCodeUnit", this.SnowflakeCodeUnit);
        node.Add("SnowflakeName", this.SnowflakeName);
        node.Add("SnowflakeBaseName", this.SnowflakeBaseName);
        node.Add("SnowflakeSchema", this.SnowflakeSchema);
        node.Add("SnowflakeDatabase", this.SnowflakeDatabase);
        node.Add("SourceDatabase", this.SourceDatabase);
        node.Add("SourceSchema", this.SourceSchema);
        node.Add("SourceName", this.SourceName);
        node.Add("DeploymentOrder", this.DeploymentOrder);
        node.Add("SourceLanguage", this.SourceLanguage);
        node.Add("MigrationId", this.MigrationId);
        node.Add("ObjectName", this.Name);
        node.Add("EWIsNumber", this.EwisNumber.ToString());
        node.Add("EWIs", this.TotalIssueCodes);
        // These five keys are written with empty values here.
        node.Add("CharacterCount", string.Empty);
        node.Add("ConversionStatus", string.Empty);
        node.Add("CharacterConversionPercentage", string.Empty);
        node.Add("LoCConversionPercentage", string.Empty);
        node.Add("ManualEffort", string.Empty);

        // Only emit when the stamp is set.
        if (!string.IsNullOrEmpty(IntrinsicConversionStatus))
            node["IntrinsicConversionStatus"] = IntrinsicConversionStatus;
        // Location and StoredAs are empty strings when the node reports no CREATE TABLE location
        // or stored-as value.
        node.Add("Location", this.Location);
        node.Add("StoredAs", this.StoredAs);

        return node;
    }

    public void ReportAdditionalDetails(IAssessmentContext ctx)
    {
        // The record is built once, and the same instance is attached to both nodes.
        var additionalDetails = GenerateAdditionalDetails();
        this.OriginalNode.AddAdditionalDetailsDecoration(ctx, additionalDetails);

        // A reference check keeps the record from being attached twice when the origin node is the
        // original node, and skips it when no origin node is set.
        if (this.AssessmentOriginNode != null && this.AssessmentOriginNode != this.OriginalNode)
        {
            this.AssessmentOriginNode.AddAdditionalDetailsDecoration(ctx, additionalDetails);
        }
    }

    public void AddEwi(IssueName issue) => codeUnitIssueTracker.AddIssue(issue);

    public void AddUdf(string udf) => Udfs.Add(udf);

    /// <summary>
    /// An empty set gives an empty string; otherwise the order follows HashSet enumeration and is
    /// not sorted.
    /// </summary>
    private static string JoinSet(ISet<string> set) =>
        set.Any() ? string.Join(Separator, set) : string.Empty;

    /// <summary>
    /// Three cases. An error node yields an empty database for "Transact" sources, otherwise "N/A",
    /// an empty schema, and "Error-" plus the friendly type, or the CLR type name when the type is
    /// None. A named top-level node goes through the splitter. Anything else yields "N/A", "N/A"
    /// and the identity name.
    /// </summary>
    private IList<string> GetNames(ICompound node, Func<ISqlName, IEnumerable<ITypedParameter>, IList<string>> splitName, ISnowReportContext context)
    {
        if (node.IsError)
        {
            var databaseError = this.objectDefinition.SourceLanguage == "Transact" ? string.Empty : "N/A";
            var typeError = this.objectDefinition.GetTopLevelType(node, context);
            var errorName = typeError == TopLevelType.None
                ? node.GetType().Name
                : typeError.GetFriendlyName();

            return [databaseError, string.Empty, $"Error-{errorName}"];
        }

        if (node is ISqlNamedElement namedElement && node is ISqlTopLevelObject)
            return GetNamesInternal(namedElement, splitName);

        return ["N/A", "N/A", this.objectName];
    }

    /// <summary>
    /// Only signature nodes pass parameters, with null StatementParameters turned into an empty
    /// sequence. Other nodes pass null, so "no signature" and "empty signature" reach the splitter
    /// differently.
    /// </summary>
    private static IList<string> GetNamesInternal(ISqlNamedElement node, Func<ISqlName, IEnumerable<ITypedParameter>, IList<string>> splitName) =>
        splitName(node.GetName(), node is ISqlNodeWithSignatureDefinition signatureNode ? signatureNode.StatementParameters ?? [] : null);

    private int GetLine(ICompound node, ISnowReportContext ctx, ILocationService locationService)
    {
        var lineNumber = TryGetAboveCommentLocation(node, ctx.CurrentFileLocator, out var comment)
            ? comment
            : locationService.GetNodeStartLine(node, ctx.CurrentFileLocator);

        return ctx.EmbeddedCodeStartLine + lineNumber;
    }

    /// <summary>
    /// Only the first comment above the node is used. The method returns false with -1 when there
    /// are no comments, when the first one is not locatable, or when its location is not valid.
    /// </summary>
    private bool TryGetAboveCommentLocation(ICompound node, AstLocatorToken locatorToken, out int lineNumber)
    {
        // The framework of this version hands the comment lists out without a result and locates
        // a node through a Location it fills (valid once a position was found).
        Sequence<IComment> commentsAbove = null;
        Location location = null;
        if (node.GetStart().HasComments)
        {
            // Of the four comment lists, only the first, the comments above, is kept.
            node.GetStart().GetComments(out commentsAbove, out _, out _, out _);
        }
        if (commentsAbove != null &&
            !commentsAbove.IsEmpty &&
            commentsAbove[0] is ILocatable locatable)
        {
            locatable.GetLocation(locatorToken, ref location);
        }
        if (location is { IsValid: true })
        {
            lineNumber = location.Line;
            return true;
        }

        lineNumber = -1;
        return false;
    }
}
