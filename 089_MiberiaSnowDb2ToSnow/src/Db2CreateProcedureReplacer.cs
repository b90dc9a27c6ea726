/*
 * Converts a DB2 CREATE PROCEDURE node into a Snowflake CREATE PROCEDURE. The result keeps the
 * source start, name, body, parameters and characteristics, and adds a VARCHAR RETURNS clause and
 * an object tag comment. If the injected fallback supplies a reason, the result is also flagged
 * with an UnsupportedProcedureConversion issue. BeforeChildren sets ctx.IsProcedure and
 * AfterChildren clears it, so delegates visiting this procedure's children see the flag only while
 * they are inside it.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.InlineProcedures;

namespace Miberia.Snow.Db2ToSnow {
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2CreateProcedureReplacer : Db2TopLevelObjectReplaceAstDelegate<SqlCreateProcedure, SqlCreateProcedure> {

        /// <summary>
        /// Injected through the importing constructor and asked once for each replaced procedure
        /// whether a conversion fallback reason exists.
        /// </summary>
        private readonly IInlineProcedureDialectFallback inlineProcedureDialectFallback;
        [ImportingConstructor]
        public Db2CreateProcedureReplacer(IInlineProcedureDialectFallback inlineProcedureDialectFallback)
        {
            this.inlineProcedureDialectFallback = inlineProcedureDialectFallback;
        }

        protected override void BeforeChildren(SqlCreateProcedure node, Db2ToSnowContext ctx) {
            // Set before the base call, so nested nodes visited under this procedure read
            // IsProcedure as true.
            ctx.IsProcedure = true;
            base.BeforeChildren(node, ctx);
        }

        protected override bool ReplaceTopLevel(SqlCreateProcedure node, Db2ToSnowContext ctx, out SqlCreateProcedure result) {
            var returnClause = CreateReturnClause();
            var comment = ObjectTaggingProvider.GetObjectTagComment(ctx);

            result = Sf.CreateProcedure(node.ProcedureStart,
                                        node.SchemaQualifiedRoutineName,
                                        returnClause,
                                        node.RoutineBody,
                                        node.ParameterList.Value,
                                        node.RoutineCharacteristics,
                                        comment);


            // A null reason means no fallback applies, and the procedure is emitted with no issue
            // comment.
            var fallbackReason = inlineProcedureDialectFallback.BuildUnsupportedProcedureConversionFallback();

            // When a reason exists, its reason list text goes on the line before the generated
            // procedure.
            if (fallbackReason != null)
                EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.UnsupportedProcedureConversion,
                    CommentPos.LineBefore,
                    fallbackReason.GetReasonListText());


            return true;
        }

        protected override void AfterChildren(SqlCreateProcedure node, Db2ToSnowContext ctx) {
            // Cleared once the procedure's children are done, so later nodes outside this
            // procedure do not see the flag.
            ctx.IsProcedure = false;
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Every converted procedure gets RETURNS VARCHAR, and the DB2 node is not consulted for a
        /// return type.
        /// </summary>
        private SqlReturnsClause CreateReturnClause() {
            var returnType = Sql.ReturnsDataType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));
            return Sql.ReturnsClause(returnType);
        }
    }
}
