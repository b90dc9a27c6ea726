using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG
{
    /// <summary>
    /// Class to create dynamically the matchers for the PostgreSQL AST nodes
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Creates a PgCopyWithEncodingMatcher for the specific given AST node PgCopyWithEncoding
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithEncodingMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithEncodingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Each Prepare method casts xP to its own node type. Passing any other node kind
            // throws InvalidCastException, so callers must route nodes to the matching method.
            PgCopyWithEncoding theNode = (PgCopyWithEncoding)xP;
            // The encoding expression is required, so it is prepared as a plain compound with no
            // optional wrapper.
            return Factory.CreatePgCopyWithEncodingMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.EncodingExpr, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyWithEscapeMatcher for the specific given AST node PgCopyWithEscape
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithEscapeMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithEscapeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithEscape theNode = (PgCopyWithEscape)xP;
            return Factory.CreatePgCopyWithEscapeMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Aas.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Aas.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.EscapeExpr, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyWithForceNotNullMatcher for the specific given AST node PgCopyWithForceNotNull
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithForceNotNullMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithForceNotNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithForceNotNull theNode = (PgCopyWithForceNotNull)xP;
            return Factory.CreatePgCopyWithForceNotNullMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ColumnList, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyWithForceNullMatcher for the specific given AST node PgCopyWithForceNull
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithForceNullMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithForceNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithForceNull theNode = (PgCopyWithForceNull)xP;
            return Factory.CreatePgCopyWithForceNullMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ColumnList, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyWithForceQuoteMatcher for the specific given AST node PgCopyWithForceQuote
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithForceQuoteMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithForceQuoteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithForceQuote theNode = (PgCopyWithForceQuote)xP;
            // Kind is passed as an int so the choice matcher records which branch the node took.
            // Only Kind 1 reads Value1, as an atom; every other Kind falls to Value2, read as a
            // compound. Adding a third branch to the node would silently route it through Value2.
            return Factory.CreatePgCopyWithForceQuoteMatcher(
                PrepareChoiceTypeMatcher((int)theNode.OperatorOrColumn.Kind, theNode.OperatorOrColumn.Kind == 1 ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.OperatorOrColumn.Value1, ctxt) : PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.OperatorOrColumn.Value2, ctxt)));
            
        }

        /// <summary>
        /// Creates a PgCopyWithFormatMatcher for the specific given AST node PgCopyWithFormat
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithFormatMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithFormat theNode = (PgCopyWithFormat)xP;
            return Factory.CreatePgCopyWithFormatMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.FormatName, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyWithFreezeMatcher for the specific given AST node PgCopyWithFreeze
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithFreezeMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithFreezeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithFreeze theNode = (PgCopyWithFreeze)xP;
            return Factory.CreatePgCopyWithFreezeMatcher(
                PrepareOptionTypeMatcher(true, 
                    theNode.Value.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Value.Value, ctxt) : null));
            
        }

        /// <summary>
        /// Creates a PgCopyWithHeaderMatcher for the specific given AST node PgCopyWithHeader
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithHeaderMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithHeaderMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast result is discarded. The cast is kept only so a wrong node type fails here
            // with InvalidCastException, because this node has no parts to match.
            _ = (PgCopyWithHeader)xP;
            // With no children, the resulting matcher can only check the node's kind.
            return Factory.CreatePgCopyWithHeaderMatcher();
            
        }

        /// <summary>
        /// Creates a PgCopyWithHeaderExprMatcher for the specific given AST node PgCopyWithHeaderExpr
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithHeaderExprMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithHeaderExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithHeaderExpr theNode = (PgCopyWithHeaderExpr)xP;
            // The branch types here are the reverse of the force-quote case: Kind 1 holds a
            // compound expression and any other Kind holds an atom keyword. Swapping the two
            // Prepare calls would cast each value to the wrong AST type.
            return Factory.CreatePgCopyWithHeaderExprMatcher(
                PrepareChoiceTypeMatcher((int)theNode.ExprOrKeyword.Kind, theNode.ExprOrKeyword.Kind == 1 ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ExprOrKeyword.Value1, ctxt) : PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.ExprOrKeyword.Value2, ctxt)));
            
        }

        /// <summary>
        /// Creates a PgCopyWithNullMatcher for the specific given AST node PgCopyWithNull
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithNullMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithNull theNode = (PgCopyWithNull)xP;
            return Factory.CreatePgCopyWithNullMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Aas.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Aas.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Value, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyWithQuoteMatcher for the specific given AST node PgCopyWithQuote
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithQuoteMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithQuoteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithQuote theNode = (PgCopyWithQuote)xP;
            return Factory.CreatePgCopyWithQuoteMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Aas.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Aas.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Value, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyBinaryOptionMatcher for the specific given AST node PgCopyBinaryOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyBinaryOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyBinaryOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast is discarded and kept only as a type check, as for the header option. The
            // binary option carries no parts.
            _ = (PgCopyBinaryOption)xP;
            return Factory.CreatePgCopyBinaryOptionMatcher();
            
        }

        /// <summary>
        /// Creates a PgCopyCsvClauseOptionMatcher for the specific given AST node PgCopyCsvClauseOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyCsvClauseOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyCsvClauseOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyCsvClauseOption theNode = (PgCopyCsvClauseOption)xP;
            // The option list is matched as a sequence, so element order and count are part of
            // what the matcher compares. An empty list still produces a sequence matcher.
            return Factory.CreatePgCopyCsvClauseOptionMatcher(
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.Options, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyDelimitersOptionMatcher for the specific given AST node PgCopyDelimitersOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyDelimitersOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyDelimitersOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyDelimitersOption theNode = (PgCopyDelimitersOption)xP;
            return Factory.CreatePgCopyDelimitersOptionMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Using.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Using.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Expr, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyFromOrToClauseOptionMatcher for the specific given AST node PgCopyFromOrToClauseOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyFromOrToClauseOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyFromOrToClauseOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyFromOrToClauseOption theNode = (PgCopyFromOrToClauseOption)xP;
            // Both branches of this choice are compounds, so the Kind number alone tells a target
            // from a source. The FromOrTo atom is matched first, followed by the choice, in the
            // order the factory takes its arguments.
            return Factory.CreatePgCopyFromOrToClauseOptionMatcher(
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.FromOrTo, ctxt),
                PrepareChoiceTypeMatcher((int)theNode.TargetOrSource.Kind, theNode.TargetOrSource.Kind == 1 ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.TargetOrSource.Value1, ctxt) : PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.TargetOrSource.Value2, ctxt)));
            
        }

        /// <summary>
        /// Creates a PgCopyWhereClauseOptionMatcher for the specific given AST node PgCopyWhereClauseOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWhereClauseOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWhereClauseOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWhereClauseOption theNode = (PgCopyWhereClauseOption)xP;
            return Factory.CreatePgCopyWhereClauseOptionMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Condition, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyWithClauseOptionMatcher for the specific given AST node PgCopyWithClauseOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithClauseOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithClauseOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyWithClauseOption theNode = (PgCopyWithClauseOption)xP;
            // The optional WITH keyword comes before the parameter sequence. Reordering these
            // arguments would mismatch the factory's parameter order.
            return Factory.CreatePgCopyWithClauseOptionMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.With.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.With.Value, ctxt) : null), 
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.Parameters, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyWithOptionMatcher for the specific given AST node PgCopyWithOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyWithOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyWithOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // This is a type check only. The node has no parts, so the factory takes no arguments.
            _ = (PgCopyWithOption)xP;
            return Factory.CreatePgCopyWithOptionMatcher();
            
        }

        /// <summary>
        /// Creates a PgCopyColumnOptionMatcher for the specific given AST node PgCopyColumnOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyColumnOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyColumnOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyColumnOption theNode = (PgCopyColumnOption)xP;
            // The Name is required, and the column list is an optional compound, hence the true
            // flag. When the column list is absent, null is passed in its place.
            return Factory.CreatePgCopyColumnOptionMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Name, ctxt),
                PrepareOptionTypeMatcher(true, 
                    theNode.ColumnNameList.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ColumnNameList.Value, ctxt) : null));
            
        }

        /// <summary>
        /// Creates a PgCopyQueryOptionMatcher for the specific given AST node PgCopyQueryOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyQueryOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyQueryOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyQueryOption theNode = (PgCopyQueryOption)xP;
            // The query is held as a sequence of compounds, not as a single node, so it goes
            // through the sequence matcher.
            return Factory.CreatePgCopyQueryOptionMatcher(
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.Query, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCopyStatementMatcher for the specific given AST node PgCopyStatement
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCopyStatementMatcher for the node xP</returns>
		public virtual IMatcher PrepareCopyStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCopyStatement theNode = (PgCopyStatement)xP;
            // The arguments follow the node's textual order: the optional BINARY atom, the target
            // or source, and then the option sequence. The factory expects them in this order.
            return Factory.CreatePgCopyStatementMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Binary.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Binary.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.TargetOrSource, ctxt), 
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.CopyOptions, ctxt));
            
        }

        /// <summary>
        /// Creates a PgAggregateArgumentMatcher for the specific given AST node PgAggregateArgument
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateArgumentMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateArgument theNode = (PgAggregateArgument)xP;
            return Factory.CreatePgAggregateArgumentMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Mode.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Mode.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, 
                    theNode.Name.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Name.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Type, ctxt));
            
        }

        /// <summary>
        /// Creates a PgAggregateArgumentListClauseMatcher for the specific given AST node PgAggregateArgumentListClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateArgumentListClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateArgumentListClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateArgumentListClause theNode = (PgAggregateArgumentListClause)xP;
            return Factory.CreatePgAggregateArgumentListClauseMatcher(
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.Argument, ctxt), 
                PrepareOptionTypeMatcher(true, 
                    theNode.OrderBy.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.OrderBy.Value, ctxt) : null));
            
        }

        /// <summary>
        /// Creates a PgAggregateExpressionOptionMatcher for the specific given AST node PgAggregateExpressionOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateExpressionOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateExpressionOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateExpressionOption theNode = (PgAggregateExpressionOption)xP;
            return Factory.CreatePgAggregateExpressionOptionMatcher(
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Keyword, ctxt), 
                PrepareOptionTypeMatcher(false, 
                    theNode.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Equal.Value, ctxt) : null), 
                PrepareChoiceTypeMatcher((int)theNode.Expression.Kind, theNode.Expression.Kind == 1 ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Expression.Value1, ctxt) : PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Expression.Value2, ctxt)));
            
        }

        /// <summary>
        /// Creates a PgAggregateFinalFuncModifyOptionMatcher for the specific given AST node PgAggregateFinalFuncModifyOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateFinalFuncModifyOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateFinalFuncModifyOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateFinalFuncModifyOption theNode = (PgAggregateFinalFuncModifyOption)xP;
            return Factory.CreatePgAggregateFinalFuncModifyOptionMatcher(
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Keyword, ctxt), 
                PrepareOptionTypeMatcher(false, 
                    theNode.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Equal.Value, ctxt) : null), 
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.OptionFinalFuncModify, ctxt));
            
        }

        /// <summary>
        /// Creates a PgAggregateNameOptionMatcher for the specific given AST node PgAggregateNameOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateNameOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateNameOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateNameOption theNode = (PgAggregateNameOption)xP;
            return Factory.CreatePgAggregateNameOptionMatcher(
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Keyword, ctxt), 
                PrepareOptionTypeMatcher(false, 
                    theNode.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Equal.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Name, ctxt));
            
        }

        /// <summary>
        /// Creates a PgAggregateOptionMatcher for the specific given AST node PgAggregateOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateOption theNode = (PgAggregateOption)xP;
            return Factory.CreatePgAggregateOptionMatcher(
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Keyword, ctxt), 
                PrepareOptionTypeMatcher(false, 
                    theNode.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Equal.Value, ctxt) : null));
            
        }

        /// <summary>
        /// Creates a PgAggregateParallelOptionMatcher for the specific given AST node PgAggregateParallelOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateParallelOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateParallelOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateParallelOption theNode = (PgAggregateParallelOption)xP;
            return Factory.CreatePgAggregateParallelOptionMatcher(
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Keyword, ctxt), 
                PrepareOptionTypeMatcher(false, 
                    theNode.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Equal.Value, ctxt) : null), 
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.OptionParallel, ctxt));
            
        }

        /// <summary>
        /// Creates a PgAggregateTypeOptionMatcher for the specific given AST node PgAggregateTypeOption
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateTypeOptionMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateTypeOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateTypeOption theNode = (PgAggregateTypeOption)xP;
            return Factory.CreatePgAggregateTypeOptionMatcher(
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Keyword, ctxt), 
                PrepareOptionTypeMatcher(false, 
                    theNode.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Equal.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Type, ctxt));
            
        }

        /// <summary>
        /// Creates a PgAggregateOptionClauseMatcher for the specific given AST node PgAggregateOptionClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateOptionClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateOptionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateOptionClause theNode = (PgAggregateOptionClause)xP;
            // The options are compared as an ordered sequence. Two clauses that list the same
            // options in a different order build different matchers.
            return Factory.CreatePgAggregateOptionClauseMatcher(
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.AggregateOption, ctxt));
            
        }

        /// <summary>
        /// Creates a PgAggregateOrderByMatcher for the specific given AST node PgAggregateOrderBy
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgAggregateOrderByMatcher for the node xP</returns>
		public virtual IMatcher PrepareAggregateOrderByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgAggregateOrderBy theNode = (PgAggregateOrderBy)xP;
            return Factory.CreatePgAggregateOrderByMatcher(
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.Argument, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCreateAggregateStatementMatcher for the specific given AST node PgCreateAggregateStatement
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCreateAggregateStatementMatcher for the node xP</returns>
		public virtual IMatcher PrepareCreateAggregateStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCreateAggregateStatement theNode = (PgCreateAggregateStatement)xP;
            return Factory.CreatePgCreateAggregateStatementMatcher(
                PrepareOptionTypeMatcher(true, 
                    theNode.OrReplace.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.OrReplace.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Name, ctxt), 
                PrepareOptionTypeMatcher(true, 
                    theNode.ArgumentList.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ArgumentList.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, 
                    theNode.AggregateOptions.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.AggregateOptions.Value, ctxt) : null));
            
        }

        /// <summary>
        /// Creates a PgEncodingAttributeMatcher for the specific given AST node PgEncodingAttribute
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgEncodingAttributeMatcher for the node xP</returns>
		public virtual IMatcher PrepareEncodingAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgEncodingAttribute theNode = (PgEncodingAttribute)xP;
            return Factory.CreatePgEncodingAttributeMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Equal.Value, ctxt) : null), 
                PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Encode, ctxt));
            
        }

        /// <summary>
        /// Creates a PgOwnerAttributeMatcher for the specific given AST node PgOwnerAttribute
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgOwnerAttributeMatcher for the node xP</returns>
		public virtual IMatcher PrepareOwnerAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgOwnerAttribute theNode = (PgOwnerAttribute)xP;
            return Factory.CreatePgOwnerAttributeMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Equal.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Equal.Value, ctxt) : null), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Name, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCostClauseMatcher for the specific given AST node PgCostClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCostClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareCostClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCostClause theNode = (PgCostClause)xP;
            return Factory.CreatePgCostClauseMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ExecutionCost, ctxt));
            
        }

        /// <summary>
        /// Creates a PgCreateFunctionMatcher for the specific given AST node PgCreateFunction
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCreateFunctionMatcher for the node xP</returns>
		public virtual IMatcher PrepareCreateFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCreateFunction theNode = (PgCreateFunction)xP;
            return Factory.CreatePgCreateFunctionMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.FunctionStart, ctxt), 
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.SchemaQualifiedRoutineName, ctxt), 
                PrepareOptionTypeMatcher(true, 
                    theNode.ParameterList.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ParameterList.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, 
                    theNode.ReturnsClause.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ReturnsClause.Value, ctxt) : null), 
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.Specs, ctxt), 
                PrepareOptionTypeMatcher(true, 
                    theNode.DispathClause.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.DispathClause.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, 
                    theNode.Body.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Body.Value, ctxt) : null), 
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.Characteristics, ctxt));
            
        }

        /// <summary>
        /// Creates a PgLeakproofClauseMatcher for the specific given AST node PgLeakproofClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgLeakproofClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareLeakproofClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgLeakproofClause theNode = (PgLeakproofClause)xP;
            return Factory.CreatePgLeakproofClauseMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.Not.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.Not.Value, ctxt) : null));
            
        }

        /// <summary>
        /// Creates a PgParallelClauseMatcher for the specific given AST node PgParallelClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgParallelClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareParallelClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgParallelClause theNode = (PgParallelClause)xP;
            return Factory.CreatePgParallelClauseMatcher(
                PrepareOptionTypeMatcher(false, 
                    theNode.ParallelMode.HasValue ? PrepareAtomValueMatcher((Zenletia.Common.AST.Atom)theNode.ParallelMode.Value, ctxt) : null));
            
        }

        /// <summary>
        /// Creates a PgReturnBehaviorClauseMatcher for the specific given AST node PgReturnBehaviorClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgReturnBehaviorClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareReturnBehaviorClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast is discarded. It is kept so that passing any other node kind throws instead
            // of producing a matcher for the wrong node.
            _ = (PgReturnBehaviorClause)xP;
            return Factory.CreatePgReturnBehaviorClauseMatcher();
            
        }

        /// <summary>
        /// Creates a PgRoutineBodyDollarTagMatcher for the specific given AST node PgRoutineBodyDollarTag
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgRoutineBodyDollarTagMatcher for the node xP</returns>
		public virtual IMatcher PrepareRoutineBodyDollarTagMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgRoutineBodyDollarTag theNode = (PgRoutineBodyDollarTag)xP;
            // The body statements are matched as an ordered sequence of compounds.
            return Factory.CreatePgRoutineBodyDollarTagMatcher(
                PrepareCompoundSequenceTypeMatcher((Zenletia.Common.AST.ISequence<ICompound>)theNode.Statements, ctxt));
            
        }

        /// <summary>
        /// Creates a PgRowsClauseMatcher for the specific given AST node PgRowsClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgRowsClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareRowsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgRowsClause theNode = (PgRowsClause)xP;
            return Factory.CreatePgRowsClauseMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.ResultRows, ctxt));
            
        }

        /// <summary>
        /// Creates a PgSupportFunctionClauseMatcher for the specific given AST node PgSupportFunctionClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgSupportFunctionClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareSupportFunctionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgSupportFunctionClause theNode = (PgSupportFunctionClause)xP;
            return Factory.CreatePgSupportFunctionClauseMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.FunctioName, ctxt));
            
        }

        /// <summary>
        /// Creates a PgWindowRoutineClauseMatcher for the specific given AST node PgWindowRoutineClause
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgWindowRoutineClauseMatcher for the node xP</returns>
		public virtual IMatcher PrepareWindowRoutineClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // This is a type check only. The window clause has no parts, so the matcher is built
            // with no arguments.
            _ = (PgWindowRoutineClause)xP;
            return Factory.CreatePgWindowRoutineClauseMatcher();
            
        }

        /// <summary>
        /// Creates a PgCreateGroupMatcher for the specific given AST node PgCreateGroup
        /// </summary>
        /// <param name="xP">The node to create the matcher</param>
        /// <param name="ctxt">Context to use</param>
        /// <returns>The PgCreateGroupMatcher for the node xP</returns>
		public virtual IMatcher PrepareCreateGroupMatcher(ICompound xP, IPrepareContext ctxt)
        {
            PgCreateGroup theNode = (PgCreateGroup)xP;
            return Factory.CreatePgCreateGroupMatcher(
                PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.Name, ctxt), 
                PrepareOptionTypeMatcher(true, 
                    theNode.WithRoleOption.HasValue ? PrepareTypeMatcher((Zenletia.Common.AST.ICompound)theNode.WithRoleOption.Value, ctxt) : null));
            
        }
    }
}
