/*
 * Handles a Databricks Scala cell that carries implicit imports, when the Jupyter conversion
 * manager is active. It is exported under both the "Spark->Snowpark" and "SnowparkConnect"
 * contracts. Before conversion, AddSessionSetupToUnit puts the spark definition built by
 * CreatePatDefSession in front of the cell's top-level statements. The extended unit and the
 * original unit, which lacks that definition, go to
 * DbxToJupyterHelper.CreateCommentedScalaCellAsPython. The PyProgram it returns becomes a Jupyter
 * Python string element.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxScalaImplicitImportReplacer : JsonReplacerBase<DbxScalaImplicitImportsElement, JupyterStringPythonElement>
    {
        protected override bool ShouldTransform(DbxScalaImplicitImportsElement node, IPySclReplacerContext ctx)
        {
            return EnableJupyterConversionManager.IsActive;
        }

        protected override bool Transform(DbxScalaImplicitImportsElement node, IPySclReplacerContext ctx, DbxScalaImplicitImportsElement originalNode, out JupyterStringPythonElement result)
        {
            PyProgram pyUnit = DbxToJupyterHelper.CreateCommentedScalaCellAsPython(AddSessionSetupToUnit(node), originalNode.Unit, ctx);
            result = Jupyter.StringPythonElement(pyUnit);
            return true;
        }

        private SclUnit AddSessionSetupToUnit(DbxScalaImplicitImportsElement node)
        {
            var definitionAsList = SclReplacerUtils.TopStatToSeq(AddingSetupSessionNodes(node));
            // Only the definitions are replaced in the copy, and the rest of the unit is kept.
            return node.Unit.Copy(definitions:Scl.TopStatSeq(definitionAsList));
        }

        private List<SclTopStat> AddingSetupSessionNodes(DbxScalaImplicitImportsElement implicitNode)
        {
            // ToList copies the statements into a new list, so inserting into it leaves the node's
            // own statement sequence unchanged.
            List<SclTopStat> nodes = implicitNode.Unit.Definitions.Value.TopStats.ToList();
            
            var sessionPatDefinition = CreatePatDefSession();
            // The definition is wrapped as a template statement and then as a script top
            // statement, so it fits among the cell's top-level statements.
            SclTemplateStat[] statement = { Scl.TemplateStatDef(sessionPatDefinition) };
            var sessionStat = Scl.TopStatScript(statement);
            // The session definition is inserted first, before every existing statement of the cell.
            nodes.Insert(0, sessionStat);
            return nodes;
        }
        
        /// <summary>
        /// Create this definition:
        /// val spark = Session.builder.getOrCreate
        /// </summary>
        /// <returns>Definition patVarDef element</returns>
        private SclDefPatVarDef CreatePatDefSession()
        {
            var pattern2 = Scl.Pattern2Id("spark");
            var path = Scl.Path(new SclPath1[] { Scl.Path1Id("Session"), Scl.Path1Id("builder"), Scl.Path1Id("getOrCreate") });
            var simpleExprBuilder = Scl.SimpleExpr(Scl.SingleExprPath(path));
            var unaryExprBuilder = Scl.Expr1PostfixExpr(Scl.PostfixExpr(Scl.PrefixSimpleExpr(simpleExprBuilder)));
            var exprBuilder = Scl.ExprExpr1(unaryExprBuilder);
            // From the inside out, the path becomes a simple, prefix, postfix, Expr1 and Expr
            // expression. That expression becomes a pattern definition binding "spark", which is
            // then wrapped as a var definition and a pattern-var definition.
            return  Scl.DefPatVarDef(Scl.PatVarDefVar(
                    Scl.VarDefPatDef(Scl.PatDef(exprBuilder, new SclPattern2[] { pattern2 }))
                ));
        }
    }
}
