using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Immutable linked-server migration context. Creator: ITSqlLinkedServerMigrationSqlFactory;
/// Consumers: linked-server migration rules.
/// </summary>
public sealed record TSqlLinkedServerMigrationContext(
    string Source,
    string Context,
    string Rendered,
    IReadOnlyList<TSqlLinkedServerNameMapping> Mappings,
    bool EndpointApproved,
    bool Denied,
    bool HasMultipleRemoteExecutions,
    bool HasSupplementaryCharacterBoundary,
    bool HasRuntimeIdentifier,
    bool HasRuntimeData,
    bool HasDirectProcedureCall,
    bool IsProcedure,
    bool HasCompleteOrderedResult,
    bool HasDynamicProcedureCall)
{
    /// <summary>
    /// Neutral context with empty text, no mappings and all flags cleared.
    /// </summary>
    public static TSqlLinkedServerMigrationContext Empty { get; } =
        new(string.Empty, string.Empty, string.Empty, [], false, false, false, false, false, false, false, false, false, false);
}

/// <summary>
/// Stores a linked-server migration plan as a decoration on an AST node.
/// </summary>
public static class TSqlLinkedServerMigrationDecorations
{
    /// <summary>
    /// Identifies this decoration among others on a node. Changing it leaves plans attached under
    /// the old key unreadable by TryGetLinkedServerMigrationPlan.
    /// </summary>
    private const long MigrationPlanKey = 639607234118760002;

    /// <summary>
    /// Attaches a migration plan to an AST node.
    /// </summary>
    public static void SetLinkedServerMigrationPlan(this ICompound node, IDecorable instance, TSqlLinkedServerMigrationPlan plan) =>
        DecorationUtils.SetDecoration(node, instance, MigrationPlanKey, plan);

    /// <summary>
    /// Reads a migration plan from an AST node; returns false when none is attached.
    /// </summary>
    public static bool TryGetLinkedServerMigrationPlan(this ICompound node, IDecorable instance, out TSqlLinkedServerMigrationPlan? plan)
    {
        // A null default means a node with no plan yields false rather than throwing.
        plan = DecorationUtils.GetDecoration<TSqlLinkedServerMigrationPlan>(node, instance, MigrationPlanKey, null);
        return plan is not null;
    }
}

/// <summary>
/// Linked-server migration result holding the Snowflake SQL that replaces the source expression.
/// </summary>
public sealed class TSqlLinkedServerMigrationPlan
{
    /// <summary>
    /// Snowflake SQL replacing a matched linked-server expression.
    /// </summary>
    public string TargetSql { get; set; } = string.Empty;

    /// <summary>
    /// MEF creates this through the export, so the private type is never constructed in this file.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Instantiated by MEF export discovery.")]
    [Export(typeof(ISerializerDelegate))]
    private sealed class PlanSerializer : SerializerDelegate<TSqlLinkedServerMigrationPlan>
    {
        /// <summary>
        /// Serializer key is distinct from MigrationPlanKey. Changing it breaks reading plans saved
        /// earlier with this key.
        /// </summary>
        public override long Key => 639607234118760001;

        protected override TSqlLinkedServerMigrationPlan CreateObject(SerializerContext ctx) => new();

        /// <summary>
        /// Serialize and Deserialize must stay in step: one string written, one read back in the
        /// same order.
        /// </summary>
        protected override void Serialize(TSqlLinkedServerMigrationPlan node, SerializerContext ctx) =>
            ctx.Write(node.TargetSql);

        protected override void Deserialize(TSqlLinkedServerMigrationPlan node, SerializerContext ctx) =>
            node.TargetSql = (string)ctx.Read();
    }

    /// <summary>
    /// Creates an empty plan. Consumer: PlanSerializer.
    /// </summary>
    public TSqlLinkedServerMigrationPlan()
    {
    }

    /// <summary>
    /// Creates a plan with the given target SQL.
    /// </summary>
    public TSqlLinkedServerMigrationPlan(string targetSql) =>
        TargetSql = targetSql;
}

/// <summary>
/// Applies ordered migration rules to a linked-server name.
/// </summary>
[Export(typeof(ITSqlLinkedServerMigrationPlanner))]
public class TSqlLinkedServerMigrationPlanner : ITSqlLinkedServerMigrationPlanner
{
    private readonly ITSqlLinkedServerMigrationSqlFactory sqlFactory;
    private readonly IReadOnlyList<ITSqlLinkedServerMigrationRule> rules;

    /// <summary>
    /// Stores the SQL factory and orders the imported rules by their Order value.
    /// </summary>
    [ImportingConstructor]
    public TSqlLinkedServerMigrationPlanner(
        ITSqlLinkedServerMigrationSqlFactory sqlFactory,
        [ImportMany] IEnumerable<ITSqlLinkedServerMigrationRule> rules)
    {
        this.sqlFactory = sqlFactory;
        // Rules run in ascending Order. Equal Order values keep import order, which MEF does not
        // fix, so ties make the winning rule unpredictable.
        this.rules = rules.OrderBy(rule => rule.Order).ToList();
    }

    /// <summary>
    /// Creates a plan from the first terminal rule result with non-empty output.
    /// </summary>
    public bool TryCreatePlan(string sourceName, out TSqlLinkedServerMigrationPlan plan)
    {
        // The out value is always a non-null plan, even when this returns false.
        plan = new TSqlLinkedServerMigrationPlan();
        // An empty Context string is passed; a factory refusal means no rule is consulted.
        if (!sqlFactory.TryCreateContext(sourceName, string.Empty, out var context))
            return false;

        foreach (var rule in rules)
        {
            var result = rule.Apply(context);
            // A terminal result with empty output counts as no decision, so a later rule may still
            // decide. Only the first terminal, non-empty output wins.
            if (!result.IsTerminal || string.IsNullOrEmpty(result.Output))
                continue;

            plan = new TSqlLinkedServerMigrationPlan(result.Output);
            return true;
        }

        // Also reached when no rules are imported at all.
        return false;
    }
}
