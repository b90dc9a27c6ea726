using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Handles nested procedure and function declarations that are not supported in Snowflake.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSEmbeddedProcedureFunctionReplacer : OraToSSDeclarationItemReplacer
{
    private const string Procedure = "PROCEDURE";
    private const string Function = "FUNCTION";

    /// <summary>
    /// Plain declarations (specs without bodies) always qualify; definitions with bodies pass the
    /// extra checks below.
    /// </summary>
    private readonly HashSet<Type> procedureFunctionNodes = new()
    {
        typeof(OraPlFunctionDeclaration),
        typeof(OraPlProcedureDeclaration),
    };

    /// <summary>
    /// Initializes an instance of OraToSSEmbeddedProcedureFunctionReplacer.
    /// </summary>
    [ImportingConstructor]
    public OraToSSEmbeddedProcedureFunctionReplacer([Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper) : base(missingDependenciesHelper) {}

    /// <summary>
    /// Custom condition to determine if the current node is applicable for this transformation.
    /// </summary>
    /// <param name="node">The SQL declaration item being processed.</param>
    /// <param name="context">The transformation context.</param>
    /// <returns>True if the node is applicable for transformation, false otherwise.</returns>
    protected override bool CustomIsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
     => (procedureFunctionNodes.Contains(node.Item.GetType()) 
          || OraPlFunctionDefinitionIsApplicable(node, context) || ValidNestedProcedure(node, context))
        && !node.Item.IsError;
    /// <summary>
    /// Processes the node before its children are processed.
    /// </summary>
    /// <param name="node">The SQL declaration item being processed.</param>
    /// <param name="ctx">The transformation context.</param>
    protected override void BeforeChildren(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
    {
        // Nothing inside a nested routine is converted; it is flagged as a whole instead.
        ctx.Visitor.SkipChildren(); // Skip processing children of this node
    }

    /// <summary>
    /// Replaces the current node with a new node that includes an EWI (Error, Warning or Information)decoration.
    /// </summary>
    /// <param name="node">The original SQL declaration item.</param>
    /// <param name="ctx">The transformation context.</param>
    /// <returns>The new SQL declaration item with the EWI decoration.</returns>
    protected override SqlDeclarationItemWithSemiColon NewNode(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
    {
        // The node is returned unchanged apart from the warning; it is not commented out here.
        var procedureOrFunctionWithSemiColon = node;

        this.AddMissingDependencies<ISqlEmbeddedObjectDefinition>(procedureOrFunctionWithSemiColon, ctx);
        EwiProcessor.AddEwiDecoration(procedureOrFunctionWithSemiColon, ctx, IssueName.OraNestedProcedureFunctionNotSupported, CommentPos.Inline, [GetObjectType(node)]);
        return procedureOrFunctionWithSemiColon;
    }

    /// <summary>
    /// Determines if the current node is an Oracle PL/SQL function declaration that requires processing.
    /// </summary>
    /// <param name="node">The original SQL declaration item.</param>
    /// <param name="ctx">The transformation context.</param>
    /// <returns>True if the node is a function declaration that needs processing, otherwise false.</returns>
    private static bool OraPlFunctionDefinitionIsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        => node.Item is OraPlFunctionDefinition implementation && !implementation.IsLiftedNestedFunction(ctx.ItemInstance) && !ctx.GetParents().HasOfType<OraPlSqlBlock>(ctx);

    /// <summary>
    /// Determines if the current node is an Oracle PL/SQL procedure definition that requires processing.
    /// </summary>
    /// <param name="node">The original SQL declaration item.</param>
    /// <param name="ctx">The transformation context.</param>
    /// <returns>True if the node is a procedure definition that needs processing, otherwise false.</returns>
    private static bool ValidNestedProcedure(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
    {
        if (node.Item is not OraPlProcedureDefinition implementation) return false;
        
        // A procedure body is flagged only when it is neither a valid nested procedure nor
        // rejected for its nesting depth, which is reported elsewhere.
        return !implementation.IsValidNestedProcedure(ctx.ItemInstance) &&
               !implementation.IsInvalidNestingLevelForNestedProcedure(ctx.ItemInstance);
    }

    /// <summary>
    /// Gets the object type (PROCEDURE or FUNCTION) from the node.
    /// </summary>
    /// <param name="node">The node to extract the object type from.</param>
    /// <returns>Either "PROCEDURE" or "FUNCTION" based on the node type.</returns>
    private static string GetObjectType(SqlDeclarationItemWithSemiColon node) =>
        node.Item switch
        {
            OraPlProcedureDeclaration => Procedure,
            ISqlNestedProcedureDefinition => Procedure,
            _ => Function
        };
}
