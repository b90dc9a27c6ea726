/*
 * Replaces an Oracle package specification statement that has no errors with a list of top-level
 * statements. Package bodies are not handled here. The first statement is either CREATE SCHEMA IF
 * NOT EXISTS for the package, when packages are modeled as schemas, or an empty query. It carries
 * the original statement's comments and the package's source decorations. The statements converted
 * from the package members follow it in their original order.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Converts an Oracle CREATE PACKAGE statement into a sequence of top-level Snowflake statements.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCreatePackageStatementsReplacer : OraMultiReplaceAstDelegate<
        OrasStatWithTermination,
        OrasStat,
        OraToSnowContext>
    {
        protected override bool IsApplicable(
            OrasStatWithTermination node,
            OraToSnowContext context)
        {
            if (node.Stat is not OraCreatePackage chunk) return false;
            // Bodies (OraCreatePackageBodyStart) and statements flagged IsError are left for other
            // delegates, so only error-free specification starts reach NewNodes.
            return chunk.PackageStart is not OraCreatePackageBodyStart && !node.Stat.IsError;
        }

        protected override OrasStat[] NewNodes(OrasStatWithTermination node, OraToSnowContext ctx)
        {
            var chunk = (OraCreatePackage)node.Stat;
            // Comments, including embedded ones, are captured from the untouched node before any
            // conversion, so they can be reattached to the leading statement.
            var originalComments = node.CopyNodeComments(
                EmbeddedCommentsBehavior.All);
            // Semicolon-terminated routine elements without errors are dropped before conversion.
            // Routine elements flagged IsError still pass through and are converted like other
            // members.
            var statementsFromMembers = ConvertMembersToStatements(
                chunk.PackageContent.Where(item => item is not SqlDeclarationItemWithSemiColon { Item: OraPlRoutineElement { IsError: false } }),
                ctx);
            // An empty query still occupies the first slot, so the comments and decorations always
            // have a statement to attach to.
            var initProcedure = ctx.PackagesAsSchemas
                ? EmitCreateSchema(chunk, ctx)
                : Sf.EmptyQuery().ConvertSqlQueryToOrasStat();
            ctx.CurrentItem.SourceBuilder.CopyDecorations(initProcedure, chunk, false);
            var replacedWithOriginalComments = initProcedure.AddOriginalComments(originalComments, ctx);
            // Index 0 keeps the schema first. For example, members converted to [A, B] produce
            // [schema-or-empty, A, B].
            statementsFromMembers.Insert(0, replacedWithOriginalComments);
            return statementsFromMembers.ToArray();
        }

        private List<OrasStat> ConvertMembersToStatements(
            IEnumerable<ISqlDeclarationItem> members,
            OraToSnowContext ctx)
        {
            var list = new List<OrasStat>();
            foreach (var declarationItem in members)
            {
                // The switch inspects the unwrapped member item, but the default branch converts
                // the outer declarationItem.
                var item = declarationItem.GetPackageMemberItem();
                switch (item)
                {
                    // Constants and cursors produce no statement. Only their inline comments are
                    // appended to the list.
                    case OraPlConstantDeclaration { IsError: false }:
                        item.AddInlineCommentsOnly(list);
                        break;
                    case OraPlCursorDeclaration { IsError: false }:
                        item.AddInlineCommentsOnly(list);
                        break;
                    default:
                        // Semicolon-wrapped DDL and Snowflake statements convert directly. Any
                        // other wrapped item goes through ConvertDeclarationItemToStat, and
                        // unwrapped items convert as a whole.
                        var orasStat = declarationItem switch
                        {
                            SqlDeclarationItemWithSemiColon sqlDeclarationItemWithSemiColon
                                => sqlDeclarationItemWithSemiColon.Item switch
                                {
                                    SqlDataDefinitionLanguage ddl => ddl.ConvertSqlQueryToOrasStat(),
                                    SfStat stat => stat.ConvertSqlQueryToOrasStat(),
                                    _ => sqlDeclarationItemWithSemiColon.ConvertDeclarationItemToStat()
                                },
                            _ => declarationItem.ConvertSqlQueryToOrasStat()
                        };
                        list.Add(orasStat);
                        break;
                }
            }
            return list;
        }

        private OrasStat EmitCreateSchema(OraCreatePackage node, OraToSnowContext ctx)
        {
            // The package name is fixed through SourceCalculator and then prefixed with
            // ctx.CustomDatabaseName. If the prefixed result is not a SqlName, the unfixed
            // original name is used instead.
            var fixedPackageName = node.PackageStart.GetPackageName().FixPackageName(SourceCalculator);
            var packageName = NameManipulationUtils.AddNameInTheLeftSide(fixedPackageName, ctx.CustomDatabaseName) as SqlName ?? node.PackageStart.GetPackageName() as SqlName;
            var ddlOptions = new List<ISqlDdlOption>();
            // The provider may append an object-tag comment option. When it adds nothing, the
            // schema is created with no options.
            ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(ddlOptions, ctx);
            return Sf.CreateSchema(ifNotExists: Sql.IfNotExists(true), name: Sql.SchemaNameClause(packageName), options: ddlOptions.ToSeq())
                .ConvertSqlQueryToOrasStat();
        }
    }
}
