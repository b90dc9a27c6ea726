using System.Data;
using System.Data.Common;
using Snowflake.Chatbot.constants;
using Snowflake.Chatbot.enums;
using Snowflake.SmaDataSource;
using Snowflake.SmaDataSource.enums;
using Snowflake.SmaDataSource.models;
using ResponseStatus = Snowflake.Chatbot.enums.ResponseStatus;

namespace Snowflake.Chatbot.helpers;

/// <summary>
/// Static helpers that run setup and load statements through one shared data source, keyed by
/// connection ID. Most methods block on .Result, so callers wait for each query before the next one
/// is sent.
/// </summary>
public class DatabaseHelper
{
    /// <summary>
    /// One shared instance serves every connection, and each call picks its session by connection
    /// ID.
    /// </summary>
    private static readonly SnowflakeDataSource snowflakeDataSource = SnowflakeDataSource.GetInstance();

    /// <summary>
    /// Sets the current snowflake database and schema to use
    /// </summary>
    /// <param name="databaseName">Database Name</param>
    /// <param name="schemaName">Schema Name</param>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>True if database and schema set, False if not</returns>
    public static bool SetDatabaseAndSchema(string databaseName, string schemaName, Guid connectionId)
    {
        // Each USE helper reports whether its query succeeded, so this returns true only when both do.
        // The && still means the schema is only set after the database call finishes.
        return UseDatabase(databaseName, connectionId).Result && UseSchema(schemaName, connectionId).Result;
    }

    
    /// <summary>
    /// Use Database
    /// </summary>
    /// <param name="databaseName">Database Name</param>
    /// <param name="connectionId">Connection ID</param>
    private static async Task<bool> UseDatabase(string databaseName, Guid connectionId)
    {
        // Use database
        IpcResponse result = await snowflakeDataSource.ExecuteQuery($"USE DATABASE {databaseName}", connectionId);
        // The status of the query result tells callers whether the USE succeeded.
        return result.Status.Equals(DataSourceConnectionStatus.Connected.ToString());
    }
    
    
    /// <summary>
    /// Use Schema
    /// </summary>
    /// <param name="schemaName">Schema Name</param>
    /// <param name="connectionId">Connection ID</param>
    private static async Task<bool> UseSchema(string schemaName, Guid connectionId)
    {
        // Use schema
        IpcResponse result = await snowflakeDataSource.ExecuteQuery($"USE SCHEMA {schemaName}", connectionId);

        return result.Status.Equals(DataSourceConnectionStatus.Connected.ToString());
    }
    
    
    /// <summary>
    /// Create Stored Procedures
    /// </summary>
    /// <param name="database">Database</param>
    /// <param name="dottedSchema">Schema Name</param>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>True, if stored procedures were created successfully, False otherwise</returns>
    public static async Task<bool> CreateStoredProcedures(string database, string dottedSchema, Guid connectionId)
    {
        // The database and schema must be current before the statements run, because those
        // statements use unqualified object names.
        if (!SetDatabaseAndSchema(database, dottedSchema, connectionId))
            return false;
        
        // The begin-transaction result carries the DbTransaction under the "transaction" key of
        // its first data row. If Data is null the null-conditional yields null and the check below
        // returns false.
        var transaction = (snowflakeDataSource.BeginTransaction(connectionId).Result.Data?[0]["transaction"] as DbTransaction)!;

        if (transaction == null)
            return false;

        // Create stored procedures statements
        foreach(var statement in StoredProcedureStatements.CommandSequenceStatements)
        {
            // Execute query
            if (!snowflakeDataSource.ExecuteQuery(statement, connectionId).Result.Status.Equals(DataSourceConnectionStatus.Connected.ToString()))
            {
                // RollbackTransaction is async void, so this call does not wait for the rollback
                // before returning false.
                RollbackTransaction(transaction, connectionId);
                
                // Return
                return false;
            }
        }
        
        
        // Commit transaction
        await snowflakeDataSource.CommitTransaction(transaction, connectionId);

        // Return
        return true;
    }

    
    /// <summary>
    /// Create File Formats
    /// </summary>
    /// <param name="database">Database</param>
    /// <param name="dottedSchema">Schema Name</param>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>True, if file formats were created successfully, False otherwise</returns>
    public static async Task<bool> CreateFileFormats(string database, string dottedSchema, Guid connectionId)
    {
        // The file-format statements create json_format in whatever schema is current, so the
        // schema has to be set first.
        if (!SetDatabaseAndSchema(database, dottedSchema, connectionId))
            return false;
        
        var transaction = (snowflakeDataSource.BeginTransaction(connectionId).Result.Data?[0]["transaction"] as DbTransaction)!;

        if (transaction == null)
            return false;

        // Create file formats statements
        foreach(var statement in FileFormatStatements.FileFormats)
        {
            // Execute query
            if (!snowflakeDataSource.ExecuteQuery(statement.Value, connectionId).Result.Status.Equals(DataSourceConnectionStatus.Connected.ToString()))
            {
                RollbackTransaction(transaction, connectionId);
                
                // Return
                return false;
            }
        }
        
        
        // Commit transaction
        await snowflakeDataSource.CommitTransaction(transaction, connectionId);

        // Return
        return true;
    }
    
    
    /// <summary>
    /// Inserts Documentation Metadata
    /// </summary>
    /// <param name="database">Database Name</param>
    /// <param name="schema">Schema Name</param>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>True if metadata insertions are successful, False otherwise</returns>
    public static async Task<bool> InsertDocumentationMetadata(string database, string schema, Guid connectionId)
    {
        // The insert statements target documentation_metadata without qualification, so this
        // depends on the USE statements above.
        if (!SetDatabaseAndSchema(database, schema, connectionId))
            return false;
        
        var transaction = (snowflakeDataSource.BeginTransaction(connectionId).Result.Data?[0]["transaction"] as DbTransaction)!;

        if (transaction == null)
            return false;

        // Inserts documentation_metadata
        foreach(var statement in TableDocumentationMetadataInsertStatements.Inserts)
        {
            // Execute query
            if (!snowflakeDataSource.ExecuteQuery(statement.Value, connectionId).Result.Status.Equals(DataSourceConnectionStatus.Connected.ToString()))
            {
                RollbackTransaction(transaction, connectionId);
                
                // Return
                return false;
            }
        }

        
        // Commit transaction
        await snowflakeDataSource.CommitTransaction(transaction, connectionId);

        // Return
        return true;
    }
    
    
    /// <summary>
    /// Create Tables
    /// </summary>
    /// <param name="databaseName">Database Name</param>
    /// <param name="schemaName">Schema Name</param>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>True if table creations are successful, False otherwise</returns>
    public static async Task<bool> CreateTables(string databaseName, string schemaName, Guid connectionId)
    {
        // This method opens the transaction before setting the database and schema, and ignores
        // the result of SetDatabaseAndSchema.
        var transaction = (snowflakeDataSource.BeginTransaction(connectionId).Result.Data?[0]["transaction"] as DbTransaction)!;

        if (transaction == null)
            return false;
        
        // Set database and schema
        SetDatabaseAndSchema(databaseName, schemaName, connectionId);
        
        // Create Tables
        foreach (var table in TableCreateStatements.Tables)
        {
            // CreateTable returns false when the statement's status is not Connected, which triggers
            // this rollback.
            if (!CreateTable(table.Value, connectionId).Result)
            {
                // Rollback transaction
                RollbackTransaction(transaction, connectionId);
                
                // Return
                return false;
            }
        }
        
        // Commit transaction
        await snowflakeDataSource.CommitTransaction(transaction, connectionId);
        
        // Return
        return true;
    }


