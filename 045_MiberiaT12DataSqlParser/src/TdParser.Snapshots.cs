// The snapshots the Teradata rules keep of what they bound before an optional part is tried, so that a
// part that matches only partly can be undone (as 136's SqlParser.Snapshots.cs for the ANSI rules): each
// holds the values or list lengths, and the rule restores them from its fields.
namespace Miberia.T12Data.Sql.Parser;

/// <summary>NAME and BY tokens, before BY NAME is tried (DeferredByName).</summary>
internal sealed class bw<T1, T2>
{
    public readonly T1 tkn;
    public readonly T2 tkb;

    public bw(T1 tkn, T2 tkb)
    {
        this.tkn = tkn;
        this.tkb = tkb;
    }
}

/// <summary>Right parenthesis, number of names bound and left parenthesis, before the parenthesized name list is tried.</summary>
internal sealed class bm<T1, T2, T3>
{
    public readonly T1 rpar;
    public readonly T2 ids;
    public readonly T3 lpar;

    public bm(T1 rpar, T2 ids, T3 lpar)
    {
        this.rpar = rpar;
        this.ids = ids;
        this.lpar = lpar;
    }
}

/// <summary>Numbers of names and commas bound, before another name is tried.</summary>
internal sealed class bl<T1, T2>
{
    public readonly T1 ids;
    public readonly T2 commas;

    public bl(T1 ids, T2 commas)
    {
        this.ids = ids;
        this.commas = commas;
    }
}

/// <summary>Time option qualifier and AS OF token, before the valid-time option is tried.</summary>
internal sealed class br<T1, T2>
{
    public readonly T1 vt;
    public readonly T2 tka;

    public br(T1 vt, T2 tka)
    {
        this.vt = vt;
        this.tka = tka;
    }
}

/// <summary>The table reference reached so far and the last one chained to it, before another link is tried.</summary>
internal sealed class bz<T1, T2>
{
    public readonly T1 fefs;
    public readonly T2 next;

    public bz(T1 fefs, T2 next)
    {
        this.fefs = fefs;
        this.next = next;
    }
}

/// <summary>Numbers of dots and names bound, before another qualified part is tried.</summary>
internal sealed class bs<T1, T2>
{
    public readonly T1 dots;
    public readonly T2 names;

    public bs(T1 dots, T2 names)
    {
        this.dots = dots;
        this.names = names;
    }
}

/// <summary>Numbers of items and commas bound, before another item is tried.</summary>
internal sealed class ay<T1, T2>
{
    public readonly T1 st;
    public readonly T2 commas;

    public ay(T1 st, T2 commas)
    {
        this.st = st;
        this.commas = commas;
    }
}

/// <summary>Right parenthesis, format attribute and left parenthesis, before the parenthesized format is tried.</summary>
internal sealed class an<T1, T2, T3>
{
    public readonly T1 rpar;
    public readonly T2 fdta;
    public readonly T3 lpar;

    public an(T1 rpar, T2 fdta, T3 lpar)
    {
        this.rpar = rpar;
        this.fdta = fdta;
        this.lpar = lpar;
    }
}

/// <summary>WITH value and WITH token, before the WITH part is tried.</summary>
internal sealed class ba<T1, T2>
{
    public readonly T1 value;
    public readonly T2 with;

    public ba(T1 value, T2 with)
    {
        this.value = value;
        this.with = with;
    }
}
/// <summary>ZONE and TIME tokens, before TIME ZONE is tried.</summary>
internal sealed class ax<T1, T2>
{
    public readonly T1 zone;
    public readonly T2 time;

    public ax(T1 zone, T2 time)
    {
        this.zone = zone;
        this.time = time;
    }
}

/// <summary>Text and WITH tokens, before the WITH TEXT part is tried.</summary>
internal sealed class bq<T1, T2>
{
    public readonly T1 text;
    public readonly T2 with;

    public bq(T1 text, T2 with)
    {
        this.text = text;
        this.with = with;
    }
}
