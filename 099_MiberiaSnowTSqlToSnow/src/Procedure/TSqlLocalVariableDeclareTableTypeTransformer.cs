using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export(Constants.TSqlToJs.TransformerKey, typeof(IExtensibleAstDelegate))]

public partial class TSqlLocalVariableDeclareTableTypeTransformer(): TSqlBaseTransformer<TSqlLocalVariableDeclare, TSqlToJSContext>
{

    protected override bool IsApplicable(TSqlLocalVariableDeclare delegator, TSqlToJSContext context)
    {
        // Only table-typed variables reach this transformer; the sibling declare transformer takes
        // the inverse test, so each declaration is claimed by exactly one of the two.
        return delegator.DataType.Value is SqlDataTypeAttribute { DataType: SqlTableType };
    }

    protected override void Transform(TSqlLocalVariableDeclare node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        var sfEmit = SfEmit.Instance;
        // The table variable is emitted as a real table created at run time rather than as a
        // JavaScript variable.
        var newTable = CreateNewTableNode(node, ctx, sfEmit);
        var expressionStatement = CreateExecWithTable(ctx, newTable);
        target.Add(expressionStatement);
    }
    
    /// <summary>
    /// The table backing the variable: CREATE OR REPLACE TEMPORARY TABLE with the columns of the
    /// variable's table type, named as ObtainTableName gives it.
    /// </summary>
    SqlCreateTable CreateNewTableNode(TSqlLocalVariableDeclare node, TSqlToJSContext ctx, SfEmit sfEmit)
    {
        var sql = SqlEmit.Instance;
        var tableType = (SqlTableType)((SqlDataTypeAttribute)node.DataType.Value).DataType;
        var createTableStart = sql.CreateTableStart(sql.OrReplace(), sfEmit.TableScope(null), null);
        return sql.CreateTable(createTableStart, ObtainTableName(node, ctx),
            tableContentsSource: ((SqlTableTypeColumnDefinition)tableType.Elements).ColumnDefintionList);
    }

    JSExpressionStat CreateExecWithTable(TSqlToJSContext ctx, SqlCreateTable newTable)
    {
        // The CREATE TABLE text goes to EXEC as its statement string, in back ticks as the EXEC calls
        // beside it take theirs (unquoted it printed EXEC(CREATE OR REPLACE TEMPORARY TABLE ...)).
        var sql = CommonUtils.PrettyPrint(newTable, ctx.CurrentFileLocator, true, false, ctx.ItemInstance);
        var now = Js.Call
            (Js.SingleAccess("EXEC"), Js.ArgList(Js.Literal(sql, QuoteType.BackTick)));
            return Js.ExpressionStat(now, true);
    }
    
    SqlName ObtainTableName(TSqlLocalVariableDeclare node, TSqlToJSContext ctx)
    {
        // The generated one-part name has no qualification of its own to keep.
        var nameGenerator = new TSqlNameProvider(ctx.CustomSchemaName, ctx.CustomDatabaseName, "", false);
        // Only the first declared name is used. The "@" prefix becomes "T_", so "@orders" yields
        // table name "T_orders".
        var tableName = node.VariablesNames.Names.First.GetName(NameFormat.Original).Replace("@", "T_");
        var nameTransformationInfo = nameGenerator.GetNewName(CommonUtils.EmitSqlName(tableName));
        return nameTransformationInfo;
    }
}
