/*
 * Six levels with explicit values, where Exception at 194 is lowest and Warning at 865 highest.
 */
namespace Miberia.Pg.Sql.Ast;

public enum RaiseLevel { Debug = 686, Exception = 194, Info = 722, Log = 307, Notice = 768, Warning = 865 }
