/*
 * Turns one Ora AST node into a matcher for that node's grammar rule, with one virtual Prepare
 * method per node kind. Each method casts the incoming ICompound to its concrete node type and
 * builds a matcher for each child. Compound children go through PrepareTypeMatcher, atom values
 * through PrepareAtomValueMatcher, optional children through PrepareOptionTypeMatcher and repeated
 * children through PrepareCompoundSequenceTypeMatcher. The child matchers are then handed to the
 * matching Factory.Create method, and the same ctxt is passed down every call. Because C#
 * evaluates arguments left to right, children are always prepared in the order they appear in the
 * factory call, before the factory itself runs.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Subclasses may override any single Prepare method, since each is virtual, and the others
        /// keep this default shape: cast the node, prepare its children, call the factory.
        /// </summary>
        public virtual IMatcher PrepareUseSqlTranslationProfileGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException if xP is any node type other than
            // OraUseSqlTranslationProfileGrant, so the caller must route each node to its own
            // Prepare method.
            var Node = (OraUseSqlTranslationProfileGrant)xP;
            // TranslationProfile is a compound child, so its matcher is built recursively with the
            // same ctxt before the factory receives it.
            return Factory.CreateOraUseSqlTranslationProfileGrantMatcher(PrepareTypeMatcher(Node.TranslationProfile, ctxt));
        }
        public virtual IMatcher PrepareCascadeConstraintsOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraCascadeConstraintsOption)xP;
            // Takes no child matchers: the factory's matcher depends only on the node type, so
            // nothing from Node is read after the cast.
            return Factory.CreateOraCascadeConstraintsOptionMatcher();
        }
        public virtual IMatcher PrepareContainerOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraContainerOption)xP;
            // AllCurrent is an atom value rather than a compound, so it is prepared with
            // PrepareAtomValueMatcher instead of the recursive type path.
            return Factory.CreateOraContainerOptionMatcher(PrepareAtomValueMatcher(Node.AllCurrent, ctxt));
        }
        public virtual IMatcher PrepareForceOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraForceOption)xP;
            return Factory.CreateOraForceOptionMatcher();
        }
        public virtual IMatcher PrepareJavaResourceObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJavaResourceObject)xP;
            return Factory.CreateOraJavaResourceObjectMatcher();
        }
        public virtual IMatcher PrepareJavaSourceObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJavaSourceObject)xP;
            return Factory.CreateOraJavaSourceObjectMatcher();
        }
        public virtual IMatcher PrepareObjectNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraObjectName)xP;
            // Object is prepared before ObjectName, and the factory takes the two matchers in that
            // order, atom first and compound second.
            return Factory.CreateOraObjectNameMatcher(PrepareAtomValueMatcher(Node.Object, ctxt), PrepareTypeMatcher(Node.ObjectName, ctxt));
        }
        public virtual IMatcher PrepareObjectPrivilegeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraObjectPrivilege)xP;
            // Object is a required atom, so no optional wrapper is involved and the atom matcher
            // goes straight to the factory.
            return Factory.CreateOraObjectPrivilegeMatcher(PrepareAtomValueMatcher(Node.Object, ctxt));
        }
        public virtual IMatcher PrepareOnMiningClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraOnMiningClause)xP;
            // ObjectName is the only child and is a required compound.
            return Factory.CreateOraOnMiningClauseMatcher(PrepareTypeMatcher(Node.ObjectName, ctxt));
        }
        public virtual IMatcher PrepareSqlTranslationProfileObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraSqlTranslationProfileObject)xP;
            return Factory.CreateOraSqlTranslationProfileObjectMatcher();
        }
        public virtual IMatcher PrepareDropBehaviorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraDropBehavior)xP;
            return Factory.CreateOraDropBehaviorMatcher();
        }
        public virtual IMatcher PrepareDropPackageMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraDropPackage)xP;
            // When Body is present, its atom matcher is wrapped by PrepareOptionTypeMatcher with
            // flag false. When Body is absent, null is passed with the same flag. Either way the
            // factory receives the wrapper's result in the first position, followed by the
            // required PackageName matcher.
            return Factory.CreateOraDropPackageMatcher(PrepareOptionTypeMatcher(false, Node.Body.HasValue ?
                PrepareAtomValueMatcher(Node.Body.Value, ctxt) : null), PrepareTypeMatcher(Node.PackageName, ctxt));
        }
        public virtual IMatcher PrepareDropSynonymMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraDropSynonym)xP;
            // Uses all three child forms: optional atom Public, required compound SynonymName, and
            // the sequence DropSynonymOptions. For a statement without Public,
            // Node.Public.HasValue is false, so PrepareOptionTypeMatcher(false, null) fills the
            // first slot.
            return Factory.CreateOraDropSynonymMatcher(PrepareOptionTypeMatcher(false, Node.Public.HasValue ?
                PrepareAtomValueMatcher(Node.Public.Value, ctxt) : null), PrepareTypeMatcher(Node.SynonymName, ctxt), PrepareCompoundSequenceTypeMatcher(Node.DropSynonymOptions, ctxt));
        }
        public virtual IMatcher PrepareDropSynonymForceOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraDropSynonymForceOption)xP;
            return Factory.CreateOraDropSynonymForceOptionMatcher();
        }
        public virtual IMatcher PrepareDropTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraDropType)xP;
            // The flag differs per slot. IfNotExists gets true because its inner matcher comes
            // from PrepareTypeMatcher, while ForceOrValidate gets false because it comes from
            // PrepareAtomValueMatcher. Across this file, true always pairs with a compound child
            // and false with an atom.
            return Factory.CreateOraDropTypeMatcher(PrepareOptionTypeMatcher(true, Node.IfNotExists.HasValue ?
                PrepareTypeMatcher(Node.IfNotExists.Value, ctxt) : null), PrepareTypeMatcher(Node.TypeName, ctxt), PrepareOptionTypeMatcher(false, Node.ForceOrValidate.HasValue ?
                PrepareAtomValueMatcher(Node.ForceOrValidate.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareErrorLoggingClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraErrorLoggingClause)xP;
            // Builds four optional slots in the order Into, IntoName, Expr, RejectLimit. Only Into
            // is an atom, so it alone uses flag false. If only RejectLimit is set, the first three
            // wrappers each receive null and the fourth receives the RejectLimit type matcher.
            return Factory.CreateOraErrorLoggingClauseMatcher(PrepareOptionTypeMatcher(false, Node.Into.HasValue ?
                PrepareAtomValueMatcher(Node.Into.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.IntoName.HasValue ?
                PrepareTypeMatcher(Node.IntoName.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.Expr.HasValue ?
                PrepareTypeMatcher(Node.Expr.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.RejectLimit.HasValue ?
                PrepareTypeMatcher(Node.RejectLimit.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareExplainPlanMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraExplainPlan)xP;
            // Complement is a sequence and is prepared before the required Statement, matching the
            // factory's parameter order.
            return Factory.CreateOraExplainPlanMatcher(PrepareCompoundSequenceTypeMatcher(Node.Complement, ctxt), PrepareTypeMatcher(Node.Statement, ctxt));
        }
        public virtual IMatcher PrepareIntoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraInto)xP;
            // TableName is the single required compound child.
            return Factory.CreateOraIntoMatcher(PrepareTypeMatcher(Node.TableName, ctxt));
        }
        public virtual IMatcher PrepareSetStatementIdMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraSetStatementId)xP;
            // AssignOperator is an atom and IdValue a compound, both required, so neither goes
            // through the optional wrapper.
            return Factory.CreateOraSetStatementIdMatcher(PrepareAtomValueMatcher(Node.AssignOperator, ctxt), PrepareTypeMatcher(Node.IdValue, ctxt));
        }
        public virtual IMatcher PrepareAtDbLinkNameExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraAtDbLinkNameExpr)xP;
            // DbLinkName is the only child and is prepared recursively.
            return Factory.CreateOraAtDbLinkNameExprMatcher(PrepareTypeMatcher(Node.DbLinkName, ctxt));
        }
        public virtual IMatcher PrepareFormatJsonMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraFormatJson)xP;
            // Both Json and Oson are optional atoms with flag false, so either one, both or
            // neither may be present and the factory still gets two slots.
            return Factory.CreateOraFormatJsonMatcher(PrepareOptionTypeMatcher(false, Node.Json.HasValue ?
                PrepareAtomValueMatcher(Node.Json.Value, ctxt) : null), PrepareOptionTypeMatcher(false, Node.Oson.HasValue ?
                PrepareAtomValueMatcher(Node.Oson.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareIsJsonExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraIsJsonExpr)xP;
            // Expr is required and comes first. The four optional slots that follow alternate atom
            // and compound: Not (false), FormatJson (true), StrictOrLax (false),
            // JsonObjectWithUniqueKeysClause (true).
            return Factory.CreateOraIsJsonExprMatcher(PrepareTypeMatcher(Node.Expr, ctxt), PrepareOptionTypeMatcher(false, Node.Not.HasValue ?
                PrepareAtomValueMatcher(Node.Not.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.FormatJson.HasValue ?
                PrepareTypeMatcher(Node.FormatJson.Value, ctxt) : null), PrepareOptionTypeMatcher(false, Node.StrictOrLax.HasValue ?
                PrepareAtomValueMatcher(Node.StrictOrLax.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.JsonObjectWithUniqueKeysClause.HasValue ?
                PrepareTypeMatcher(Node.JsonObjectWithUniqueKeysClause.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareExprColonExprRegularEntryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraExprColonExprRegularEntry)xP;
            // Only KeyName is required. A node with no Colon and no ValueExpr still yields a
            // matcher, with two optional slots built from null.
            return Factory.CreateOraExprColonExprRegularEntryMatcher(PrepareTypeMatcher(Node.KeyName, ctxt), PrepareOptionTypeMatcher(false, Node.Colon.HasValue ?
                PrepareAtomValueMatcher(Node.Colon.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.ValueExpr.HasValue ?
                PrepareTypeMatcher(Node.ValueExpr.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareJsonObjectAsteriskExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonObjectAsteriskExpr)xP;
            // Takes no child matchers, so every OraJsonObjectAsteriskExpr maps to the same factory
            // call.
            return Factory.CreateOraJsonObjectAsteriskExprMatcher();
        }
        public virtual IMatcher PrepareJsonObjectContentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonObjectContent)xP;
            // JsonObjectExpr is required. The remaining four children are optional, and only
            // Strict is an atom with flag false.
            return Factory.CreateOraJsonObjectContentMatcher(PrepareTypeMatcher(Node.JsonObjectExpr, ctxt), PrepareOptionTypeMatcher(true, Node.JsonOnNullClause.HasValue ?
                PrepareTypeMatcher(Node.JsonOnNullClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.JsonReturningClause.HasValue ?
                PrepareTypeMatcher(Node.JsonReturningClause.Value, ctxt) : null), PrepareOptionTypeMatcher(false, Node.Strict.HasValue ?
                PrepareAtomValueMatcher(Node.Strict.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.WithUniqueKeysClause.HasValue ?
                PrepareTypeMatcher(Node.WithUniqueKeysClause.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareJsonObjectEntrySequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonObjectEntrySequence)xP;
            // Entry is a sequence of compounds, so the repeated entries are handled by
            // PrepareCompoundSequenceTypeMatcher rather than by one matcher per entry here.
            return Factory.CreateOraJsonObjectEntrySequenceMatcher(PrepareCompoundSequenceTypeMatcher(Node.Entry, ctxt));
        }
        public virtual IMatcher PrepareJsonObjectFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonObjectFunction)xP;
            // The whole content is optional. Without it, the factory receives
            // PrepareOptionTypeMatcher(true, null) as its sole argument.
            return Factory.CreateOraJsonObjectFunctionMatcher(PrepareOptionTypeMatcher(true, Node.JsonObjectContent.HasValue ?
                PrepareTypeMatcher(Node.JsonObjectContent.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareJsonObjectReturnVarcharWithTypenameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonObjectReturnVarcharWithTypename)xP;
            // DataType is the single required compound.
            return Factory.CreateOraJsonObjectReturnVarcharWithTypenameMatcher(PrepareTypeMatcher(Node.DataType, ctxt));
        }
        public virtual IMatcher PrepareJsonObjectWithUniqueKeysClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonObjectWithUniqueKeysClause)xP;
            // With is a required atom, so its matcher is passed through without the optional
            // wrapper.
            return Factory.CreateOraJsonObjectWithUniqueKeysClauseMatcher(PrepareAtomValueMatcher(Node.With, ctxt));
        }
        public virtual IMatcher PrepareJsonOnNullClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonOnNullClause)xP;
            // AbsentOrNullKeyword is a single required atom.
            return Factory.CreateOraJsonOnNullClauseMatcher(PrepareAtomValueMatcher(Node.AbsentOrNullKeyword, ctxt));
        }
        public virtual IMatcher PrepareKeyValueRegularEntryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraKeyValueRegularEntry)xP;
            // Key is an optional atom, but Value is a required atom, so Value goes through
            // PrepareAtomValueMatcher directly while Key is wrapped. The order is Key, KeyExpr,
            // Value, ValueExpr.
            return Factory.CreateOraKeyValueRegularEntryMatcher(PrepareOptionTypeMatcher(false, Node.Key.HasValue ?
                PrepareAtomValueMatcher(Node.Key.Value, ctxt) : null), PrepareTypeMatcher(Node.KeyExpr, ctxt), PrepareAtomValueMatcher(Node.Value, ctxt), PrepareTypeMatcher(Node.ValueExpr, ctxt));
        }
        public virtual IMatcher PrepareRegularEntryWithFormatClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraRegularEntryWithFormatClause)xP;
            // RegularEntry is required. Format and Json are separate optional atoms, each wrapped
            // with flag false on its own.
            return Factory.CreateOraRegularEntryWithFormatClauseMatcher(PrepareTypeMatcher(Node.RegularEntry, ctxt), PrepareOptionTypeMatcher(false, Node.Format.HasValue ?
                PrepareAtomValueMatcher(Node.Format.Value, ctxt) : null), PrepareOptionTypeMatcher(false, Node.Json.HasValue ?
                PrepareAtomValueMatcher(Node.Json.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareWildCardEntryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraWildCardEntry)xP;
            // Id is prepared as a compound child.
            return Factory.CreateOraWildCardEntryMatcher(PrepareTypeMatcher(Node.Id, ctxt));
        }
        public virtual IMatcher PrepareExtraDataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraExtraData)xP;
            // Takes no child matchers.
            return Factory.CreateOraExtraDataMatcher();
        }
        public virtual IMatcher PrepareJsonValueFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonValueFunction)xP;
            // Passes eight arguments. JsonExpr is required, and six optional slots follow, with
            // Format and Json as atoms (false) and the clauses as compounds (true).
            // OnMismatchClause is the last argument and is a sequence, not an optional slot, so
            // several mismatch clauses can each be matched.
            return Factory.CreateOraJsonValueFunctionMatcher(PrepareTypeMatcher(Node.JsonExpr, ctxt), PrepareOptionTypeMatcher(false, Node.Format.HasValue ?
                PrepareAtomValueMatcher(Node.Format.Value, ctxt) : null), PrepareOptionTypeMatcher(false, Node.Json.HasValue ?
                PrepareAtomValueMatcher(Node.Json.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.JsonPathExpr.HasValue ?
                PrepareTypeMatcher(Node.JsonPathExpr.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.ReturningClause.HasValue ?
                PrepareTypeMatcher(Node.ReturningClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.OnErrorClause.HasValue ?
                PrepareTypeMatcher(Node.OnErrorClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.OnEmptyClause.HasValue ?
                PrepareTypeMatcher(Node.OnEmptyClause.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(Node.OnMismatchClause, ctxt));
        }
        public virtual IMatcher PrepareJsonValueOnErrorEmptyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonValueOnErrorEmptyClause)xP;
            // The optional Literal sits between two required atoms, ErrorNullDefault and
            // EmptyErrorKeyword, so the factory always gets three matchers and only the middle one
            // may be built from null.
            return Factory.CreateOraJsonValueOnErrorEmptyClauseMatcher(PrepareAtomValueMatcher(Node.ErrorNullDefault, ctxt), PrepareOptionTypeMatcher(false, Node.Literal.HasValue ?
                PrepareAtomValueMatcher(Node.Literal.Value, ctxt) : null), PrepareAtomValueMatcher(Node.EmptyErrorKeyword, ctxt));
        }
        public virtual IMatcher PrepareJsonValueOnMismatchClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonValueOnMismatchClause)xP;
            // IgnoreOrErrorOrNull is a required atom. Values is an optional compound, wrapped with
            // flag true.
            return Factory.CreateOraJsonValueOnMismatchClauseMatcher(PrepareAtomValueMatcher(Node.IgnoreOrErrorOrNull, ctxt), PrepareOptionTypeMatcher(true, Node.Values.HasValue ?
                PrepareTypeMatcher(Node.Values.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareJsonValueOnMismatchValuesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonValueOnMismatchValues)xP;
            // Values is prepared as a sequence of compounds.
            return Factory.CreateOraJsonValueOnMismatchValuesMatcher(PrepareCompoundSequenceTypeMatcher(Node.Values, ctxt));
        }
        public virtual IMatcher PrepareJsonValueReturningClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonValueReturningClause)xP;
            // ReturnType is a required compound. Ascii is an optional atom, wrapped with flag
            // false.
            return Factory.CreateOraJsonValueReturningClauseMatcher(PrepareTypeMatcher(Node.ReturnType, ctxt), PrepareOptionTypeMatcher(false, Node.Ascii.HasValue ?
                PrepareAtomValueMatcher(Node.Ascii.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareJsonValueReturnTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonValueReturnType)xP;
            // This method and the next two each prepare a single DataType child, but each calls
            // its own factory method, so the resulting matchers stay distinct per return-type node
            // kind.
            return Factory.CreateOraJsonValueReturnTypeMatcher(PrepareTypeMatcher(Node.DataType, ctxt));
        }
        public virtual IMatcher PrepareJsonValueReturnUserDefinedTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonValueReturnUserDefinedType)xP;
            return Factory.CreateOraJsonValueReturnUserDefinedTypeMatcher(PrepareTypeMatcher(Node.DataType, ctxt));
        }
        public virtual IMatcher PrepareJsonValueReturnVarcharMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonValueReturnVarchar)xP;
            return Factory.CreateOraJsonValueReturnVarcharMatcher(PrepareTypeMatcher(Node.DataType, ctxt));
        }
        public virtual IMatcher PrepareMissingDataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraMissingData)xP;
            // Takes no child matchers.
            return Factory.CreateOraMissingDataMatcher();
        }
        public virtual IMatcher PrepareTypeErrorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraTypeError)xP;
            // Takes no child matchers.
            return Factory.CreateOraTypeErrorMatcher();
        }
        public virtual IMatcher PrepareJsonArrayAggFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonArrayAggFunction)xP;
            // Expr is required, followed by six optional slots. Format, Json and Strict are atoms
            // (false), while OrderBy, OnNullClause and ReturningClause are compounds (true).
            return Factory.CreateOraJsonArrayAggFunctionMatcher(PrepareTypeMatcher(Node.Expr, ctxt), PrepareOptionTypeMatcher(false, Node.Format.HasValue ?
                PrepareAtomValueMatcher(Node.Format.Value, ctxt) : null), PrepareOptionTypeMatcher(false, Node.Json.HasValue ?
                PrepareAtomValueMatcher(Node.Json.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.OrderBy.HasValue ?
                PrepareTypeMatcher(Node.OrderBy.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.OnNullClause.HasValue ?
                PrepareTypeMatcher(Node.OnNullClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.ReturningClause.HasValue ?
                PrepareTypeMatcher(Node.ReturningClause.Value, ctxt) : null), PrepareOptionTypeMatcher(false, Node.Strict.HasValue ?
                PrepareAtomValueMatcher(Node.Strict.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareJsonObjectAggFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonObjectAggFunction)xP;
            // Entry here is a single required compound, prepared with PrepareTypeMatcher, unlike
            // the entry sequence in PrepareJsonObjectEntrySequenceMatcher. The four optional slots
            // follow in the order OnNullClause, ReturningClause, Strict, WithUniqueKeysClause.
            return Factory.CreateOraJsonObjectAggFunctionMatcher(PrepareTypeMatcher(Node.Entry, ctxt), PrepareOptionTypeMatcher(true, Node.OnNullClause.HasValue ?
                PrepareTypeMatcher(Node.OnNullClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.ReturningClause.HasValue ?
                PrepareTypeMatcher(Node.ReturningClause.Value, ctxt) : null), PrepareOptionTypeMatcher(false, Node.Strict.HasValue ?
                PrepareAtomValueMatcher(Node.Strict.Value, ctxt) : null), PrepareOptionTypeMatcher(true, Node.WithUniqueKeysClause.HasValue ?
                PrepareTypeMatcher(Node.WithUniqueKeysClause.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareJsonPrettyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var Node = (OraJsonPrettyClause)xP;
            // Takes no child matchers, so the matcher depends only on the node being an
            // OraJsonPrettyClause.
            return Factory.CreateOraJsonPrettyClauseMatcher();
        }
    }
}
