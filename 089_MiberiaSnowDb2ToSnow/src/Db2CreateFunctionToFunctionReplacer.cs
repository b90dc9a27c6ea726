/*
 * Converts a DB2 CREATE FUNCTION into a Snowflake CREATE FUNCTION when the function's
 * target-transformation decoration is SQLFunction or SnowScriptUDF. BeforeChildren writes state to
 * the shared context before the function's children are visited: it raises the embedded level,
 * sets the inside-function flag, stores the target transformation, and sets the SnowScript-UDF
 * flag. Child replacers, such as the inline body replacer, read that state. AfterChildren undoes
 * each of these changes, so the two calls must stay paired. NewNode copies the node with a rebuilt
 * option list and adds one to a per-target counter.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using Miberia.SnowFlake.Sql.Ast;
    using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;
    using System.ComponentModel.Composition;
    using System.Linq;

    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2CreateFunctionToFunctionReplacer : Db2TopLevelObjectReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// The decoration is read through ctx.ItemInstance, so a function decorated with any other
        /// target, such as StoredProcedure, is left to other replacers.
        /// </summary>
        protected override bool IsApplicable(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            var functionTargetTransformation = node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance);
            return functionTargetTransformation == FunctionTargetTransformation.SQLFunction || functionTargetTransformation == FunctionTargetTransformation.SnowScriptUDF;
        }

        protected override void BeforeChildren(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            ctx.IncreaseEmbeddedLevel();
            ctx.IsInsideFunction = true;
            // The decoration is copied onto the context so that nested replacers can test it, and
            // IsUdfUseInSnowScriptUDF is true only for the SnowScriptUDF target.
            ctx.FunctionTargetTransformation = node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance);
            ctx.IsUdfUseInSnowScriptUDF = ctx.FunctionTargetTransformation == FunctionTargetTransformation.SnowScriptUDF;
        }

        protected override SqlCreateFunction NewNode(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            // Only routine characteristics are kept from the configuration options, and the
            // tagging provider may add a tag comment option to this same list.
            var options = node.GetConfigurationOptions().OfType<ISqlRoutineCharacteristic>().ToList();
            base.ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(options, ctx);
            // When the source function has no LANGUAGE clause, a LANGUAGE JAVA clause is inserted
            // at position 0, ahead of every other option.
            if (node.LanguageClause == null)
            {
                var language = Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(LanguageName.Java)));
                options.Insert(0, language);
            }

            // The copy keeps the rest of the node but swaps its specs for the rebuilt option list,
            // and it takes the context as its tracker token source.
            var result = node.Copy(specs: Zenletia.Common.AST.Sequence.Create(options), trackerTokenSource: ctx);
            TrackFunctionTransformation(node, ctx);
            return result;
        }

        protected override void AfterChildren(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            // The decrement balances the increment in BeforeChildren, and the resets stop nodes
            // after this function from being treated as inside it.
            ctx.DecreaseEmbeddedLevel();
            ctx.FunctionTargetTransformation = (FunctionTargetTransformation)(-1);
            ctx.IsInsideFunction = false;
            ctx.IsUdfUseInSnowScriptUDF = false;
        }

        /// <summary>
        /// Adds 1 to the counter that matches the decoration; a value outside the two cases adds
        /// nothing.
        /// </summary>
        private void TrackFunctionTransformation(SqlCreateFunction node, Db2ToSnowContext ctx)
        {
            switch (node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance))
            {
                case FunctionTargetTransformation.SQLFunction:
                    this.SourceCalculator.Add("FunctionsTransformedToSQLFunctions", 1, false);
                    break;
                case FunctionTargetTransformation.SnowScriptUDF:
                    this.SourceCalculator.Add("FunctionsTransformedToSnowScript", 1, false);
                    break;
            }
        }
    }
}
