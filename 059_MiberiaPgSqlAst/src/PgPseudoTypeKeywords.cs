/*
 * Pseudo-type names with explicit values. Any is 15, and Anyarray through Anyrange run
 * consecutively from 652 to 662. Trigger at 584 and Unknown at 598 reuse values found in other
 * enums here.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgPseudoTypeKeywords
{
    Any = 15, Anyarray = 652, Anycompatible = 653, Anycompatiblearray = 654, Anycompatiblemultirange = 655, Anycompatiblenonarray = 656, Anycompatiblerange = 657,
    Anyelement = 658, Anyenum = 659, Anymultirange = 660, Anynonarray = 661, Anyrange = 662, Cstring = 684, Event_trigger = 695, Fdw_handler = 701, Index_am_handler = 719,
    Internal = 730, Language_handler = 733, Pg_ddl_command = 781, Record = 798, Table_am_handler = 847, Trigger = 584, Tsm_handler = 848, Unknown = 598, Void = 864
}
