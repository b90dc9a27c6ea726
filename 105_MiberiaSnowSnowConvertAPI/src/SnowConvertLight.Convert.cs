// Written for this build: the Convert half of the partial class SnowConvertLight, which the
// interface ISnowConvertLight declares and the first commit does not hold. Its callers are the ETL
// SQL processors (023) and the Seldavex repointers (093), which convert one embedded statement at a
// time through the dialect's transformation task.
using Zenletia.Common.AST;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.SnowConvert.API
{
    public partial class SnowConvertLight
    {
        /// <summary>
        /// Runs the dialect's transformation task over the loaded source and prints the result.
        /// </summary>
        public bool Convert(AstSource source, out string output, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
        {
            return taskManager.ExecuteTasks(source, lineOffset, columnOffset, cellId, out output, TaskKind.Transformation);
        }

        /// <summary>
        /// Runs the dialect's transformation task over the loaded source and returns the transformed tree's builder.
        /// </summary>
        public bool Convert(AstSource source, out AstSourceBuilder outputBuilder, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
        {
            return taskManager.ExecuteTasks(source, lineOffset, columnOffset, cellId, out outputBuilder, TaskKind.Transformation);
        }
    }
}
