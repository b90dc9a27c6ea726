/*
 * Builds one script text per package. It starts with a comment header and then declaration
 * sections for project parameters, package parameters and variables. After that it walks the task
 * tree depth-first, starting from the tasks whose ParentContainer equals the PackageId. Each task
 * becomes a BEGIN … END; block whose body comes from TaskSqlGenerator with a dotted sequence
 * number, and a container's child tasks are nested inside its block between container marker
 * comments. Siblings are ordered by ExecutionOrder at every level.
 */
using Miberia.Snow.SSISInventory.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Snow.SSISInventory.Services
{
    /// <summary>
    /// SSIS Package SQL Generator: specialization for exporting
    /// extracted raw SQL code into a consolidated SQL file per Package
    /// </summary>
    public class PackageSqlGenerator
    {
        /// <summary>
        /// A single instance is created per generator and reused for every task block.
        /// </summary>
        private readonly TaskSqlGenerator _taskSqlGenerator;

        public PackageSqlGenerator()
        {
            _taskSqlGenerator = new TaskSqlGenerator();
        }

        /// <summary>
        /// Throws for a null package; the header, the parameter sections and then the tasks are
        /// appended in that fixed order.
        /// </summary>
        public string GenerateConsolidatedScript(Package package)
        {
            if (package == null)
            {
                throw new ArgumentNullException(nameof(package));
            }

            var sb = new StringBuilder();

            AppendPackageHeader(sb, package);
            AppendPackageParameters(sb, package);
            GeneratePackageTasks(sb, package);

            return sb.ToString();
        }

        private void AppendPackageHeader(StringBuilder sb, Package package)
        {
            sb.AppendLine("/*");
            sb.AppendLine($"    Package: {package.Name}");
            sb.AppendLine($"    File: {package.FilePath}");
            // The local timestamp means that repeated runs never give byte-identical scripts.
            sb.AppendLine($"    Generated: {DateTime.Now}");
            sb.AppendLine("*/");
            sb.AppendLine();
        }

        private void AppendPackageParameters(StringBuilder sb, Package package)
        {
            AppendGlobalParametersSection(sb, package);
            AppendPackageParametersSection(sb, package);
            AppendPackageVariablesSection(sb, package);
        }

        private void AppendGlobalParametersSection(StringBuilder sb, Package package)
        {
            sb.AppendLine("-- Global Parameters");
            sb.Append(GetGlobalParametersDeclarations(package));
            sb.AppendLine();
        }

        private void AppendPackageParametersSection(StringBuilder sb, Package package)
        {
            sb.AppendLine("-- Package Parameters");
            sb.Append(GetPackageParametersDeclarations(package));
            sb.AppendLine();
        }

        private void AppendPackageVariablesSection(StringBuilder sb, Package package)
        {
            sb.AppendLine("-- Package Variables");
            sb.Append(GetPackageVariablesDeclaration(package));
            sb.AppendLine();
        }

        private void GeneratePackageTasks(StringBuilder sb, Package package)
        {
            var topLevelTasks = GetTopLevelTasks(package);
            sb.Append(ProcessTasksInOrder(package, topLevelTasks, ""));
        }

        /// <summary>
        /// A task whose ParentContainer matches neither the PackageId nor any TaskId is never
        /// reached by the walk, so it is left out of the script.
        /// </summary>
        private IOrderedEnumerable<Task> GetTopLevelTasks(Package package)
        {
            return package.Tasks
                .Where(t => t.ParentContainer == package.PackageId)
                .OrderBy(t => t.ExecutionOrder);
        }

        /// <summary>
        /// Recurses through ProcessNestedTasks; top-level calls pass an empty prefix. Numbers count
        /// positions after sorting, not ExecutionOrder values, so three children under "2" become
        /// 2.1, 2.2 and 2.3 even if their orders are 5, 10 and 40. OrderBy is stable, so ties keep
        /// the order of the package's task list.
        /// </summary>
        public string ProcessTasksInOrder(Package package, IEnumerable<Task> tasks, string parentSequencePrefix)
        {
            var sb = new StringBuilder();
            int taskIndex = 1;

            foreach (var task in tasks)
            {
                string currentSequence = GenerateSequenceNumber(parentSequencePrefix, taskIndex);

                AppendTaskBlock(sb, task, currentSequence);
                ProcessNestedTasks(sb, package, task, currentSequence);
                // END; is written after the children, so each child block sits inside its
                // container's BEGIN/END pair.
                sb.AppendLine("END;");
                taskIndex++;
            }

            return sb.ToString();
        }

        private string GenerateSequenceNumber(string parentSequencePrefix, int taskIndex)
        {
            return string.IsNullOrEmpty(parentSequencePrefix)
                ? $"{taskIndex}"
                : $"{parentSequencePrefix}.{taskIndex}";
        }

        private void AppendTaskBlock(StringBuilder sb, Task task, string currentSequence)
        {
            sb.AppendLine("BEGIN");
            sb.Append(_taskSqlGenerator.GenerateSql(task, currentSequence));
        }

        private void ProcessNestedTasks(StringBuilder sb, Package package, Task task, string currentSequence)
        {
            var childTasks = GetChildTasks(package, task);

            // Recursion stops at tasks with no children; those tasks get no container marker
            // comments at all.
            if (childTasks.Any())
            {
                AppendContainerStart(sb, task);
                sb.Append(ProcessTasksInOrder(package, childTasks, currentSequence));
                AppendContainerEnd(sb, task);
            }
        }

        private IOrderedEnumerable<Task> GetChildTasks(Package package, Task task)
        {
            return package.Tasks
                .Where(t => t.ParentContainer == task.TaskId)
                .OrderBy(t => t.ExecutionOrder);
        }

        private void AppendContainerStart(StringBuilder sb, Task task)
        {
            sb.AppendLine($"-- BEGIN CONTAINER: {task.Name} ({task.TaskType})");
            sb.AppendLine();
        }

        private void AppendContainerEnd(StringBuilder sb, Task task)
        {
            sb.AppendLine($"-- END CONTAINER: {task.Name}");
            sb.AppendLine();
        }

        private string GetDeclarations<T>(IEnumerable<T> items) where T : class
        {
            var sb = new StringBuilder();
            foreach (var item in items)
            {
                // Each item's GetDeclaration is bound at run time through dynamic, so an item type
                // without that method fails only when this line runs. Each declaration goes on its
                // own line.
                sb.AppendLine(((dynamic)item).GetDeclaration());
            }
            return sb.ToString();
        }

        private string GetPackageVariablesDeclaration(Package package)
        {
            return GetDeclarations(package.Variables);
        }

        private string GetPackageParametersDeclarations(Package package)
        {
            return GetDeclarations(package.Parameters);
        }

        private string GetGlobalParametersDeclarations(Package package)
        {
            return GetDeclarations(package.ProjectParameters);
        }
    }
}