    /// <summary>
    /// Create Table
    /// </summary>
    /// <param name="statement">CREATE TABLE statement</param>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>True if table creations are successful, False otherwise</returns>
    public static async Task<bool> CreateTable(string statement, Guid connectionId)
    {
        // A failed CREATE TABLE returns false, which stops the loop in CreateTables.
        IpcResponse result = await snowflakeDataSource.ExecuteQuery(statement, connectionId);
        return result.Status.Equals(DataSourceConnectionStatus.Connected.ToString());
    }
    
    
    /// <summary>
    /// Create DB and Schema
    /// </summary>
    /// <returns>True if successfully created, False otherwise</returns>
    public static async Task<bool> CreateDbSchema(string databaseName, string schemaName, Guid connectionId)
    {
        // Try
        try
        {
            // Begin Transaction
            IpcResponse ipcResponse = await snowflakeDataSource.BeginTransaction(connectionId);

            // Get transaction
            DbTransaction? transaction = (ipcResponse.Data?[0]["transaction"] as DbTransaction)!;

            // On a null transaction nothing has been created yet, so returning false here leaves
            // no partial database behind.
            if (transaction == null)
                return false;
            
            // Create database
            if (!(await snowflakeDataSource.ExecuteQuery(string.Format(constants.Chatbot.CreateReplaceDatabase, databaseName), connectionId)).Status.Equals(DataSourceConnectionStatus.Connected.ToString()))
            {
                RollbackTransaction(transaction, connectionId);
                return false;
            }
            
            // Create schema
            if (!(await snowflakeDataSource.ExecuteQuery(string.Format(constants.Chatbot.CreateReplaceSchema, schemaName), connectionId)).Status.Equals(DataSourceConnectionStatus.Connected.ToString()))
            {
                RollbackTransaction(transaction, connectionId);
                return false;
            }
            
            // Commit transaction
            await snowflakeDataSource.CommitTransaction(transaction, connectionId);
            
            // Return
            return true;
        }
        // Catch
        catch
        {
            // Return
            return false;
        }
    }


