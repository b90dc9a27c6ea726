/*
 * Turns a TSqlsStat that wraps a recognized DBCC CHECKIDENT reseed into replacement script
 * statements. TryBuildStatements chains the recognizer, seed binding and rewrite builder, and
 * TryBuildReplacement then wraps each built statement as a TSqlsStat. Any failure along the way
 * returns false with an empty result, so the caller keeps the original statement.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces <c>DBCC CHECKIDENT(table, RESEED, seed)</c> with the AnsiToSnow
    /// deconstruction described in <see cref="TSqlCheckIdentReseedRewriteBuilder"/>.
    /// </summary>
    [Export(typeof(ITSqlDbccCheckIdentReseedReplacer))]
    [method: ImportingConstructor]
    public class TSqlDbccCheckIdentReseedReplacer(
        [Import("TSql->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper,
        ITSqlProcedureVariableTransformationProvider variableProvider) : ITSqlDbccCheckIdentReseedReplacer
    {
        private readonly ISqlDataTypeMapper DataTypeMapper = dataTypeMapper;
        private readonly ITSqlProcedureVariableTransformationProvider VariableProvider = variableProvider;

        private static TSqlsEmit TSqls => TSqlsEmit.Instance;

        /// <inheritdoc />
        public bool TryBuildReplacement(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
        {
            // Set up front so every false return leaves result empty rather than unassigned or
            // partial.
            result = [];

            if (!TryBuildStatements(node, ctx, out var statements))
            {
                return false;
            }

            // No termination is attached; each emitted statement gets the same null termination.
            var terminationStatement = (TSqlsStatementTermination)null;
            var replacement = new List<ITSqlsStatement>();

            foreach (var sqlStatement in statements)
            {
                // One statement that is not a top-level script element aborts the whole
                // replacement, so a partial list is never returned.
                if (sqlStatement is not IScriptTopLevelElement topLevelElement)
                {
                    result = [];
                    return false;
                }

                replacement.Add(TSqls.Stat(topLevelElement, terminationStatement));
            }

            result = [.. replacement];
            return true;
        }

        /// <summary>
        /// Builds the statement list. <see langword="true"/> once
        /// <see cref="TSqlDbccCheckIdentReseedRecognizer"/> matches the restricted
        /// shape and every planned replacement transform has been materialised
        /// against <paramref name="context"/>. Returning <see langword="false"/> when
        /// any single piece can't be built leaves the original tree untouched.
        /// </summary>
        private bool TryBuildStatements(TSqlsStat node, TSqlToSnowContext context, out List<ISqlStatement> statements)
        {
            statements = [];

            // Short-circuit order matters: the seed is bound only after the shape is recognized,
            // and the builder runs only once a seed has been bound.
            if (node.GetStat() is not TSqlDbccStatement dbcc ||
                !TSqlDbccCheckIdentReseedRecognizer.TryRecognize(dbcc, out var span) ||
                !TryBuildEmittedSeed(span.Seed, context, out var emittedSeed) ||
                !TSqlCheckIdentReseedRewriteBuilder.TryBuild(span, emittedSeed, DataTypeMapper, context, out statements))
            {
                return false;
            }

            return true;
        }

        private bool TryBuildEmittedSeed(SqlExpr seed, TSqlToSnowContext context, out SqlExpr emittedSeed)
        {
            // Literal seeds pass through exactly as written.
            emittedSeed = seed;
            if (seed is SqlLiteralExpr)
            {
                return true;
            }

            emittedSeed = null;
            // Only a non-session-global variable that the scripting binder resolves is accepted;
            // any other expression shape fails the whole rewrite.
            if (seed is not TSqlAtNameExpr variableName ||
                TSqlSystemVariableUtils.IsSessionGlobal(variableName, context) ||
                !TSqlScriptingVariableBinder.TryBind(variableName, context, VariableProvider, out var value))
            {
                return false;
            }

            // The bound value replaces the variable as the emitted seed.
            emittedSeed = value;
            return true;
        }
    }
}
