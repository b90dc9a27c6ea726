/*
 * Rewrites a PL/SQL statement that selects into a package collection into two statements against
 * the table name returned by the collection lookup. The first is a DELETE that empties that table.
 * The second is an INSERT that fills it from the same query with its INTO clause removed.
 * CustomIsApplicable picks the statement and NewNodes builds the replacement pair; both rely on
 * the injected collection lookup.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSSelectWithPackageCollectionReplacer : OraToSSMultiReplaceAstDelegate<OraStat, OraStat, OraToSnowContext>
    {
        private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        [ImportingConstructor]
        public OraToSSSelectWithPackageCollectionReplacer([Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences)
        {
            PackageForAllCollectionReferences = packageForAllCollectionReferences;
        }

        protected override bool CustomIsApplicable(OraStat node, OraToSnowContext context)
        {
            // The statement must wrap a select that has a body, and the lookup must report the
            // INTO clause as a package collection; other statements are left alone.
            return node.Stat is SqlSelect select &&
                    select.SelectBody is not null &&
                    PackageForAllCollectionReferences.IsCollection(select.SelectBody.IntoClause, out _);
        }

        protected override OraStat[] NewNodes(OraStat node, OraToSnowContext ctx)
        {
            var select = (SqlSelect)node.Stat;
            var bodyClauses = new SequenceBuilder<SqlSelectBodyClause>();
            string IntoTableName = string.Empty;
            // Every clause except INTO is copied in order. The INTO clause only supplies the
            // target name, through the lookup's out parameter.
            foreach (var clause in select.SelectBody.SelectBodyClauses)
            {
                if (clause is SqlInto into)
                {
                    PackageForAllCollectionReferences.IsCollection(into, out IntoTableName);
                }
                else
                {
                    bodyClauses.Add(clause);
                }
            }

            var selectBody = Sql.SelectBody(null, select.SelectBody.Columns, bodyClauses.Build());

            // ORDER BY, offset and fetch-first are carried over, so the inserted rows match what
            // the original query returned.
            var newSelect = Sql.Select(selectBody, (SqlOrderBy)select.OrderBy, (SqlResultOffsetClause)select.ResultOffset, (SqlFetchFirstClause)select.FetchFirstClause);

            // For SELECT a INTO coll FROM t, with the lookup naming table N, this builds INSERT
            // INTO N (SELECT a FROM t).
            var insertBody = Sql.InsertIntoBody(Sql.InsertionTargetName(Sql.SimpleName((SqlIdent)IntoTableName)), true, Sql.InsertValuesSubQuery(Sql.NestedQuery(newSelect)));

            var insertStatement = Sql.InsertStatement(Sql.InsertStartKeyword(), insertBody);

            var from = Sequence.Create<SqlFromElement, SqlComma>(Ora.NameObjectReference(Sql.SimpleName((SqlIdent)IntoTableName)));
            var deleteStatement = Sql.DeleteStatement(Sql.FromClause(true, from));

            // The DELETE comes first, so the table ends with only the new query's rows rather than
            // keeping rows from earlier runs.
            return [Ora.Stat(deleteStatement, true), Ora.Stat(insertStatement, true)];
        }
    }
}
