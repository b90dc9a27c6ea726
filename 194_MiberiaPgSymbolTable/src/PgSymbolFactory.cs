/*
 * Builds function symbols from CREATE FUNCTION nodes. PostgreSQL nodes get their own handling, and
 * every other node goes to the base factory. For a PostgreSQL node it finds the LANGUAGE clause,
 * takes the return type and the body statements, and decides whether the body counts as
 * multi-statement. A table return type then yields a single- or multi-statement table-valued
 * symbol; any other return type yields a scalar symbol. Both kinds take their name and schema from
 * the context's current top-level values.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Pg.SymbolTable
{
    public class PgSymbolFactory : SqlSymbolFactory
    {
        protected override SqlTypeAnalyzer TypeAnalyzer { get; } = PgTypeAnalyzer.Instance;

        public override IFunctionSymbol CreateFunction(ISymbolKey key, SqlCreateFunction node, SqlSymbolLoaderContext ctx)
        {
            // Any node that is not a PgCreateFunction skips all PostgreSQL handling below.
            if (!(node is PgCreateFunction pgFunction))
            {
                return base.CreateFunction(key, node, ctx);
            }

            var language = this.FindLanguage(pgFunction);
            // This is null when the RETURNS clause is missing or does not name a data type.
            var returnsType = (node.ReturnsClause.Value?.ReturnsType as SqlReturnsDataType)?.DataType;
            var statements = this.GetBodyStats(node.Body.Value);
            var isMultiStatement = this.IsMultiStatement(statements);
            var type = this.TypeAnalyzer.CreateType(returnsType);
            IFunctionSymbol symbol;
            // Only a RETURNS clause naming a table type leads to a table-valued symbol; RETURNS
            // with any other data type, or no RETURNS at all, gives a scalar.
            if (node.ReturnsClause.Value?.ReturnsType is SqlReturnsDataType sqlReturnsDataType && sqlReturnsDataType.DataType is SqlTableType)
            {
                symbol = this.CreateTableValuedFunction(key, language, node.ParameterList.Value, type, isMultiStatement, ctx);
            }
            else
            {
                symbol = new PgScalarFunctionSymbol(key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, language, node.ParameterList.Value, type, false, isMultiStatement);
            }

            // When the last part of the function name begins with a double quote, as in "MyFunc",
            // the symbol records '"' as its quoting character.
            if (node.GetName()?.Names.LastOrDefault()?.StartsWith('"') == true)
            {
                symbol.QuotedIdentifierCharacter = '"';
            }

            return symbol;
        }

        private IFunctionSymbol CreateTableValuedFunction(
            ISymbolKey key,
            SqlLanguageName language,
            SqlParameterList parameters,
            SqlSymbolType type,
            bool isMultiStatement,
            SqlSymbolLoaderContext ctx)
        {

            IFunctionSymbol symbol;
            if (isMultiStatement)
            {
                symbol = new PgMultiStatTableValuedFunctionSymbol(key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, language, parameters, type);
            }
            else
            {
                symbol = new PgSingleStatTableValuedFunctionSymbol(key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, language, parameters, type);
            }

            return symbol;
        }

        private Sequence<ISqlStatement> GetBodyStats(SqlRoutineBody node)
        {
            // Bodies that are not routine definitions give an empty list. A definition whose
            // options are neither dollar-quote form gives null instead, and IsMultiStatement
            // treats that as not multi-statement.
            if (!(node is SqlRoutineBodyDefinition plPgSqlRoutineBody))
            {
                return new List<ISqlStatement>();
            }

            return plPgSqlRoutineBody.RoutineOptions switch
            {
                SqlRoutineBodyDollarQuote dollarRoutineBody => dollarRoutineBody.Statements,
                PgRoutineBodyDollarTag pgDollarRoutineBody => pgDollarRoutineBody.Statements,
                _ => null,
            };
        }

        private SqlLanguageName FindLanguage(PgCreateFunction node)
        {
            SqlLanguageClause languageClause = null;
            // Specs are searched only when Characteristics is empty, so a LANGUAGE clause in Specs
            // is not found if any characteristic exists.
            if (!node.Characteristics.IsEmpty)
            {
                languageClause = node.Characteristics?.FirstOrDefault(x => x is SqlLanguageClause) as SqlLanguageClause;
            }
            else if (!node.Specs.IsEmpty)
            {
                languageClause = node.Specs?.FirstOrDefault(x => x is SqlLanguageClause) as SqlLanguageClause;
            }

            if (languageClause == null)
            {
                return null;
            }

            return languageClause.LanguageName;
        }

        private bool IsMultiStatement(Sequence<ISqlStatement> stats)
        {
            if (stats == null)
            {
                return false;
            }

            // A body made of a single control-of-flow statement counts as multi-statement at once.
            if (stats.Count == 1 && stats.First is ISqlControlOfFlowStatement) return true;

            int alreadyExtractedCompound = 0, totalStatements = 0;
            var statements = new Queue<ISqlStatement>(stats);
            // At most one compound statement is flattened, and the count restarts after it is
            // unpacked. For a single compound holding two statements: the compound is count 1 and
            // is unpacked, so the count goes to 0. The children bring the count to 1 and then 2,
            // and the loop stops with the result true. A compound holding one plain statement ends
            // with a count of 1, so the result is false.
            while (statements.Count > 0 && (alreadyExtractedCompound != 1 || totalStatements <= 1))
            {
                ISqlStatement stmt = statements.Dequeue();
                totalStatements++;

                // PgStat wraps ISqlStatement
                if ((stmt as PgStat)?.Stat is ISqlControlOfFlowStatement)
                {
                    return true;
                }

                // A compound statement can be add a new statement.
                if ((stmt as PgStat)?.Stat is SqlCompoundStat sqlCompoundStat)
                {
                    if (alreadyExtractedCompound == 1)
                    {
                        return true;
                    }

                    // The compound's inner statements join the end of the queue, behind any
                    // top-level statements still waiting.
                    sqlCompoundStat.Statements.ForEach((x, _) => statements.Enqueue(x));
                    totalStatements = 0;
                    alreadyExtractedCompound++;
                }
            }

            // With no compound and no control-of-flow statement, this is true only when the body
            // holds two or more statements.
            return totalStatements > 1;
        }
    }
}
