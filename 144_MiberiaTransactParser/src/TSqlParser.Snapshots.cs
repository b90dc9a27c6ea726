// The snapshot classes of the generated rules are not in the first commit: a rule that tries an optional
// part keeps the values bound before the attempt in one of these and puts them back when it backtracks
// (for example CREATE ASSEMBLY keeps the owner name and its AUTHORIZATION token in an ab, a repeated
// ", option" group keeps its list lengths and last comma in a q). Written from the rules that use them.
namespace Miberia.Transact.Parser
{
    /// <summary>Owner name and AUTHORIZATION token, before the optional AUTHORIZATION clause is tried.</summary>
    internal sealed class ab<T1, T2>
    {
        public readonly T1 ownerName;
        public readonly T2 authorization;

        public ab(T1 ownerName, T2 authorization)
        {
            this.ownerName = ownerName;
            this.authorization = authorization;
        }
    }

    /// <summary>Value and its "=" token, before the optional "= value" part is tried.</summary>
    internal sealed class bd<T1, T2>
    {
        public readonly T1 value;
        public readonly T2 equalToken;

        public bd(T1 value, T2 equalToken)
        {
            this.value = value;
            this.equalToken = equalToken;
        }
    }

    /// <summary>Comma list, option list and first comma, before a repeated ", option" group is tried.</summary>
    internal sealed class bg<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 options;
        public readonly T3 firstComma;

        public bg(T1 commas, T2 options, T3 firstComma)
        {
            this.commas = commas;
            this.options = options;
            this.firstComma = firstComma;
        }
    }

    /// <summary>"::" and OBJECT tokens, before the optional "OBJECT ::" prefix is tried.</summary>
    internal sealed class bi<T1, T2>
    {
        public readonly T1 tkdoubleColon;
        public readonly T2 tkobject;

        public bi(T1 tkdoubleColon, T2 tkobject)
        {
            this.tkdoubleColon = tkdoubleColon;
            this.tkobject = tkobject;
        }
    }

    /// <summary>Lengths of the comma and option lists and the last comma, before one more ", option" is tried.</summary>
    internal sealed class q<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 options;
        public readonly T3 comma;

        public q(T1 commas, T2 options, T3 comma)
        {
            this.commas = commas;
            this.options = options;
            this.comma = comma;
        }
    }

    /// <summary>Expression (or type name) and the operator after it, before the optional operator part is tried.</summary>
    internal sealed class TUPLE<T1, T2>
    {
        public readonly T1 exprOrUdtName;
        public readonly T2 op;

        public TUPLE(T1 exprOrUdtName, T2 op)
        {
            this.exprOrUdtName = exprOrUdtName;
            this.op = op;
        }
    }

    /// <summary>Conversation name, message type and message body token of SEND, before the optional MESSAGE TYPE part is tried.</summary>
    internal sealed class TSqlSendStatement_1
    {
        public readonly Miberia.AnsiSql.AST.SqlName @name;
        public readonly Zenletia.Parsers.Coco.Token @type;
        public readonly Zenletia.Parsers.Coco.Token message;

        public TSqlSendStatement_1(Miberia.AnsiSql.AST.SqlName @name, Zenletia.Parsers.Coco.Token @type, Zenletia.Parsers.Coco.Token message)
        {
            this.@name = @name;
            this.@type = @type;
            this.message = message;
        }
    }

    /// <summary>OVERRIDE and WITH tokens of RECONFIGURE, before the optional WITH OVERRIDE is tried.</summary>
    internal sealed class TSqlReconfigureStatement_2
    {
        public readonly Zenletia.Parsers.Coco.Token overrideToken;
        public readonly Zenletia.Parsers.Coco.Token with;

        public TSqlReconfigureStatement_2(Zenletia.Parsers.Coco.Token overrideToken, Zenletia.Parsers.Coco.Token with)
        {
            this.overrideToken = overrideToken;
            this.with = with;
        }
    }

    /// <summary>TIMEOUT expression, TIMEOUT token and comma of WAITFOR, before the optional ", TIMEOUT n" is tried.</summary>
    internal sealed class TWaitFor_3
    {
        public readonly Miberia.AnsiSql.AST.SqlExpr expr;
        public readonly Zenletia.Parsers.Coco.Token timeout;
        public readonly Zenletia.Parsers.Coco.Token comma;

        public TWaitFor_3(Miberia.AnsiSql.AST.SqlExpr expr, Zenletia.Parsers.Coco.Token timeout, Zenletia.Parsers.Coco.Token comma)
        {
            this.expr = expr;
            this.timeout = timeout;
            this.comma = comma;
        }
    }
}
