/*
 * Holds the immutable inputs that the emitter turns into SQL. A program lists the queries it
 * reads, its ordered (test, result) return paths, its stores and its declared return type. Each
 * query records its kind, position, source node, the variables involved, lifted expressions, state
 * and guarded reads. The emitter reads Queries, Returns and ReturnType, and it converts a query's
 * Node under a scope built from its State.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;

    public sealed class TSqlIfConversionProgram
    {
        public TSqlIfConversionProgram(
            IReadOnlyList<TSqlIfConversionQuery> queries,
            IReadOnlyList<(TSqlIfConversionValue?, TSqlIfConversionValue)> returns,
            IReadOnlyList<(SqlExpr Target, SqlDataType? Type)> stores,
            SqlDataType? returnType)
        {
            Queries = queries;
            Returns = returns;
            Stores = stores;
            ReturnType = returnType;
        }

        public IReadOnlyList<TSqlIfConversionQuery> Queries { get; }
        /// <summary>
        /// The list is ordered. The emitter turns earlier entries into WHEN branches, stops at a
        /// null Test and takes the last entry's Result as the default.
        /// </summary>
        public IReadOnlyList<(TSqlIfConversionValue? Test, TSqlIfConversionValue Result)> Returns { get; }
        public IReadOnlyList<(SqlExpr Target, SqlDataType? Type)> Stores { get; }
        public SqlDataType? ReturnType { get; }
    }

    public sealed class TSqlIfConversionQuery
    {
        public TSqlIfConversionQuery(
            TSqlIfConversionQueryKind kind,
            int index,
            ICompound node,
            IReadOnlyCollection<string> variables,
            IReadOnlySet<SqlExpr> lifted,
            TSqlIfConversionState state,
            IReadOnlySet<TSqlAtNameExpr> guardedReads,
            IReadOnlyList<(SqlExpr Target, SqlDataType? Type)>? stored = null)
        {
            // A null stored list becomes an empty array, so readers never have to check for null.
            Stored = stored ?? Array.Empty<(SqlExpr, SqlDataType?)>();
            Kind = kind;
            Index = index;
            Node = node;
            Variables = variables;
            Lifted = lifted;
            State = state;
            GuardedReads = guardedReads;
        }

        public TSqlIfConversionQueryKind Kind { get; }
        public int Index { get; }
        /// <summary>
        /// The emitter uses this node's conversion only when it is a SELECT for the Lookup and
        /// Aggregate kinds, and it converts the node directly for any other kind.
        /// </summary>
        public ICompound Node { get; }
        public IReadOnlyCollection<string> Variables { get; }
        public IReadOnlySet<SqlExpr> Lifted { get; }
        public TSqlIfConversionState State { get; }
        public IReadOnlySet<TSqlAtNameExpr> GuardedReads { get; }
        public IReadOnlyList<(SqlExpr Target, SqlDataType? Type)> Stored { get; }
        /// <summary>
        /// This is set only through an object initializer and defaults to false.
        /// </summary>
        public bool AssumesNumericColumns { get; init; }
    }
