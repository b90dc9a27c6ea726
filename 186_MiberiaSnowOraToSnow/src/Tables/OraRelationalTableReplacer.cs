/*
 * Rebuilds an Oracle relational table for Snowflake in two phases. Before the children are
 * visited, it records in the local context the out-of-line foreign keys that list referenced
 * columns, and it reads the table's default collation. After that, it asks the properties
 * converter for the converted element list and spreads the collation onto it. Finally, it copies
 * the node without its Oracle-only clauses.
 */
namespace Miberia.Snow.OraToSnow.Tables;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

/// <summary>
/// Provides functionality to replace instances of <see cref="OraRelationalTable"/> 
/// with modified versions,  excluding dynamic partitions.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraRelationalTableReplacer : OraSingleReplaceAstDelegate<OraRelationalTable, OraRelationalTable, OraToSnowContext, OraRelationalTableReplacerLocalContext>
{
    private readonly OraTablePropertiesConverter oraTablePropertiesConverter;

    /// <summary>
    /// Initializes a new instance of the <see cref="OraRelationalTableReplacer"/> class.
    /// </summary>
    /// <param name="oraTablePropertiesConverter">The converter that obtains the table elements.</param>
    [ImportingConstructor]
    public OraRelationalTableReplacer(OraTablePropertiesConverter oraTablePropertiesConverter)
    {
        this.oraTablePropertiesConverter = oraTablePropertiesConverter;
    }

    /// <inheritdoc/>
    protected override void BeforeChildren(OraRelationalTable node, OraToSnowContext ctx, ref OraRelationalTableReplacerLocalContext localCtx)
    {
        // A new queue is created for each table so constraints from another table are never
        // reused. It is filled in element order, and the converter dequeues one entry per matching
        // element using the same predicate, so the two orders must line up.
        localCtx.ReferentialConstraint = new Queue<SqlReferentialConstraintDefinition>();
        ReferentialConstraintDefinition.FillReferentialConstraintInfo(node, ref localCtx);
        // The collation is read from the node before its children are converted. The result can be
        // null, in which case nothing is distributed later.
        localCtx.DefaultCollation = OraDefaultCollationDistribution.Read(node);
    }

    /// <inheritdoc/>
    protected override OraRelationalTable NewNode(OraRelationalTable node, OraToSnowContext ctx, ref OraRelationalTableReplacerLocalContext localCtx)
    {
        var tableElementResult = this.oraTablePropertiesConverter.GetTableElements(node, ctx, localCtx.ReferentialConstraint);
        // The table's DEFAULT COLLATION clause is cleared below, so its effect survives only by
        // being applied onto the converted elements here.
        localCtx.DefaultCollation?.DistributeOnto(tableElementResult, ctx);
        // The blockchain, default collation, ON COMMIT and usage queue clauses are emptied, while
        // the properties are carried over unchanged.
        return node.Copy(
            tableElements: tableElementResult,
            blockchainClause: Option.Empty,
            defaultCollation: Option.Empty,
            onCommitDefinition: Option.Empty,
            onCommitRows: Option.Empty,
            usageQueue: Option.Empty,
            properties: node.Properties,
            trackerTokenSource: ctx);
    }
}
