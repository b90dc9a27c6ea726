// The snapshot classes of the generated rules are not in the first commit: a rule that tries an optional
// part keeps the values bound before the attempt in one of these pairs and puts them back when it
// backtracks (for example DataTypeSize keeps the scale and its comma in a k, SelectSublist keeps the
// expression and its AS clause in an m). Written from the rules that use them.
namespace Miberia.AnsiSql.Parser
{
    /// <summary>Scale and comma of a data type size, before the scale is tried.</summary>
    internal sealed class k<T1, T2>
    {
        public readonly T1 scale;
        public readonly T2 comma;

        public k(T1 scale, T2 comma)
        {
            this.scale = scale;
            this.comma = comma;
        }
    }

    /// <summary>Expression and AS clause of a select item, before the alias is tried.</summary>
    internal sealed class m<T1, T2>
    {
        public readonly T1 expr;
        public readonly T2 ac;

        public m(T1 expr, T2 ac)
        {
            this.expr = expr;
            this.ac = ac;
        }
    }

    /// <summary>A value and the token after it, before an optional part is tried.</summary>
    internal sealed class bc<T1, T2>
    {
        public readonly T1 unit;
        public readonly T2 us;

        public bc(T1 unit, T2 us)
        {
            this.unit = unit;
            this.us = us;
        }
    }

    /// <summary>Number of operators bound and the pending operator token, before another operand is tried.</summary>
    internal sealed class aw<T1, T2>
    {
        public readonly T1 oper;
        public readonly T2 oper0;

        public aw(T1 oper, T2 oper0)
        {
            this.oper = oper;
            this.oper0 = oper0;
        }
    }

    /// <summary>An expression and the number of postfix parts bound after it, before another part is tried.</summary>
    internal sealed class BacktrackPoint<T1, T2>
    {
        public readonly T1 expr;
        public readonly T2 post;

        public BacktrackPoint(T1 expr, T2 post)
        {
            this.expr = expr;
            this.post = post;
        }
    }
}

namespace Miberia.AnsiSql.Parser
{
    /// <summary>Reference period and comma, before another period is tried.</summary>
    internal sealed class ap<T1, T2>
    {
        public readonly T1 rps;
        public readonly T2 comma;

        public ap(T1 rps, T2 comma)
        {
            this.rps = rps;
            this.comma = comma;
        }
    }

    /// <summary>Closing parenthesis, column list and opening parenthesis, before the list is tried.</summary>
    internal sealed class aq<T1, T2, T3>
    {
        public readonly T1 rpar;
        public readonly T2 cnl;
        public readonly T3 lpar;

        public aq(T1 rpar, T2 cnl, T3 lpar)
        {
            this.rpar = rpar;
            this.cnl = cnl;
            this.lpar = lpar;
        }
    }

    /// <summary>Numbers of commas and elements bound and the pending comma, before another element is tried.</summary>
    internal sealed class au<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 ele;
        public readonly T3 comma;

        public au(T1 commas, T2 ele, T3 comma)
        {
            this.commas = commas;
            this.ele = ele;
            this.comma = comma;
        }
    }

    /// <summary>Closing parenthesis, number of elements bound and opening parenthesis, before the list is tried.</summary>
    internal sealed class av<T1, T2, T3>
    {
        public readonly T1 rpar;
        public readonly T2 ele;
        public readonly T3 lpar;

        public av(T1 rpar, T2 ele, T3 lpar)
        {
            this.rpar = rpar;
            this.ele = ele;
            this.lpar = lpar;
        }
    }

    /// <summary>Numbers of names and dots bound, before another name part is tried.</summary>
    internal sealed class ax<T1, T2>
    {
        public readonly T1 names;
        public readonly T2 dots;

        public ax(T1 names, T2 dots)
        {
            this.names = names;
            this.dots = dots;
        }
    }

    /// <summary>Numbers of expressions and commas bound, before another expression is tried.</summary>
    internal sealed class bb<T1, T2>
    {
        public readonly T1 expr;
        public readonly T2 c;

        public bb(T1 expr, T2 c)
        {
            this.expr = expr;
            this.c = c;
        }
    }

    /// <summary>Alias name and AS token, before the alias is tried.</summary>
    internal sealed class bm<T1, T2>
    {
        public readonly T1 n;
        public readonly T2 tkas;

        public bm(T1 n, T2 tkas)
        {
            this.n = n;
            this.tkas = tkas;
        }
    }

    /// <summary>Comma and namespaces declaration, before the declaration is tried.</summary>
    internal sealed class bn<T1, T2>
    {
        public readonly T1 tkc;
        public readonly T2 namespaceDec;

        public bn(T1 tkc, T2 namespaceDec)
        {
            this.tkc = tkc;
            this.namespaceDec = namespaceDec;
        }
    }

    /// <summary>Condition and WHEN token, before the WHEN part is tried.</summary>
    internal sealed class bq<T1, T2>
    {
        public readonly T1 condition;
        public readonly T2 when;

        public bq(T1 condition, T2 when)
        {
            this.condition = condition;
            this.when = when;
        }
    }

    /// <summary>Numbers of commas and items bound and the pending comma, before another item is tried.</summary>
    internal sealed class __comma__<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 tli;
        public readonly T3 comma;

        public __comma__(T1 commas, T2 tli, T3 comma)
        {
            this.commas = commas;
            this.tli = tli;
            this.comma = comma;
        }
    }
}
