/*
 * Handles T-SQL external tables whose WITH clause TSqlPolyBaseExternalObjectFacts reports as
 * preserved as authored: either a DATA_SOURCE without FILE_FORMAT, or a remote Elastic Query
 * table. Each delegate matches one level of the statement (a single option, the WITH clause, the
 * whole statement or its start) and checks the same facts on the WITH clause it can reach from its
 * parent. Only the DATA_SOURCE option is rewritten, and its name is re-emitted. The statement
 * handler comments out the whole CREATE EXTERNAL TABLE when FILE_FORMAT is missing and attaches an
 * issue to it.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Script.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.SnowFlake.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.CreateExternal
{
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Transact.Script.Ast;
    using Miberia.Transact.Sql.Ast;

    /// <summary>
    /// Re-emits the DATA_SOURCE name of TSql external tables that are preserved as authored.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlIncompletePolyBaseExternalTableOptionReplacer : TSqlSingleReplaceAstDelegate<
        TSqlTableOption,
        TSqlTableOption,
        TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Relevant;

        protected override bool IsApplicable(TSqlTableOption node, TSqlToSnowContext context)
        {
            // The option must sit directly inside a WITH clause, which is checked as a whole,
            // because the decision depends on the other options around it.
            return context.Parent is TSqlWithTableOption withTable &&
                   TSqlPolyBaseExternalObjectFacts.IsPreservedAsAuthored(withTable);
        }

        protected override TSqlTableOption NewNode(TSqlTableOption node, TSqlToSnowContext context)
        {
            var ident = node as TSqlTableOptionDataSource;
            if (ident == null)
            {
                // Other options inside a preserved clause are returned unchanged.
                return node;
            }

            // Re-emits the name from its fully formatted form and copies the option with that new
            // name.
            var sqlExternalIdent = CommonUtils.EmitSqlName(ident.Value.GetName(NameFormat.ForAll));
            return ident.Copy(sqlExternalIdent, context);
        }
    }
    
    
    /// <summary>
    /// Keeps the WITH options of TSql external tables that are preserved as authored.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlIncompletePolyBaseExternalTableOptionsReplacer : TSqlSingleReplaceAstDelegate<
        TSqlWithTableOption,
        TSqlWithTableOption,
        TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Relevant;

        protected override bool IsApplicable(TSqlWithTableOption node, TSqlToSnowContext context)
        {
            // Only WITH clauses that are direct children of a CREATE EXTERNAL TABLE are matched.
            return context.Parent is SqlCreateExternalTable &&
                   TSqlPolyBaseExternalObjectFacts.IsPreservedAsAuthored(node);
        }
    }
    

    /// <summary>
    /// Matches a CREATE EXTERNAL TABLE whose first WITH clause has DATA_SOURCE but no FILE_FORMAT
    /// and is not an Elastic Query table. When there is no WITH clause, FirstOrDefault gives null
    /// and the test is false.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlIncompletePolyBaseExternalTableReplacer : TSqlSingleReplaceAstDelegate<
        SqlCreateExternalTable,
        SqlCreateExternalTable,
        TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Relevant;

        protected override bool IsApplicable(SqlCreateExternalTable node, TSqlToSnowContext context)
        {
            var withClause = node.CreateTableOptions.OfType<TSqlWithTableOption>().FirstOrDefault();
            return TSqlPolyBaseExternalObjectFacts.IsMissingRequiredFileFormat(withClause);
        }
    }

    /// <summary>
    /// Leaves the start of TSql external tables that are preserved as authored unchanged.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlIncompletePolyBaseExternalTableStartReplacer : TSqlSingleReplaceAstDelegate<
        SqlCreateExternalTableStart,
        SqlCreateExternalTableStart,
        TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Relevant;

        protected override bool IsApplicable(SqlCreateExternalTableStart node, TSqlToSnowContext context)
        {
            // The start node is reached through its parent statement, so any other parent makes
            // the delegate not apply.
            var createStatement = context.Parent as SqlCreateExternalTable;
            if (createStatement == null)
            {
                return false;
            }

            // Only the first WITH clause is inspected, which matches the statement-level
            // delegates.
            var withClause = createStatement.CreateTableOptions.OfType<TSqlWithTableOption>().FirstOrDefault();
            return TSqlPolyBaseExternalObjectFacts.IsPreservedAsAuthored(withClause);
        }

        protected override SqlCreateExternalTableStart NewNode(
            SqlCreateExternalTableStart node,
            TSqlToSnowContext context)
        {
            // Returns the same node so the start of a preserved table is kept as written.
            return node;
        }
    }
    
    /// <summary>
    /// Comments out CREATE EXTERNAL TABLE statements that lack the required FILE_FORMAT and flags them with an issue.
    /// </summary>
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlIncompletePolyBaseExternalTableStatHandler : TSqlsStatHandler
    {
        private const string MissingFileFormatDescription = "CREATE EXTERNAL TABLE MISSING REQUIRED FILE_FORMAT";
        
        public override PriorityLevel SCPriority => PriorityLevel.Relevant;
        public override bool AutoPreserveComment { get; set; }

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {

            if (node.Statement is not SqlCreateExternalTable sqlCreateExternalTable)
            {
                return false;
            }

            var withClause = sqlCreateExternalTable.CreateTableOptions.OfType<TSqlWithTableOption>().FirstOrDefault();
            // Uses the same test as TSqlIncompletePolyBaseExternalTableReplacer, so both act on
            // the same statements.
            return TSqlPolyBaseExternalObjectFacts.IsMissingRequiredFileFormat(withClause);
        }

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext context)
        {
            if (node.Statement is not SqlCreateExternalTable sqlCreateExternalTable)
            {
                // This guard only matters if NewNodes is called on a statement that IsApplicable
                // would reject. In that case the statement is kept as it is.
                return [node];
            }

            // Prints the original statement, taking block comments into account, so the
            // commented-out text matches the source.
            var originalCreate = CommonUtils.PrettyPrintBlockCommentAware(
                sqlCreateExternalTable,
                context.CurrentFileLocator);
            // The terminator (for example ";") is added so that it also ends up inside the
            // comment.
            if (node.Termination.HasValue)
            {
                originalCreate += node.Termination.Value.Text;
            }

            // Splits on CRLF, CR and LF so each physical line gets its own "--" prefix. For
            // example, "CREATE ...\nWITH (...);" becomes "--CREATE ..." and "--WITH (...);",
            // joined with the platform newline.
            var commentedCreate = string.Join(
                Environment.NewLine,
                originalCreate.Split(["\r\n", "\r", "\n"], StringSplitOptions.None)
                    .Select(line => "--" + line));

            // Wraps the commented text as a raw multi-line identifier, so it can stand in as a
            // statement body and carry the issue.
            var commentCarrier = Sql.SingleNameExpr(Sql.IdentMultipleLinesRaw(commentedCreate));
            // The issue is placed before the commented lines and uses the fixed
            // missing-FILE_FORMAT description.
            context.EwiProcessor.AddEwiDecoration(
                commentCarrier,
                sqlCreateExternalTable,
                context,
                IssueName.PolybaseToSnowflakeCompatibilityUnknown,
                CommentPos.BeforeMultiple,
                MissingFileFormatDescription);

            // The statement is replaced by a single statement that holds only the commented copy.
            return [
                TSqls.Stat(commentCarrier)
            ];
        }
    }
}
