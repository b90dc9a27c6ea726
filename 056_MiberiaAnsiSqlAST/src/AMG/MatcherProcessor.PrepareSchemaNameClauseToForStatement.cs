/*
 * Turns parsed SQL syntax nodes into matchers, with one Prepare...Matcher method per node type,
 * each taking the node as an ICompound plus a prepare context. Each method casts the node to its
 * concrete type and builds a matcher for each child. It does so by calling back into
 * PrepareTypeMatcher, PrepareAtomValueMatcher or PrepareCompoundSequenceTypeMatcher with the same
 * context, then passes the results in field order to the matching Factory.Create...Matcher call.
 * An absent optional child becomes null before PrepareOptionTypeMatcher wraps it, and a two-way
 * choice is resolved by its Kind before PrepareChoiceTypeMatcher wraps it. Every method is
 * virtual, so a subclass can replace the matcher for one node type and leave the others unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// An absent SchemaName yields a null inner matcher, which still goes through
        /// PrepareOptionTypeMatcher. In this file the flag is true wherever the optional child was
        /// built by PrepareTypeMatcher and false wherever it came from PrepareAtomValueMatcher, so
        /// a new optional field should follow the same pairing.
        /// </summary>
        public virtual IMatcher PrepareSchemaNameClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The explicit cast throws InvalidCastException when xP is not an SqlSchemaNameClause,
            // so the caller must route each node to the method for its own type. The same holds
            // for the cast that opens every method here.
            var node = (SqlSchemaNameClause)xP;
            var schemaName = node.SchemaName.HasValue ? PrepareTypeMatcher((ICompound)node.SchemaName.Value, ctxt) : null;
            return Factory.CreateSqlSchemaNameClauseMatcher(PrepareOptionTypeMatcher(true, schemaName));
        }

        public virtual IMatcher PrepareSchemaPathCharacterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSchemaPathCharacter)xP;
            // Path is required and prepared unconditionally, while Character is optional. For
            // example, a node with Character absent produces
            // CreateSqlSchemaPathCharacterMatcher(pathMatcher, PrepareOptionTypeMatcher(true,
            // null)).
            var path = PrepareTypeMatcher((ICompound)node.Path, ctxt);
            var character = node.Character.HasValue ? PrepareTypeMatcher((ICompound)node.Character.Value, ctxt) : null;
            return Factory.CreateSqlSchemaPathCharacterMatcher(path, PrepareOptionTypeMatcher(true, character));
        }

        public virtual IMatcher PrepareSchemaPathSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSchemaPathSpecification)xP;
            // The whole sequence is cast to ISequence<ICompound> and handed to
            // PrepareCompoundSequenceTypeMatcher, so the per-element matchers come from that
            // helper rather than from a loop here.
            return Factory.CreateSqlSchemaPathSpecificationMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.SchemaSequence, ctxt));
        }

        public virtual IMatcher PrepareSearchClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSearchClause)xP;
            // Both children are required. Their matchers are passed positionally, so the argument
            // order given to the factory must match the order it expects.
            var order = PrepareTypeMatcher((ICompound)node.RecursiveSearchOrder, ctxt);
            var column = PrepareTypeMatcher((ICompound)node.SequenceColumn, ctxt);
            return Factory.CreateSqlSearchClauseMatcher(order, column);
        }

        public virtual IMatcher PrepareSearchConditionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSearchCondition)xP;
            // Only one required child is passed through unchanged; the data type, sequence
            // generator and set function methods that follow have the same one-child shape.
            return Factory.CreateSqlSearchConditionMatcher(PrepareTypeMatcher((ICompound)node.BooleanValueExpression, ctxt));
        }

        public virtual IMatcher PrepareSequenceGeneratorDataTypeOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSequenceGeneratorDataTypeOption)xP;
            return Factory.CreateSqlSequenceGeneratorDataTypeOptionMatcher(PrepareTypeMatcher((ICompound)node.DataType, ctxt));
        }

        public virtual IMatcher PrepareSetBasicSequenceGeneratorOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSetBasicSequenceGeneratorOption)xP;
            return Factory.CreateSqlSetBasicSequenceGeneratorOptionMatcher(PrepareTypeMatcher((ICompound)node.SequenceGenerator, ctxt));
        }

        public virtual IMatcher PrepareSetFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSetFunction)xP;
            return Factory.CreateSqlSetFunctionMatcher(PrepareTypeMatcher((ICompound)node.ArgList, ctxt));
        }

        public virtual IMatcher PrepareSetIdentityColumnGenerationClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSetIdentityColumnGenerationClause)xP;
            var choice = node.AlwaysOrDefault;
            // Kind is compared as an int: 1 reads Value1 as an Atom, and any other value reads
            // Value2 as an ICompound. The same Kind number is passed to PrepareChoiceTypeMatcher
            // alongside the chosen matcher. For example, Kind 2 gives PrepareChoiceTypeMatcher(2,
            // PrepareTypeMatcher(Value2)).
            var chosen = (int)choice.Kind == 1
                ? PrepareAtomValueMatcher((Atom)choice.Value1, ctxt)
                : PrepareTypeMatcher((ICompound)choice.Value2, ctxt);
            return Factory.CreateSqlSetIdentityColumnGenerationClauseMatcher(PrepareChoiceTypeMatcher((int)choice.Kind, chosen));
        }

        public virtual IMatcher PrepareSetOperationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSetOperation)xP;
            var left = PrepareTypeMatcher((ICompound)node.Left, ctxt);
            var parts = PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Parts, ctxt);
            // OrderBy, ResultOffset and FetchFirstClause are tested independently, so any
            // combination of them may be null. Left and Parts are required and prepared first.
            var orderBy = node.OrderBy.HasValue ? PrepareTypeMatcher((ICompound)node.OrderBy.Value, ctxt) : null;
            var resultOffset = node.ResultOffset.HasValue ? PrepareTypeMatcher((ICompound)node.ResultOffset.Value, ctxt) : null;
            var fetchFirst = node.FetchFirstClause.HasValue ? PrepareTypeMatcher((ICompound)node.FetchFirstClause.Value, ctxt) : null;
            return Factory.CreateSqlSetOperationMatcher(
                left,
                parts,
                PrepareOptionTypeMatcher(true, orderBy),
                PrepareOptionTypeMatcher(true, resultOffset),
                PrepareOptionTypeMatcher(true, fetchFirst));
        }

        public virtual IMatcher PrepareSetOperationPartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSetOperationPart)xP;
            // Operator is prepared before Query, and that same order is used for the factory
            // arguments.
            var op = PrepareTypeMatcher((ICompound)node.Operator, ctxt);
            var query = PrepareTypeMatcher((ICompound)node.Query, ctxt);
            return Factory.CreateSqlSetOperationPartMatcher(op, query);
        }

        public virtual IMatcher PrepareSimpleValueSpecificationHostParameterNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSimpleValueSpecificationHostParameterName)xP;
            return Factory.CreateSqlSimpleValueSpecificationHostParameterNameMatcher(PrepareTypeMatcher((ICompound)node.HostParameterName, ctxt));
        }

        public virtual IMatcher PrepareSimpleValueSpecificationKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Nodes of this kind carry no children. The discarded cast serves only as a type check
            // that throws on a mismatch, and the factory takes no arguments. The same pattern
            // recurs for the unbounded, unique, ordinality, overlap, ties and no-default nodes
            // below.
            _ = (SqlSimpleValueSpecificationKeyword)xP;
            return Factory.CreateSqlSimpleValueSpecificationKeywordMatcher();
        }

        public virtual IMatcher PrepareSimpleValueSpecificationLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSimpleValueSpecificationLiteral)xP;
            return Factory.CreateSqlSimpleValueSpecificationLiteralMatcher(PrepareTypeMatcher((ICompound)node.Literal, ctxt));
        }

        public virtual IMatcher PrepareSimpleValueSpecificationNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSimpleValueSpecificationName)xP;
            return Factory.CreateSqlSimpleValueSpecificationNameMatcher(PrepareTypeMatcher((ICompound)node.ParameterReference, ctxt));
        }

        public virtual IMatcher PrepareSingleDateTimeFieldMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSingleDateTimeField)xP;
            // The keyword is an atom, so its option flag is false, while the precision is a
            // compound with flag true. For example, Keyword present and IntervalPrecision absent
            // give PrepareOptionTypeMatcher(false, keywordMatcher) and
            // PrepareOptionTypeMatcher(true, null).
            var keyword = node.Keyword.HasValue ? PrepareAtomValueMatcher((Atom)node.Keyword.Value, ctxt) : null;
            var precision = node.IntervalPrecision.HasValue ? PrepareTypeMatcher((ICompound)node.IntervalPrecision.Value, ctxt) : null;
            return Factory.CreateSqlSingleDateTimeFieldMatcher(PrepareOptionTypeMatcher(false, keyword), PrepareOptionTypeMatcher(true, precision));
        }

        public virtual IMatcher PrepareSpecificNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlSpecificName)xP;
            return Factory.CreateSqlSpecificNameMatcher(PrepareTypeMatcher((ICompound)node.SpecificName, ctxt));
        }

        public virtual IMatcher PrepareStatementNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlStatementName)xP;
            var choice = node.StName;
            // Both branches here use PrepareTypeMatcher, but Kind still decides which of Value1 or
            // Value2 is read, and it is passed on unchanged.
            var chosen = (int)choice.Kind == 1
                ? PrepareTypeMatcher((ICompound)choice.Value1, ctxt)
                : PrepareTypeMatcher((ICompound)choice.Value2, ctxt);
            return Factory.CreateSqlStatementNameMatcher(PrepareChoiceTypeMatcher((int)choice.Kind, chosen));
        }

        public virtual IMatcher PrepareStatementVariableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlStatementVariable)xP;
            return Factory.CreateSqlStatementVariableMatcher(PrepareTypeMatcher((ICompound)node.ValueSpecification, ctxt));
        }

        public virtual IMatcher PrepareStatementWithTerminationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlStatementWithTermination)xP;
            var statement = PrepareTypeMatcher((ICompound)node.Statement, ctxt);
            // Statement is required, while Semicolon is an optional atom wrapped with flag false.
            var semicolon = node.Semicolon.HasValue ? PrepareAtomValueMatcher((Atom)node.Semicolon.Value, ctxt) : null;
            return Factory.CreateSqlStatementWithTerminationMatcher(statement, PrepareOptionTypeMatcher(false, semicolon));
        }

        public virtual IMatcher PrepareTableSampleClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTableSampleClause)xP;
            // Only ArgumentList is required. SampleMethod is an optional atom with flag false, and
            // RepeatableClause is an optional compound with flag true.
            var method = node.SampleMethod.HasValue ? PrepareAtomValueMatcher((Atom)node.SampleMethod.Value, ctxt) : null;
            var arguments = PrepareTypeMatcher((ICompound)node.ArgumentList, ctxt);
            var repeatable = node.RepeatableClause.HasValue ? PrepareTypeMatcher((ICompound)node.RepeatableClause.Value, ctxt) : null;
            return Factory.CreateSqlTableSampleClauseMatcher(PrepareOptionTypeMatcher(false, method), arguments, PrepareOptionTypeMatcher(true, repeatable));
        }

        public virtual IMatcher PrepareTableValuedFunctionCallMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTableValuedFunctionCall)xP;
            var name = PrepareTypeMatcher((ICompound)node.Name, ctxt);
            var arguments = PrepareTypeMatcher((ICompound)node.ArgumentList, ctxt);
            // Options is a sequence, while Name and ArgumentList are single required compounds.
            var options = PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Options, ctxt);
            return Factory.CreateSqlTableValuedFunctionCallMatcher(name, arguments, options);
        }

        public virtual IMatcher PrepareTemporaryStartOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTemporaryStartOption)xP;
            // TempTemporary is a required atom, so it is prepared directly without any option
            // wrapper.
            return Factory.CreateSqlTemporaryStartOptionMatcher(PrepareAtomValueMatcher((Atom)node.TempTemporary, ctxt));
        }

        public virtual IMatcher PrepareToConnectionTargetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlToConnectionTarget)xP;
            var choice = node.ConnectionTarget;
            // This reverses the branch types of the identity-column clause: Kind 1 reads Value1 as
            // a compound, and any other Kind reads Value2 as an atom.
            var chosen = (int)choice.Kind == 1
                ? PrepareTypeMatcher((ICompound)choice.Value1, ctxt)
                : PrepareAtomValueMatcher((Atom)choice.Value2, ctxt);
            return Factory.CreateSqlToConnectionTargetMatcher(PrepareChoiceTypeMatcher((int)choice.Kind, chosen));
        }

        public virtual IMatcher PrepareTruncateTableStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlTruncateTableStatement)xP;
            // Table is an optional atom, while Names and Options are both sequences prepared
            // whole.
            var table = node.Table.HasValue ? PrepareAtomValueMatcher((Atom)node.Table.Value, ctxt) : null;
            var names = PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Names, ctxt);
            var options = PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Options, ctxt);
            return Factory.CreateSqlTruncateTableStatementMatcher(PrepareOptionTypeMatcher(false, table), names, options);
        }

        public virtual IMatcher PrepareUnboundedFollowingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlUnboundedFollowing)xP;
            return Factory.CreateSqlUnboundedFollowingMatcher();
        }

        public virtual IMatcher PrepareUnboundedPrecedingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlUnboundedPreceding)xP;
            return Factory.CreateSqlUnboundedPrecedingMatcher();
        }

        public virtual IMatcher PrepareUnicodeEscapeSpecifierMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlUnicodeEscapeSpecifier)xP;
            // UescapeLiteral is a required atom, so it is prepared without an option wrapper.
            return Factory.CreateSqlUnicodeEscapeSpecifierMatcher(PrepareAtomValueMatcher((Atom)node.UescapeLiteral, ctxt));
        }

        public virtual IMatcher PrepareUniqueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlUnique)xP;
            return Factory.CreateSqlUniqueMatcher();
        }

        public virtual IMatcher PrepareUpdatabilityClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlUpdatabilityClause)xP;
            var choice = node.ForValue;
            // Both branches are compounds, and Kind alone selects which value is prepared.
            var chosen = (int)choice.Kind == 1
                ? PrepareTypeMatcher((ICompound)choice.Value1, ctxt)
                : PrepareTypeMatcher((ICompound)choice.Value2, ctxt);
            return Factory.CreateSqlUpdatabilityClauseMatcher(PrepareChoiceTypeMatcher((int)choice.Kind, chosen));
        }

        public virtual IMatcher PrepareUpdateOfColumnNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlUpdateOfColumnName)xP;
            // Of is an optional atom with flag false; ColumnNameList is a required sequence.
            var of = node.Of.HasValue ? PrepareAtomValueMatcher((Atom)node.Of.Value, ctxt) : null;
            var columns = PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.ColumnNameList, ctxt);
            return Factory.CreateSqlUpdateOfColumnNameMatcher(PrepareOptionTypeMatcher(false, of), columns);
        }

        public virtual IMatcher PrepareUsingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlUsing)xP;
            // Lpar and Rpar are each tested and wrapped on their own, with the argument sequence
            // prepared between them to keep the factory's argument order.
            var lpar = node.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)node.Lpar.Value, ctxt) : null;
            var arguments = PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Arguments, ctxt);
            var rpar = node.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)node.Rpar.Value, ctxt) : null;
            return Factory.CreateSqlUsingMatcher(PrepareOptionTypeMatcher(false, lpar), arguments, PrepareOptionTypeMatcher(false, rpar));
        }

        public virtual IMatcher PrepareUsingItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlUsingItem)xP;
            return Factory.CreateSqlUsingItemMatcher(PrepareTypeMatcher((ICompound)node.Argument, ctxt));
        }

        public virtual IMatcher PrepareViewWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlViewWith)xP;
            // Level is the only child and is optional, so a node without it still yields a matcher
            // wrapping PrepareOptionTypeMatcher(false, null).
            var level = node.Level.HasValue ? PrepareAtomValueMatcher((Atom)node.Level.Value, ctxt) : null;
            return Factory.CreateSqlViewWithMatcher(PrepareOptionTypeMatcher(false, level));
        }

        public virtual IMatcher PrepareWithCteMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlWithCte)xP;
            // Lpar, CTEs and Rpar are prepared in that order before the required Statement,
            // matching the four factory arguments.
            var lpar = node.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)node.Lpar.Value, ctxt) : null;
            var ctes = PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.CTEs, ctxt);
            var rpar = node.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)node.Rpar.Value, ctxt) : null;
            var statement = PrepareTypeMatcher((ICompound)node.Statement, ctxt);
            return Factory.CreateSqlWithCteMatcher(PrepareOptionTypeMatcher(false, lpar), ctes, PrepareOptionTypeMatcher(false, rpar), statement);
        }

        public virtual IMatcher PrepareWithinGroupMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlWithinGroup)xP;
            // Within and Group are separate optional atoms, each with flag false, while OrderBy is
            // required.
            var within = node.Within.HasValue ? PrepareAtomValueMatcher((Atom)node.Within.Value, ctxt) : null;
            var group = node.Group.HasValue ? PrepareAtomValueMatcher((Atom)node.Group.Value, ctxt) : null;
            var orderBy = PrepareTypeMatcher((ICompound)node.OrderBy, ctxt);
            return Factory.CreateSqlWithinGroupMatcher(PrepareOptionTypeMatcher(false, within), PrepareOptionTypeMatcher(false, group), orderBy);
        }

        public virtual IMatcher PrepareWithOrdinalityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlWithOrdinality)xP;
            return Factory.CreateSqlWithOrdinalityMatcher();
        }

        public virtual IMatcher PrepareWithOrWithoutDataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlWithOrWithoutData)xP;
            // No is the only child and is an optional atom, so the matcher is built whether it is
            // present or absent.
            var no = node.No.HasValue ? PrepareAtomValueMatcher((Atom)node.No.Value, ctxt) : null;
            return Factory.CreateSqlWithOrWithoutDataMatcher(PrepareOptionTypeMatcher(false, no));
        }

        public virtual IMatcher PrepareWithoutOverlapSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlWithoutOverlapSpecification)xP;
            return Factory.CreateSqlWithoutOverlapSpecificationMatcher();
        }

        public virtual IMatcher PrepareWithTiesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlWithTies)xP;
            return Factory.CreateSqlWithTiesMatcher();
        }

        public virtual IMatcher PrepareXmlNamespacesDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlXmlNamespacesDeclaration)xP;
            // NamespacesValue is a sequence prepared as a whole by
            // PrepareCompoundSequenceTypeMatcher.
            return Factory.CreateSqlXmlNamespacesDeclarationMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.NamespacesValue, ctxt));
        }

        public virtual IMatcher PrepareXmlNamespacesDeclarationDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlXmlNamespacesDeclarationDefault)xP;
            // Literal is the single required compound child.
            return Factory.CreateSqlXmlNamespacesDeclarationDefaultMatcher(PrepareTypeMatcher((ICompound)node.Literal, ctxt));
        }

        public virtual IMatcher PrepareXmlNamespacesDeclarationLiteralAsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlXmlNamespacesDeclarationLiteralAs)xP;
            // ExprAs is the single required compound child.
            return Factory.CreateSqlXmlNamespacesDeclarationLiteralAsMatcher(PrepareTypeMatcher((ICompound)node.ExprAs, ctxt));
        }

        public virtual IMatcher PrepareXmlNamespacesDeclarationNoDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlXmlNamespacesDeclarationNoDefault)xP;
            return Factory.CreateSqlXmlNamespacesDeclarationNoDefaultMatcher();
        }

        public virtual IMatcher PrepareByExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlByExpr)xP;
            // Expr is the single required compound child.
            return Factory.CreateSqlByExprMatcher(PrepareTypeMatcher((ICompound)node.Expr, ctxt));
        }

        public virtual IMatcher PrepareCursorCallMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlCursorCall)xP;
            // Name and Properties are both required compounds, prepared in that order.
            var name = PrepareTypeMatcher((ICompound)node.Name, ctxt);
            var properties = PrepareTypeMatcher((ICompound)node.Properties, ctxt);
            return Factory.CreateSqlCursorCallMatcher(name, properties);
        }

        public virtual IMatcher PrepareForDoLoopBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlForDoLoopBody)xP;
            // Statements is a sequence. End_ is an optional atom with flag false, and EndLabelName
            // is an optional compound with flag true, and the two are tested independently.
            var statements = PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)node.Statements, ctxt);
            var end = node.End_.HasValue ? PrepareAtomValueMatcher((Atom)node.End_.Value, ctxt) : null;
            var endLabel = node.EndLabelName.HasValue ? PrepareTypeMatcher((ICompound)node.EndLabelName.Value, ctxt) : null;
            return Factory.CreateSqlForDoLoopBodyMatcher(statements, PrepareOptionTypeMatcher(false, end), PrepareOptionTypeMatcher(true, endLabel));
        }

        public virtual IMatcher PrepareForQueryBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlForQueryBody)xP;
            // Of the five children only CursorSpecification is required. Query, Lpar and Rpar are
            // optional atoms with flag false, and CursorCall is an optional compound with flag
            // true.
            var query = node.Query.HasValue ? PrepareAtomValueMatcher((Atom)node.Query.Value, ctxt) : null;
            var cursorCall = node.CursorCall.HasValue ? PrepareTypeMatcher((ICompound)node.CursorCall.Value, ctxt) : null;
            var lpar = node.Lpar.HasValue ? PrepareAtomValueMatcher((Atom)node.Lpar.Value, ctxt) : null;
            var specification = PrepareTypeMatcher((ICompound)node.CursorSpecification, ctxt);
            var rpar = node.Rpar.HasValue ? PrepareAtomValueMatcher((Atom)node.Rpar.Value, ctxt) : null;
            return Factory.CreateSqlForQueryBodyMatcher(
                PrepareOptionTypeMatcher(false, query),
                PrepareOptionTypeMatcher(true, cursorCall),
                PrepareOptionTypeMatcher(false, lpar),
                specification,
                PrepareOptionTypeMatcher(false, rpar));
        }

        public virtual IMatcher PrepareForRangeBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlForRangeBody)xP;
            // Reverse is an optional atom; LeftExpr and RightExpr are required; ByExpr is an
            // optional compound. Only two of the four factory arguments are option wrappers.
            var reverse = node.Reverse.HasValue ? PrepareAtomValueMatcher((Atom)node.Reverse.Value, ctxt) : null;
            var left = PrepareTypeMatcher((ICompound)node.LeftExpr, ctxt);
            var right = PrepareTypeMatcher((ICompound)node.RightExpr, ctxt);
            var byExpr = node.ByExpr.HasValue ? PrepareTypeMatcher((ICompound)node.ByExpr.Value, ctxt) : null;
            return Factory.CreateSqlForRangeBodyMatcher(PrepareOptionTypeMatcher(false, reverse), left, right, PrepareOptionTypeMatcher(true, byExpr));
        }

        public virtual IMatcher PrepareForStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (SqlForStatement)xP;
            var nameList = PrepareTypeMatcher((ICompound)node.NameList, ctxt);
            // AsIn is a required atom and is passed bare, without PrepareOptionTypeMatcher, unlike
            // the optional atoms elsewhere in this file. NameList, ForBody and LoopBody are
            // required compounds.
            var asIn = PrepareAtomValueMatcher((Atom)node.AsIn, ctxt);
            var forBody = PrepareTypeMatcher((ICompound)node.ForBody, ctxt);
            var loopBody = PrepareTypeMatcher((ICompound)node.LoopBody, ctxt);
            return Factory.CreateSqlForStatementMatcher(nameList, asIn, forBody, loopBody);
        }
    }
}
