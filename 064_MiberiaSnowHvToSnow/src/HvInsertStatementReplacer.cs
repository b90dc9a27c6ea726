using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
  /// <summary>
  /// Exported only for the Hv extension point, unlike the other replacers here, which are also
  /// exported for Spark and Dbx.
  /// </summary>
  [Export(Constants.ExtensionPoint.Hv.Name, typeof(IExtensibleAstDelegate))]
  public class HvInsertStatementReplacer : SingleReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement, HvToSnowContext>
  {
    /// <summary>
    /// Runs at medium priority relative to the low-priority identifier replacer.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlInsertStatement node, HvToSnowContext context)
    {
      // First apply context checks
      if (node.Body is not SqlInsertIntoBody insertIntoBody ||
          insertIntoBody.InsertionTarget is not SqlInsertionTargetName targetName)
            return false;

      // If the table name has more than 2 parts, then the name is fully qualified already. Only support up to schema.table
      if (targetName.InsertionTarget.Names.Count() > 2)
        return false;

      // Check if the name provider would change the name
      var currentSqlName = new HvNameProvider(
        context.CustomSchemaName ?? string.Empty,
        context.CustomDatabaseName ?? string.Empty,
        context.CustomSchemaNameFromTag ?? string.Empty,
        context.UseExistingNameQualification
      ).GetNewName(targetName.InsertionTarget, context.IsScript);

      // Both names are rendered in the same single-name format so that the ordinal comparison
      // treats them alike.
      var currentFullName = targetName.InsertionTarget.GetName(NameFormat.SimpleQualified);
      // The replacer applies only when qualification would change the text; this stops an
      // already-qualified target from being rewritten again.
      var qualifiedName = currentSqlName.GetName(NameFormat.SimpleQualified);

      // Only skip if the fully qualified name would be identical 
      return !string.Equals(currentFullName, qualifiedName, StringComparison.Ordinal);
    }

    /// <summary>
    /// IsApplicable has already confirmed both casts below, so the direct casts match what it
    /// checked.
    /// </summary>
    protected override SqlInsertStatement NewNode(SqlInsertStatement node, HvToSnowContext ctx)
    {
      var insertIntoBody = (SqlInsertIntoBody)node.Body;
      var targetName = (SqlInsertionTargetName)insertIntoBody.InsertionTarget;

      // Create a NEW schema-qualified name for the original table name
      var schemaQualifiedName = new HvNameProvider(
        ctx.CustomSchemaName ?? string.Empty,
        ctx.CustomDatabaseName ?? string.Empty,
        ctx.CustomSchemaNameFromTag ?? string.Empty,
        ctx.UseExistingNameQualification
      ).GetNewName(targetName.InsertionTarget, ctx.IsScript);

      // Create a NEW insertion target with the qualified name directly
      var newInsertionTarget = Sql.InsertionTargetName(schemaQualifiedName);

      // Create a NEW body preserving the InsertBody
      SqlInsertIntoBody newBody = Sql.InsertIntoBody(
        insertionTarget: newInsertionTarget,
        into: true,
        insertBody: insertIntoBody.InsertBody.Value
      );

      // The insert start is reused; only the target name is replaced.
      return Sql.InsertStatement(node.InsertStart, newBody);
    }
  }
}
