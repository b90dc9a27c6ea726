namespace Miberia.Snow.TSqlToSnow.Utils;

using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Records, on the self-reads of a <c>SET @v = …</c> statement, either the previous owner of
/// the read or the entry value the read stands for.
/// </summary>
[Export(typeof(ITSqlVariableEntryReadRecorder))]
public sealed class TSqlVariableEntryReadRecorder : ITSqlVariableEntryReadRecorder {

    private readonly ITSqlProcedureVariableTransformationProvider names;

    /// <param name="names">Renames procedure variables and UDF parameters.</param>
    [ImportingConstructor]
    public TSqlVariableEntryReadRecorder(ITSqlProcedureVariableTransformationProvider names) {
        this.names = names;
    }

    /// <inheritdoc />
    public void Record(IEnumerable<TSqlAtNameExpr> reads, string sourceVariableName, string variable, string previousOwner, TSqlFunctionToSqlContext ctx) {
        foreach (TSqlAtNameExpr read in reads) {
            if (previousOwner != null) {
                ctx.AssignmentSelfReadOwners[read] = previousOwner;
            }
            else {
                SqlExpr entry = BuildEntryValue(sourceVariableName, variable, ctx);
                // A null entry leaves the read unrecorded rather than storing null.
                if (entry != null) {
                    ctx.AssignmentEntryValues[read] = entry;
                }
            }
        }
    }

    /// <inheritdoc />
    public bool StoresUnchanged(TSqlSetLocalVariableStatement set, SqlExpr stored, string variable, TSqlFunctionToSqlContext ctx) {
        // every operand of the stored expression must be stored unchanged.
        if (!TSqlFunctionVariableStoreConversion.StoresEveryOperandUnchanged(set.VariableName, stored, ctx)) {
            return false;
        }
        // Once every operand passes, a plain unchanged store settles it; otherwise only a store
        // into an unbounded string still counts.
        if (TSqlFunctionVariableStoreConversion.StoresUnchanged(set.VariableName, stored, ctx)) {
            return true;
        }
        // The declared type comes first from the local's entry values, then from the parameter map
        // by quoted name, then by normalised name.
        SqlDataType declaredType = ctx.VariableEntryValues?.DeclaredType(variable);
        if (declaredType == null && !ctx.DeclaredParameterTypes.TryGetValue(set.VariableName.GetName(NameFormat.WithQuotes), out declaredType)) {
            ctx.DeclaredParameterTypes.TryGetValue(TSqlParameterNameUtils.Normalize(set.VariableName), out declaredType);
        }
        return TSqlFunctionVariableStoreConversion.StoresIntoUnboundedString(set.VariableName, declaredType, stored, ctx);
    }

    /// <inheritdoc />
    public List<TSqlAtNameExpr> SelfReadsOf(TSqlSetLocalVariableStatement set, TSqlFunctionToSqlContext ctx) {
        // ToList copies the marked reads so the compound operand can be appended without touching
        // the decoration.
        List<TSqlAtNameExpr> reads = TSqlDecorations.GetAssignmentSelfReads(set, ctx.ItemInstance).ToList();

        // a compound assignment's self-read is kept apart from the statement's marked reads,
        // so it is added here.
        TSqlAtNameExpr compoundOperand = ctx.CompoundAssignments.SelfReadOf(set);
        if (compoundOperand != null) {
            reads.Add(compoundOperand);
        }
        return reads;
    }

    /// <summary>
    /// Builds the entry value for a variable's read, or <c>null</c> when the source cannot
    /// carry one. A declared parameter reads as its renamed parameter; a local reads as its
    /// converted initial value.
    /// </summary>
    private SqlExpr BuildEntryValue(string sourceVariableName, string variable, TSqlFunctionToSqlContext ctx) {
        string spelled = TSqlParameterNameUtils.SpellWithAtSign(sourceVariableName);
        // A declared parameter is checked before the local entry values, so a parameter's renamed
        // name wins over any local of the same spelling.
        if (TSqlParameterNameUtils.IsDeclaredParameter(spelled, ctx.FunctionPattern)) {
            return Sql.SingleNameExpr(
                names.TransformSqlUdfParameterName(Sql.SimpleName(spelled), ctx.FunctionPattern)
            );
        }
        SqlExpr local = ctx.VariableEntryValues?.BuildLocalEntryValue(variable);
        if (local == null) {
            return null;
        }

        Zenletia.Common.AST.IAst initial = local;
        // The transform may replace the node through the ref, so the result is re-checked as an
        // expression below.
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref initial, ctx);
        // A transform that yields something other than an expression gives no entry value.
        if (initial is not SqlExpr converted) {
            return null;
        }
        return converted;
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
