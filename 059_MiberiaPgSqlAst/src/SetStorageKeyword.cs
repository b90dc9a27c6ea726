/*
 * Storage modes, where Default shares 147 with DefaultFullNothingKeyword.Default.
 */
namespace Miberia.Pg.Sql.Ast;

public enum SetStorageKeyword { Plain = 784, External = 203, Extended = 698, Main = 746, Default = 147 }
