/*
 * Tracks the calling object while a lineage visitor walks the AST. EnterNode resolves the node's
 * qualified names and sets up a caller element on ctx.Tracker, either as an ETL process or with
 * the node's own kind. Visit sends the node to the relation handler and each calculator when the
 * tracker state allows it. ExitNode repeats EnterNode's addressing and name checks, so each Reset
 * pairs with a Setup done on entry.
 */
using System.ComponentModel.Composition;
using System.IO;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Snowflake.Etl.AST;

namespace SelveDor.Lineage
{
	public abstract class CallerObjectCollector<TNode> : NamedObjectCollector<TNode, ILineageContext>
		where TNode : class, ISqlReferencingElement
	{
		/// <summary>
		/// When null or whitespace, no node counts as an ETL process; GetProcessName takes file
		/// paths relative to it.
		/// </summary>
		protected string EtlReplatformPath{ get; init; }
		/// <summary>
		/// Subclasses return false to keep GetObjectNames from filling in a default database and
		/// schema from the USE scope.
		/// </summary>
		protected virtual bool ShouldUseScopeHandler => true;
		/// <summary>
		/// May be null because the import allows a default; Visit then skips relationship
		/// reporting.
		/// </summary>
		private readonly ICodeUnitRelationHandler DependencyHandler;

		/// <summary>
		/// Decoration key for the item instance's map from AST nodes to embedded SQL fragment
		/// strings.
		/// </summary>
		private const long EtlCodeUnitDecorationKey = 638874968090556760L;
		
		/// <summary>
		/// Dialects whose fragment lookup falls back to the source builder's root; names match
		/// case-sensitively.
		/// </summary>
		private static readonly HashSet<string> DialectsRequiringSourceRootLookup =
		[
			"Oracle", "DB2", "Teradata", "Greenplum"
		];

		[ImportingConstructor]
		protected CallerObjectCollector([Import(AllowDefault = true)] ICodeUnitRelationHandler dependencyHandler)
		{
			DependencyHandler = dependencyHandler;
		}

		/// <summary>
		/// The base returns null, so the caller element has no kind unless a subclass overrides
		/// this.
		/// </summary>
		protected virtual ElementKind? GetType(TNode node, ILineageContext ctx)
		{
			return null;
		}

		protected override void EnterNode(TNode node, ILineageContext ctx)
		{
			if (!ShouldAddressNode(node, ctx))
			{
				return;
			}

			var name = GetName(node, ctx);
			var names = GetObjectNames(name, node, ctx);

			if (names == null)
			{
				return;
			}

			string isEmbeddedSqlFragment = null;
			// A fragment only opens a process when the current caller is not already an ETL
			// process. If IsEtlProcess is true, the fragment lookup is short-circuited and
			// isEmbeddedSqlFragment stays null.
			if (IsEtlProcess(node) || (IsEmbeddedEtlSqlFragment(ctx, out isEmbeddedSqlFragment) && ctx.Tracker.CurrentCallerObjectType != ElementKind.EtlProcess))
			{
				var startCallerElement = new CallerElement(ElementKind.EtlProcess);
				// The process name is the third name part: the fragment, else the node's name,
				// else the file name relative to EtlReplatformPath. The final flag is true when
				// the tracker is not at the top.
				ctx.Tracker.Setup([null, null, isEmbeddedSqlFragment ?? name?.GetName() ?? GetProcessName(ctx)], startCallerElement, !ctx.Tracker.IsCurrentAtTop());
			}
			else
			{
				// A quote character is passed only when the configuration says the name is
				// enclosed; a null configuration gives null.
				char? quoteChar = Configuration?.IsEnclosedQualifiedName(name) is true ? Configuration.QuotedIdentifiersCharacter : null;
				CallerElement callerElement = CreateCallerElement(node, ctx);
				ctx.Tracker.Setup(
					names,
					callerElement,
					!IsValidEmbeddedObject(node, ctx),
					quoteChar);
			}
		}

		protected override void Visit(TNode node, ILineageContext ctx)
		{
			if (!ShouldReportDependencies(node, ctx))
			{
				return;
			}

			DependencyHandler?.AddRelationship(node, ctx);
			foreach (var calculator in Calculators ?? [])
			{
				calculator.Add(node, ctx);
			}
		}

		protected override void ExitNode(TNode node, ILineageContext ctx)
		{
			if (!ShouldAddressNode(node, ctx) || GetObjectNames(GetName(node, ctx), node, ctx) == null)
			{
				return;
			}

			bool markToReset = IsValidEmbeddedObject(node, ctx) && ctx.Tracker.IsCurrentEmbeddedAtTop() || node is IImplicitLineageContext;

			ctx.Tracker.Reset(markToReset);
		}

		/// <summary>
		/// Error nodes never report. Because &amp;&amp; binds tighter than ||, a node reports when
		/// it is a valid embedded object at the embedded top, or a non-excluded node at the top, or
		/// any implicit lineage context.
		/// </summary>
		protected virtual bool ShouldReportDependencies(TNode node, ILineageContext ctx)
		{
			if (node.IsError)
			{
				return false;
			}

			return ctx.Tracker.IsCurrentEmbeddedAtTop() && IsValidEmbeddedObject(node, ctx) ||
				   ctx.Tracker.IsCurrentAtTop() && !node.ExcludeFromLineage || node is IImplicitLineageContext;
		}

		protected virtual bool ShouldAddressNode(TNode node, ILineageContext ctx)
		{
			// Excluded nodes are still addressed when they are valid embedded objects or ETL
			// processes.
			return !node.IsError && 
				   (IsValidEmbeddedObject(node, ctx) ||
				    !node.ExcludeFromLineage || IsEtlProcess(node));
		}

		private CallerElement CreateCallerElement(TNode node, ILineageContext ctx)
		{
			ElementKind? callerElementType = GetType(node, ctx);
			return new CallerElement(callerElementType);
		}

		/// <summary>
		/// Returns null only when no name configuration was imported, which makes EnterNode and
		/// ExitNode skip the node.
		/// </summary>
		private IList<string>? GetObjectNames(ISqlName? name, TNode node, ILineageContext ctx)
		{
			SqlUseScopeHandler scopeHandler = ctx.UseScopeHandler;
			IEnumerable<ITypedParameter>? parameters = null;
			if (node is ISqlNodeWithSignatureDefinition defWithParameters)
			{
				parameters = defWithParameters.StatementParameters ?? [];
			}

			// CREATE DATABASE gets no defaults and CREATE SCHEMA gets no schema. A missing scope
			// schema falls back to the resolver's default.
			string? defaultDatabase = name != null && (node is not SqlCreateDatabase) && ShouldUseScopeHandler
				? scopeHandler.Database
				: null;
			string? defaultSchema = name != null && (node is not SqlCreateSchema && node is not SqlCreateDatabase) && ShouldUseScopeHandler
				? scopeHandler.Schema ?? ctx.SymbolResolver.DefaultSchema
				: null;

			var config = Configuration;
			if (config == null)
			{
				return null;
			}

			var defNames = config.GetDefinitionObjectNames(name, parameters, defaultDatabase, defaultSchema);

			// An index with a scope table is named after that table, e.g. table names [db, dbo,
			// Orders] and index IX1 give [db, dbo, Orders.IX1].
			if (node is SqlCreateIndex createIndex && createIndex.GetNameScopeTable() is {} idxParentTable && config.GetObjectNames(idxParentTable, defaultDatabase, defaultSchema) is var idxParentTableNames)
			{
				idxParentTableNames[^1] += $".{defNames[^1]}"; //Create a name for the index based on the table name
				return idxParentTableNames;
			}

			return defNames;
		}

		/// <summary>
		/// True when an embedded definition sits inside one of its allowed parent types, or when
		/// the item carries an embedded ETL fragment.
		/// </summary>
		protected bool IsValidEmbeddedObject(TNode node, ILineageContext ctx)
		{
			return node is ISqlEmbeddedObjectDefinition definition &&
					   ctx.Tracker.IsInside(definition.ValidParentTypes) ||
				   IsEmbeddedEtlSqlFragment(ctx, out _);
		}

		private bool IsEtlProcess(TNode node)
		{
			return node.GetElementKind() == ElementKind.EtlProcess &&
			       !string.IsNullOrWhiteSpace(EtlReplatformPath);
		}

		/// <summary>
		/// Returns false when there is no fragment map or the context is not a LineageContext. A
		/// lookup that finds a null fragment also returns false.
		/// </summary>
		private bool IsEmbeddedEtlSqlFragment(ILineageContext ctx, out string isEmbeddedSqlFragment)
		{
			isEmbeddedSqlFragment = null;

			var embeddedSql = ctx.ItemInstance.GetDecoration<string>(EtlCodeUnitDecorationKey);
			if (embeddedSql is null || ctx is not LineageContext lineageCtx)
			{
				return false;
			}
			
			if (lineageCtx.Parent != null && embeddedSql.TryGetValue(lineageCtx.Parent, out isEmbeddedSqlFragment))
			{
				return isEmbeddedSqlFragment != null;
			}

			// Some source dialects do not key the fragment by the parent node,
			// so we fall back to a direct root lookup for those source languages
			if (DialectsRequiringSourceRootLookup.Contains(lineageCtx.SourceLanguage) &&
			    ctx.ItemInstance is AstSourceBuilder astBuilder &&
			    astBuilder.Root is { } sourceRoot &&
			    embeddedSql.TryGetValue(sourceRoot, out isEmbeddedSqlFragment))
			{
				return isEmbeddedSqlFragment != null;
			}

			return false;
		}

		private string GetProcessName(ILineageContext ctx)
		{
			string relativePath = Path.GetRelativePath(EtlReplatformPath ?? string.Empty, ctx.File);
			// Only the file name without extension is kept, e.g. jobs/load.xml gives load.
			string processName = Path.GetFileNameWithoutExtension(relativePath);
			return processName;
		}
	}
}
