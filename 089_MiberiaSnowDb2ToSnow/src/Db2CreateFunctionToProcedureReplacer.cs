/*
 * Converts a DB2 CREATE FUNCTION whose target-transformation decoration is StoredProcedure into a
 * Snowflake CREATE OR REPLACE PROCEDURE. BeforeChildren marks the context as inside a function and
 * stores the target for child replacers, and AfterChildren clears that state. NewNode builds the
 * procedure from the function's name, body, parameters and filtered routine options. It then
 * attaches the UDF-to-procedure EWI through UdfToProcedureHelper and adds one to a counter.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using Miberia.SnowFlake.Sql.Ast;

    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2CreateFunctionToProcedureReplacer : Db2TopLevelObjectReplaceAstDelegate<SqlCreateFunction, SqlCreateProcedure>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlCreateFunction node, Db2ToSnowContext ctx) =>  
            node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance) == FunctionTargetTransformation.StoredProcedure;

        protected override SqlCreateProcedure NewNode(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            SqlCreateProcedure stat = this.EmitNewProcedure(node, ctx);

            // The EWI is built from ctx.OriginalNode, the untransformed function, and its
            // FunctionStart, not from the node passed in.
            var original = (SqlCreateFunction)ctx.OriginalNode;
            var functionStarSt = original.FunctionStart;
            UdfToProcedureHelper.AddUdfTransformedToProcedureEwi(base.EwiProcessor, stat, original, functionStarSt, ctx);

            this.SourceCalculator.Add("FunctionsTransformedToProcedures", 1, false);
            return stat;
        }

        /// <summary>
        /// Unlike the function replacer, this leaves the embedded level and IsUdfUseInSnowScriptUDF
        /// untouched, though AfterChildren still sets that flag to false.
        /// </summary>
        protected override void BeforeChildren(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            ctx.IsInsideFunction = true;
            ctx.FunctionTargetTransformation = node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance);
        }

        protected override void AfterChildren(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            ctx.IsInsideFunction = false;
            ctx.FunctionTargetTransformation = (FunctionTargetTransformation)(-1);
            ctx.IsUdfUseInSnowScriptUDF = false;
        }

        /// <summary>
        /// Body.Value and ParameterList.Value are read without a check, so the function node must
        /// carry both a body and a parameter list.
        /// </summary>
        private SqlCreateProcedure EmitNewProcedure(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            // Only routine characteristics survive, and the tagging provider may add a tag comment
            // option before the list becomes the procedure's characteristics.
            var options = node.GetConfigurationOptions().OfType<ISqlRoutineCharacteristic>().ToList();
            base.ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(options, ctx);

            // Snowflake requieres specify the returns clause for Procedures
            var returnClause = node.ReturnsClause.HasValue ? node.ReturnsClause.Value :
                Sql.ReturnsClause(
                    Sql.ReturnsDataType(
                        Sql.SimpleDataType(
                            Sql.TypeAliasKeyword(SqlTypeAlias.NUMERIC))));

            // Snowflake procedures always must be defined using OR REPLACE. Using of SqlOrReplace for works around this issue.
            return Sf.CreateProcedure(
                Sql.CreateProcedureStart([Sql.OrReplace()]),
                node.SchemaQualifiedRoutineName,
                returnClause,
                node.Body.Value,
                node.ParameterList.Value,
                routineCharacteristics: Zenletia.Common.AST.Sequence.Create(options));
        }
    }
}
