/*
 * Builds the identity record reported for each code unit and decides whether a compound counts as
 * a top-level unit. CreateCodeUnitIdentity resolves the unit's type and name through a
 * CodeUnitInformationResolver built from the object definition. It applies any rename to get the
 * target name, splits both names into parts, and pads or formats database names with
 * QualifiedNameFormatter. It also reads the deployment order from the dependency graph's
 * topological level. Files under the Power BI or SSIS extracted-query folders are forced into the
 * Embedded category with a fixed query type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.Common;

public class CodeUnitValidator : ISqlCodeUnitValidator
{
    private readonly IDependencyGraph dependencyGraph;
    private readonly ICodeUnitInformationResolver codeUnitInformationResolver;

    /// <summary>
    /// Used only by GetDatabaseName. Through the protected constructor, subclasses can supply a
    /// formatter with a different object hierarchy.
    /// </summary>
    protected CodeUnitValidator.QualifiedNameFormatter NameFormatter { get; }
    
    public ICodeUnitInformationResolver CodeUnitInformationResolver
        => codeUnitInformationResolver;

    public CodeUnitValidator(IDependencyGraph dependencyGraph, IObjectDefinition objectDefinition)
    {
        this.dependencyGraph = dependencyGraph;
        NameFormatter = new QualifiedNameFormatter();

        codeUnitInformationResolver = new CodeUnitInformationResolver(
            objectDefinition
        );
    }

    /// <summary>
    /// Same setup as the public constructor, except the caller chooses the name formatter instead
    /// of the default two-level one.
    /// </summary>
    protected CodeUnitValidator(IDependencyGraph dependencyGraph, IObjectDefinition objectDefinition, QualifiedNameFormatter nameFormatter)
    {
        this.dependencyGraph = dependencyGraph;
        NameFormatter = nameFormatter;

        codeUnitInformationResolver = new CodeUnitInformationResolver(
            objectDefinition
        );
    }

    private const string PowerBiSqlQueriesFolder = "power_bi_sql_queries";
    private const string PowerBiQueryType = "POWER BI QUERY";

    private const string SsisExtractedSqlScriptsFolder = "ssis_extracted_sql_scripts";
    private const string SsisQueryType = "SSIS QUERY";

    public bool IsProceduralObjectType(TopLevelType topLevelType)
    {
        return IsCurrentObjectProcedure(topLevelType) || IsCurrentObjectFunction(topLevelType);
    }

    public virtual bool IsCurrentObjectProcedure(
        TopLevelType type
    )
    {
        return type == TopLevelType.Procedure;
    }

    public virtual bool IsCurrentObjectFunction(
        TopLevelType type
    )
    {
        return type == TopLevelType.Function;
    }

    public virtual bool ShouldCountAsTopLevel(
        ICompound node,
        ISnowReportContext ctx
    )
    {
        // Inside a promoted script unit, only the script unit root counts, and only when its code
        // unit category is not empty.
        if (ctx.IsInsidePromotedScriptUnit)
        {
            return IsScriptUnitRoot(node)
                && !IsCodeUnitCategoryEmpty(node, ctx);
        }

        // Outside a promoted script unit, a node counts only when it has a non-SqlCompound parent
        // and is not embedded in a procedural block. A missing parent or a SqlCompound parent
        // returns false.
        if (ctx?.Parent is not null
            && ctx.Parent is not SqlCompound
            && !ctx.IsEmbeddedInProceduralBlock)
            return !IsCodeUnitCategoryEmpty(node, ctx);

        return false;
    }

    protected virtual bool IsScriptUnitRoot(ICompound node)
    {
        return node is global::SnowFlake.Common.Script.Ast.IScriptUnit;
    }

    public virtual bool ShouldCountAsEmbedded(
        ICompound node,
        ISnowReportContext ctx
    )
    {
        return false;
    }

    public virtual CodeUnitIdentity CreateCodeUnitIdentity(
        ICompound node,
        TopLevelCategory category,
        ISnowReportContext ctx
    )
    {
        string codeUnitType;

        // If the file is an embedded query file, hard-code the type
        if (IsEmbeddedQueryFile(ctx.CurrentFileName, out var queryType))
        {
            category = TopLevelCategory.Embedded;
            codeUnitType = queryType;
        }
        else
        {
            codeUnitType = codeUnitInformationResolver.GetCodeUnitType(node, ctx);
        }

        var sourceFullName = codeUnitInformationResolver.GetCodeUnitName(node, ctx);

        // Starts equal to the source name and changes only when the renaming lookup finds a
        // target. A context that is not a ToSnowContext is passed as null.
        var snowflakeFullName = sourceFullName;
        if (RenamingUtils.GetTargetName(
            sourceFullName,
            ctx as ToSnowContext,
            out var renameInfo
        ))
        {
            snowflakeFullName = renameInfo.NewName;
        }

        SplitNameParts(
            sourceFullName,
            out var sourceFullEntityName,
            out var sourceDatabaseName
        );

        // Embedded object definitions use the context's implicit hierarchy name in place of the
        // split-out name. This affects both the formatted database name and the schema/entity
        // split below.
        sourceFullEntityName =
            node is ISqlEmbeddedObjectDefinition
            ? ctx.GetImplicitHierarchyName()
            : sourceFullEntityName;

        var bodyDatabaseName = GetDatabaseName(sourceFullEntityName, ctx);

        SplitNameParts(
            sourceFullEntityName,
            out var sourceSchemaName,
            out var sourceEntityName
        );

        // Both values fall back to "N/A" when the split produced no database part. Otherwise the
        // object database is the formatted name from GetDatabaseName.
        var dbNameToUse =
            string.IsNullOrEmpty(sourceDatabaseName)
            ? "N/A"
            : bodyDatabaseName;

        var nameToUse =
            string.IsNullOrEmpty(sourceDatabaseName)
            ? "N/A"
            : sourceDatabaseName;

        SplitNameParts(
            snowflakeFullName,
            out var sfFullEntityName,
            out var snowflakeDatabaseName
        );

        SplitNameParts(
            sfFullEntityName,
            out var snowflakeSchemaName,
            out var snowflakeEntityName
        );

        var sourceLanguage = ctx.SourceLanguage;

        // The deployment order in the identity is this topological level converted to a string.
        var topologicalInfo = dependencyGraph
            .GetTopologicalLevel(AssessmentDecorations.GetCodeUnitTopologicalLevelKey(node, ctx.ItemInstance));

        // When the name has no schema part, the code unit's database decoration fills it. The
        // target side takes the renamed database if a rename exists and it is still empty, or else
        // the database as is.
        if (string.IsNullOrEmpty(sourceSchemaName))
        {
            var sourceDatabase = AssessmentDecorations.GetCodeUnitDatabase(node, ctx.ItemInstance);
            if (!string.IsNullOrEmpty(sourceDatabase))
            {
                sourceSchemaName = sourceDatabase;
                if (string.IsNullOrEmpty(snowflakeSchemaName)
                    && ctx as ToSnowContext is ToSnowContext snowContext
                    && RenamingUtils.GetTargetName(sourceDatabase, snowContext, out var dbRenameInfo))
                {
                    snowflakeSchemaName = dbRenameInfo.NewName;
                }
                else if (string.IsNullOrEmpty(snowflakeSchemaName))
                {
                    snowflakeSchemaName = sourceDatabase;
                }
            }
        }

        // Fields are filled from differently named locals: SourceDatabase gets sourceSchemaName,
        // SourceSchema gets sourceEntityName, and SourceName and Name both get nameToUse. The
        // Snowflake fields follow the same one-step shift.
        return new CodeUnitIdentity
        {
            SourceDatabase = sourceSchemaName,
            SourceSchema = sourceEntityName,
            SourceName = nameToUse,
            SnowflakeDatabase = snowflakeSchemaName,
            SnowflakeSchema = snowflakeEntityName,
            SnowflakeName = snowflakeDatabaseName,
            Category = category,
            Type = codeUnitInformationResolver.GetTopLevelObjectType(node, ctx),
            CodeUnitCategory = codeUnitInformationResolver.GetCodeUnitCategory(node, ctx.ItemInstance),
            DeploymentOrder = topologicalInfo.ToString(),
            CodeUnitType = codeUnitType,
            ParentCategory = ctx.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.Category ?? string.Empty,
            ParentID = ctx.CodeUnitInformationHierarchy.GetCurrentCodeUnit()?.Id ?? string.Empty,
            Name = nameToUse,
            ObjectDb = dbNameToUse,
            SourceLanguage = sourceLanguage,
        };
    }

    protected bool IsEmbeddedQueryFile(string fileName, out string queryType)
    {
        // Matching is a case-insensitive substring test on the whole file name or path. Power BI
        // is checked first, so a path containing both folder names is typed as a Power BI query.
        if (fileName.Contains(PowerBiSqlQueriesFolder, StringComparison.OrdinalIgnoreCase))
        {
            queryType = PowerBiQueryType;
            return true;
        }

        if (fileName.Contains(SsisExtractedSqlScriptsFolder, StringComparison.OrdinalIgnoreCase))
        {
            queryType = SsisQueryType;
            return true;
        }

        queryType = string.Empty;
        return false;
    }

    /// <summary>
    /// Virtual so that dialects can split on a different separator. The returned index is passed to
    /// NameManipulationUtils.GetNameParts for every split in CreateCodeUnitIdentity.
    /// </summary>
    protected virtual int FindLastNameSeparator(string fullName) => fullName.LastIndexOf('.');

    private void SplitNameParts(string fullName, out string leftName, out string rightName)
    {
        NameManipulationUtils.GetNameParts(fullName, out leftName, out rightName, lastSeparatorIndex: FindLastNameSeparator(fullName));
    }

    /// <summary>
    /// Formatting with "{0}" routes the value through QualifiedNameFormatter.Format, so strings are
    /// padded to the full hierarchy.
    /// </summary>
    protected virtual string GetDatabaseName(string objectDbName, ISnowReportContext ctx) =>
        string.Format(NameFormatter, "{0}", objectDbName);

    private bool IsCodeUnitCategoryEmpty(ICompound node, ISnowReportContext ctx)
    {
        // Nodes that are not ISqlCodeUnit are never treated as empty. An ISqlCodeUnit is empty
        // only when both its own category and the decorated category are missing.
        return node is ISqlCodeUnit codeUnit
            && string.IsNullOrEmpty(codeUnit.CodeUnitCategory)
            && string.IsNullOrEmpty(AssessmentDecorations.GetCodeUnitCategory(codeUnit, ctx.ItemInstance));
    }

    /// <summary>
    /// Formats object database names for string.Format. A string with fewer dot-separated parts
    /// than the hierarchy has levels gets placeholder levels added in front. Any other argument is
    /// formatted with its ToString.
    /// </summary>
    protected class QualifiedNameFormatter : IFormatProvider, ICustomFormatter
    {
        protected const string DOT = ".";

        public object? GetFormat(Type formatType)
        {
            // Returning itself only for ICustomFormatter is what makes string.Format call Format
            // below.
            if (formatType != typeof(ICustomFormatter)) return null;
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is string objectDBName)
                return HandleStringFormat(objectDBName, format);

            try
            {
                return HandleOtherFormats(arg);
            }
            catch (FormatException fe)
            {
                // Wrapping the exception keeps the original as the inner exception and names the
                // argument's runtime type.
                throw new FormatException($"Format cannot be applied for '{arg.GetType()}' type.", fe);
            }
        }

        /// <summary>
        /// Each access builds a new list, so changes made by callers never alter the placeholders.
        /// </summary>
        protected 
        virtual List<string> DbmsObjectHierarchy => new() {
            "<NoDB>", "<NoSchema>"
        };

        protected virtual string GetFormattedObjectDBName(List<string> objectDBNames, string format)
        {
            // Example: "sales" splits into one part, so one level is missing. GetRange(0, 1)
            // yields ["<NoDB>"], which is inserted in front, giving "<NoDB>.sales". The format
            // string is not used here.
            var missingHierachyLevelCount = DbmsObjectHierarchy.Count - objectDBNames.Count;
            objectDBNames.InsertRange(0, DbmsObjectHierarchy.GetRange(0, missingHierachyLevelCount));
            return string.Join(DOT, objectDBNames);
        }

        protected internal QualifiedNameFormatter()
        { }

        private string HandleStringFormat(string objectDBName, string format)
        {
            // A null or empty name becomes "<NoDB>.<NoSchema>".
            if (string.IsNullOrEmpty(objectDBName))
                return string.Join(DOT, DbmsObjectHierarchy);

            var objectDBNames = new List<string>(objectDBName.Split('.'));

            // Names that already have at least as many parts as the hierarchy, such as "db.schema"
            // or "a.b.c", are returned unchanged.
            if (objectDBNames.Count >= DbmsObjectHierarchy.Count)
                return objectDBName;

            return GetFormattedObjectDBName(objectDBNames, format);
        }

        private string HandleOtherFormats(object arg)
        {
            return arg is null ? string.Empty : $"{arg}";
        }
    }
}
