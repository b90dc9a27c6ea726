/*
 * Converts one CSV file into JSON array files in an output folder and returns the paths written.
 * Convert builds a converter and runs ConvertCsvToJsonInternal, which opens a numbered file,
 * streams each CSV row as a JSON object into it, and rolls over to a new file every ChunkSize
 * rows. The writer, the current path and the isFirstRow flag are shared state, so a SerializeBegin
 * call must come before any SerializeRow, SerializeEnd or SerializeCancel. A lone output file
 * loses its numeric suffix at the end.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.Utils.CsvUtils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;

namespace Snowflake.SnowConvert.SparkCommon.CsvToJson
{
    public class CsvToJsonConverter
    {
        /// <summary>
        /// Row count per output file; row 15000 closes file _1 and opens _2.
        /// </summary>
        private const int ChunkSize = 15000;
        private readonly string inputFilePath;
        private readonly string outputFolderPath;
        private readonly string fileNameWithoutExtension;
        private readonly List<string> outputFiles;
        /// <summary>
        /// Set only by GetNextJsonFileName, so it always names the file the writer currently
        /// targets.
        /// </summary>
        private string currentFileNamePath;
        private CsvReader reader;
        private StreamWriter writer;
        private JsonSerializer serializer;
        /// <summary>
        /// Tells SerializeRow whether a separating comma is needed.
        /// </summary>
        private bool isFirstRow;
        /// <summary>
        /// Taken from the first CSV record by GetJObjects and then used as the property names for
        /// every row.
        /// </summary>
        private string[] header;

        private CsvToJsonConverter(string inputFilePath, string outputFolderPath)
        {
            if (outputFolderPath is null)
            {
                LoggerHelper.Logger?.LogError("Output Folder Path cannot be null.");
                throw new ArgumentNullException(nameof(outputFolderPath));
            }

            if (!ValidateIfFileExists(inputFilePath))
            {
                LoggerHelper.Logger?.LogError("Input File Path should exists.");
                throw new ArgumentNullException(nameof(inputFilePath));
            }
            outputFiles = new List<string>();
            this.outputFolderPath = outputFolderPath;
            this.inputFilePath = inputFilePath;
            fileNameWithoutExtension = Path.GetFileNameWithoutExtension(this.inputFilePath);
        }

        /// <summary>
        /// Any failure, including a missing input file, a null output folder or an error
        /// mid-conversion, is swallowed, and an empty list is returned.
        /// </summary>
        public static IList<string> Convert(string inputFilePath, string outputFolderPath)
        {
            try
            {
                var converter = new CsvToJsonConverter(inputFilePath, outputFolderPath);
                return converter.ConvertCsvToJsonInternal();
            }
            catch
            {
                return new List<string>();
            }
        }

        private IList<string> ConvertCsvToJsonInternal()
        {
            var maxFiles = 1;
            SerializeBegin(maxFiles);

            try
            {
                // index of the last row that closed a chunk
                var lastIndexPerChunk = -1;

                // Read the entire CSV file
                var csvLines = FileSystemUtils.ReadAllLinesCsv(inputFilePath, out reader);

                // Counts rows from 1, so the modulo test fires after each full chunk.
                var i = 1;

                foreach (var jobj in GetJObjects(csvLines))
                {
                    SerializeRow(jobj);

                    // Splits CSV into multiple JSON files
                    if (i % ChunkSize == 0)
                    {
                        maxFiles++;
                        SerializeEnd();
                        SerializeBegin(maxFiles);
                        lastIndexPerChunk = i;
                    }

                    i++;
                }


                // the last opened file received no rows
                if (lastIndexPerChunk == i - 1 && maxFiles > 1)
                {
                    SerializeCancel();
                }
                // normal case, close the file like always
                else
                {
                    // With no rows at all this still writes "[]" into file _1.
                    SerializeEnd();
                }

                // Renames a file only if it was only one 
                RenameIfOnlyFile(maxFiles);

                // Dispose file
                reader.Dispose();

                return outputFiles;
            }
            catch
            {
                reader?.Dispose();
                // Removes only the partly written current file; files already closed stay on disk.
                SerializeCancel();
                throw;
            }
        }

        private void RenameIfOnlyFile(int fileIndex)
        {
            if (fileIndex == 1)
            {
                // if it is the only one file, we dont need to add a numerical suffix to the file name.
                var filePath = GetJsonFileName();

                // delete file if exists already
                File.Delete(filePath);

                // Set the new file name
                File.Move(outputFiles[0], filePath);

                // Update the path of the unique file in the outputfiles array
                outputFiles[0] = filePath;
            }
        }

        private string GetNextJsonFileName(int index)
        {
            var fileName = $"{fileNameWithoutExtension}_{index}.json";
            fileName = Path.Combine(outputFolderPath, fileName);
            currentFileNamePath = fileName;
            return fileName;
        }

        private string GetJsonFileName()
        {
            var fileName = $"{fileNameWithoutExtension}.json";
            return Path.Combine(outputFolderPath, fileName);
        }

        private void SerializeBegin(int fileIndex)
        {
            // Create the Json file
            var path = GetNextJsonFileName(fileIndex);
            
            writer = File.CreateText(Path.GetFullPath(path));

            // Create a serializer
            serializer = new JsonSerializer();

            writer.Write("[");
            isFirstRow = true;
        }

        private void SerializeRow(JObject jsonObj)
        {
            if (isFirstRow)
            {
                isFirstRow = false;
            } else
            {
                // Separates objects inside the array; the first row of each file gets none.
                writer.Write(",");
            }
            serializer.Serialize(writer, jsonObj);
        }

        private void SerializeCancel()
        {
            writer.Close();
            File.Delete(Path.GetFullPath(currentFileNamePath));
        }
        private void SerializeEnd()
        {
            writer.Write("]");
            writer.Close();
            outputFiles.Add(currentFileNamePath);
        }
        private bool ValidateIfFileExists(string filePath)
        {
            if (File.Exists(filePath)) return true;
            LoggerHelper.Logger?.LogError($"Input File path '{filePath}' does not exist.");
            return false;
        }

        private IEnumerable<JObject> GetJObjects(IEnumerable<string[]> csvLines)
        {
            header = csvLines.FirstOrDefault();
            // An empty CSV yields no objects, leaving an empty array.
            if (header is null) yield break;
            foreach (var csvRow in csvLines)
            {
                // Rows of the wrong width are still converted after the warning.
                if (csvRow.Length!= header.Length)
                {
                    LoggerHelper.Logger?.LogWarning($"Source path '{inputFilePath}' does not contain a valid CSV file. " +
                                            $"The content has inconsistencies in header or row numbers.");
                }
                var csvObj = CreateJObjForRow(csvRow);
                yield return csvObj;
            }
        }
        private JObject CreateJObjForRow(string[] row)
        {
            var jsonObj = new JObject();
            for (int i = 0; i < header.Length; i++)
            {
                // Short rows produce objects with only their leading columns, and extra cells
                // beyond the header are dropped.
                if (i >= row.Length) break;
                // Values are stored as JSON strings. A repeated header name makes JObject.Add
                // throw, which ends the conversion.
                jsonObj.Add(header[i], row[i]);
            }
            return jsonObj;
        }
    }
}
