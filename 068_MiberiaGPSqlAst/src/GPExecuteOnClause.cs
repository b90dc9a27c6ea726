using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// Base for the routine characteristic that says where a function runs; it holds the two
    /// leading keywords, and subtypes add what follows them.
    /// </summary>
    public abstract class GPExecuteOnClause : SqlCompound, ISqlRoutineCharacteristic
    {
        /// <summary>   Name of the node. </summary>
        public const string NodeName = "ExecuteOnClause";

        /// <summary>   The execute. </summary>
        public readonly SqlKeyword Execute;

        /// <summary>   The on. </summary>
        public readonly SqlKeyword On;


        /// <summary>
        /// Holds the shared init token so the static constructor runs, and the language services'
        /// traversal setup with it, before any instance is made.
        /// </summary>
        private static readonly Nil InitToken; // Required to initialized the static type of the class.

        /// <summary>   Copies the given trackerTokenSource. </summary>
        ///
        /// <param name="trackerTokenSource">   (Optional) Source for the tracker token. </param>
        ///
        /// <returns>   A copy of this object. </returns>
        [ExcludeFromCodeCoverage]
        protected abstract GPExecuteOnClause CopyExecuteOnClause(ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>   Copies this node. </summary>
        ///
        /// <param name="trackerTokenSource">   (Optional) Source for the tracker token. </param>
        ///
        /// <returns>   A copy of this object. </returns>
        [ExcludeFromCodeCoverage]
        public GPExecuteOnClause Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Dispatches to the derived class so a copy keeps its concrete node type while callers
            // only see the abstract clause.
            return CopyExecuteOnClause(trackerTokenSource);
        }

        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnClause"/> with all it's required members.
        /// </summary>
        /// 
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnClause(SqlKeyword execute, SqlKeyword on, int __filler) :
            base(0)// __filler is here to ensure this ctor is different from all other ctors of this class.
        {
            // Touching InitToken forces the static constructor to have run before the instance is
            // initialized; dropping it could leave the traversal table unset.
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.

            // No null check here; callers in derived classes validate members first, or
            // deliberately pass null when building incomplete nodes.
            Execute = execute;
            On = on;
        }

#pragma warning disable IDE0060 // Remove unused parameter
        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnClause"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        /// <param name="execute">The execute.</param>
        /// <param name="on">The on.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnClause(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword execute, SqlKeyword on) :
            base(ref locationInfo, false)
        {
            _ = InitToken;// Necessary to ensure this class traversal table was initialized.

            Execute = execute;
            On = on;
        }
#pragma warning restore IDE0060 // Remove unused parameter

        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnClause"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        /// <param name="isError">Indicates that the construction of the node had Errors.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnClause(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.
        }

        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnClause"/>.
        /// </summary>
        /// 
        /// <param name="text">Sequence of text atoms to encompass within this node.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnClause(Sequence<PlainAtom> text) :
            base(text)
        {
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.
        }

        /// <summary>
        /// Instantiate a new non-empty <see cref="GPExecuteOnClause"/>.
        /// </summary>
        /// 
        /// <param name="locationInfo">Location in source text pertaining the node.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnClause(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.
        }

        /// <summary>
        /// Instantiate a new <see cref="GPExecuteOnClause"/>.
        /// </summary>
        /// 
        /// <param name="node">Text atom to encompass within this node.</param>
        [ExcludeFromCodeCoverage]
        protected GPExecuteOnClause(PlainAtom node) :
            base(node)
        {
            _ = InitToken; // Necessary to ensure this class traversal table was initialized.
        }


        /// <summary>   Gets the services. </summary>
        ///
        /// <value> The services. </value>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Every execute-on node reports the GP language services, whatever concrete subtype it
            // is.
            get { return GPLanguageServices.Instance; }
        }

        /// <summary>
        /// Reading GPLanguageServices.InitToken here ties this type's static initialization to that
        /// of the language services, so their tables exist before any node is built.
        /// </summary>
        static GPExecuteOnClause()
        {
            InitToken = GPLanguageServices.InitToken;
        }
    }
}
