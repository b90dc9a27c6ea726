/*
 * Translates one SSIS File System Task into Snowflake SQL that works on stage paths instead of
 * local files. CreateTaskSqlStatement first binds any translatable connection-string expressions
 * to varchar locals through ApplyConnectionStringExpressions. It then picks one Generate method
 * from the operation type. Each Generate method builds REMOVE, COPY FILES INTO, marker COPY INTO
 * or destination-exists guard statements with the builders below and wraps them in issue
 * annotations. A path is a literal under the stage placeholder, an "@"-prefixed Land-bound path,
 * or a runtime variable value; a runtime value forces EXECUTE IMMEDIATE of a string concatenated
 * from DynamicPart records. Property expressions left unapplied are then attached to the first
 * statement, or registered in the assessment when there is no statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using SnowFlake.Common.Script.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

/// <summary>
/// The File System Task Translator
/// </summary>
[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
public class SsisFileSystemTaskTranslator : SsisExecutableToSfTaskTranslator<SsisFileSystemTask, IOrchestratorTaskTranslationContext>
{
    /// <summary>
    /// Prefix for paths that are not Land-bound: StagePath puts it before a relative path, and
    /// returns it alone when the path is null.
    /// </summary>
    const string StagePlaceholder = "@<STAGE_PLACEHOLDER>";
    const string CopyInto = "COPY INTO ";
    /// <summary>
    /// The doubled apostrophes are deliberate: this text is joined to already-escaped text inside
    /// an EXECUTE IMMEDIATE body, so they become single quotes when that body runs.
    /// </summary>
    const string FromEmptySelect = "FROM (SELECT ''empty'')";
    /// <summary>
    /// Marker files are written as uncompressed CSV so the file name given in COPY INTO is kept as
    /// is; the overwrite and single clauses are appended after this.
    /// </summary>
    const string CsvFileFormat = "FILE_FORMAT = (TYPE = CSV COMPRESSION = NONE)";
    /// <summary>
    /// The leading space lets this clause and SINGLE be concatenated straight after the file format
    /// clause without a separator.
    /// </summary>
    const string OverwriteTrue = " OVERWRITE = TRUE";
    const string SingleTrue = " SINGLE = TRUE";
    const string Slash = "/";


    /// <summary>
    /// Used only in the dynamic form of COPY FILES; the static form is built through the AST
    /// instead of text.
    /// </summary>
    const string CopyFilesInto = "COPY FILES INTO ";
    const string CopyFilesFrom = " FROM ";

    /// <summary>
    /// Text prefix for a REMOVE whose path is a runtime value, so the statement must be assembled
    /// as a string.
    /// </summary>
    const string Remove = "REMOVE ";
    const string Apostrophe = "'";

    // SSIS FileSystemOperation values.
    const string OperationDeleteFile = "DeleteFile";
    /// <summary>
    /// These strings are matched exactly (case-sensitively) against OperationType in the switch of
    /// CreateTaskSqlStatement.
    /// </summary>
    const string OperationDeleteDirectory = "DeleteDirectory";
    const string OperationDeleteDirectoryContent = "DeleteDirectoryContent";
    const string OperationCopyFile = "CopyFile";
    const string OperationCopyDirectory = "CopyDirectory";
    const string OperationMoveFile = "MoveFile";
    const string OperationMoveDirectory = "MoveDirectory";
    const string OperationRenameFile = "RenameFile";
    const string OperationCreateDirectory = "CreateDirectory";
    const string OperationSetAttributes = "SetAttributes";

    // Names of the local variables, exception and result set used by the generated scripting.
    const string SourcePathLocal = "ssis_source_path";
    /// <summary>
    /// When a connection-string expression translates, its path becomes one of these local names,
    /// and later code treats it as a variable path.
    /// </summary>
    const string DestinationPathLocal = "ssis_destination_path";
    /// <summary>
    /// Name of the exception declared and raised by the destination-exists guard when a listed file
    /// matches the copy target.
    /// </summary>
    const string DestinationExistsException = "ssis_destination_exists";
    /// <summary>
    /// Error number placed in the exception declaration together with a message that names the
    /// task.
    /// </summary>
    const int DestinationExistsExceptionCode = -20001;
    /// <summary>
    /// Holds the full runtime LIST target (destination folder plus source file name) in the
    /// variable-path guard, so the expression is evaluated once and reused.
    /// </summary>
    const string DestinationKeyLocal = "ssis_destination_key";
    /// <summary>
    /// Holds the destination key with its stage prefix removed, and is compared against the names
    /// returned by LIST.
    /// </summary>
    const string DestinationRelativeKeyLocal = "ssis_destination_rel";
    /// <summary>
    /// Result set filled by EXECUTE IMMEDIATE of the LIST command; the guard loops over it using
    /// the row name below.
    /// </summary>
    const string DestinationFilesResultSet = "ssis_destination_files";
    const string DestinationFileRow = "ssis_destination_file";
    /// <summary>
    /// Quoted so the lower-case "name" column of the LIST output is referenced exactly.
    /// </summary>
    const string ListedNameColumn = "\"name\"";
    const string ListOption = "LIST ";
    const string StagePrefixPattern = @"^@[^/]+/?";
    const string DirectoryPrefixPattern = @"^.*/";

    /// <summary>
    /// Created through MEF under the "SsisToDbt" contract; the last two base-constructor arguments
    /// are passed as null.
    /// </summary>
    [ImportingConstructor]
    public SsisFileSystemTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToDbt")]
        Snowflake.SnowConvert.EtlToDbt.Utils.ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService taskVariableWrapperService)
        : base(issueCommentGenerator, createTaskEmitter, taskVariableWrapperService, null, null)
    {
    }

    /// <summary>
    /// Builds the statements for one task. It applies connection-string expressions, runs one
    /// operation branch, attaches property-expression EWIs to the first statement, and finally
    /// prepends any path declarations.
    /// </summary>
    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        SsisFileSystemTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Filled by TryBindPathLocal with one varchar declaration per connection-string expression
        // that translated: source first, then destination.
        var unresolvedPathDeclarations = new List<ISqlStatement>();
        // effectiveData equals the task's own data unless a path was rebound to a local;
        // pathExpressionUnapplied reports an expression that could not be translated.
        var effectiveData = ApplyConnectionStringExpressions(task, context, unresolvedPathDeclarations, out var pathExpressionUnapplied);

        var statements = new List<ISqlStatement>();
        switch (effectiveData.OperationType)
        {
            case OperationDeleteFile:
                statements.AddRange(GenerateDeleteFile(task, effectiveData, context));
                break;
            case OperationDeleteDirectory:
                statements.AddRange(GenerateDeleteDirectory(task, effectiveData, context));
                break;
            case OperationDeleteDirectoryContent:
                statements.AddRange(GenerateDeleteDirectoryContent(task, effectiveData, context));
                break;
            case OperationCopyDirectory:
                statements.AddRange(GenerateCopyDirectory(task, effectiveData, context));
                break;
            case OperationMoveFile:
                statements.AddRange(GenerateMoveFile(task, effectiveData, context));
                break;
            case OperationMoveDirectory:
                statements.AddRange(GenerateMoveDirectory(task, effectiveData, context));
                break;
            case OperationRenameFile:
                statements.AddRange(GenerateRenameFile(task, effectiveData, context));
                break;
            case OperationCreateDirectory:
                statements.AddRange(GenerateCreateDirectory(task, effectiveData, context));
                break;
            case OperationSetAttributes:
                statements.AddRange(GenerateSetAttributes(task, effectiveData, context));
                break;
            // CopyFile has no case of its own, so it and any unrecognised operation string both
            // produce the single-file copy.
            default:
                statements.AddRange(GenerateCopyFile(task, effectiveData, context));
                break;
        }

        // Runs before the declarations are prepended, so EWIs land on the first operation
        // statement and not on a path declaration.
        AddPropertyExpressionEwis(statements, task, context, pathExpressionUnapplied);

        // Declare the path variables bound from SSIS expressions ahead of the task's statements, in one block,
        // so every "ssis_source_path"/"ssis_destination_path" reference resolves.
        if (unresolvedPathDeclarations.Count == 0)
        {
            return statements;
        }

        // With declarations present, the result is a single compound statement, so callers receive
        // one statement instead of several.
        return new[]
        {
            Sf.Stat(
                Sql.CompoundStat(unresolvedPathDeclarations.Concat(statements).ToArray()), semicolon: true
            )
        };
    }

    /// <summary>
    /// Returns the data to translate from, rebuilt when a connection-string expression binds a side
    /// to a local variable.
    /// </summary>
    private SsisFileSystemTaskData ApplyConnectionStringExpressions(
        SsisFileSystemTask task,
        IOrchestratorTaskTranslationContext context,
        List<ISqlStatement> pathDeclarations,
        out bool unappliedExpression)
    {
        var data = task.FileSystemData;
        // Starts from the flag in the task data; TryBindPathLocal can only set it to true, never
        // clear it.
        unappliedExpression = data.HasUnappliedConnectionStringExpression;

        // A connection-string expression that translates becomes a local variable
        // ("ssis_source_path"/"ssis_destination_path") used as the path; one that does not translate
        // still gets an EWI.
        var sourcePath = TryBindPathLocal(data.SourceConnectionStringExpression, SourcePathLocal, task, context, pathDeclarations, ref unappliedExpression);
        var destinationPath = TryBindPathLocal(data.DestinationConnectionStringExpression, DestinationPathLocal, task, context, pathDeclarations, ref unappliedExpression);

        // For each side that was bound, the path becomes the local name and the side is marked as
        // a variable. Its external, Land-bound, rename and folder flags are cleared because the
        // value is now an opaque runtime string. For example, with only the source bound,
        // SourcePath becomes "ssis_source_path", IsSourceVariable becomes true, IsSourceExternal
        // becomes false, and the destination fields stay the same.
        return sourcePath is null && destinationPath is null
            ? data
            : new SsisFileSystemTaskData(
                data.OperationType,
                sourcePath ?? data.SourcePath,
                sourcePath is not null || data.IsSourceVariable,
                destinationPath ?? data.DestinationPath,
                destinationPath is not null || data.IsDestinationVariable,
                data.OverwriteDestFile,
                data.IsSourceExternal && sourcePath is null,
                data.IsDestinationExternal && destinationPath is null,
                data.IsSourceLandBound && sourcePath is null,
                data.IsDestinationLandBound && destinationPath is null,
                data.DestinationRenamesFile && destinationPath is null,
                data.DestinationIsFolder && destinationPath is null,
                null,
                null,
                false);
    }

    /// <summary>
    /// Returns the local variable name when the connection-string expression translated, otherwise null
    /// (after marking the unappliedExpression parameter so the caller registers the EWI).
    /// </summary>
    private static string TryBindPathLocal(
        string expression,
        string localName,
        SsisFileSystemTask task,
        IOrchestratorTaskTranslationContext context,
        List<ISqlStatement> pathDeclarations,
        ref bool unappliedExpression)
    {
        // No expression on this side: the path stays as the data has it and the unapplied flag is
        // left alone.
        if (expression is null)
        {
            return null;
        }

        // The resolver is scoped to the task's full name, so system variables in the expression
        // resolve for this task.
        var translated = SsisExpressionHelper.TranslateControlFlowExpressionOrNull(
            expression,
            context.OrchestrationContext,
            SsisPackageEventHandlerSql.CreateSystemVariableResolver(task.FullName));
        if (translated is null)
        {
            unappliedExpression = true;
            return null;
        }

        // The declaration joins the list shared with the caller; the returned name is what the
        // generated SQL refers to.
        pathDeclarations.Add(CreateVarcharLet(localName, translated));
        return localName;
    }

    /// <summary>
    /// Emits an inline declaration of the varchar variable "name" assigned from value.
    /// </summary>
    private static ISqlStatement CreateVarcharLet(string name, SqlExpr value)
    {
        // Builds the "= value" initializer that the declaration below uses.
        var assignment = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            value);
        SqlLocalVariableDeclare declaration = Sql.LocalVariableDeclare(
            Sql.NameList(new[]
            {
                Sql.SimpleName(name)
            }),
            Sql.DataTypeAttribute(
                Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))),
            assignment);
        // Emitted as a terminated inline declaration, so it can sit directly in the compound block
        // ahead of the task statements.
        return Sql.StatementWithTermination(Sf.InlineDeclaration(declaration));
    }

    /// <summary>
    /// Reports property expressions that the orchestration did not apply, stacking one
    /// SsisPropertyExpressionNotAppliedToOrchestration issue per property name.
    /// </summary>
    private void AddPropertyExpressionEwis(
        List<ISqlStatement> statements,
        SsisFileSystemTask task,
        IOrchestratorTaskTranslationContext context,
        bool unappliedConnectionStringExpression)
    {
        // Keeps only the keys for which IsAppliedPropertyExpression returns false for that key and
        // value.
        var propertyNames = task.PropertyExpressions
            .Where(expression => !SsisOrchestratorTask.IsAppliedPropertyExpression(expression.Key, expression.Value))
            .Select(expression => expression.Key)
            .ToList();

        if (unappliedConnectionStringExpression)
        {
            // ConnectionString is put first, so its issue is attached before the others.
            propertyNames.Insert(0, "ConnectionString");
        }

        foreach (var propertyName in propertyNames)
        {
            // There is no statement to annotate, so the issue is recorded only in the assessment
            // for the task.
            if (statements.Count == 0)
            {
                context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, IssueName.SsisPropertyExpressionNotAppliedToOrchestration, propertyName);
                continue;
            }

            // Every issue goes onto statements[0], which is replaced each time by the annotated
            // result, so the issues accumulate on the same first statement.
            statements[0] = AddTaskIssue(
                statements[0],
                IssueName.SsisPropertyExpressionNotAppliedToOrchestration,
                task,
                context,
                propertyName);
        }
    }

    // ---------------- one branch per SSIS operation ----------------

    // SSIS DeleteFile: delete one file. Source = file path.
    private IEnumerable<ISqlStatement> GenerateDeleteFile(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // A file delete adds no trailing slash, so REMOVE targets the exact file path.
        var stmt = BuildRemoveStatement(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, isDirectory: false, task, context);
        stmt = AddStageMappingEwi(stmt, data.IsSourceVariable, data.IsSourceExternal, data.IsSourceLandBound, task, context);
        // The variable-path issue is added only when the source variable is not bound to a ForEach
        // current-file stage path, or when the variable name is null.
        stmt = AddVariableStagePathNorvevex(stmt, IsUnboundVariable(data.SourcePath, data.IsSourceVariable, context), task, context);
        yield return stmt;
    }

    // SSIS DeleteDirectory: delete the folder and everything under it.
    private IEnumerable<ISqlStatement> GenerateDeleteDirectory(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // isDirectory adds a trailing "/" to literal paths, so REMOVE acts on the whole prefix and
        // not on a single file.
        var stmt = BuildRemoveStatement(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, isDirectory: true, task, context);
        stmt = AddStageMappingEwi(stmt, data.IsSourceVariable, data.IsSourceExternal, data.IsSourceLandBound, task, context);
        stmt = AddVariableStagePathNorvevex(stmt, IsUnboundVariable(data.SourcePath, data.IsSourceVariable, context), task, context);
        stmt = AddDirectorySemanticsNorvevex(stmt, task, context);
        yield return stmt;
    }

    // SSIS DeleteDirectoryContent: empty the folder but keep the (empty) folder.
    private IEnumerable<ISqlStatement> GenerateDeleteDirectoryContent(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // The same REMOVE as DeleteDirectory. The folder is then given back its marker, because an
        // empty prefix does not exist in a stage.
        var removeStmt = BuildRemoveStatement(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, isDirectory: true, task, context);
        removeStmt = AddStageMappingEwi(removeStmt, data.IsSourceVariable, data.IsSourceExternal, data.IsSourceLandBound, task, context);
        removeStmt = AddVariableStagePathNorvevex(removeStmt, IsUnboundVariable(data.SourcePath, data.IsSourceVariable, context), task, context);
        removeStmt = AddDirectorySemanticsNorvevex(removeStmt, task, context);
        // Order matters: the marker is written after the REMOVE, so the REMOVE of the same prefix
        // cannot delete it.
        yield return removeStmt;
        // Re-create the emptied folder with a ".keep" marker file.
        yield return BuildCopyIntoPlaceholderStatement(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, ".keep", overwrite: true, task, context);
    }

    // SSIS CopyFile: copy one file. Source/Destination paths.
    private IEnumerable<ISqlStatement> GenerateCopyFile(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // The copy statement is built first, and each helper below may return it wrapped with an
        // extra issue.
        ISqlStatement stmt = BuildCopyFilesStatement(data, task, context, isDirectory: false);
        // Of all the operations, only CopyFile flags connection managers that point outside the
        // stage mapping.
        stmt = AddExternalConnectionManagerEwi(stmt, data, task, context);
        stmt = AddCopyFilesDestinationBehaviorEwi(stmt, data, task, context);
        // Land-bound paths need both sides to be Land-bound to skip the unresolved-connection
        // issue, while a single variable or external side is enough.
        stmt = AddStageMappingEwi(
            stmt,
            data.IsSourceVariable || data.IsDestinationVariable,
            data.IsSourceExternal || data.IsDestinationExternal,
            data.IsSourceLandBound && data.IsDestinationLandBound,
            task,
            context);
        stmt = AddVariableStagePathNorvevex(stmt, HasUnboundVariablePath(data, context), task, context);
        // The guard is null when OverwriteDestFile is set. Otherwise it is emitted ahead of the
        // copy, so its RAISE stops the task before any file is copied.
        var destinationExistsGuard = BuildDestinationExistsGuard(data, task, context, renames: false);
        if (destinationExistsGuard is not null)
        {
            yield return destinationExistsGuard;
        }

        yield return stmt;
    }

    // SSIS CopyDirectory: copy the source folder's files (at top level) into the destination folder.
    private IEnumerable<ISqlStatement> GenerateCopyDirectory(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // Directory copies get no existence guard; when overwrite is off they are flagged with the
        // overwrite-not-supported issue instead.
        var stmt = BuildCopyFilesStatement(data, task, context, isDirectory: true);
        stmt = AddOverwriteNotSupportedEwi(stmt, data, task, context);
        stmt = AddStageMappingEwi(
            stmt,
            data.IsSourceVariable || data.IsDestinationVariable,
            data.IsSourceExternal || data.IsDestinationExternal,
            data.IsSourceLandBound && data.IsDestinationLandBound,
            task,
            context);
        stmt = AddVariableStagePathNorvevex(stmt, HasUnboundVariablePath(data, context), task, context);
        yield return stmt;
    }

    // SSIS MoveFile: move one file = copy to destination, then delete the source (COPY then REMOVE; there is no native MOVE).
    private IEnumerable<ISqlStatement> GenerateMoveFile(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // A move is a copy followed by a REMOVE of the source. Only the copy carries issues, and
        // the copy happens before the delete so the source is kept if the copy fails.
        ISqlStatement copyStmt = BuildCopyFilesStatement(data, task, context, isDirectory: false);
        copyStmt = AddCopyFilesDestinationBehaviorEwi(copyStmt, data, task, context);
        copyStmt = AddStageMappingEwi(
            copyStmt,
            data.IsSourceVariable || data.IsDestinationVariable,
            data.IsSourceExternal || data.IsDestinationExternal,
            data.IsSourceLandBound && data.IsDestinationLandBound,
            task,
            context);
        copyStmt = AddVariableStagePathNorvevex(copyStmt, HasUnboundVariablePath(data, context), task, context);
        // renames is false, so the guard looks for the source file name under the destination
        // folder.
        var destinationExistsGuard = BuildDestinationExistsGuard(data, task, context, renames: false);
        if (destinationExistsGuard is not null)
        {
            yield return destinationExistsGuard;
        }

        yield return copyStmt;
        // The source REMOVE is emitted without any issues; the copy above already carries them.
        yield return BuildRemoveStatement(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, isDirectory: false, task, context);
    }

    // SSIS MoveDirectory: move the source folder's files into the destination folder.
    private IEnumerable<ISqlStatement> GenerateMoveDirectory(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // Same copy as CopyDirectory, plus the directory-semantics issue, since the REMOVE below
        // deletes the whole source prefix.
        var copyStmt = BuildCopyFilesStatement(data, task, context, isDirectory: true);
        copyStmt = AddOverwriteNotSupportedEwi(copyStmt, data, task, context);
        copyStmt = AddStageMappingEwi(
            copyStmt,
            data.IsSourceVariable || data.IsDestinationVariable,
            data.IsSourceExternal || data.IsDestinationExternal,
            data.IsSourceLandBound && data.IsDestinationLandBound,
            task,
            context);
        copyStmt = AddVariableStagePathNorvevex(copyStmt, HasUnboundVariablePath(data, context), task, context);
        copyStmt = AddDirectorySemanticsNorvevex(copyStmt, task, context);
        yield return copyStmt;
        // isDirectory is true, so the REMOVE takes the source folder prefix with a trailing slash.
        yield return BuildRemoveStatement(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, isDirectory: true, task, context);
    }

    // SSIS RenameFile: copy the file under its destination name, then remove the old file.
    private IEnumerable<ISqlStatement> GenerateRenameFile(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // CopiesIntoFolder is false for RenameFile, so the destination keeps its own file name and
        // the target-name issue depends only on Land-bound data.
        var copyStmt = BuildCopyFilesStatement(data, task, context, isDirectory: false);
        copyStmt = AddCopyFilesDestinationBehaviorEwi(copyStmt, data, task, context);
        copyStmt = AddStageMappingEwi(
            copyStmt,
            data.IsSourceVariable || data.IsDestinationVariable,
            data.IsSourceExternal || data.IsDestinationExternal,
            data.IsSourceLandBound && data.IsDestinationLandBound,
            task,
            context);
        copyStmt = AddVariableStagePathNorvevex(copyStmt, HasUnboundVariablePath(data, context), task, context);
        // With renames set, a destination that is not Land-bound is checked as it stands, without
        // appending the source file name.
        var destinationExistsGuard = BuildDestinationExistsGuard(data, task, context, renames: true);
        if (destinationExistsGuard is not null)
        {
            yield return destinationExistsGuard;
        }

        yield return copyStmt;
        yield return BuildRemoveStatement(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, isDirectory: false, task, context);
    }

    // SSIS CreateDirectory: a directory is implicit in a Snowflake stage, so create the folder
    // by writing a marker file under it (a prefix cannot be created on its own).
    private IEnumerable<ISqlStatement> GenerateCreateDirectory(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // The folder path comes from SourcePath, and OverwriteDestFile decides whether the marker
        // is written with OVERWRITE = TRUE.
        var stmt = BuildCopyIntoPlaceholderStatement(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, ".dummy", overwrite: data.OverwriteDestFile, task, context);
        stmt = AddCreateDirectorySemanticsNorvevex(stmt, task, context);
        // The raw IsSourceVariable flag is passed here, so any variable folder gets the issue,
        // including one bound to a ForEach stage path.
        stmt = AddVariableStagePathNorvevex(stmt, data.IsSourceVariable, task, context);
        yield return stmt;
    }

    // SSIS SetAttributes: file attributes have no cross-platform equivalent, so this is a documented no-op.
    private IEnumerable<ISqlStatement> GenerateSetAttributes(
        SsisFileSystemTask task,
        SsisFileSystemTaskData data,
        IOrchestratorTaskTranslationContext context)
    {
        // No SQL is produced; an empty statement carries comments that record the operation and,
        // when present, the source path.
        var stmt = Sf.EmptyQuery()
            .AddCommentInPosition(Zenletia.Common.AST.CommentPos.Before, $"-- TaskOperationType=\"{data.OperationType}\"", Sql, null)!;
        // With a null source path, only the operation comment is written.
        if (data.SourcePath is not null)
        {
            stmt = stmt.AddCommentInPosition(Zenletia.Common.AST.CommentPos.Before, $"-- TaskSourcePath=\"{data.SourcePath}\"", Sql, null)!;
            stmt = stmt.AddCommentInPosition(Zenletia.Common.AST.CommentPos.Before, $"-- TaskIsSourceVariable=\"{data.IsSourceVariable}\"", Sql, null)!;
        }

        // Two issues are stacked: the operation is unsupported, and no stage mapping was resolved.
        ISqlStatement result = AddTaskIssue(Sf.Stat(stmt, semicolon: true), IssueName.SsisFileSystemOperationNotSupported, task, context);
        yield return AddTaskIssue(result, IssueName.SsisFileSystemConnectionManagerUnresolved, task, context);
    }

    // ---------------- statement builders ----------------

    /// <summary>SQL path text of a file stage for a literal path; a Land-bound path is prefixed with "@".</summary>
    private static string StagePath(string path, string slash = "", bool isLandBound = false)
    {
        // A null path maps to the bare placeholder, with no suffix.
        if (path is null)
        {
            return StagePlaceholder;
        }

        // Not Land-bound: "in/a.csv" becomes "@<STAGE_PLACEHOLDER>/in/a.csv", and folder "in" with
        // suffix "/" becomes "@<STAGE_PLACEHOLDER>/in/".
        if (!isLandBound)
        {
            return StagePlaceholder + Slash + path + slash;
        }

        // Land-bound: "land/in" with suffix "/" becomes "@land/in/", while "land/in/" stays
        // "@land/in/" because the suffix is not added twice.
        var connectionManagerPath = "@" + path;
        return slash.Length > 0 && !connectionManagerPath.EndsWith(slash, StringComparison.Ordinal)
            ? connectionManagerPath + slash
            : connectionManagerPath;
    }

    /// <summary>REMOVE operand: a Land-bound child path, or the "@<STAGE_PLACEHOLDER>/..." placeholder.</summary>
    private ISqlStatement BuildRemoveStatement(
        string path, bool isVariable, bool isLandBound, bool isDirectory, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // A folder REMOVE ends in "/", so it matches everything under the prefix.
        var suffix = isDirectory ? Slash : string.Empty;
        // A variable bound to a ForEach current-file stage path is removed through a dynamic
        // statement, and the folder suffix is not applied in this branch.
        if (isVariable &&
            TryGetCurrentFileStagePath(path, context) is { } currentFileStagePath)
        {
            return EmitDynamicStatement(
            [
                new StatementText(Remove),
                currentFileStagePath
            ]);
        }

        // Other paths use a static REMOVE; a variable that is not bound is referenced directly as
        // an expression.
        var pathExpr = GetPathExpression(path, isVariable, isLandBound, task, context, suffix);
        return Sf.Stat(Sf.RemoveStage(pathExpr), semicolon: true);
    }

    /// <summary>COPY FILES INTO destination FROM source; a variable path makes it a dynamic statement.</summary>
    private ISqlStatement BuildCopyFilesStatement(
        SsisFileSystemTaskData data, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context, bool isDirectory)
    {
        // The source gets "/" for directory copies; the destination suffix depends on the folder
        // rules in DestinationSuffix.
        var suffix = isDirectory ? Slash : string.Empty;
        var destSuffix = DestinationSuffix(data, isDirectory);
        // With two literal paths, no runtime value is involved, so COPY FILES is emitted as
        // ordinary SQL.
        if (!data.IsSourceVariable && !data.IsDestinationVariable)
        {
            var sourceExpr = GetPathExpression(data.SourcePath, isVariable: false, data.IsSourceLandBound, task, context, suffix);
            var destExpr = GetPathExpression(data.DestinationPath, isVariable: false, data.IsDestinationLandBound, task, context, destSuffix);
            return Sf.Stat(Sf.CopyFilesInto(destExpr, sourceExpr), semicolon: true);
        }

        // A variable source is used as its runtime value with no slash added, even for a directory
        // copy.
        var runtimeSourceSuffix = suffix;
        if (data.IsSourceVariable)
        {
            runtimeSourceSuffix = string.Empty;
        }

        // Produces "COPY FILES INTO " + destination + " FROM " + source. For example, a literal
        // folder "out" and a variable source give "COPY FILES INTO '@<STAGE_PLACEHOLDER>/out/'
        // FROM '" || REPLACE(value) || "'".
        return EmitDynamicStatement(
        [
            new StatementText(CopyFilesInto),
            GetDynamicPathOperand(data.DestinationPath, data.IsDestinationVariable, data.IsDestinationLandBound, task, context, destSuffix),
            new StatementText(CopyFilesFrom),
            GetDynamicPathOperand(data.SourcePath, data.IsSourceVariable, data.IsSourceLandBound, task, context, runtimeSourceSuffix)
        ]);
    }

    /// <summary>
    /// Decides whether the destination needs a trailing "/".
    /// </summary>
    private static string DestinationSuffix(SsisFileSystemTaskData data, bool isDirectory)
    {
        var copiesIntoFolder = CopiesIntoFolder(data);

        // For directory copies the rule differs: a literal destination is always treated as a
        // folder, and a variable one never.
        if (isDirectory)
        {
            copiesIntoFolder = !data.IsDestinationVariable;
        }

        // A slash is added only when it is missing: "out" gets "/", "out/" gets "", and a null
        // path gets "/".
        return copiesIntoFolder && data.DestinationPath?.EndsWith(Slash, StringComparison.OrdinalIgnoreCase) != true
            ? Slash
            : string.Empty;
    }

    private static bool CopiesIntoFolder(SsisFileSystemTaskData data)
    {
        // A rename never counts as copying into a folder, because its destination names the new
        // file.
        return data.DestinationIsFolder && !string.Equals(data.OperationType, OperationRenameFile, StringComparison.OrdinalIgnoreCase);
    }

    private ISqlStatement BuildDestinationExistsGuard(
        SsisFileSystemTaskData data,
        SsisFileSystemTask task,
        IOrchestratorTaskTranslationContext context,
        bool renames)
    {
        // With overwrite allowed there is nothing to check, so callers skip the guard.
        if (data.OverwriteDestFile)
        {
            return null;
        }

        // Only a rename to a destination that is not Land-bound uses the destination key as it
        // stands; all other cases append the source file name to the destination.
        var copiesIntoFolder = renames
            ? !data.IsDestinationLandBound
            : false;
        var destinationSuffix = DestinationSuffix(data, false);
        var guardStatements = new List<ISqlStatement>();
        SqlExpr destinationKey;
        SqlExpr relativeDestinationKey;
        SqlExpr relativeDestinationSuffix;

        // Literal case: destination "out" (a folder) and source "in/a.csv" give the full path
        // "@<STAGE_PLACEHOLDER>/out/a.csv", the relative key "out/a.csv" and the suffix
        // "/out/a.csv".
        if (!data.IsSourceVariable && !data.IsDestinationVariable)
        {
            var destinationFullPath = StagePath(data.DestinationPath, destinationSuffix, data.IsDestinationLandBound);
            if (!copiesIntoFolder)
            {
                destinationFullPath += FileNameOf(StagePath(data.SourcePath, "", data.IsSourceLandBound));
            }

            var relativeDestinationPath = Regex.Replace(destinationFullPath, StagePrefixPattern, string.Empty);
            // Escaped twice: the inner escaping is for the quotes around the path inside LIST, and
            // the outer escaping is because the whole command is itself a string literal run by
            // EXECUTE IMMEDIATE.
            destinationKey = Sql.LiteralExpr(
                Sql.Literal(EscapeLiteral($"{ListOption}'{EscapeLiteral(destinationFullPath)}'")));
            relativeDestinationKey = Sql.LiteralExpr(Sql.Literal(EscapeLiteral(relativeDestinationPath)));
            relativeDestinationSuffix = Sql.LiteralExpr(Sql.Literal(EscapeLiteral(Slash + relativeDestinationPath)));
        }
        else
        {
            // Runtime case: the same keys are built as SQL expressions, because at least one path
            // is known only when the statement runs.
            var destinationRuntimePath = GetRuntimePathOperand(
                data.DestinationPath,
                data.IsDestinationVariable,
                data.IsDestinationLandBound,
                task,
                context,
                destinationSuffix);
            var destinationFullKey = destinationRuntimePath;
            if (!copiesIntoFolder)
            {
                destinationFullKey = Sql.Concatenation(
                    destinationRuntimePath,
                    GetRuntimeFileName(
                        data.SourcePath,
                        data.IsSourceVariable,
                        data.IsSourceLandBound,
                        task,
                        context));
            }

            var destinationFileNameKey = Sql.SingleNameExpr(":" + DestinationKeyLocal);
            var destinationSuffixKey = Sql.SingleNameExpr(":" + DestinationRelativeKeyLocal);
            // Stored in locals so the concatenated key is evaluated once and then shared by the
            // REGEXP_REPLACE and the LIST command.
            guardStatements.Add(CreateVarcharLet(DestinationKeyLocal, destinationFullKey));
            guardStatements.Add(CreateVarcharLet(
                DestinationRelativeKeyLocal,
                RegexpReplace(destinationFileNameKey, StagePrefixPattern)));
            // Builds "LIST '" || REPLACE(key) || "'", doubling the apostrophes in the runtime
            // value so it stays inside the quoted path.
            destinationKey = Sql.Concatenation(
                Sql.Concatenation(
                    Sql.LiteralExpr(Sql.Literal(EscapeLiteral($"{ListOption}'"))),
                    EscapeRuntimeLiteral(destinationFileNameKey)),
                Sql.LiteralExpr(Sql.Literal(EscapeLiteral("'"))));
            relativeDestinationKey = destinationSuffixKey;
            relativeDestinationSuffix = Sql.Concatenation(
                Sql.LiteralExpr(Sql.Literal(EscapeLiteral("/"))),
                destinationSuffixKey);
        }

        // The result set is filled from the dynamic LIST, so it holds the stage files found under
        // the destination key.
        var declareResultSet = Sf.ResultsetDeclaration(
            Sql.SimpleName(DestinationFilesResultSet),
            Sf.ColonAssign(),
            Sql.NestedQuery(
                Sql.Execute(
                    Sql.ExecuteImmediate(),
                    Sql.ExecuteBodyExpr(destinationKey))));

        guardStatements.Add(Sf.Stat(Sf.InlineDeclaration(declareResultSet), semicolon: true));

        // Each row's name is compared against the relative destination.
        var name = Sql.SingleNameExpr($"{DestinationFileRow}.{ListedNameColumn}");
        SqlExpr matchesDestination = Sql.Eql(name, relativeDestinationKey);
        // ENDSWITH against "/" plus the relative key also matches a listed name that has extra
        // leading segments, e.g. "stage/out/a.csv" matches the suffix "/out/a.csv".
        matchesDestination = Sql.Or(
            matchesDestination,
            Sql.FunctionExpr(
                Sql.SingleNameExpr("ENDSWITH"),
                Sql.ArgumentList(
                    Sql.Argument(name),
                    Sql.Argument(relativeDestinationSuffix))));

        var guardCondition = matchesDestination;

        // Raises the declared exception, which ends the block before the copy statement that
        // follows the guard.
        var raiseStatement = Sf.Stat(Sql.Raise(
            new ISqlRaiseOption[]
            {
                Sql.SingleNameExpr(DestinationExistsException)
            }), semicolon: true);

        var ifExists = Sql.StatementWithTermination(Sql.IfStatement(
            Sql.ParenthesizedBooleanValueExpression(guardCondition),
            new[]
            {
                raiseStatement
            }), semicolon: true);

        // Produces FOR row IN result set DO IF (match) THEN RAISE, so the first matching listed
        // file stops the task.
        var table = Sql.ForStatement(
            AsInKeyword.In,
            Sf.ForCursorBody(Sql.SimpleName(DestinationFilesResultSet)),
            Sql.ForDoLoopBody(new ISqlStatement[]
            {
                ifExists
            }, true),
            Sql.NameList(new[]
            {
                Sql.SimpleName(DestinationFileRow)
            })
        );

        guardStatements.Add(Sf.Stat(table, semicolon: true));

        // The exception declaration pairs the fixed error number with a message naming the task,
        // with the message escaped as a literal.
        var declaration = Sf.ExceptionDeclaration(
            Sql.SimpleName(DestinationExistsException),
            Sf.ExceptionData(
                Sql.Literal(DestinationExistsExceptionCode),
                Sql.Literal(EscapeLiteral(
                    $"File System Task '{task.Name}' failed: the destination file already exists."))));

        var varDeclaration = Sql.DeclareStatement(
            true,
            Sql.DeclarationItemList(
                new[]
                {
                    Sql.DeclarationItemWithSemiColon(declaration)
                }));

        // The guard is a compound block whose DECLARE section holds the exception. It is marked as
        // an approximation of the SSIS exists check.
        return AddTaskIssue(
            Sf.Stat(Sf.CompoundStat(varDeclaration, guardStatements.ToArray()), semicolon: true),
            IssueName.SsisFileSystemDestinationExistsGuardApproximation,
            task,
            context);
    }

    /// <summary>Unquoted runtime path expression: a generated stage literal, or a translated SSIS variable.</summary>
    private SqlExpr GetRuntimePathOperand(
        string path, bool isVariable, bool isLandBound, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context, string suffix)
    {
        // A literal path becomes the string content of its stage path. It is left unquoted so it
        // can be concatenated into other runtime expressions.
        if (!isVariable)
        {
            return Sql.LiteralExpr(Sql.Literal(EscapeLiteral(StagePath(path, suffix, isLandBound))));
        }

        // A ForEach current-file local takes priority; otherwise the SSIS variable reference is
        // translated.
        var expression = TryGetCurrentFileStagePath(path, context)?.Value
            ?? GetExpressionForVariableReference(path, task, context);
        if (suffix.Length == 0)
        {
            return expression;
        }

        // RTRIM(expr, suffix) || suffix leaves exactly one trailing suffix: "out//" and "out" both
        // become "out/".
        return Sql.Concatenation(
            Sql.FunctionExpr(
                Sql.SingleNameExpr("RTRIM"),
                Sql.ArgumentList(
                    Sql.Argument(expression),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(suffix))))),
            Sql.LiteralExpr(Sql.Literal(suffix)));
    }

    /// <summary>Unquoted file name of the source path; a runtime path is cut with REGEXP_REPLACE.</summary>
    private SqlExpr GetRuntimeFileName(
        string path, bool isVariable, bool isLandBound, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // For a literal path the file name is worked out now, e.g. "in/a.csv" gives "a.csv".
        if (!isVariable)
        {
            return Sql.LiteralExpr(Sql.Literal(EscapeLiteral(FileNameOf(StagePath(path, "", isLandBound)))));
        }

        var sourcePath = GetRuntimePathOperand(path, isVariable, isLandBound, task, context, string.Empty);
        // For a runtime path, REGEXP_REPLACE removes everything up to the last slash when the
        // statement runs.
        return RegexpReplace(sourcePath, DirectoryPrefixPattern);
    }

    private static string FileNameOf(string stagePath)
    {
        // With no slash, the whole string is taken as the file name.
        var slashIndex = stagePath.LastIndexOf('/');
        return slashIndex < 0 ? stagePath : stagePath.Substring(slashIndex + 1);
    }

    private static SqlExpr RegexpReplace(SqlExpr value, string pattern)
    {
        // Emits REGEXP_REPLACE(value, pattern, ''), so each match of the pattern is deleted.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("REGEXP_REPLACE"),
            Sql.ArgumentList(
                Sql.Argument(value),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(pattern))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(string.Empty)))));
    }

    private DynamicPart GetDynamicPathOperand(
        string path,
        bool isVariable,
        bool isLandBound,
        SsisFileSystemTask task,
        IOrchestratorTaskTranslationContext context,
        string suffix)
    {
        // A variable becomes a runtime operand to be quoted and escaped later; a literal is quoted
        // right away as text.
        return isVariable
            ? new RuntimeStagePath(GetRuntimePathOperand(path, isVariable, isLandBound, task, context, suffix))
            : new QuotedStagePath(StagePath(path, suffix, isLandBound));
    }

    private static RuntimeStagePath TryGetCurrentFileStagePath(string variable, IOrchestratorTaskTranslationContext context)
    {
        // Looks the variable up in the ForEach current-file map; a null orchestration context or a
        // missing entry gives null.
        return context.OrchestrationContext?.ForEachCurrentFileStagePaths.TryGetValue(variable, out var local) == true
            ? new RuntimeStagePath(Sql.SingleNameExpr(local))
            : null;
    }

    private static bool HasUnboundVariablePath(SsisFileSystemTaskData data, IOrchestratorTaskTranslationContext context)
    {
        // True when either side is a variable that has no ForEach stage binding.
        return IsUnboundVariable(data.SourcePath, data.IsSourceVariable, context)
            || IsUnboundVariable(data.DestinationPath, data.IsDestinationVariable, context);
    }

    private static bool IsUnboundVariable(string path, bool isVariable, IOrchestratorTaskTranslationContext context)
    {
        // A variable path that is null counts as unbound; literal paths never do.
        return isVariable && (path is null || TryGetCurrentFileStagePath(path, context) is null);
    }

    /// <summary>
    /// Interleaves SQL text with operands. String-literal paths cannot contain SSIS runtime values,
    /// so this intentionally executes the concatenated SQL string instead.
    /// </summary>
    private static ISqlStatement EmitDynamicStatement(IReadOnlyList<DynamicPart> parts)
    {
        // Text accumulates in the buffer until a runtime part flushes it, so operands alternate
        // between literal text chunks and runtime expressions.
        var operands = new List<SqlExpr>();
        var text = new StringBuilder();
        foreach (var part in parts)
        {
            part.AppendTo(text, operands);
        }

        // Flushes the text left after the last runtime part, such as a closing quote.
        if (text.Length > 0)
        {
            operands.Add(Sql.LiteralExpr(Sql.Literal(EscapeLiteral(text.ToString()))));
        }

        // For example, "REMOVE " plus a runtime path gives the operands "REMOVE '", REPLACE(x) and
        // "'", which are concatenated into the EXECUTE IMMEDIATE body.
        return EmitExecuteImmediateConcatStatement(operands.ToArray());
    }

    /// <summary>
    /// One piece of a dynamic statement; AppendTo either adds text to the buffer or moves it out
    /// into operands.
    /// </summary>
    private abstract record DynamicPart
    {
        public abstract void AppendTo(StringBuilder text, List<SqlExpr> operands);
    }

    private sealed record StatementText(string Text) : DynamicPart
    {
        public override void AppendTo(StringBuilder text, List<SqlExpr> operands)
        {
            // Plain SQL text is added to the current literal chunk.
            text.Append(Text);
        }
    }

    private sealed record QuotedStagePath(string Path) : DynamicPart
    {
        public override void AppendTo(StringBuilder text, List<SqlExpr> operands)
        {
            // The path is escaped and wrapped in quotes inside the text, so it needs no runtime
            // operand.
            text.Append("'").Append(EscapeLiteral(Path)).Append("'");
        }
    }

    private sealed record RuntimeStagePath(SqlExpr Value) : DynamicPart
    {
        public override void AppendTo(StringBuilder text, List<SqlExpr> operands)
        {
            // The opening quote ends the current chunk, which is flushed; the escaped runtime
            // value is added; then the closing quote starts the next chunk.
            text.Append("'");
            operands.Add(Sql.LiteralExpr(Sql.Literal(EscapeLiteral(text.ToString()))));
            text.Clear();
            operands.Add(EscapeRuntimeLiteral(Value));
            text.Append("'");
        }
    }

    private static SqlExpr EscapeRuntimeLiteral(SqlExpr value)
    {
        // Emits REPLACE(value, "'", "''") so a runtime path cannot end the quoted path early. The
        // quote arguments are themselves escaped for the generated literal.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("REPLACE"),
            Sql.ArgumentList(
                Sql.Argument(value),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(EscapeLiteral("'")))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(EscapeLiteral("''"))))));
    }

    /// <summary>Escapes SQL literal content only; caller-owned placeholders and syntax stay literal.</summary>
    private static string EscapeLiteral(string value)
    {
        return SsisForEachFileEnumeratorUtils.EscapeSqlStringLiteralContent(value);
    }

    /// <summary>
    /// Writes a marker file into the folder: COPY INTO &lt;folder&gt;/&lt;placeholder&gt; FROM (SELECT 'empty').
    /// A variable folder is emitted as an EXECUTE IMMEDIATE concatenation so the runtime path expression is
    /// rendered inline.
    /// </summary>
    private ISqlStatement BuildCopyIntoPlaceholderStatement(string path, bool isVariable, bool isLandBound, string placeholder, bool overwrite, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // For example, with overwrite on, the clause becomes "FILE_FORMAT = (TYPE = CSV
        // COMPRESSION = NONE) OVERWRITE = TRUE SINGLE = TRUE".
        var overwriteClause = overwrite ? OverwriteTrue : string.Empty;
        var fileFormatClause = CsvFileFormat + overwriteClause + SingleTrue;
        if (isVariable)
        {
            // For a variable folder the runtime value is placed between "COPY INTO " and the
            // marker clause, quoted together with the marker name and with its apostrophes doubled.
            var placeholderPath = EscapeLiteral(Slash + placeholder + Apostrophe) + " " + FromEmptySelect + " " + fileFormatClause;
            // ":" + path is passed as the fallback expression; the returned flag is discarded and
            // only the resulting expression is used.
            TryResolveSystemVariable(path, task, context, Sql.SingleNameExpr(":" + path), out var pathExpr, out _);
            // Concatenates "COPY INTO '", the escaped runtime folder, and "/marker' FROM (SELECT
            // 'empty') ..." into the EXECUTE IMMEDIATE body.
            return EmitExecuteImmediateConcatStatement(new[]
            {
                Sql.LiteralExpr(Sql.Literal(EscapeLiteral(CopyInto + Apostrophe))),
                EscapeRuntimeLiteral(pathExpr),
                Sql.LiteralExpr(Sql.Literal(placeholderPath))
            });
        }

        // No suffix is passed, and the trailing slash is trimmed, so exactly one "/" separates
        // folder and marker: "in" gives "@<STAGE_PLACEHOLDER>/in/.dummy", and "land/in/"
        // (Land-bound) gives "@land/in/.dummy".
        var stage = StagePath(path, isLandBound: isLandBound).TrimEnd('/');
        // The path is escaped once for its own quotes and again because the whole command is a
        // literal, matching the pre-escaped FromEmptySelect.
        return EmitExecuteImmediateLiteralStatement(
            $"{CopyInto}{EscapeLiteral(Apostrophe + EscapeLiteral(stage + Slash + placeholder) + Apostrophe)} {FromEmptySelect} {fileFormatClause}");
    }

    /// <summary>Path expression: the stage path literal, or the expression of the referenced variable.</summary>
    private SqlExpr GetPathExpression(
        string path,
        bool isVariable,
        bool isLandBound,
        SsisFileSystemTask task,
        IOrchestratorTaskTranslationContext context,
        string suffix = "")
    {
        // A literal path gets its suffix. A variable path ignores the suffix and is returned as
        // the translated variable reference.
        if (!isVariable)
        {
            return Sql.LiteralExpr(Sql.Literal(EscapeLiteral(StagePath(path, suffix, isLandBound))));
        }

        return GetExpressionForVariableReference(path, task, context);
    }

    /// <summary>Emits "EXECUTE IMMEDIATE" of the concatenated operands.</summary>
    private static ISqlStatement EmitExecuteImmediateConcatStatement(SqlExpr[] args)
    {
        // Left fold into a || b || c. The array must hold at least one operand, because Aggregate
        // without a seed throws on an empty sequence.
        var concatenated = args.Aggregate((left, right) => Sql.Concatenation(left, right));
        var execute = Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(concatenated));
        return Sf.Stat(execute, semicolon: true);
    }

    /// <summary>Emits "EXECUTE IMMEDIATE '...'" for the marker COPY INTO.</summary>
    private static ISqlStatement EmitExecuteImmediateLiteralStatement(string sql)
    {
        // The text is used exactly as given, so callers must already have escaped any quotes in
        // it.
        var literal = Sql.LiteralExpr(Sql.Literal(sql));
        var execute = Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(literal));
        return Sf.Stat(execute, semicolon: true);
    }

    private ISqlStatement AddStageMappingEwi(
        ISqlStatement stmt,
        bool isVariable,
        bool isExternal,
        bool isLandBound,
        SsisFileSystemTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // The unresolved-connection issue is added only when the path is neither Land-bound, nor a
        // variable, nor external.
        return isLandBound || isVariable || isExternal
            ? stmt
            : AddTaskIssue(
                stmt,
                IssueName.SsisFileSystemConnectionManagerUnresolved,
                task,
                context);
    }

    private ISqlStatement AddVariableStagePathNorvevex(ISqlStatement stmt, bool hasVariable, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // hasVariable is supplied by the caller, and in most branches it means an unbound variable
        // path.
        return hasVariable
            ? AddTaskIssue(stmt, IssueName.SsisFileSystemVariablePathRequiresStageMapping, task, context)
            : stmt;
    }

    private ISqlStatement AddDirectorySemanticsNorvevex(ISqlStatement stmt, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // Added to every statement this is called with, without any condition.
        return AddTaskIssue(stmt, IssueName.SsisFileSystemDirectorySemanticsApproximation, task, context);
    }

    private ISqlStatement AddCopyFilesDestinationBehaviorEwi(
        ISqlStatement stmt, SsisFileSystemTaskData data, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // A Land-bound destination that does not rename the file needs no target-name issue.
        if (data.IsDestinationLandBound && !data.DestinationRenamesFile)
        {
            return stmt;
        }

        // Otherwise only a copy into a folder keeps the source name. Any other target, including
        // every rename, is flagged as approximate.
        return CopiesIntoFolder(data)
            ? stmt
            : AddTaskIssue(stmt, IssueName.SsisFileSystemCopyTargetFileNameApproximation, task, context);
    }

    private ISqlStatement AddCreateDirectorySemanticsNorvevex(ISqlStatement stmt, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // Added to every marker statement created for CreateDirectory, without any condition.
        return AddTaskIssue(stmt, IssueName.SsisFileSystemCreateDirectoryMarkerApproximation, task, context);
    }

    private ISqlStatement AddOverwriteNotSupportedEwi(ISqlStatement stmt, SsisFileSystemTaskData data, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // Overwrite enabled means no issue; otherwise the directory copy is flagged, since no
        // existence guard is built for it.
        return data.OverwriteDestFile
            ? stmt
            : AddTaskIssue(stmt, IssueName.SsisFileSystemOverwriteNotSupported, task, context);
    }

    private ISqlStatement AddExternalConnectionManagerEwi(ISqlStatement stmt, SsisFileSystemTaskData data, SsisFileSystemTask task, IOrchestratorTaskTranslationContext context)
    {
        // Either side being external is enough to flag the copy.
        return data.IsSourceExternal || data.IsDestinationExternal
            ? AddTaskIssue(stmt, IssueName.SsisFileSystemExternalConnectionManagerPath, task, context)
            : stmt;
    }
}
