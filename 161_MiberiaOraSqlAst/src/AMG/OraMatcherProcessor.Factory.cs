/*
 * Builds a matcher for each of several compound syntax-tree node types, one virtual method per
 * type. Each method casts the incoming ICompound to its concrete node class and prepares one child
 * matcher per property. It then passes those matchers by name to the matching
 * Factory.Create...Matcher call and returns that result unchanged. Required compound children go
 * through PrepareTypeMatcher, tokens through PrepareAtomValueMatcher and lists through
 * PrepareCompoundSequenceTypeMatcher. Optional children are wrapped by PrepareOptionTypeMatcher
 * and two-way choices by PrepareChoiceTypeMatcher. The same ctxt is handed to every child
 * preparation, and since the methods are virtual a subclass can change how any single node type is
 * matched.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
	/// <summary>
	/// Match processor for all node types that are not leafs, helping the creation of the smart matching strategy 
	/// IMatcher of the node, and adding it as child matcher to its parent.
	/// </summary>
	public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		/// <summary>
		/// Optional properties follow one rule here and throughout this class. When HasValue is
		/// false, no child matcher is prepared and null is passed to PrepareOptionTypeMatcher. Its
		/// first argument is true for compound children and false for token atoms such as Lpar and
		/// Rpar. CollectionName and Keyword have no HasValue check, so they are always prepared.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCollectionMethodNoParamMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			// The explicit cast throws InvalidCastException if xP is not an
			// OraPlCollectionMethodNoParam, so this method must only be reached for that node
			// type. C# evaluates named arguments in the order they are written, so the child
			// matchers are prepared against the shared ctxt in this order, not in the factory's
			// parameter order.
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCollectionMethodNoParam)xP;return Factory.CreateOraPlCollectionMethodNoParamMatcher(
				CollectionVariablePropMatcher: PrepareOptionTypeMatcher(true, uAlias.CollectionVariable.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CollectionVariable.Value, ctxt) : null),
				IndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.Index.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Index.Value, ctxt) : null),
				CollectionNamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CollectionName, ctxt),
				OuterElementIndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.OuterElementIndex.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.OuterElementIndex.Value, ctxt) : null),
				ElementIndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.ElementIndex.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ElementIndex.Value, ctxt) : null),
				KeywordPropMatcher: PrepareAtomValueMatcher(uAlias.Keyword, ctxt),
				LparPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Lpar.HasValue ? PrepareAtomValueMatcher(uAlias.Lpar.Value, ctxt) : null),
				RparPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Rpar.HasValue ? PrepareAtomValueMatcher(uAlias.Rpar.Value, ctxt) : null));
		}
		/// <summary>
		/// This has the same layout as the no-parameter variant, minus the parenthesis tokens and
		/// plus ArgumentList. ArgumentList may be absent here, and then null takes its place in the
		/// PrepareOptionTypeMatcher call.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCollectionMethodOptionalParamMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			// The cast ties this method to OraPlCollectionMethodOptionalParam nodes; any other
			// node type makes it throw before any child is prepared.
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCollectionMethodOptionalParam)xP;return Factory.CreateOraPlCollectionMethodOptionalParamMatcher(
				CollectionVariablePropMatcher: PrepareOptionTypeMatcher(true, uAlias.CollectionVariable.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CollectionVariable.Value, ctxt) : null),
				IndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.Index.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Index.Value, ctxt) : null),
				CollectionNamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CollectionName, ctxt),
				OuterElementIndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.OuterElementIndex.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.OuterElementIndex.Value, ctxt) : null),
				ElementIndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.ElementIndex.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ElementIndex.Value, ctxt) : null),
				KeywordPropMatcher: PrepareAtomValueMatcher(uAlias.Keyword, ctxt),
				ArgumentListPropMatcher: PrepareOptionTypeMatcher(true, uAlias.ArgumentList.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ArgumentList.Value, ctxt) : null));
		}
		/// <summary>
		/// This differs from the optional-parameter variant only in ArgumentList. The node always
		/// carries one, so it is prepared with PrepareTypeMatcher directly and is not wrapped as an
		/// option.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCollectionMethodParamMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCollectionMethodParam)xP;return Factory.CreateOraPlCollectionMethodParamMatcher(
				CollectionVariablePropMatcher: PrepareOptionTypeMatcher(true, uAlias.CollectionVariable.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CollectionVariable.Value, ctxt) : null),
				IndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.Index.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Index.Value, ctxt) : null),
				CollectionNamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CollectionName, ctxt),
				OuterElementIndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.OuterElementIndex.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.OuterElementIndex.Value, ctxt) : null),
				ElementIndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.ElementIndex.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ElementIndex.Value, ctxt) : null),
				KeywordPropMatcher: PrepareAtomValueMatcher(uAlias.Keyword, ctxt),
				ArgumentListPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ArgumentList, ctxt));
		}
		/// <summary>
		/// All three properties are required compounds, so each gets exactly one PrepareTypeMatcher
		/// call. ExpressionDefault is not checked with HasValue and is not wrapped as an option.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlConstantDeclarationMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlConstantDeclaration)xP;return Factory.CreateOraPlConstantDeclarationMatcher(
				ConstantNamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ConstantName, ctxt),
				DataTypePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.DataType, ctxt),
				ExpressionDefaultPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ExpressionDefault, ctxt));
		}
		/// <summary>
		/// Choice handling, reused below: Kind is passed through unchanged, and only the branch it
		/// selects is prepared. Kind 1 picks Value1, and every other value, for example 2, picks
		/// Value2. The branch not selected is never read or prepared.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlConstraintMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlConstraint)xP;return Factory.CreateOraPlConstraintMatcher(
				ConstraintChoicePropMatcher: PrepareChoiceTypeMatcher(uAlias.ConstraintChoice.Kind, uAlias.ConstraintChoice.Kind == 1 ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ConstraintChoice.Value1, ctxt) : PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ConstraintChoice.Value2, ctxt)));
		}
		/// <summary>
		/// This is built like PreparePlConstraintMatcher, over the ContraintOrCharacterSet choice,
		/// and both of its branches are prepared as compounds.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlConstraintOrCharacterSetMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlConstraintOrCharacterSet)xP;return Factory.CreateOraPlConstraintOrCharacterSetMatcher(
				ContraintOrCharacterSetPropMatcher: PrepareChoiceTypeMatcher(uAlias.ContraintOrCharacterSet.Kind, uAlias.ContraintOrCharacterSet.Kind == 1 ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ContraintOrCharacterSet.Value1, ctxt) : PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ContraintOrCharacterSet.Value2, ctxt)));
		}
		/// <summary>
		/// Unlike the cursor definition below, ReturnType is required here and no select query is
		/// matched. Both children go straight to PrepareTypeMatcher.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCursorDeclarationMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCursorDeclaration)xP;return Factory.CreateOraPlCursorDeclarationMatcher(
				CursorNameParametersPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorNameParameters, ctxt),
				ReturnTypePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ReturnType, ctxt));
		}
		/// <summary>
		/// ReturnType is optional for a definition, while SelectQuery is required. With no
		/// ReturnType, null is passed to PrepareOptionTypeMatcher, and only the name-parameters and
		/// query children are actually prepared.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCursorDefinitionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCursorDefinition)xP;return Factory.CreateOraPlCursorDefinitionMatcher(
				CursorNameParametersPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorNameParameters, ctxt),
				ReturnTypePropMatcher: PrepareOptionTypeMatcher(true, uAlias.ReturnType.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ReturnType.Value, ctxt) : null),
				SelectQueryPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.SelectQuery, ctxt));
		}
		/// <summary>
		/// There are three children: a required cursor name, a two-way CursorOrSelect choice, and
		/// the required Loop. In the choice, Kind 1 prepares Value1 and any other Kind prepares
		/// Value2, both as compounds.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCursorForLoopMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCursorForLoop)xP;return Factory.CreateOraPlCursorForLoopMatcher(
				CursorNamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorName, ctxt),
				CursorOrSelectPropMatcher: PrepareChoiceTypeMatcher(uAlias.CursorOrSelect.Kind, uAlias.CursorOrSelect.Kind == 1 ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorOrSelect.Value1, ctxt) : PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorOrSelect.Value2, ctxt)),
				LoopPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Loop, ctxt));
		}
		/// <summary>
		/// CursorParameters is optional. When it is absent, only the CursorName matcher is
		/// prepared, and the option wrapper receives null.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCursorNameParametersMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCursorNameParameters)xP;return Factory.CreateOraPlCursorNameParametersMatcher(
				CursorNamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorName, ctxt),
				CursorParametersPropMatcher: PrepareOptionTypeMatcher(true, uAlias.CursorParameters.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorParameters.Value, ctxt) : null));
		}
		/// <summary>
		/// The whole parameter list is one sequence property. It is cast to ISequence of ICompound
		/// and handed to PrepareCompoundSequenceTypeMatcher as a single unit; no element is visited
		/// here.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCursorParameterSeqMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCursorParameterSeq)xP;return Factory.CreateOraPlCursorParameterSeqMatcher(
				CursorParametersPropMatcher: PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)uAlias.CursorParameters, ctxt));
		}
		/// <summary>
		/// This node has a single required compound child, ReturnType.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCursorReturnMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCursorReturn)xP;return Factory.CreateOraPlCursorReturnMatcher(
				ReturnTypePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ReturnType, ctxt));
		}
		/// <summary>
		/// All three property kinds appear here: a required Name, an optional ParameterList, and a
		/// NestedCall sequence. The sequence is passed to PrepareCompoundSequenceTypeMatcher
		/// without any check on its length, so an empty sequence still gets that call.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlDbmsSqlParseCallMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlDbmsSqlParseCall)xP;return Factory.CreateOraPlDbmsSqlParseCallMatcher(
				NamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Name, ctxt),
				ParameterListPropMatcher: PrepareOptionTypeMatcher(true, uAlias.ParameterList.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ParameterList.Value, ctxt) : null),
				NestedCallPropMatcher: PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)uAlias.NestedCall, ctxt));
		}
		/// <summary>
		/// Every child here except Expression is a token. Not and Null are optional atoms wrapped
		/// with false. AssingOrDefault is a choice whose two branches are both atoms, so whichever
		/// one Kind selects is cast to Atom and goes through PrepareAtomValueMatcher.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlDefaultExprAssignMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			// Here the atom values are cast explicitly to Atom before preparation, unlike the
			// other atom properties in this class, which are passed without a cast.
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlDefaultExprAssign)xP;return Factory.CreateOraPlDefaultExprAssignMatcher(
				NotPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Not.HasValue ? PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)uAlias.Not.Value, ctxt) : null),
				NullPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Null.HasValue ? PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)uAlias.Null.Value, ctxt) : null),
				AssingOrDefaultPropMatcher: PrepareChoiceTypeMatcher(uAlias.AssingOrDefault.Kind, uAlias.AssingOrDefault.Kind == 1 ? PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)uAlias.AssingOrDefault.Value1, ctxt) : PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)uAlias.AssingOrDefault.Value2, ctxt)),
				ExpressionPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Expression, ctxt));
		}
		/// <summary>
		/// This node has a single required compound child, ExceptionName.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlExceptionDeclarationMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlExceptionDeclaration)xP;return Factory.CreateOraPlExceptionDeclarationMatcher(
				ExceptionNamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ExceptionName, ctxt));
		}
		/// <summary>
		/// This node has a single required compound child, SuperType.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareGeneralizedInvocationTargetMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraGeneralizedInvocationTarget)xP;return Factory.CreateOraGeneralizedInvocationTargetMatcher(
				SuperTypePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.SuperType, ctxt));
		}
		/// <summary>
		/// Both CollectionExpr and Index are required here. This differs from the collection-method
		/// nodes above, where Index is optional and wrapped.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCollectionExistsMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCollectionExists)xP;return Factory.CreateOraPlCollectionExistsMatcher(
				CollectionExprPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CollectionExpr, ctxt),
				IndexPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Index, ctxt));
		}
		/// <summary>
		/// Keyword is required, while Lpar, Index and Rpar are each optional and checked
		/// independently. A node with Index but no parentheses, or the reverse, still gets one
		/// PrepareOptionTypeMatcher call per property, with null for each missing one.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlCollectionNumericSubExprMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlCollectionNumericSubExpr)xP;return Factory.CreateOraPlCollectionNumericSubExprMatcher(
				CollectionExprPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CollectionExpr, ctxt),
				KeywordPropMatcher: PrepareAtomValueMatcher(uAlias.Keyword, ctxt),
				LparPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Lpar.HasValue ? PrepareAtomValueMatcher(uAlias.Lpar.Value, ctxt) : null),
				IndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.Index.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Index.Value, ctxt) : null),
				RparPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Rpar.HasValue ? PrepareAtomValueMatcher(uAlias.Rpar.Value, ctxt) : null));
		}
		/// <summary>
		/// This node is made only of tokens. Keyword is required, and Lpar, Literal and Rpar are
		/// optional atoms, each wrapped with false.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlConditionalPredicateMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlConditionalPredicate)xP;return Factory.CreateOraPlConditionalPredicateMatcher(
				KeywordPropMatcher: PrepareAtomValueMatcher(uAlias.Keyword, ctxt),
				LparPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Lpar.HasValue ? PrepareAtomValueMatcher(uAlias.Lpar.Value, ctxt) : null),
				LiteralPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Literal.HasValue ? PrepareAtomValueMatcher(uAlias.Literal.Value, ctxt) : null),
				RparPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Rpar.HasValue ? PrepareAtomValueMatcher(uAlias.Rpar.Value, ctxt) : null));
		}
		/// <summary>
		/// There are two required operand children, prepared first and then second, in argument
		/// order.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlExponentExprMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlExponentExpr)xP;return Factory.CreateOraPlExponentExprMatcher(
				FirstExprPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.FirstExpr, ctxt),
				SecondExprPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.SecondExpr, ctxt));
		}
		/// <summary>
		/// This pairs the cursor child with its Keyword token. The numeric variant below has no
		/// Keyword property and matches only the cursor.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlNamedCursorPercentBooleanMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlNamedCursorPercentBoolean)xP;return Factory.CreateOraPlNamedCursorPercentBooleanMatcher(
				NamedCursorPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.NamedCursor, ctxt),
				KeywordPropMatcher: PrepareAtomValueMatcher(uAlias.Keyword, ctxt));
		}
		/// <summary>
		/// This node has a single required compound child, NamedCursor, and no token matcher.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlNamedCursorPercentNumericMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlNamedCursorPercentNumeric)xP;return Factory.CreateOraPlNamedCursorPercentNumericMatcher(
				NamedCursorPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.NamedCursor, ctxt));
		}
		/// <summary>
		/// This node has a single required compound child, PlaceHolder.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlPlaceHolderExprMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlPlaceHolderExpr)xP;return Factory.CreateOraPlPlaceHolderExprMatcher(
				PlaceHolderPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.PlaceHolder, ctxt));
		}
		/// <summary>
		/// There are no compound children; the resulting matcher is built from the Keyword atom
		/// alone.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlSqlPercentBooleanMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlSqlPercentBoolean)xP;return Factory.CreateOraPlSqlPercentBooleanMatcher(
				KeywordPropMatcher: PrepareAtomValueMatcher(uAlias.Keyword, ctxt));
		}
		/// <summary>
		/// Keyword plus optional Lpar, Index and Rpar give the same layout as the numeric
		/// sub-expression matcher above, without its CollectionExpr.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlSqlPercentNumericMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlSqlPercentNumeric)xP;return Factory.CreateOraPlSqlPercentNumericMatcher(
				KeywordPropMatcher: PrepareAtomValueMatcher(uAlias.Keyword, ctxt),
				LparPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Lpar.HasValue ? PrepareAtomValueMatcher(uAlias.Lpar.Value, ctxt) : null),
				IndexPropMatcher: PrepareOptionTypeMatcher(true, uAlias.Index.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Index.Value, ctxt) : null),
				RparPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Rpar.HasValue ? PrepareAtomValueMatcher(uAlias.Rpar.Value, ctxt) : null));
		}
		/// <summary>
		/// This node has a single required compound child, Expr.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlExpressionTargetMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlExpressionTarget)xP;return Factory.CreateOraPlExpressionTargetMatcher(
				ExprPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Expr, ctxt));
		}
		/// <summary>
		/// Index, BoundsClause and DmlStatement are required compounds. Save and Exceptions are
		/// optional tokens wrapped with false. PrepareOptionTypeMatcher is called for both even
		/// when the statement has neither, receiving null each time.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlForAllStatementMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlForAllStatement)xP;return Factory.CreateOraPlForAllStatementMatcher(
				IndexPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Index, ctxt),
				BoundsClausePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.BoundsClause, ctxt),
				SavePropMatcher: PrepareOptionTypeMatcher(false, uAlias.Save.HasValue ? PrepareAtomValueMatcher(uAlias.Save.Value, ctxt) : null),
				ExceptionsPropMatcher: PrepareOptionTypeMatcher(false, uAlias.Exceptions.HasValue ? PrepareAtomValueMatcher(uAlias.Exceptions.Value, ctxt) : null),
				DmlStatementPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.DmlStatement, ctxt));
		}
		/// <summary>
		/// There are two required compound children, Iterator and BasicLoop, prepared in that
		/// order.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlForLoopStatementMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlForLoopStatement)xP;return Factory.CreateOraPlForLoopStatementMatcher(
				IteratorPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Iterator, ctxt),
				BasicLoopPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.BasicLoop, ctxt));
		}
		/// <summary>
		/// Properties is a sequence and RoutineBody is optional. A declaration without a body
		/// passes null to PrepareOptionTypeMatcher for it, while the Properties sequence is always
		/// prepared.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlFunctionDeclarationMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlFunctionDeclaration)xP;return Factory.CreateOraPlFunctionDeclarationMatcher(
				HeadingPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Heading, ctxt),
				PropertiesPropMatcher: PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)uAlias.Properties, ctxt),
				RoutineBodyPropMatcher: PrepareOptionTypeMatcher(true, uAlias.RoutineBody.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.RoutineBody.Value, ctxt) : null));
		}
		/// <summary>
		/// This is prepared exactly as PreparePlFunctionDeclarationMatcher is, differing only in
		/// the node type cast and the factory method called. A change to this child layout applies
		/// to both methods.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlFunctionDefinitionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlFunctionDefinition)xP;return Factory.CreateOraPlFunctionDefinitionMatcher(
				HeadingPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Heading, ctxt),
				PropertiesPropMatcher: PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)uAlias.Properties, ctxt),
				RoutineBodyPropMatcher: PrepareOptionTypeMatcher(true, uAlias.RoutineBody.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.RoutineBody.Value, ctxt) : null));
		}
		/// <summary>
		/// The choice branches have different kinds. Kind 1 treats Value1 as a token and casts it
		/// to Atom, while any other Kind treats Value2 as a compound. Swapping the branches would
		/// send each value to the wrong preparer and fail its cast.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlFunctionDescriptionItemMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlFunctionDescriptionItem)xP;return Factory.CreateOraPlFunctionDescriptionItemMatcher(
				KeywordOrResultClausePropMatcher: PrepareChoiceTypeMatcher(uAlias.KeywordOrResultClause.Kind, uAlias.KeywordOrResultClause.Kind == 1 ? PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)uAlias.KeywordOrResultClause.Value1, ctxt) : PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.KeywordOrResultClause.Value2, ctxt)));
		}
		/// <summary>
		/// ProcedureOrFunction is a required atom, Name and ReturnClause are required compounds,
		/// and ParametersList is optional. Children are prepared in that written order.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlFunctionHeadingMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlFunctionHeading)xP;return Factory.CreateOraPlFunctionHeadingMatcher(
				ProcedureOrFunctionPropMatcher: PrepareAtomValueMatcher(uAlias.ProcedureOrFunction, ctxt),
				NamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.Name, ctxt),
				ParametersListPropMatcher: PrepareOptionTypeMatcher(true, uAlias.ParametersList.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ParametersList.Value, ctxt) : null),
				ReturnClausePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ReturnClause, ctxt));
		}
		/// <summary>
		/// Statement is a sequence prepared as one unit, and ExceptionHandlerClause is optional,
		/// with null passed when it is absent.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlInitializeSectionMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlInitializeSection)xP;return Factory.CreateOraPlInitializeSectionMatcher(
				StatementPropMatcher: PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)uAlias.Statement, ctxt),
				ExceptionHandlerClausePropMatcher: PrepareOptionTypeMatcher(true, uAlias.ExceptionHandlerClause.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ExceptionHandlerClause.Value, ctxt) : null));
		}
		/// <summary>
		/// CursorName is required and ArgumentList is optional, the same pattern as the cursor
		/// name-parameters matcher above.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlNameParametersMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlNameParameters)xP;return Factory.CreateOraPlNameParametersMatcher(
				CursorNamePropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorName, ctxt),
				ArgumentListPropMatcher: PrepareOptionTypeMatcher(true, uAlias.ArgumentList.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ArgumentList.Value, ctxt) : null));
		}
		/// <summary>
		/// This node has a single NestedCall child prepared as a compound. The DbmsSqlParseCall
		/// matcher above prepares a property of the same name as a sequence instead.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlNestedCallMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlNestedCall)xP;return Factory.CreateOraPlNestedCallMatcher(
				NestedCallPropMatcher: PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.NestedCall, ctxt));
		}
		/// <summary>
		/// Two independent choices are prepared, each taking Value1 on Kind 1 and Value2 on any
		/// other Kind. For example, with CursorVariable.Kind 1 and ForValue.Kind 2, only
		/// CursorVariable.Value1 and ForValue.Value2 are read. UsingClause is optional.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePlOpenForStatementMatcher(global::Zenletia.Common.AST.ICompound xP, global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var uAlias = (global::Miberia.Ora.Sql.Ast.OraPlOpenForStatement)xP;return Factory.CreateOraPlOpenForStatementMatcher(
				CursorVariablePropMatcher: PrepareChoiceTypeMatcher(uAlias.CursorVariable.Kind, uAlias.CursorVariable.Kind == 1 ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorVariable.Value1, ctxt) : PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.CursorVariable.Value2, ctxt)),
				ForValuePropMatcher: PrepareChoiceTypeMatcher(uAlias.ForValue.Kind, uAlias.ForValue.Kind == 1 ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ForValue.Value1, ctxt) : PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.ForValue.Value2, ctxt)),
				UsingClausePropMatcher: PrepareOptionTypeMatcher(true, uAlias.UsingClause.HasValue ? PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)uAlias.UsingClause.Value, ctxt) : null));
		}
	}
}
