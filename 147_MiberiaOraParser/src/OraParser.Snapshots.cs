// The snapshot classes of the generated rules are not in the first commit: a rule that tries an optional
// part keeps the values bound before the attempt in one of these and puts them back when it backtracks
// (for example ColumnNoLog keeps the LOG and NO tokens in an x, a repeated ", item" group keeps its list
// lengths and last comma in a u). Written from the rules that use them, as 136 and 144 have theirs.
namespace Miberia.Ora.Parser
{
    /// <summary>Comma count, item count and last comma of a separated list, before another ", item" is tried.</summary>
    internal sealed class u<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 items;
        public readonly T3 comma;

        public u(T1 commas, T2 items, T3 comma)
        {
            this.commas = commas;
            this.items = items;
            this.comma = comma;
        }
    }

    /// <summary>Comma count, direction count and last comma of a direction list, before another ", item" is tried.</summary>
    internal sealed class aq<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 values;
        public readonly T3 comma;

        public aq(T1 commas, T2 values, T3 comma)
        {
            this.commas = commas;
            this.values = values;
            this.comma = comma;
        }
    }

    /// <summary>KEYS and ALL tokens, before the optional KEYS part is tried.</summary>
    internal sealed class b<T1, T2>
    {
        public readonly T1 keysKeyword;
        public readonly T2 allKeyword;

        public b(T1 keysKeyword, T2 allKeyword)
        {
            this.keysKeyword = keysKeyword;
            this.allKeyword = allKeyword;
        }
    }

    /// <summary>LOG and NO tokens of a column, before the optional NO LOG is tried.</summary>
    internal sealed class x<T1, T2>
    {
        public readonly T1 log;
        public readonly T2 no;

        public x(T1 log, T2 no)
        {
            this.log = log;
            this.no = no;
        }
    }

    /// <summary>The two tokens after a type (annotation and type), before the optional part is tried.</summary>
    internal sealed class y<T1, T2>
    {
        public readonly T1 annotation;
        public readonly T2 type;

        public y(T1 annotation, T2 type)
        {
            this.annotation = annotation;
            this.type = type;
        }
    }

    /// <summary>Local variable name and its leading token, before the optional part is tried.</summary>
    internal sealed class az<T1, T2>
    {
        public readonly T1 name;
        public readonly T2 tkoMain;

        public az(T1 name, T2 tkoMain)
        {
            this.name = name;
            this.tkoMain = tkoMain;
        }
    }

    /// <summary>Identifier and INCLUDING token, before the optional INCLUDING prefix is tried.</summary>
    internal sealed class o<T1, T2>
    {
        public readonly T1 ident;
        public readonly T2 inc;

        public o(T1 ident, T2 inc)
        {
            this.ident = ident;
            this.inc = inc;
        }
    }

    /// <summary>GROUP and WITHIN tokens, before the optional WITHIN GROUP part is tried.</summary>
    internal sealed class bf<T1, T2>
    {
        public readonly T1 g;
        public readonly T2 w;

        public bf(T1 g, T2 w)
        {
            this.g = g;
            this.w = w;
        }
    }

    /// <summary>Path literal and PATH token, before the optional PATH clause is tried.</summary>
    internal sealed class bg<T1, T2>
    {
        public readonly T1 exp;
        public readonly T2 path;

        public bg(T1 exp, T2 path)
        {
            this.exp = exp;
            this.path = path;
        }
    }

    /// <summary>Value expression and its token, before the optional part is tried.</summary>
    internal sealed class bj<T1, T2>
    {
        public readonly T1 expr2;
        public readonly T2 tkt;

        public bj(T1 expr2, T2 tkt)
        {
            this.expr2 = expr2;
            this.tkt = tkt;
        }
    }

    /// <summary>Return type attribute and RETURN token, before the optional RETURN clause is tried.</summary>
    internal sealed class bp<T1, T2>
    {
        public readonly T1 returnType;
        public readonly T2 tkreturn;

        public bp(T1 returnType, T2 tkreturn)
        {
            this.returnType = returnType;
            this.tkreturn = tkreturn;
        }
    }

    /// <summary>NULL and NOT tokens, before the optional NOT NULL is tried.</summary>
    internal sealed class br<T1, T2>
    {
        public readonly T1 nll;
        public readonly T2 @not;

        public br(T1 nll, T2 @not)
        {
            this.nll = nll;
            this.@not = @not;
        }
    }

    /// <summary>EXCEPTIONS and SAVE tokens, before the optional SAVE EXCEPTIONS is tried.</summary>
    internal sealed class bs<T1, T2>
    {
        public readonly T1 tkex;
        public readonly T2 tksave;

        public bs(T1 tkex, T2 tksave)
        {
            this.tkex = tkex;
            this.tksave = tksave;
        }
    }

    /// <summary>KEEP/DROP INDEX clause and its INDEX and KEEP tokens, before the optional clause is tried.</summary>
    internal sealed class bx<T1, T2, T3>
    {
        public readonly T1 nd;
        public readonly T2 ind;
        public readonly T3 tk;

        public bx(T1 nd, T2 ind, T3 tk)
        {
            this.nd = nd;
            this.ind = ind;
            this.tk = tk;
        }
    }

    /// <summary>REPLACE and OR tokens, before the optional OR REPLACE is tried.</summary>
    internal sealed class cg<T1, T2>
    {
        public readonly T1 tkreplace;
        public readonly T2 tkor;

        public cg(T1 tkreplace, T2 tkor)
        {
            this.tkreplace = tkreplace;
            this.tkor = tkor;
        }
    }

    /// <summary>")", parameter list and "(" of ODCI parameters, before the optional part is tried.</summary>
    internal sealed class cj<T1, T2, T3>
    {
        public readonly T1 rpar;
        public readonly T2 seq;
        public readonly T3 lpar;

        public cj(T1 rpar, T2 seq, T3 lpar)
        {
            this.rpar = rpar;
            this.seq = seq;
            this.lpar = lpar;
        }
    }

    /// <summary>Comma, data type and OUT, IN, SELF tokens of a parameter, before the optional part is tried.</summary>
    internal sealed class cz<T1, T2, T3, T4, T5>
    {
        public readonly T1 comma;
        public readonly T2 dataType;
        public readonly T3 outTk;
        public readonly T4 inTk;
        public readonly T5 self;

        public cz(T1 comma, T2 dataType, T3 outTk, T4 inTk, T5 self)
        {
            this.comma = comma;
            this.dataType = dataType;
            this.outTk = outTk;
            this.inTk = inTk;
            this.self = self;
        }
    }

    /// <summary>Left and right operands and the operator, before the optional operator part is tried.</summary>
    internal sealed class db<T1, T2, T3>
    {
        public readonly T1 l;
        public readonly T2 r;
        public readonly T3 oper;

        public db(T1 l, T2 r, T3 oper)
        {
            this.l = l;
            this.r = r;
            this.oper = oper;
        }
    }

    /// <summary>Expression and its following token, before the optional part is tried.</summary>
    internal sealed class dc<T1, T2>
    {
        public readonly T1 expr2;
        public readonly T2 cl;

        public dc(T1 expr2, T2 cl)
        {
            this.expr2 = expr2;
            this.cl = cl;
        }
    }

    /// <summary>JSON and FORMAT tokens, before the optional FORMAT JSON is tried.</summary>
    internal sealed class de<T1, T2>
    {
        public readonly T1 json;
        public readonly T2 format;

        public de(T1 json, T2 format)
        {
            this.json = json;
            this.format = format;
        }
    }

    /// <summary>Source body and IS/AS token of a subprogram, before the body is tried.</summary>
    internal sealed class BodyBacktrack<T1, T2>
    {
        public readonly T1 body;
        public readonly T2 isAs;

        public BodyBacktrack(T1 body, T2 isAs)
        {
            this.body = body;
            this.isAs = isAs;
        }
    }

    /// <summary>Call specification and IS/AS token of a subprogram, before the call specification is tried.</summary>
    internal sealed class CallSpecBacktrack<T1, T2>
    {
        public readonly T1 callSpec;
        public readonly T2 isAs;

        public CallSpecBacktrack(T1 callSpec, T2 isAs)
        {
            this.callSpec = callSpec;
            this.isAs = isAs;
        }
    }
}
