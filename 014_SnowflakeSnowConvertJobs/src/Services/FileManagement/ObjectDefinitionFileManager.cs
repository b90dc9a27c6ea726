/*
 * Turns extracted object definitions into .sql files whose folder path comes from the object's
 * selector. The path is built in a legacy or a newer layout, and every segment is lowercased.
 * WriteObjectDefinitionToFileAsync relies on GetExpectedFilePath for the target path, creates
 * missing folders, and optionally prefixes a USE statement. It reports failures as
 * ObjectFileResult values. EnsureDirectoryStructureAsync checks an output root by writing a probe
 * file, and throws InvalidOperationException when it cannot. GetUdfHelperFilePaths lists the .sql
 * files in a fixed subfolder of a deployment path.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

/// <summary>
/// Manages writing individual object DDL files into a directory structure
/// organized by database, schema and object type.
/// </summary>
public class ObjectDefinitionFileManager : IObjectDefinitionFileManager
{
    /// <summary>
    /// This is the subfolder of the deployment path that GetUdfHelperFilePaths scans, top level
    /// only.
    /// </summary>
    private const string UdfHelpersFolder = "UdfHelpers";

    // Databases whose object-definition files should be prefixed with `USE <database>;`
    // so the target database context is always established when the SQL is executed.
    private static readonly DbType[] SUPPORTED_DATABASES_WITH_USE_DATABASE = [DbType.Postgresql];

    /// <inheritdoc />
    public string GetExpectedFilePath(ObjectSelector selector, string basePath, bool useLegacyPathFormat = true)
    {
        var pathParts = new List<string> { basePath };

        // For a Table "Orders" in schema "Sales", database "Db1" and base "out", the legacy layout
        // gives out/table/sales/orders.sql. The new layout gives out/db1/sales/table/orders.sql.
        if (useLegacyPathFormat)
        {
            // Legacy format: basePath/objecttype/schemaname/objectname.sql
            // Skip parentschema for database- and schema-level objects
            pathParts.Add(selector.ObjectType.ToString().ToLower());

            // Database and schema objects get no schema folder. An empty ParentSchema is skipped
            // too, so no blank path segment is added.
            if (selector.ObjectType != TopLevelObjectType.Database &&
                selector.ObjectType != TopLevelObjectType.Schema &&
                !string.IsNullOrEmpty(selector.ParentSchema))
            {
                pathParts.Add(selector.ParentSchema.ToLower());
            }
        }
        else
        {
            // New format: basePath/databasename/schemaname/objecttype/objectname.sql
            // Include database for non-database objects
            if (selector.ObjectType != TopLevelObjectType.Database &&
                !string.IsNullOrEmpty(selector.ParentDatabase))
            {
                pathParts.Add(selector.ParentDatabase.ToLower());
            }

            // Include schema for all objects except database and schema objects
            if (selector.ObjectType != TopLevelObjectType.Database &&
                selector.ObjectType != TopLevelObjectType.Schema &&
                !string.IsNullOrEmpty(selector.ParentSchema))
            {
                pathParts.Add(selector.ParentSchema.ToLower());
            }

            pathParts.Add(selector.ObjectType.ToString().ToLower());
        }

        // Every segment is lowercased, so names that differ only by case, such as "Orders" and
        // "ORDERS", resolve to the same file.
        pathParts.Add(selector.ObjectName.ToLower() + ".sql");

        return Path.Combine(pathParts.ToArray());
    }

    /// <inheritdoc />
    public async Task<ObjectFileResult> WriteObjectDefinitionToFileAsync(
        ObjectDefinitionInternalResult ddlInternalResult,
        string basePath,
        DbType dbType,
        bool includeUseDatabasePrefix = true,
        bool useLegacyPathFormat = true)
    {
        // The path is computed before the try block so that every catch can report it. Exceptions
        // raised here are not turned into failure results.
        var filePath = GetExpectedFilePath(ddlInternalResult.ObjectSelector, basePath, useLegacyPathFormat);

        try
        {
            var directory = Path.GetDirectoryName(filePath);
            // GetDirectoryName returns null for a root path. File.WriteAllTextAsync does not
            // create folders, so missing ones are created first.
            if (directory is not null && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var sqlContent = ddlInternalResult.DdlStatement;

            // Prepend USE <database> only for databases that need it.
            if (includeUseDatabasePrefix &&
                !string.IsNullOrEmpty(ddlInternalResult.ObjectSelector.ParentDatabase) &&
                SUPPORTED_DATABASES_WITH_USE_DATABASE.Contains(dbType))
            {
                sqlContent = $"USE {ddlInternalResult.ObjectSelector.ParentDatabase};\nGO\n" + sqlContent;
            }

            // An existing file at this path is overwritten.
            await File.WriteAllTextAsync(filePath, sqlContent);

            // Only the success result carries the Selector. The failure results leave it unset.
            return new ObjectFileResult
            {
                ObjectName = SqlIdentifiers.GetFullyQualifiedName(ddlInternalResult.ObjectSelector, dbType),
                ObjectType = ddlInternalResult.ObjectSelector.ObjectType,
                FilePath = filePath,
                Selector = ddlInternalResult.ObjectSelector,
                Success = true
            };
        }
        catch (UnauthorizedAccessException ex)
        {
            return new ObjectFileResult
            {
                ObjectName = SqlIdentifiers.GetFullyQualifiedName(ddlInternalResult.ObjectSelector, dbType),
                ObjectType = ddlInternalResult.ObjectSelector.ObjectType,
                FilePath = filePath,
                Success = false,
                ErrorMessage = $"Access denied writing to '{filePath}': {ex.Message}"
            };
        }
        catch (DirectoryNotFoundException ex)
        {
            // DirectoryNotFoundException derives from IOException, so this handler must stay ahead
            // of the IOException one or it would never be reached.
            return new ObjectFileResult
            {
                ObjectName = SqlIdentifiers.GetFullyQualifiedName(
                    ddlInternalResult.ObjectSelector, dbType),
                ObjectType = ddlInternalResult.ObjectSelector.ObjectType,
                FilePath = filePath,
                Success = false,
                ErrorMessage = $"Directory not found for '{filePath}': {ex.Message}"
            };
        }
        catch (IOException ex)
        {
            return new ObjectFileResult
            {
                ObjectName = SqlIdentifiers.GetFullyQualifiedName(ddlInternalResult.ObjectSelector, dbType),
                ObjectType = ddlInternalResult.ObjectSelector.ObjectType,
                FilePath = filePath,
                Success = false,
                ErrorMessage = $"I/O error writing to '{filePath}': {ex.Message}"
            };
        }
        catch (Exception ex)
        {
            // All remaining exceptions become a failed result, so write errors do not propagate to
            // the caller.
            return new ObjectFileResult
            {
                ObjectName = SqlIdentifiers.GetFullyQualifiedName(ddlInternalResult.ObjectSelector, dbType),
                ObjectType = ddlInternalResult.ObjectSelector.ObjectType,
                FilePath = filePath,
                Success = false,
                ErrorMessage = $"Failed to write DDL file '{filePath}': {ex.Message}"
            };
        }
    }

    /// <inheritdoc />
    public async Task EnsureDirectoryStructureAsync(string basePath)
    {
        // This check sits outside the try block, so callers receive an ArgumentException rather
        // than the wrapped InvalidOperationException.
        if (string.IsNullOrWhiteSpace(basePath))
        {
            throw new ArgumentException("Output path cannot be null or empty", nameof(basePath));
        }

        try
        {
            // Create the base directory if it doesn't exist
            if (!Directory.Exists(basePath))
            {
                Directory.CreateDirectory(basePath);
            }

            // Validate we can write to this directory by creating and deleting a test file
            var testFile = Path.Combine(basePath, $".write_test_{Guid.NewGuid():N}.tmp");
            // Writing and then deleting a GUID-named temp file proves write access. The GUID keeps
            // the name from clashing with existing files.
            await File.WriteAllTextAsync(testFile, "test");
            File.Delete(testFile);
        }
        catch (UnauthorizedAccessException ex)
        {
            // Each failure is rethrown as InvalidOperationException with the original exception as
            // its inner exception. Only the message differs by cause.
            throw new InvalidOperationException($"Access denied to output directory '{basePath}'. Please check permissions.", ex);
        }
        catch (DirectoryNotFoundException ex)
        {
            throw new InvalidOperationException($"Cannot create output directory '{basePath}'. Please check the path is valid.", ex);
        }
        catch (IOException ex)
        {
            throw new InvalidOperationException($"Cannot access output directory '{basePath}'. Please check the path is accessible and not in use.", ex);
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException($"Failed to validate output directory '{basePath}': {ex.Message}", ex);
        }
    }

    /// <inheritdoc />
    public IEnumerable<string> GetUdfHelperFilePaths(string deploymentPath)
    {
        var udfHelpersPath = Path.Combine(deploymentPath, UdfHelpersFolder);

        try
        {
            if (!Directory.Exists(udfHelpersPath))
            {
                // A missing folder yields an empty sequence, not an error.
                return [];
            }

            // Directory.GetFiles runs eagerly, so its errors are caught below. The lazy Select
            // only makes each path absolute.
            return Directory.GetFiles(udfHelpersPath, "*.sql")
                .Select(file => Path.GetFullPath(file));
        }
        catch
        {
            // Return empty collection if any error occurs accessing UdfHelpers
            return [];
        }
    }
}
