/*
 * Rewrites a T-SQL reference to the sysforeignkeys view into a derived table that rebuilds one row
 * per foreign-key column from the information schema and the child table's DDL. IsApplicable
 * accepts a node only when its name matches that view and a child table name is attached to it.
 * NewNode upper-cases that name and passes it to BuildDerivedTable. The inner relation from
 * BuildFkRelation lists each foreign-key constraint of the child table together with the table's
 * full DDL. The outer query cuts each constraint's clause out of that DDL with regular expressions
 * and splits its column lists, while the small helpers only assemble AST nodes.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlTableOrQueryFactor, Miberia.AnsiSql.AST.SqlTableFactor, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    /// <summary>
    /// Exported for two conversion directions, so both pipelines use the same replacement.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSysforeignkeysTableReplacer
        : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
    {
        /// <summary>
        /// Aliases used inside the generated SQL: fk names the inner relation and f the lateral
        /// split, so every Qualified reference below depends on these matching.
        /// </summary>
        private const string ReferentialConstraintsAlias = "rc";
        private const string TableConstraintsAlias = "tc";
        private const string SplitAlias = "f";
        private const string FkAlias = "fk";
        private const string DdlColumn = "DDL";
        private const string ConstraintPrefix = "constraint ";
        /// <summary>
        /// Each pattern has one capture group, taken by Regexp: the column list inside "foreign key
        /// (...)", the possibly dotted table name between "references" and "(", and the column list
        /// inside that parenthesis.
        /// </summary>
        private const string ForeignKeyColumnsPattern = "foreign key [(]([^)]+)[)]";
        private const string ReferencedTablePattern = "references[ ]+([^()]+)[(]";
        private const string ReferencedColumnsPattern = "references[ ]+[^()]+[(]([^)]+)[)]";
        /// <summary>
        /// Passed to REGEXP_SUBSTR: i matches case-insensitively and e returns the capture group
        /// instead of the whole match.
        /// </summary>
        private const string RegexpFlags = "ie";

        public override PriorityLevel SCPriority => PriorityLevel.N0;

        protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
            => TSqlSysforeignkeysCatalog.IsSysforeignkeysView(node.TableOrQuery.GetName())
                && !string.IsNullOrEmpty(TSqlDecorations.GetSysforeignkeysChildTableName(node, ctx.ItemInstance));

        protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            var childTableName = TSqlDecorations.GetSysforeignkeysChildTableName(node, ctx.ItemInstance);
            // Returns the original node unchanged when no child table name is attached, a case
            // IsApplicable already rejects.
            if (string.IsNullOrEmpty(childTableName)) return node;

            // The upper-cased name is later compared literally with TABLE_NAME and passed to
            // GET_DDL.
            return BuildDerivedTable(childTableName.ToUpperInvariant(), ResolveCorrelationName(node));
        }

        /// <summary>
        /// Keeps the caller's alias so outer references still resolve; without one the derived
        /// table is named SYSFOREIGNKEYS.
        /// </summary>
        private static SqlAsCorrelationName ResolveCorrelationName(SqlTableOrQueryFactor node)
            => node.GetOption<SqlAsCorrelationName>() ?? Sql.AsCorrelationName(true, Sql.SimpleName((SqlIdent)"SYSFOREIGNKEYS"));

        private static SqlDerivedTableFactor BuildDerivedTable(string childTableName, SqlAsCorrelationName correlationName)
        {
            var ddl = Qualified(FkAlias, DdlColumn);
            var fkName = Qualified(FkAlias, "CONSTRAINT_NAME");
            // The table DDL from "constraint <name>" onward, so the first regex match below
            // belongs to this constraint rather than one declared earlier.
            var constraintDdl = Call("SUBSTR", ddl, Call("POSITION", Call("CONCAT", Literal(ConstraintPrefix), fkName), ddl));
            // Keeps only the last dot-separated part: "DB.S.PARENT " is trimmed to "DB.S.PARENT",
            // which gives "PARENT".
            var referencedTable = Call("SPLIT_PART", Call("TRIM", Regexp(constraintDdl, ReferencedTablePattern)), Literal("."), Sql.SignedNumericLiteral(-1));
            var referencedColumns = Regexp(constraintDdl, ReferencedColumnsPattern);
            var foreignKeyColumn = Qualified(SplitAlias, "VALUE");
            var keyNo = Qualified(SplitAlias, "INDEX");

            // For "constraint FK1 foreign key (A, B) references S.P(X, Y)", the split yields A at
            // index 1 and " B" at index 2. SPLIT_PART of "X, Y" at the same index pairs them with
            // X and " Y", and after trimming and LOWER the rows are (a, x, 1) and (b, y, 2).
            var selectList = new List<SqlExpr>()
            {
                Aliased(Lower(fkName), "CONSTRAINT_NAME"),
                Aliased(Lower(Qualified(FkAlias, "TABLE_NAME")), "TABLE_NAME"),
                Aliased(Lower(TrimQuotes(foreignKeyColumn)), "COLUMN_NAME"),
                Aliased(Lower(referencedTable), "REFERENCED_TABLE_NAME"),
                Aliased(Lower(TrimQuotes(Call("SPLIT_PART", referencedColumns, Literal(","), keyNo))), "REFERENCED_COLUMN_NAME"),
                Aliased(keyNo, "KEYNO")
            };

            // Splits the foreign-key column list on commas; lateral lets the call read each fk
            // row's DDL.
            var splitArguments = new List<SqlArgumentBase>
            {
                Sql.Argument(Regexp(constraintDdl, ForeignKeyColumnsPattern)),
                Sql.Argument(Literal(","))
            };
            var splitTable = Sql.LateralTableFactor(
                Sql.TableValuedFunctionCall(Sql.SimpleName((SqlIdent)"SPLIT_TO_TABLE"), Sql.ArgumentList(splitArguments)),
                lateral: true,
                TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(aas: false, Sql.SimpleName((SqlIdent)SplitAlias))));

            var relation = BuildFkRelation(childTableName);
            // Comma join of the fk relation with the lateral split, so each constraint row expands
            // into one row per column.
            var fromClause = Sql.FromClause(from: true, Sequence.Create<SqlFromElement, SqlComma>(relation, splitTable));

            var body = Sql.SelectBody(
                startOptions: null,
                columns: Sequence.Create<SqlExpr, SqlComma>(selectList),
                selectBodyClauses: Sql.SelectBodySequence(fromClause));
            
            var query = Sql.SubQuery(Sql.Select(body), true, true);
            return Sql.DerivedTableFactor(query, TableFactorOptionEmitter.CreateSequence(correlationName));
        }

        private static SqlDerivedTableFactor BuildFkRelation(string childTableName)
        {
            // GET_DDL yields the whole table's DDL, so every constraint row carries the same text
            // and the per-constraint slicing happens in the outer query.
            var tableDdl = Call("GET_DDL", Literal("TABLE"), Literal(childTableName));
            var relationSelectList = new List<SqlExpr>()
            {
                Aliased(Qualified(ReferentialConstraintsAlias, "CONSTRAINT_NAME"), "CONSTRAINT_NAME"),
                Aliased(Qualified(TableConstraintsAlias, "TABLE_NAME"), "TABLE_NAME"),
                Aliased(tableDdl, DdlColumn)
            };
            var referentialConstraints = AliasedView("INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS", ReferentialConstraintsAlias);
            var tableConstraints = AliasedView("INFORMATION_SCHEMA.TABLE_CONSTRAINTS", TableConstraintsAlias);
            // Pairs each referential constraint with its table constraint on catalog, schema and
            // name, keeping only FOREIGN KEY entries.
            var joinCondition = ApplyJoinBuilder.AndChain([
                ColumnsEqual("CONSTRAINT_CATALOG"),
                ColumnsEqual("CONSTRAINT_SCHEMA"),
                ColumnsEqual("CONSTRAINT_NAME"),
                Sql.Eql(Qualified(TableConstraintsAlias, "CONSTRAINT_TYPE"), Literal("FOREIGN KEY"))]);
            var joined = Sql.JoinedTable(referentialConstraints, Sql.NaturalQualifiedJoin(null, null, null, tableConstraints, null, Sql.OnCondition(joinCondition)));
            var fromClause = Sql.FromClause(from: true, Sequence.Create<SqlFromElement, SqlComma>(joined));
            // Restricts the rows to constraints on the child table, using the upper-cased name as
            // a literal.
            var whereClause = Sql.WhereClause(Sql.Eql(Qualified(TableConstraintsAlias, "TABLE_NAME"), Literal(childTableName)));
            var body = Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(relationSelectList), Sql.SelectBodySequence(fromClause, whereClause));

            return Sql.DerivedTableFactor(Sql.SubQuery(Sql.Select(body), true, true),
                TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(aas: true, Sql.SimpleName((SqlIdent)FkAlias))));
        }

        /// <summary>
        /// Builds a view reference whose alias is written without the AS keyword.
        /// </summary>
        private static SqlTableOrQueryFactor AliasedView(string viewName, string alias)
        {
            var correlationName = Sql.AsCorrelationName(aas: false, Sql.SimpleName((SqlIdent)alias));
            return Sql.TableOrQueryFactor(Sql.SimpleName((SqlIdent)viewName), TableFactorOptionEmitter.CreateSequence(correlationName));
        }

        private static SqlExpr ColumnsEqual(string columnName)
            => Sql.Eql(Qualified(ReferentialConstraintsAlias, columnName), Qualified(TableConstraintsAlias, columnName));

        private static SqlExpr Qualified(string alias, string columnName)
            => Sql.QualifiedNameExpr(Sql.SingleNameExpr((SqlIdent)alias), Sql.SingleNameExpr((SqlIdent)columnName));

        private static SqlExpr Aliased(SqlExpr expression, string alias)
            => Sql.ExprAlias(expression, Sql.AsClause(Sql.SimpleName((SqlIdent)alias), aas: true));

        private static SqlExpr Lower(SqlExpr expression) => Call("LOWER", expression);

        /// <summary>
        /// Strips spaces and double quotes from both ends, so quoted identifiers from the DDL come
        /// out as bare names.
        /// </summary>
        private static SqlExpr TrimQuotes(SqlExpr expression) => Call("TRIM", expression, Literal(" \""));

        private static SqlExpr Literal(string value) => Sql.LiteralExpr(Sql.Literal(value));

        /// <summary>
        /// Searches from position 1, takes the first occurrence, applies the ie flags and returns
        /// the given capture group, which is 1 by default.
        /// </summary>
        private static SqlExpr Regexp(SqlExpr source, string pattern, int captureGroup = 1)
            => Call("REGEXP_SUBSTR", source, Literal(pattern), Sql.SignedNumericLiteral(1), Sql.SignedNumericLiteral(1),
                Literal(RegexpFlags), Sql.SignedNumericLiteral(captureGroup));

        /// <summary>
        /// Wraps each expression as an argument in the given order, producing functionName(arg1,
        /// arg2, ...).
        /// </summary>
        private static SqlExpr Call(string functionName, params SqlExpr[] arguments)
        {
            var list = new List<SqlArgumentBase>();
            foreach (var a in arguments) list.Add(Sql.Argument(a));
            return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)functionName), Sql.ArgumentList(list));
        }
    }
}