    /// <summary>
    /// Generate embeddings for DOCUMENTATION_TEXT in the documentation_metadata table
    /// </summary>
    /// <param name="database">Database Name</param>
    /// <param name="dottedSchema">Schema Name</param>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>True, if all embeddings generated, False otherwise</returns>
    public static async Task<bool> GenerateEmbeddingDocumentationMetadata(string database, string dottedSchema, Guid connectionId)
    {
        // The UPDATE names documentation_metadata without qualification, so the schema must be set
        // before it runs.
        if (!SetDatabaseAndSchema(database, dottedSchema, connectionId))
            return false;
        
        // Only rows whose embedding is still NULL are filled, so running this again skips rows
        // that already have an embedding. EMBED_TEXT_768 with 'e5-base-v2' produces 768-value
        // vectors.
        IpcResponse result = await snowflakeDataSource.ExecuteQuery(@"  UPDATE documentation_metadata
SET embedding = SNOWFLAKE.CORTEX.EMBED_TEXT_768('e5-base-v2', documentation_text)
WHERE embedding IS NULL;", connectionId);

        // This returns true only when the UPDATE succeeded.
        return result.Status.Equals(DataSourceConnectionStatus.Connected.ToString());
    }
    
    
    /// <summary>
    /// Begin Transaction
    /// </summary>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>Transaction</returns>
    public static DbTransaction? BeginTransaction(Guid connectionId)
    {
        // The trailing ! only silences the nullable warning; the result can still be null when
        // Data is null.
        return (snowflakeDataSource.BeginTransaction(connectionId).Result.Data?[0]["transaction"] as DbTransaction)!;
    }
    
    
    /// <summary>
    /// Create Temp Stage
    /// </summary>
    /// <param name="stageName">Stage Name</param>
    /// <param name="connectionId">Connection ID</param>
    public static Task<IpcResponse> CreateTempStage(string stageName, Guid connectionId)
    {
        // IF NOT EXISTS lets this run repeatedly within a session without error. A TEMP stage
        // lasts only for the session of this connection.
        return snowflakeDataSource.ExecuteQuery(string.Format(constants.Chatbot.CreateTempStageStatement, stageName), connectionId);
    }


    /// <summary>
    /// Insert into DetailedReports Table
    /// </summary>
    /// <param name="executionId">Execution ID</param>
    /// <param name="bodyText">Body Text of Document</param>
    /// <param name="connectionId">Connection ID</param>
    public static async Task<IpcResponse> InsertDetailedReportsTuple(string executionId, string bodyText, Guid connectionId)
    {
        // The parameters bind by position: "1" is EXECUTION_ID and "2" is REPORT_TEXT, matching
        // the ? order in InsertQueryDetailedReports.
        return await snowflakeDataSource.ExecuteStoredProcedure(
            constants.Chatbot.InsertQueryDetailedReports
            , connectionId
            , [
                new StoredProcedureParam(){DbType = DbType.String, ParameterName = "1", Value = executionId},
                new StoredProcedureParam(){DbType = DbType.String, ParameterName = "2", Value = bodyText}
            ]);
    }


    /// <summary>
    /// Rollback Transaction
    /// </summary>
    /// <param name="transaction">Transaction</param>
    /// <param name="connectionId">Connection ID</param>
    public static void RollbackTransaction(DbTransaction? transaction, Guid connectionId)
    {
        // A null transaction is a no-op, so callers may pass whatever BeginTransaction returned.
        if (transaction == null)
            return;

        // The rollback completes before this returns, and its exceptions reach the caller.
        snowflakeDataSource.RollbackTransaction(transaction, connectionId).GetAwaiter().GetResult();
    }
    
    /// <summary>
    /// Commit Transaction
    /// </summary>
    /// <param name="transaction">Transaction</param>
    /// <param name="connectionId">Connection ID</param>
    public static async void CommitTransaction(DbTransaction? transaction, Guid connectionId)
    {
        if (transaction == null)
            return;

        // The caller cannot await this commit or see its failure.
        await snowflakeDataSource.CommitTransaction(transaction, connectionId);
    }


    /// <summary>
    /// Insert the text of the *.docx files found in the 'directoryPath' into the DetailedReports table
    /// </summary>
    /// <param name="directoryPath">Path of folder to filter *.docx files</param>
    /// <param name="executionId">Execution ID</param>
    /// <param name="transaction">Transaction</param>
    /// <param name="connectionId">Connection ID</param>
    public static IpcResponse InsertDocxTextIntoDetailedReportsTable(string directoryPath, string executionId, DbTransaction? transaction, Guid connectionId)
    {
        // For each .docx assessment file found in the directory, insert its text
        foreach (string file in FileHelper.GetFilePaths(directoryPath, constants.Chatbot.AllFilesPattern, constants.Chatbot.DocxExtension))
        {
            // Only the bare file name is matched against the AssessmentFiles keys, so the
            // directory does not affect the lookup.
            string fileName = Path.GetFileName(file);
            
            // Check if the fileName is present in AssessmentFiles dictionary as the Key
            if (TableCreateStatements.AssessmentFiles.TryGetValue(fileName, out string? value))
            {
                // The file was just listed, so this check fails only if it was removed in between.
                // In that case the method returns without rolling back.
                if (!File.Exists(file))
                    return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), $"File not found: {file}");
                
                // Get text from . docx file
                string bodyText = WordDocHelper.GetTextFromWordDocument(file);
                
                // If bodyText isn't empty, save data
                if (!string.IsNullOrWhiteSpace(bodyText))
                {
                    // Each document is inserted as one row, keyed by the execution ID.
                    IpcResponse result = InsertDetailedReportsTuple(executionId, bodyText, connectionId).Result;

                    // Only an explicit Error status stops the loop; any other status counts as
                    // inserted.
                    if (result.Status.Equals(DataSourceConnectionStatus.Error.ToString()))
                    {
                        if (transaction != null)
                            RollbackTransaction(transaction, connectionId);
                        // Rows from earlier files stay uninserted only if the caller's transaction
                        // actually covered them.
                        return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), $"Failed to insert document {fileName}: {result.Message}");
                    }
                }
            }
        }
        
        // This also returns success when no matching .docx was found or every matching file was
        // blank.
        return ResponseHelper.CreateResponse(ResponseStatus.Success.ToString(), "Docx files uploaded successfully.");
    }

    
    /// <summary>
    /// Insert files in the directory into the corresponding tables (identified by the filenames)
    /// </summary>
    /// <param name="directoryPath">Path of folder containing the zip file</param>
    /// <param name="transaction">Transaction</param>
    /// <param name="executionId">Execution ID</param>
    /// <param name="connectionId">Connection ID</param>
    /// <param name="stageName">Stage Name</param>
    /// <returns>IpcResponse</returns>
    public static IpcResponse InsertJsonFilesInTables(string directoryPath, DbTransaction? transaction, string executionId, Guid connectionId, string stageName)
    {
        // Look for the zip file in the directory
        string filePath = FileHelper.GetFilePaths(directoryPath, constants.Chatbot.AssessmentOutputZipFilePattern, string.Empty).FirstOrDefault()!;
        
        // If no file found, return error response
        if (filePath == null || !File.Exists(filePath))
            return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), $"File not found: {filePath}");
        
        // Extract files into tmp folder of the configuration directory
        string tempDirectory = Path.Combine(FileHelper.TargetConfigDirectory, "tmp", Guid.NewGuid().ToString());

        // The GUID folder name gives every call a fresh, empty extraction target, so
        // ExtractToDirectory does not clash with files from an earlier run.
        if (!Path.Exists(tempDirectory))
            Directory.CreateDirectory(tempDirectory);

        try
        {
        // Extract zip file contents to temp directory
        System.IO.Compression.ZipFile.ExtractToDirectory(filePath, tempDirectory);

        // Upload json files
        foreach (string file in FileHelper.GetFilePaths(tempDirectory, constants.Chatbot.AllJsonFilesPattern, string.Empty))
        {
            // The JSON file name chooses the target table through the AssessmentFiles map; names
            // not in the map are skipped.
            string fileName = Path.GetFileName(file);
            
            // tableName is the value from AssessmentFiles and is also the key used for
            // TableColumns below.
            if (TableCreateStatements.AssessmentFiles.TryGetValue(fileName, out string? tableName))
            {
                if (!File.Exists(file))
                    return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), $"File not found: {file}");
                
                // Put file in stage
                string filePutQuery = string.Format(constants.Chatbot.PutFileInTempStageQuery,
                                                                        file.Replace("\\", "/"),
                                                                        stageName);
                IpcResponse tempStageUploadResult = snowflakeDataSource.ExecuteNonAsyncQuery(filePutQuery, connectionId);
                // On a failed upload the loop stops, and files loaded earlier depend on the
                // rollback to be undone.
                if (tempStageUploadResult.Status.Equals(DataSourceConnectionStatus.Error.ToString()))
                {
                    if (transaction != null)
                        RollbackTransaction(transaction, connectionId);
                    
                    // The full PUT statement goes into the message so the path that failed is
                    // visible.
                    return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), $"Not able to upload file: {file} to stage ({filePutQuery}). {tempStageUploadResult.Message}");
                }

                // This builds the SELECT list for COPY one column at a time, in table metadata
                // order. If no metadata is found it stays empty.
                string copyQueryColumns = String.Empty;
                // Each entry in TableColumns is expected to hold a "columns" array of dictionaries
                // with "name" and optional "type".
                if (TableCreateStatements.TableColumns.TryGetValue(tableName, out Dictionary<string, object>? tableMetadata))
                {
                    if (tableMetadata.TryGetValue("columns", out object? columns))
                    {
                        if (columns is Dictionary<string, object>[] columnMetadata)
                        {
                            foreach (var column in columnMetadata)
                            {
                                // A comma goes in before every column except the first.
                                if (!string.IsNullOrEmpty(copyQueryColumns))
                                    copyQueryColumns += ",";

                                // Columns with a non-VARCHAR type turn empty strings into NULL, so
                                // typed casts do not fail on ''. The type check comes before the
                                // name check, so a typed column named ExecutionId takes this
                                // branch.
                                if (column.TryGetValue("type", out var columnType) && columnType is string columnTypeStr && !string.IsNullOrEmpty(columnTypeStr) && !columnTypeStr.StartsWith("VARCHAR", StringComparison.OrdinalIgnoreCase))
                                {
                                    // For example, a column "Count" of type INT becomes
                                    // NULLIF($1:Count, '').
                                    copyQueryColumns += $"NULLIF($1:{column["name"]}, '')";
                                }
                                else if (column.TryGetValue("name", out var columnName) && columnName.Equals("ExecutionId"))
                                {
                                    // The execution ID is written as a literal, with single quotes
                                    // doubled. For example, ab'c becomes 'ab''c' AS EXECUTIONID.
                                    copyQueryColumns += "'" + executionId?.Replace("'", "''") + "'" + " AS EXECUTIONID";
                                }
                                else
                                {
                                    // VARCHAR or untyped columns are read straight from the JSON
                                    // field with the same name.
                                    copyQueryColumns += $"$1:{column["name"]}";
                                }
                            }
                        }
                    }
                }
                
                // Copy json file into table
                string copyQuery = string.Format(constants.Chatbot.CopyJsonFileIntoTableExecutionIdQuery,
                                                    tableName,
                                                    copyQueryColumns,
                                                    fileName,
                                                    stageName);
                // FORCE = TRUE in the query reloads the file even if it was loaded before.
                var copyResult = snowflakeDataSource.ExecuteQuery(copyQuery, connectionId).Result;

                // On a failed COPY the method stops at the first table. Tables copied earlier are
                // undone only through the transaction.
                if (copyResult.Status.Equals(DataSourceConnectionStatus.Error.ToString()))
                {
                    if (transaction != null)
                        RollbackTransaction(transaction, connectionId);
                    // The generated COPY text goes into the message for diagnosis.
                    return ResponseHelper.CreateResponse(ResponseStatus.Error.ToString(), $"Not able to copy file: {file} to table: {tableName} ({copyQuery}). {copyResult.Message}");
                }
            }
        }
        
        // This is also returned when the zip held no matching JSON files.
        return ResponseHelper.CreateResponse(ResponseStatus.Success.ToString(), "Csv files uploaded successfully.");
        }
        finally
        {
            // The extracted files are only needed while this call runs.
            if (Directory.Exists(tempDirectory))
                Directory.Delete(tempDirectory, true);
        }
    }


    /// <summary>
    /// Get Connection details as a dictionary
    /// </summary>
    /// <param name="connectionId">Connection ID</param>
    /// <returns>Connection details</returns>
    public static Dictionary<string, string> GetConnectionDetails(Guid connectionId)
    {
        // The details come from the data source for this connection ID.
        return snowflakeDataSource.GetConnectionDetails(connectionId);
    }
}
