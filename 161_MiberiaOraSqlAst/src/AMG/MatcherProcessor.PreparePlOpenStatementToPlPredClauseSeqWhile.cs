/*
 * Turns one syntax-tree node into a matcher. Each method casts the ICompound it is given to one
 * node class, prepares a child matcher for every field of that node with the same ctxt, and passes
 * the children to the Factory create method for that node type. Required fields go through
 * PrepareTypeMatcher, fields such as In, Out or Keyword go through PrepareAtomValueMatcher,
 * repeated fields go through PrepareCompoundSequenceTypeMatcher, and the one two-way field goes
 * through PrepareChoiceTypeMatcher. An optional field is prepared only when HasValue is set;
 * otherwise null is wrapped by PrepareOptionTypeMatcher, so an absent option still fills its
 * argument position. The methods keep no state of their own, so the order in which they are called
 * does not matter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// The caller must send each node to the method for its own type, because the cast below has no
    /// fallback.
    /// </summary>
    public virtual IMatcher PreparePlOpenStatementMatcher(ICompound p, IPrepareContext ctxt)
    {      
        // A node of any other class makes this cast throw InvalidCastException. A null p passes
        // the cast and then fails on the first field read.
        var xP = (OraPlOpenStatement)p;
        // The factory's parameters are filled by position. Reordering these arguments would bind a
        // child matcher to the wrong slot. For example, swapping the last two would match Using
        // against ArgumentList.
        return Factory.CreateOraPlOpenStatementMatcher(
          this.PrepareTypeMatcher(xP.CursorName, ctxt),
          this.PrepareOptionTypeMatcher(true, (xP.ArgumentList.HasValue ? this.PrepareTypeMatcher(xP.ArgumentList.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(true, xP.Using.HasValue ? this.PrepareTypeMatcher(xP.Using.Value, ctxt) : null)
        );
    }
    public virtual IMatcher PreparePlParameterDeclarationMatcher(ICompound p, IPrepareContext ctxt)
    {      
        // This node has no required field. A declaration with neither Name nor
        // ParameterDescription still yields a matcher made of two empty options.
        var xP = (OraPlParameterDeclaration)p;
        return Factory.CreateOraPlParameterDeclarationMatcher(
          this.PrepareOptionTypeMatcher(true, (xP.Name.HasValue ? this.PrepareTypeMatcher(xP.Name.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(true, (xP.ParameterDescription.HasValue ? this.PrepareTypeMatcher(xP.ParameterDescription.Value, ctxt): null))
        );
    }
    /// <summary>
    /// The boolean given to PrepareOptionTypeMatcher follows a fixed pairing in every method here.
    /// It is false when the inner matcher comes from PrepareAtomValueMatcher (In, Out, Nocopy) and
    /// true when it comes from PrepareTypeMatcher (DefaultExpression). Keep that pairing when
    /// adding an optional field.
    /// </summary>
    public virtual IMatcher PreparePlParameterDescriptionMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlParameterDescription)p;
        // In, Out and Nocopy are tested independently. IN alone, OUT alone, both or neither each
        // give a different combination of empty and filled options, while DataType is always
        // prepared.
        return Factory.CreateOraPlParameterDescriptionMatcher(
          this.PrepareOptionTypeMatcher(false, (xP.In.HasValue ? this.PrepareAtomValueMatcher(xP.In.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(false, (xP.Out.HasValue ? this.PrepareAtomValueMatcher(xP.Out.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(false, (xP.Nocopy.HasValue ? this.PrepareAtomValueMatcher(xP.Nocopy.Value, ctxt): null)),
          this.PrepareTypeMatcher(xP.DataType, ctxt),
          this.PrepareOptionTypeMatcher(true, (xP.DefaultExpression.HasValue ? this.PrepareTypeMatcher(xP.DefaultExpression.Value, ctxt): null))
        );
    }
    public virtual IMatcher PreparePlPipeRowStatementMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlPipeRowStatement)p;
        return Factory.CreateOraPlPipeRowStatementMatcher(
          this.PrepareTypeMatcher(xP.RowExpr, ctxt)
        );
    }
    /// <summary>
    /// Indicator is an atom and IndicatorVariable is a node. Each gets its own option with the
    /// matching flag, so either may be absent without affecting the other.
    /// </summary>
    public virtual IMatcher PreparePlPlaceHolderMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlPlaceHolder)p;
        return Factory.CreateOraPlPlaceHolderMatcher(
          this.PrepareTypeMatcher(xP.HostVariable, ctxt),
          this.PrepareOptionTypeMatcher(false, (xP.Indicator.HasValue ? this.PrepareAtomValueMatcher(xP.Indicator.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(true, (xP.IndicatorVariable.HasValue ? this.PrepareTypeMatcher(xP.IndicatorVariable.Value, ctxt): null))
        );
    }
    public virtual IMatcher PreparePlPragmaStatMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlPragmaStat)p;
        return Factory.CreateOraPlPragmaStatMatcher(
          this.PrepareTypeMatcher(xP.Pragma, ctxt)
        );
    }
    /// <summary>
    /// NestedCall is a sequence. It goes straight to PrepareCompoundSequenceTypeMatcher with no
    /// HasValue test, unlike the optional ParameterList beside it.
    /// </summary>
    public virtual IMatcher PreparePlProcedureCallMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlProcedureCall)p;
        return Factory.CreateOraPlProcedureCallMatcher(
          this.PrepareTypeMatcher(xP.Name, ctxt),
          this.PrepareOptionTypeMatcher(true, (xP.ParameterList.HasValue ? this.PrepareTypeMatcher(xP.ParameterList.Value, ctxt): null)),
          this.PrepareCompoundSequenceTypeMatcher(xP.NestedCall, ctxt)
        );
    }
    /// <summary>
    /// Declaration and definition are prepared with the same three fields in the same order. Only
    /// the factory method differs, which keeps the two kinds apart in the resulting matcher.
    /// </summary>
    public virtual IMatcher PreparePlProcedureDeclarationMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlProcedureDeclaration)p;
        return Factory.CreateOraPlProcedureDeclarationMatcher(
          this.PrepareTypeMatcher(xP.Heading, ctxt),
          this.PrepareCompoundSequenceTypeMatcher(xP.Properties, ctxt),
          this.PrepareOptionTypeMatcher(true, (xP.RoutineBody.HasValue ? this.PrepareTypeMatcher(xP.RoutineBody.Value, ctxt): null))
        );
    }
    /// <summary>
    /// RoutineBody is optional here too, so a definition without one is still accepted by this
    /// method and produces an empty option in the third slot.
    /// </summary>
    public virtual IMatcher PreparePlProcedureDefinitionMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlProcedureDefinition)p;
        return Factory.CreateOraPlProcedureDefinitionMatcher(
          this.PrepareTypeMatcher(xP.Heading, ctxt),
          this.PrepareCompoundSequenceTypeMatcher(xP.Properties, ctxt),
          this.PrepareOptionTypeMatcher(true, (xP.RoutineBody.HasValue ? this.PrepareTypeMatcher(xP.RoutineBody.Value, ctxt): null))
        );
    }
    /// <summary>
    /// The whole clause is one sequence of accessors, so the matcher has exactly one child.
    /// </summary>
    public virtual IMatcher PreparePlAccessibleByClauseMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlAccessibleByClause)p;
        return Factory.CreateOraPlAccessibleByClauseMatcher(
          this.PrepareCompoundSequenceTypeMatcher(xP.Accessor, ctxt)
        );
    }
    public virtual IMatcher PreparePlDefaultCollationClauseMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlDefaultCollationClause)p;
        return Factory.CreateOraPlDefaultCollationClauseMatcher(
          this.PrepareTypeMatcher(xP.DefaultCollation, ctxt)
        );
    }
    public virtual IMatcher PreparePlInvokerRightsClauseMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlInvokerRightsClause)p;
        return Factory.CreateOraPlInvokerRightsClauseMatcher(
          this.PrepareAtomValueMatcher(xP.Keyword, ctxt)
        );
    }
    /// <summary>
    /// Stats is always prepared. ExceptionHandlerClause and the trailing Name each become an
    /// option, so a body with neither still produces three arguments.
    /// </summary>
    public virtual IMatcher PreparePlBodyMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlBody)p;
        return Factory.CreateOraPlBodyMatcher(
          this.PrepareCompoundSequenceTypeMatcher(xP.Stats, ctxt),
          this.PrepareOptionTypeMatcher(true, (xP.ExceptionHandlerClause.HasValue ? this.PrepareTypeMatcher(xP.ExceptionHandlerClause.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(true, (xP.Name.HasValue ? this.PrepareTypeMatcher(xP.Name.Value, ctxt): null))
        );
    }
    /// <summary>
    /// Ref is an atom option placed before the required DataType, matching the field order of the
    /// node.
    /// </summary>
    public virtual IMatcher PreparePlDataTypeAttributeRefMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlDataTypeAttributeRef)p;
        return Factory.CreateOraPlDataTypeAttributeRefMatcher(
          this.PrepareOptionTypeMatcher(false, (xP.Ref.HasValue ? this.PrepareAtomValueMatcher(xP.Ref.Value, ctxt): null)),
          this.PrepareTypeMatcher(xP.DataType, ctxt)
        );
    }
    /// <summary>
    /// The optional DeclareSection comes before the required Body. PreparePlSqlBlockMatcher below
    /// builds the same pair for a different node class.
    /// </summary>
    public virtual IMatcher PreparePlProcedureDeclareSectionBodyMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlProcedureDeclareSectionBody)p;
        return Factory.CreateOraPlProcedureDeclareSectionBodyMatcher(
          this.PrepareOptionTypeMatcher(true, (xP.DeclareSection.HasValue ? this.PrepareTypeMatcher(xP.DeclareSection.Value, ctxt): null)),
          this.PrepareTypeMatcher(xP.Body, ctxt)
        );
    }
    public virtual IMatcher PreparePlRangeBoundsClauseLowerUpperMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlRangeBoundsClauseLowerUpper)p;
        return Factory.CreateOraPlRangeBoundsClauseLowerUpperMatcher(
          this.PrepareTypeMatcher(xP.BoundsClauseLowerUpper, ctxt)
        );
    }
    public virtual IMatcher PreparePlRecordCallMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlRecordCall)p;
        return Factory.CreateOraPlRecordCallMatcher(
          this.PrepareTypeMatcher(xP.RecordCall, ctxt)
        );
    }
    /// <summary>
    /// ReliesOn is the only field, so a clause without it yields a matcher holding one empty
    /// option.
    /// </summary>
    public virtual IMatcher PreparePlResultCacheClauseMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlResultCacheClause)p;
        return Factory.CreateOraPlResultCacheClauseMatcher(
          this.PrepareOptionTypeMatcher(true, (xP.ReliesOn.HasValue ? this.PrepareTypeMatcher(xP.ReliesOn.Value, ctxt): null))
        );
    }
    /// <summary>
    /// DatasourceList is optional, so a relies-on node with no list is matched through an empty
    /// option rather than skipped.
    /// </summary>
    public virtual IMatcher PreparePlResultReliesOnMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlResultReliesOn)p;
        return Factory.CreateOraPlResultReliesOnMatcher(
          this.PrepareOptionTypeMatcher(true, (xP.DatasourceList.HasValue ? this.PrepareTypeMatcher(xP.DatasourceList.Value, ctxt): null))
        );
    }
    public virtual IMatcher PreparePlBulkCollectIntoClauseMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlBulkCollectIntoClause)p;
        return Factory.CreateOraPlBulkCollectIntoClauseMatcher(
          this.PrepareCompoundSequenceTypeMatcher(xP.Arguments, ctxt)
        );
    }
    /// <summary>
    /// Item holds one of two alternatives. Its Kind is passed as an int and also picks the value to
    /// prepare. Kind 1 prepares Value1, and any other Kind, such as 2, prepares Value2.
    /// </summary>
    public virtual IMatcher PreparePlBulkCollectionItemMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlBulkCollectionItem)p;
        return Factory.CreateOraPlBulkCollectionItemMatcher(
          this.PrepareChoiceTypeMatcher((int)xP.Item.Kind,
            (xP.Item.Kind == 1)
            ? this.PrepareTypeMatcher(xP.Item.Value1, ctxt)
            : this.PrepareTypeMatcher(xP.Item.Value2, ctxt))
        );
    }
    /// <summary>
    /// Keyword is a required atom and is prepared without an option wrapper, alongside the required
    /// returning-into clause.
    /// </summary>
    public virtual IMatcher PreparePlDynamicReturningClauseMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlDynamicReturningClause)p;
        return Factory.CreateOraPlDynamicReturningClauseMatcher(
          this.PrepareAtomValueMatcher(xP.Keyword, ctxt),
          this.PrepareTypeMatcher(xP.RetuningIntoClause, ctxt)
        );
    }
    public virtual IMatcher PreparePlReturnTypeAttributeMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlReturnTypeAttribute)p;
        return Factory.CreateOraPlReturnTypeAttributeMatcher(
          this.PrepareTypeMatcher(xP.Type, ctxt)
        );
    }
    /// <summary>
    /// IsAsKeyword is a required atom, so it is prepared directly and never wrapped in an option.
    /// </summary>
    public virtual IMatcher PreparePlRoutineBodyMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlRoutineBody)p;
        return Factory.CreateOraPlRoutineBodyMatcher(
          this.PrepareAtomValueMatcher(xP.IsAsKeyword, ctxt),
          this.PrepareTypeMatcher(xP.SourceBody, ctxt)
        );
    }
    public virtual IMatcher PreparePlSharingClauseMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlSharingClause)p;
        return Factory.CreateOraPlSharingClauseMatcher(
          this.PrepareAtomValueMatcher(xP.Keyword, ctxt)
        );
    }
    /// <summary>
    /// This has the same shape as the declare-section body method above: an optional DeclareSection
    /// and a required Body.
    /// </summary>
    public virtual IMatcher PreparePlSqlBlockMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlSqlBlock)p;
        return Factory.CreateOraPlSqlBlockMatcher(
          this.PrepareOptionTypeMatcher(true, (xP.DeclareSection.HasValue ? this.PrepareTypeMatcher(xP.DeclareSection.Value, ctxt): null)),
          this.PrepareTypeMatcher(xP.Body, ctxt)
        );
    }
    public virtual IMatcher PreparePlSqlFunctionDeclarationMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlSqlFunctionDeclaration)p;
        return Factory.CreateOraPlSqlFunctionDeclarationMatcher(
          this.PrepareTypeMatcher(xP.FunctionDeclaration, ctxt)
        );
    }
    /// <summary>
    /// MacroType is optional. Its contents are prepared by PrepareTypeMatcher, which leads to
    /// PrepareSqlMacroTypeMatcher below when the node is an OraSqlMacroType.
    /// </summary>
    public virtual IMatcher PreparePlSqlMacroClauseMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlSqlMacroClause)p;
        return Factory.CreateOraPlSqlMacroClauseMatcher(
          this.PrepareOptionTypeMatcher(true, (xP.MacroType.HasValue ? this.PrepareTypeMatcher(xP.MacroType.Value, ctxt): null))
        );
    }
    /// <summary>
    /// The cast still rejects a node of any other class, but the factory is called with no child
    /// matchers, so the node's fields play no part in what is built.
    /// </summary>
    public virtual IMatcher PreparePlSqlProcedureDeclarationMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlSqlProcedureDeclaration)p;
        return Factory.CreateOraPlSqlProcedureDeclarationMatcher(
        );
    }
    public virtual IMatcher PreparePlTypeAttributeAccessMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlTypeAttributeAccess)p;
        return Factory.CreateOraPlTypeAttributeAccessMatcher(
          this.PrepareTypeMatcher(xP.Name, ctxt),
          this.PrepareAtomValueMatcher(xP.Keyword, ctxt)
        );
    }
    /// <summary>
    /// The order of the arguments is In option, Out option, then the required Argument. In and Out
    /// are atoms and are tested separately.
    /// </summary>
    public virtual IMatcher PreparePlUsingClauseItemMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlUsingClauseItem)p;
        return Factory.CreateOraPlUsingClauseItemMatcher(
          this.PrepareOptionTypeMatcher(false, (xP.In.HasValue ? this.PrepareAtomValueMatcher(xP.In.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(false, (xP.Out.HasValue ? this.PrepareAtomValueMatcher(xP.Out.Value, ctxt): null)),
          this.PrepareTypeMatcher(xP.Argument, ctxt)
        );
    }
    /// <summary>
    /// VariablesNames is required. DataType, NotNull and AssignExpression are each optional and
    /// wrapped separately, so the method accepts any mix of them being present.
    /// </summary>
    public virtual IMatcher PreparePlVariableDeclarationMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlVariableDeclaration)p;
        return Factory.CreateOraPlVariableDeclarationMatcher(
          this.PrepareTypeMatcher(xP.VariablesNames, ctxt),
          this.PrepareOptionTypeMatcher(true, (xP.DataType.HasValue ? this.PrepareTypeMatcher(xP.DataType.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(true, (xP.NotNull.HasValue ? this.PrepareTypeMatcher(xP.NotNull.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(true, (xP.AssignExpression.HasValue ? this.PrepareTypeMatcher(xP.AssignExpression.Value, ctxt): null))
        );
    }
    /// <summary>
    /// Type and NamedAnnotation are optional atoms, and ScalarTable is a required atom prepared
    /// without an option wrapper.
    /// </summary>
    public virtual IMatcher PrepareSqlMacroTypeMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraSqlMacroType)p;
        return Factory.CreateOraSqlMacroTypeMatcher(
          this.PrepareOptionTypeMatcher(false, (xP.Type.HasValue ? this.PrepareAtomValueMatcher(xP.Type.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(false, (xP.NamedAnnotation.HasValue ? this.PrepareAtomValueMatcher(xP.NamedAnnotation.Value, ctxt): null)),
          this.PrepareAtomValueMatcher(xP.ScalarTable, ctxt)
        );
    }
    public virtual IMatcher PreparePlCursorIterationControlMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlCursorIterationControl)p;
        return Factory.CreateOraPlCursorIterationControlMatcher(
          this.PrepareTypeMatcher(xP.Value, ctxt)
        );
    }
    /// <summary>
    /// Keyword is an atom option (flag false) and ConstrainedType is a node option (flag true).
    /// PlsIdentifier is always prepared first.
    /// </summary>
    public virtual IMatcher PreparePlIterandDeclaratorMatcher(ICompound p, IPrepareContext ctxt)
    {      
        var xP = (OraPlIterandDeclarator)p;
        return Factory.CreateOraPlIterandDeclaratorMatcher(
          this.PrepareTypeMatcher(xP.PlsIdentifier, ctxt),
          this.PrepareOptionTypeMatcher(false, (xP.Keyword.HasValue ? this.PrepareAtomValueMatcher(xP.Keyword.Value, ctxt): null)),
          this.PrepareOptionTypeMatcher(true, (xP.ConstrainedType.HasValue ? this.PrepareTypeMatcher(xP.ConstrainedType.Value, ctxt): null))
        );
    }
	/// <summary>
	/// Values is passed to PrepareAtomValueMatcher, while Value is passed to PrepareTypeMatcher.
	/// The two fields are prepared in different ways despite their similar names.
	/// </summary>
	public virtual IMatcher PreparePlIterationOfControlMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlIterationOfControl)p;
		return Factory.CreateOraPlIterationOfControlMatcher(
		  this.PrepareAtomValueMatcher(xP.Values, ctxt),
		  this.PrepareTypeMatcher(xP.Value, ctxt)
		);
	}
	public virtual IMatcher PreparePlIterationOfControlExprMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlIterationOfControlExpr)p;
		return Factory.CreateOraPlIterationOfControlExprMatcher(
		  this.PrepareTypeMatcher(xP.Expr, ctxt)
		);
	}
	/// <summary>
	/// The parenthesized form wraps a single Value, prepared like the unwrapped forms. Only the
	/// factory method records the parentheses.
	/// </summary>
	public virtual IMatcher PreparePlIterationOfControlParenthesizeMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlIterationOfControlParenthesize)p;
		return Factory.CreateOraPlIterationOfControlParenthesizeMatcher(
		  this.PrepareTypeMatcher(xP.Value, ctxt)
		);
	}
	/// <summary>
	/// The three iteration-value methods that follow each prepare one required child: dynamic SQL,
	/// an expression or a SQL statement.
	/// </summary>
	public virtual IMatcher PreparePlIterationValueDynamicSqlMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlIterationValueDynamicSql)p;
		return Factory.CreateOraPlIterationValueDynamicSqlMatcher(
		  this.PrepareTypeMatcher(xP.DynamicSql, ctxt)
		);
	}
	public virtual IMatcher PreparePlIterationValueExprMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlIterationValueExpr)p;
		return Factory.CreateOraPlIterationValueExprMatcher(
		  this.PrepareTypeMatcher(xP.Expr, ctxt)
		);
	}
	public virtual IMatcher PreparePlIterationValueStatMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlIterationValueStat)p;
		return Factory.CreateOraPlIterationValueStatMatcher(
		  this.PrepareTypeMatcher(xP.SqlStatement, ctxt)
		);
	}
	/// <summary>
	/// Comma and IterandDecl2 are tested separately, so this method accepts either one without the
	/// other. IterationCtlSeq is always prepared as a sequence.
	/// </summary>
	public virtual IMatcher PreparePlIteratorMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlIterator)p;
		// The argument order is the first declarator, the comma option, the second declarator
		// option, then the control sequence. The factory relies on this position for each child.
		return Factory.CreateOraPlIteratorMatcher(
		  this.PrepareTypeMatcher(xP.IterandDecl, ctxt),
		  this.PrepareOptionTypeMatcher(false, (xP.Comma.HasValue ? this.PrepareAtomValueMatcher(xP.Comma.Value, ctxt): null)),
		  this.PrepareOptionTypeMatcher(true, (xP.IterandDecl2.HasValue ? this.PrepareTypeMatcher(xP.IterandDecl2.Value, ctxt): null)),
		  this.PrepareCompoundSequenceTypeMatcher(xP.IterationCtlSeq, ctxt)
		);
	}
	/// <summary>
	/// The When and While forms have identical fields. Distinct factory methods are the only thing
	/// that keeps them as different kinds.
	/// </summary>
	public virtual IMatcher PreparePlPredClauseSeqWhenMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlPredClauseSeqWhen)p;
		return Factory.CreateOraPlPredClauseSeqWhenMatcher(
		  this.PrepareTypeMatcher(xP.BooleanExpr, ctxt)
		);
	}
	/// <summary>
	/// BooleanExpr is required, so a While clause always carries one prepared expression matcher.
	/// </summary>
	public virtual IMatcher PreparePlPredClauseSeqWhileMatcher(ICompound p, IPrepareContext ctxt)
	{      
		var xP = (OraPlPredClauseSeqWhile)p;
		return Factory.CreateOraPlPredClauseSeqWhileMatcher(
		  this.PrepareTypeMatcher(xP.BooleanExpr, ctxt)
		);
	}
}
