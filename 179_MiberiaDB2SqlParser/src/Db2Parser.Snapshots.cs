// The snapshot classes of the generated rules are not in the first commit: a rule that tries an
// optional or repeated piece keeps the values (or list lengths) it has bound before the attempt in one
// and puts them back when it backtracks. Written from the rules that use them (named below), as 136,
// 190 and 198 have theirs.
namespace Miberia.DB2.Sql.Parser
{
    /// <summary>Before another attempt in Db2Parser.ContainersAndStorageGroup.cs: the bound expression and TO token of a range bound.</summary>
    internal sealed class a<T1, T2>
    {
        public readonly T1 bound;
        public readonly T2 to;

        public a(T1 bound, T2 to)
        {
            this.bound = bound;
            this.to = to;
        }
    }

    /// <summary>Before another attempt in Db2Parser.TablespaceSizeClausesAndSelect.g.cs: the DATABASE PARTITION GROUP tokens of IN DATABASE PARTITION GROUP (group, partition, database).</summary>
    internal sealed class b<T1, T2, T3>
    {
        public readonly T1 group;
        public readonly T2 partition;
        public readonly T3 database;

        public b(T1 group, T2 partition, T3 database)
        {
            this.group = group;
            this.partition = partition;
            this.database = database;
        }
    }

    /// <summary>Before another attempt in Db2Parser.PartitioningClause.cs: the literal and EVERY token of an EVERY clause.</summary>
    internal sealed class g<T1, T2>
    {
        public readonly T1 expr;
        public readonly T2 tkevery;

        public g(T1 expr, T2 tkevery)
        {
            this.expr = expr;
            this.tkevery = tkevery;
        }
    }

    /// <summary>Before another attempt in Db2Parser.PartitioningClause.cs: the partition name or number and its PARTITION token.</summary>
    internal sealed class h<T1, T2>
    {
        public readonly T1 partitionNameOrNumber;
        public readonly T2 partitionToken;

        public h(T1 partitionNameOrNumber, T2 partitionToken)
        {
            this.partitionNameOrNumber = partitionNameOrNumber;
            this.partitionToken = partitionToken;
        }
    }

    /// <summary>Before another attempt in Db2Parser.Coco.cs: the STARTING options and clause of a range partition.</summary>
    internal sealed class i<T1, T2>
    {
        public readonly T1 startingOptions;
        public readonly T2 startingClause;

        public i(T1 startingOptions, T2 startingClause)
        {
            this.startingOptions = startingOptions;
            this.startingClause = startingClause;
        }
    }

    /// <summary>Before another attempt in Db2Parser.SelectBodyClauses.cs: the comma list, the column list and the OF token of an UPDATE OF clause.</summary>
    internal sealed class m<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 columns;
        public readonly T3 of;

        public m(T1 commas, T2 columns, T3 of)
        {
            this.commas = commas;
            this.columns = columns;
            this.of = of;
        }
    }

    /// <summary>Before another attempt in Db2Parser.TableFunctionAndIndexOptions.cs: two list lengths (expressions, then the other list).</summary>
    internal sealed class u<T1, T2>
    {
        public readonly T1 expr;
        public readonly T2 c;

        public u(T1 expr, T2 c)
        {
            this.expr = expr;
            this.c = c;
        }
    }

    /// <summary>Before another attempt in Db2Parser.TableFunctionAndIndexOptions.cs: the comma count, typed-column count and last comma of a typed column list.</summary>
    internal sealed class v<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 typedCols;
        public readonly T3 comma;

        public v(T1 commas, T2 typedCols, T3 comma)
        {
            this.commas = commas;
            this.typedCols = typedCols;
            this.comma = comma;
        }
    }

    /// <summary>Before another attempt in Db2Parser.CursorReturnability.cs: the return target and TO token.</summary>
    internal sealed class ad<T1, T2>
    {
        public readonly T1 tk;
        public readonly T2 tkto;

        public ad(T1 tk, T2 tkto)
        {
            this.tk = tk;
            this.tkto = tkto;
        }
    }

    /// <summary>Before another attempt in Db2Parser.AlterTableAction.cs: the dot count and name count of a qualified name.</summary>
    internal sealed class af<T1, T2>
    {
        public readonly T1 dots;
        public readonly T2 names;

        public af(T1 dots, T2 names)
        {
            this.dots = dots;
            this.names = names;
        }
    }

    /// <summary>Before another attempt in Db2Parser.TypedViewDefinitions.cs: the last repeated item and its separator.</summary>
    internal sealed class _KleeneShell<T1, T2>
    {
        public readonly T1 item;
        public readonly T2 separator;

        public _KleeneShell(T1 item, T2 separator)
        {
            this.item = item;
            this.separator = separator;
        }
    }

    /// <summary>Before another attempt in Db2Parser.CursorAndVariableDeclarations.cs: the SQLSTATE condition and FOR token of a handler condition.</summary>
    internal sealed class ErrorStateSnapshot<T1, T2>
    {
        public readonly T1 state;
        public readonly T2 tkFor;

        public ErrorStateSnapshot(T1 state, T2 tkFor)
        {
            this.state = state;
            this.tkFor = tkFor;
        }
    }

    /// <summary>Before another attempt in Db2Parser.CursorAndVariableDeclarations.cs: the DEFAULT constant and DEFAULT token of a declaration.</summary>
    internal sealed class DefaultClauseSnapshot<T1, T2>
    {
        public readonly T1 defaultConstant;
        public readonly T2 tkDefault;

        public DefaultClauseSnapshot(T1 defaultConstant, T2 tkDefault)
        {
            this.defaultConstant = defaultConstant;
            this.tkDefault = tkDefault;
        }
    }
}
