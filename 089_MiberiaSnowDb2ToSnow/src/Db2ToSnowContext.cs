using System.Collections.Generic;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.DB2.SymbolTable;
using Miberia.Snow.Db2ToSnow.Sequence;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.AnsiSql.AST;
namespace Miberia.Snow.Db2ToSnow
{
	/// <summary>
	/// Represent a translation context that includes information global to all the code
    //  being processed, like the root node and visitation state.
	/// </summary>
	public class Db2ToSnowContext
		: ToSnowContext
	{
        /// <summary>
        /// No initializer, so this stays null until assigned.
        /// </summary>
        public Db2SequenceTransformationInfo SequenceTransformationInfo { get; set; }

		public Dictionary<string, List<string>> SecurityLabelAndNames { get; set; } = [];

		/// <summary>
		/// Starts empty rather than null.
		/// </summary>
		public string CreateTableName { get; set; } = string.Empty;

		public List<ISqlTableElement> ReferentialKeys { get; set; } = [];

		/// <summary>
		/// Defaults to the Db2 type solver singleton instead of the base one.
		/// </summary>
		public override AnsiSql.SymbolTable.AnsiTypeSolver TypeSolver  { get; set; } = Db2TypeSolver.Instance;

		 /// Additional information on current block lables key is the block name and value is label name.
		 public Dictionary<string, List<string>> LabelBlocks { get; set; } = [];

		/// <summary>
		/// Additional information on current block lables. Just as a LIFO stack of labels in the
        /// order they where defined.
		/// </summary>
		public Stack<string> LabelNames { get; } = new Stack<string>();


		/// <summary>
		/// Passes null for the last two base parameters.
		/// </summary>
		public Db2ToSnowContext(
         IEwiProcessor ewiProcessor
         , ILocationService locationService
         , ExceptionHandler exceptionHandler)
         : base(exceptionHandler
               , ewiProcessor
               , locationService
               , null
               , null)
	    {

            // Each context gets its own AssessmentState, so counts are not shared between
            // contexts.
            AssessmentState = new AssessmentState();
		}

	}
}
