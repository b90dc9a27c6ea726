/*
 * Builds a matcher tree from T-SQL syntax nodes for UPDATE STATISTICS statements, their WITH
 * options, table hints and the OPENXML WITH table-name clause. Each method casts the incoming
 * compound to one concrete node type and prepares matchers for its children. Required children go
 * through PrepareTypeMatcher, PrepareAtomValueMatcher or PrepareCompoundSequenceTypeMatcher. The
 * resulting child matchers are passed to the matching Factory method in field order. The same
 * prepare context is passed down unchanged to every child preparation.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        /// <summary>
        /// The explicit cast throws InvalidCastException if xP is any other node type, so callers
        /// must route each node to the method for its own type; every method here relies on that.
        /// </summary>
        public virtual IMatcher PrepareUpdateStatisticsNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatisticsName xPerTyped = (TSqlUpdateStatisticsName)xP;
            return Factory.CreateTSqlUpdateStatisticsNameMatcher(this.PrepareTypeMatcher(xPerTyped.Name, ctxt));
        }
        
         
        /// <summary>
        /// The Names list is prepared as one sequence matcher rather than one matcher per element.
        /// </summary>
        public virtual IMatcher PrepareUpdateStatisticsSeqNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatisticsSeqName xPerTyped = (TSqlUpdateStatisticsSeqName)xP;
            return Factory.CreateTSqlUpdateStatisticsSeqNameMatcher(this.PrepareCompoundSequenceTypeMatcher(xPerTyped.Names, ctxt));
        }
        
         
        public virtual IMatcher PrepareUpdateStatisticsStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatisticsStatement xPerTyped = (TSqlUpdateStatisticsStatement)xP;
            // Arguments follow the node's field order Name, AfterName, With. An absent optional
            // child gives PrepareOptionTypeMatcher a null matcher, and a present one is prepared
            // first and then wrapped. Here the flag is true because both optional children are
            // compound nodes.
            return Factory.CreateTSqlUpdateStatisticsStatementMatcher(this.PrepareTypeMatcher(xPerTyped.Name, ctxt), this.PrepareOptionTypeMatcher(true, xPerTyped.AfterName.HasValue ? this.PrepareTypeMatcher(xPerTyped.AfterName.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xPerTyped.With.HasValue ? this.PrepareTypeMatcher(xPerTyped.With.Value, ctxt) : null));
        }
        
         
        public virtual IMatcher PrepareUpdateStatisticsWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatisticsWith xPerTyped = (TSqlUpdateStatisticsWith)xP;
            // Value is optional and Options is a sequence. So a WITH clause holding only options
            // still gets an option matcher, built over null.
            return Factory.CreateTSqlUpdateStatisticsWithMatcher(this.PrepareOptionTypeMatcher(true, xPerTyped.Value.HasValue ? this.PrepareTypeMatcher(xPerTyped.Value.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xPerTyped.Options, ctxt));
        }
        
         
        public virtual IMatcher PrepareUpdateStatisticsWithIncrementalMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatisticsWithIncremental xPerTyped = (TSqlUpdateStatisticsWithIncremental)xP;
            // Comma is an optional atom, and atom children here are always wrapped with the flag
            // false. Keyword is required and prepared directly.
            return Factory.CreateTSqlUpdateStatisticsWithIncrementalMatcher(this.PrepareOptionTypeMatcher(false, xPerTyped.Comma.HasValue ? this.PrepareAtomValueMatcher(xPerTyped.Comma.Value, ctxt) : null), this.PrepareAtomValueMatcher(xPerTyped.Keyword, ctxt));
        }
        
         
        public virtual IMatcher PrepareUpdateStatisticsWithKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatisticsWithKeyword xPerTyped = (TSqlUpdateStatisticsWithKeyword)xP;
            // Both children are optional. A node with neither set still produces a matcher holding
            // two option matchers over null.
            return Factory.CreateTSqlUpdateStatisticsWithKeywordMatcher(this.PrepareOptionTypeMatcher(false, xPerTyped.Comma.HasValue ? this.PrepareAtomValueMatcher(xPerTyped.Comma.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xPerTyped.Keyword.HasValue ? this.PrepareAtomValueMatcher(xPerTyped.Keyword.Value, ctxt) : null));
        }
        
         
        public virtual IMatcher PrepareUpdateStatisticsWithMaxopMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatisticsWithMaxop xPerTyped = (TSqlUpdateStatisticsWithMaxop)xP;
            // Only the leading comma is optional. Expr is always present and is prepared as a type
            // matcher.
            return Factory.CreateTSqlUpdateStatisticsWithMaxopMatcher(this.PrepareOptionTypeMatcher(false, xPerTyped.Comma.HasValue ? this.PrepareAtomValueMatcher(xPerTyped.Comma.Value, ctxt) : null), this.PrepareTypeMatcher(xPerTyped.Expr, ctxt));
        }
        
         
        public virtual IMatcher PrepareUpdateStatisticsWithNorecomputeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatisticsWithNorecompute xPerTyped = (TSqlUpdateStatisticsWithNorecompute)xP;
            // The node's only child passed to the factory is the optional comma, so its matcher is
            // a single option matcher.
            return Factory.CreateTSqlUpdateStatisticsWithNorecomputeMatcher(this.PrepareOptionTypeMatcher(false, xPerTyped.Comma.HasValue ? this.PrepareAtomValueMatcher(xPerTyped.Comma.Value, ctxt) : null));
        }
        
         
        public virtual IMatcher PrepareUpdateStatsStreamOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlUpdateStatsStreamOption xPerTyped = (TSqlUpdateStatsStreamOption)xP;
            // KeywordEquals is a list, prepared as one sequence matcher.
            return Factory.CreateTSqlUpdateStatsStreamOptionMatcher(this.PrepareCompoundSequenceTypeMatcher(xPerTyped.KeywordEquals, ctxt));
        }
        
         
        public virtual IMatcher PrepareCommaSeparatedTableHintsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlCommaSeparatedTableHints xPerTyped = (TSqlCommaSeparatedTableHints)xP;
            // Same shape as PrepareTableHintsMatcher below, but it builds a different factory
            // matcher for a different node type.
            return Factory.CreateTSqlCommaSeparatedTableHintsMatcher(this.PrepareCompoundSequenceTypeMatcher(xPerTyped.TableHints, ctxt));
        }
        
         
        public virtual IMatcher PrepareKeywordTableHintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlKeywordTableHint xPerTyped = (TSqlKeywordTableHint)xP;
            // The hint is an atom value rather than a compound, so it goes through
            // PrepareAtomValueMatcher.
            return Factory.CreateTSqlKeywordTableHintMatcher(this.PrepareAtomValueMatcher(xPerTyped.Hint, ctxt));
        }
        
         
        public virtual IMatcher PrepareOpenXmlWithTableNameClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlOpenXmlWithTableNameClause xPerTyped = (TSqlOpenXmlWithTableNameClause)xP;
            // TableName is a required compound child.
            return Factory.CreateTSqlOpenXmlWithTableNameClauseMatcher(this.PrepareTypeMatcher(xPerTyped.TableName, ctxt));
        }
        
         
        public virtual IMatcher PrepareTableHintsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlTableHints xPerTyped = (TSqlTableHints)xP;
            return Factory.CreateTSqlTableHintsMatcher(this.PrepareCompoundSequenceTypeMatcher(xPerTyped.TableHints, ctxt));
        }
        
         
        public virtual IMatcher PrepareWithTableHintClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            TSqlWithTableHintClause xPerTyped = (TSqlWithTableHintClause)xP;
            // The WITH keyword is an optional atom, while TableHints is a single required compound
            // node.
            return Factory.CreateTSqlWithTableHintClauseMatcher(this.PrepareOptionTypeMatcher(false, xPerTyped.With.HasValue ? this.PrepareAtomValueMatcher(xPerTyped.With.Value, ctxt) : null), this.PrepareTypeMatcher(xPerTyped.TableHints, ctxt));
        }
    }
}
