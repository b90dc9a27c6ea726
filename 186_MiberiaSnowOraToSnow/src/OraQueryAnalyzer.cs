/*
 * Immutable data types that describe a pipelined pattern. A pattern holds its output columns, its
 * row sources and an optional loop state. Each row source pairs a projection with a source query,
 * alias, predicate, optional generator, argument names and loop state. Each constructor only
 * copies its arguments into get-only properties, so values are fixed once built and nothing is
 * checked for null.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// One output column of a pattern; IsScalarElement stays false unless the caller passes true.
    /// </summary>
    internal sealed class PipelinedColumn
    {
        internal PipelinedColumn(string name, SqlSymbolType symbolType, bool isScalarElement = false)
        {
            Name = name;
            SymbolType = symbolType;
            IsScalarElement = isScalarElement;
        }

        internal string Name { get; }

        internal SqlSymbolType SymbolType { get; }

        internal bool IsScalarElement { get; }
    }

    internal sealed class PipelinedGenerator
    {
        /// <summary>
        /// Stores a generator variable with its lower and upper bound expressions as given; the
        /// bounds are neither compared nor evaluated here.
        /// </summary>
        internal PipelinedGenerator(SqlName variableName, SqlExpr lowerBound, SqlExpr upperBound)
        {
            VariableName = variableName;
            LowerBound = lowerBound;
            UpperBound = upperBound;
        }

        internal SqlName VariableName { get; }

        internal SqlExpr LowerBound { get; }

        internal SqlExpr UpperBound { get; }
    }

    internal sealed class PipelinedRowSource
    {
        /// <summary>
        /// argumentNames and loop default to null, so code reading ArgumentNames or Loop must allow
        /// for their absence.
        /// </summary>
        internal PipelinedRowSource(
            IReadOnlyList<SqlExpr> projection,
            ISqlQuery source,
            SqlName sourceAlias,
            SqlExpr predicate,
            PipelinedGenerator generator,
            IReadOnlyList<string> argumentNames = null,
            PipelinedLoopState loop = null)
        {
            Projection = projection;
            Source = source;
            SourceAlias = sourceAlias;
            Predicate = predicate;
            Generator = generator;
            ArgumentNames = argumentNames;
            Loop = loop;
        }

        internal IReadOnlyList<SqlExpr> Projection { get; }

        internal ISqlQuery Source { get; }

        internal SqlName SourceAlias { get; }

        internal SqlExpr Predicate { get; }

        internal PipelinedGenerator Generator { get; }

        internal IReadOnlyList<string> ArgumentNames { get; }

        internal PipelinedLoopState Loop { get; }
    }

    internal sealed class PipelinedPattern
    {
        internal PipelinedPattern(
            IReadOnlyList<PipelinedColumn> columns,
            IReadOnlyList<PipelinedRowSource> rows,
            PipelinedLoopState loop = null)
        {
            Columns = columns;
            Rows = rows;
            Loop = loop;
        }

        internal IReadOnlyList<PipelinedColumn> Columns { get; }

        internal IReadOnlyList<PipelinedRowSource> Rows { get; }

        internal PipelinedLoopState Loop { get; }
    }
}
