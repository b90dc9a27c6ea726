/*
 * Tells whether a file is a Databricks-exported source. Only the extensions .py, .scala and .sql
 * pass, compared case-sensitively, and the first line must contain the notebook-source header,
 * with any comment prefix accepted.
 */
using System.IO;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;

public static class DbxExportedCodeUtils
{
    public static bool IsExportedCodeNotebook(string filePath)
    {
        IFileSystem fileSystem = new FileSystem();
        string fileExtension = fileSystem.Path.GetExtension(filePath);
        if (fileExtension != ".py" &&
            fileExtension != ".scala" &&
            fileExtension != ".sql")
        {
            return false;
        }

        using (StreamReader reader = new StreamReader(filePath))
        {
            var firstLine = reader.ReadLine();
            return firstLine != null &&
                   firstLine.Contains(" Databricks notebook source");
        }
    }
}
