/*
 * Four plural object kinds, Functions to Sequences, with explicit values that increase in declared
 * order.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgAllSchemaObjectKeywords { Functions = 714, Procedures = 791, Routines = 818, Sequences = 822 }
