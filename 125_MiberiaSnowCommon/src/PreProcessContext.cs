using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common.Models;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using AnsiTypeSolver = Miberia.AnsiSql.SymbolTable.AnsiTypeSolver;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using Miberia.SnowFlake.Sql.Ast;
using static Miberia.AnsiSql.SymbolTable.Extensions.Extensions;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Context used throughout the SQL parsing and transformation process.
    /// This context is responsible for tracking information about the SQL statements
    /// being processed, storing temporary AST results, and maintaining state between
    /// transformation steps.
    /// </summary>
    public abstract class PreProcessContext : SearchContext, ISymbolResolverContext
    {
        /// <summary>
        /// Set once by the constructor and never replaced, so every pass over this context shares
        /// the same binding manager instance.
        /// </summary>
        private readonly BindingManager bindingManager;

        /// <summary>
        /// Stack of object names; the innermost parametrizable object is at the top, so pushes and
        /// pops must stay paired around each object.
        /// </summary>
        public Stack<string> ParametrizableObjectName { get; set; } = new();

        /// <summary>
        /// Gets or sets the symbol resolver instance used to resolve identifiers and scopes within the AST.
        /// </summary>
        public IAnsiSymbolResolver SymbolResolver { get; set; }

        /// <summary>
        /// Gets the binding manager associated with this context.
        /// </summary>
        public BindingManager BindingManager => bindingManager;

        /// <summary>
        /// Created with the context, but the setter allows swapping in a manager shared with
        /// another context.
        /// </summary>
        public StructPreprocessManager StructPreprocessManager { get; set; } = new();

        /// <summary>
        /// Gets the DynamicSqlBlock pre process state
        /// </summary>
        public DynamicSqlBlockPreProcessState DynamicSqlBlock { get; } = new();

        /// <summary>
        /// Store the ExternalTable FileType 
        /// </summary>
        public int ExternalTableFileType { get; set; } = -1;

        /// <summary>
        /// Keys compare case-insensitively, so names differing only in letter case map to the same
        /// file type.
        /// </summary>
        public virtual Dictionary<string, Miberia.SnowFlake.Sql.Ast.FileType> FileTypeMappings { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Stores the dialect's per-statement FORMAT clause name.
        /// </summary>
        public virtual string FormatClauseName { get; set; } = string.Empty;

        /// <summary>
        /// List of Aggregate Functions
        /// </summary>
        public virtual HashSet<string> AggregateFunctionsInventory { get; set; } = new HashSet<string>();

        /// <summary>
        /// List of Outer Query Table Names
        /// </summary>
        public virtual HashSet<string> OuterQueryTableNames { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// List of Correlated Subquery Table Names
        /// </summary>
        public virtual HashSet<string> SubqueryTableNames { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Stack of per-subquery column scopes, pushed/popped on subquery enter/exit.
        /// The stack ensures the nearest enclosing subquery wins for shadowed names.
        /// </summary>
        public Stack<SubqueryColumnScope> SubqueryColumnScopes { get; } = new();

        /// <summary>
        /// Gets or sets whether the udf can be transformed into SnowScript
        /// </summary>
        public bool ToSnowScriptUdf { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the udf can be transformed into SQL Expression
        /// </summary>
        public bool ToSqlExpressionUdf { get; set; } = true;

        /// <summary>
        /// Most of the unsupported built-in functions come from SQL Server Tsql batches. This is a list of the ones that have a value for removal
        /// </summary>
        public HashSet<string> UnsupportedSsUdfElements { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Gets or sets the ansi type solver instance used to resolve SQL types within the AST.
        /// </summary>
        public virtual AnsiTypeSolver TypeSolver { get; set; } = Miberia.AnsiSql.SymbolTable.AnsiTypeSolver.Instance;

        /// <summary>
        /// Gets the computed column pre process state.
        /// </summary>
        public ComputedColumnPreProcessState ComputedColumn { get; } = new ComputedColumnPreProcessState();

        /// <summary>
        /// Created once per context and never replaced, like the computed column state.
        /// </summary>
        public CheckConstraintPreProcessState CheckConstraint { get; } = new CheckConstraintPreProcessState();

        /// <summary>
        /// The binding manager is stored as given; no null check is made here.
        /// </summary>
        protected PreProcessContext(ExceptionHandler e, BindingManager bindingManager) : base(e)
        {
            this.bindingManager = bindingManager;
        }

        /// <summary>
        /// Gets or sets the <see cref="AstSourceBuilder"/> instance associated with the item currently being transformed
        /// in the AST transformation context.
        /// </summary>
        public AstSourceBuilder ItemInstance { get; set; }

        /// <summary>
        /// Locator of the file being processed; it is not reset here between files.
        /// </summary>
        public AstLocatorToken CurrentFileLocator { get; set; }

        public string ParentFileName { get; set; }
        /// <summary>
        /// Set together with ParentFileName to mark code that is embedded in another file.
        /// </summary>
        public bool IsEmbedded { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Microsoft.Extensions.Logging.ILogger"/> instance used for logging
        /// within the AST transformation context.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="TransformationVisitors"/> instance providing a collection of visitor methods
        /// used for performing transformations during AST traversal.
        /// </summary>
        public TransformationVisitors TransformationVisitors { get; set; }

        /// <summary>
        /// Decides between scripting output and other targets for the current object.
        /// </summary>
        public bool ShouldMigrateToSnowScript { get; set; }

        /// <summary>
        /// The three colon flags are independent; each marks a different place where variables need
        /// a colon prefix when bound.
        /// </summary>
        public bool QueryRequiresColonBinding { get; set; }

        public bool ShouldBindLocalSetVariablesWithColon { get; set; }

        public bool ExpressionRequiresColonBinding { get; set; }

        /// <summary>
        /// Not created here; it stays null until a caller assigns a graph.
        /// </summary>
        public IDirectedGraph<string> DependencyGraph { get; set; }

        public virtual FunctionDependenciesGraph FunctionDependencyGraph { get; set; }

        public bool IsInsideAnonymousBlock { get; set; }

        public bool IsInsideFunction { get; set; }

        public FunctionTargetTransformation FunctionTargetTransformation { get; set; }

        public bool IsInsideProcedure { get; set; }

        public bool IsInsideTopLevelProcedure { get; set; }

        /// <summary>
        /// Depth of procedure nesting; callers raising it must lower it again on exit so the count
        /// stays balanced.
        /// </summary>
        public int ProcedureEmbedmentLevel { get; set; }

        public bool IsInsideInsertStatement { get; set; }

        public bool IsInsideInsertIntoValues { get; set; }

        public bool IsSpreadsheetsTable { get; set; }

        /// <summary>
        /// Concurrent dictionary so several threads can record function targets at once; it stays
        /// null until assigned.
        /// </summary>
        public ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; set; }

        public bool HasUnresolvedFunctionCall { get; set; }

        /// <summary>
        /// Base dialect knows no built-in functions for check constraints; subclasses override
        /// this.
        /// </summary>
        public virtual bool IsCheckConstraintBuiltInFunction(string functionName) => false;

        /// <summary>
        /// True inside any procedural body: function, procedure or anonymous block.
        /// </summary>
        public bool IsInsideProceduralObject()
        {
            return IsInsideFunction || IsInsideProcedure || IsInsideAnonymousBlock;
        }

        public virtual bool IsCustomFunctionResolution() => false;

        /// <summary>
        /// A null reference is never a dummy table; otherwise the unquoted, fully qualified name is
        /// checked.
        /// </summary>
        public virtual bool IsDummyTable(ISqlName tableReference)
            => tableReference is not null && IsDummyTableName(tableReference.GetName(AnsiSql.AST.NameFormat.Fullname));

        /// <summary>
        /// Every name counts as a normal table unless a dialect overrides this.
        /// </summary>
        protected virtual bool IsDummyTableName(string tableName) => false;

        /// <summary>
        /// Opens a scope for the specified AST node if it defines a symbol scope.
        /// </summary>
        /// <param name="node">The AST node to evaluate for scope creation.</param>
        public virtual void TryOpenScope(ICompound node)
        {
            // Every node gets a scope status, opened or not, so TryCloseScope later sees a
            // consistent mark.
            if (node.IsScope(ItemInstance))
            {
                var scopeKey = node.GetScopeKey(ItemInstance);
                // A node with a key opens a named scope that can be found again; without one an
                // anonymous scope is opened.
                var scopeOpened = scopeKey is not null
                    ? SymbolResolver.OpenScope(scopeKey)
                    : SymbolResolver.OpenScope();

                // Records whether the resolver actually opened a scope, since OpenScope may fail.
                node.MarkScopeStatus(ItemInstance, scopeOpened);
            }
            else
            {
                node.MarkScopeStatus(ItemInstance, false);
            }
        }

        /// <summary>
        /// Closes the current scope if the specified AST node represents one.
        /// </summary>
        /// <param name="node">The AST node being processed during scope exit.</param>
        public bool TryCloseScope(ICompound node)
        {
            // Closes only when the node was marked as having opened a scope, keeping opens and
            // closes paired.
            if (node.ShouldCloseScope(ItemInstance))
            {
                return SymbolResolver.CloseScope();
            }

            // Nodes that opened no scope leave the resolver's current scope unchanged.
            return false;
        }
    }
}
