/*
 * Geometry type names with explicit values, where Geometry at 230 is lowest and Polygon at 789
 * highest.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgGeometryTypeKeywords { Point = 788, Multipolygon = 758, Linestring = 737, Polygon = 789, Geometry = 230 }
