/*
 * Policy, Rule or Trigger, where the 584 of Trigger matches PgPseudoTypeKeywords.Trigger.
 */
namespace Miberia.Pg.Sql.Ast;

public enum PgCommentOnObjectOnKeywords { Policy = 428, Rule = 820, Trigger = 584 }
