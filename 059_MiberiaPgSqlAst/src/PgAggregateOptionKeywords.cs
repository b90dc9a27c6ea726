/*
 * Aggregate option names, each with an explicit value. Finalfunc_extra and Finalfunc_modify sit
 * numerically below Finalfunc, and the Mfinalfunc variants do the same, so value order differs
 * from declaration order.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgAggregateOptionKeywords
{
    Basetype = 664, Combinefunc = 674, Deserialfunc = 690, Finalfunc = 705, Finalfunc_extra = 703, Finalfunc_modify = 704, Hypothetical = 717, Initcond = 725,
    Mfinalfunc = 749, Mfinalfunc_extra = 747, Mfinalfunc_modify = 748, Minitcond = 750, Minvfunc = 751, Msfunc = 755, Msspace = 756, Mstype = 757, Parallel = 777, Repsafe = 815,
    Serialfunc = 827, Sfunc = 829, Sortop = 835, Sspace = 836, Stype = 842
}
