/*
 * Test helpers that load a notebook from Files/Input/NotebookFilesConversion under the working
 * directory and convert it through NotebookFilesUtils into pretty-printed text for one node type.
 * The result is compared with the matching file under Files/Expected/NotebookFilesConversion. Both
 * paths depend on the process's current directory, so the test files must be copied beside the
 * test output.
 */
using System;
using System.IO;
using Zenletia.Common.AST;
using FluentAssertions;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    public static class NotebookFilesTestsUtils
    {
        public static string ExecuteNotebookConversion<TNode>
        (
            string fileName,
            Language language
        )
        where TNode : Compound
        {
            var currentDirectory = Directory.GetCurrentDirectory();
            string[] inputPathComponents = [currentDirectory, "Files", "Input", "NotebookFilesConversion", fileName];

            var jsonSource = NotebookFilesUtils.Parse(Path.Combine(inputPathComponents));
            var actual = NotebookFilesUtils.ConvertNotebook<TNode>(jsonSource, language);
            return actual;
        }

        public static void VerifyOutputContent(string expectedFileName, string actual)
        {
            var currentDirectory = Directory.GetCurrentDirectory();
            string[] expectedPathComponents = [currentDirectory, "Files", "Expected", "NotebookFilesConversion", expectedFileName];
            var expected = FilesHelper.ReadAllText(Path.Combine(expectedPathComponents));
            // ConvertNotebook ends every node with a line break, so newline characters are trimmed
            // from both ends of the actual text. The expected file is compared as read.
            actual = actual.Trim(Environment.NewLine.ToCharArray());
            expected.Should().BeEquivalentTo(actual);
        }
    }
}
