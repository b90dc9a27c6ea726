/*
 * Turns T-SQL syntax-tree nodes into matcher objects: cursor options, cursor statements, DBCC,
 * DROP, EXECUTE forms and result-set columns. Each method casts the incoming ICompound to one
 * concrete node type and prepares a sub-matcher for every field. It then passes those
 * sub-matchers, in field order, to the matching Create method on this.Factory. Optional fields go
 * through PrepareOptionTypeMatcher, two-way choices through PrepareChoiceTypeMatcher, and lists
 * through PrepareCompoundSequenceTypeMatcher. The same ctxt is handed unchanged to every nested
 * call, so all sub-matchers of one node are prepared against one shared context.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


namespace Miberia.Transact.Sql.Ast.AMG {
public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
    /// <summary>
    /// Builds the matcher for a cursor-dynamism node from its four optional atom fields: Static,
    /// Keyset, Dynamic and Fast_Forward. It is virtual, like every method here, so a subclass can
    /// override preparation for just this node kind.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCursorDynamismMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        // The explicit cast throws InvalidCastException if the caller dispatches a compound of
        // another node type here, so the caller must route each node kind to its own Prepare
        // method.
        TSqlCursorDynamism xP_ast = ((TSqlCursorDynamism)(xP));
        // Each optional field becomes either an atom matcher or null, and the null still goes
        // through PrepareOptionTypeMatcher so the factory always receives four arguments. For
        // example, a node with only Keyset set passes null inner matchers for Static, Dynamic and
        // Fast_Forward. Everywhere in this file the flag is false when the inner matcher comes
        // from PrepareAtomValueMatcher and true when it comes from PrepareTypeMatcher; keep that
        // pairing when adding fields.
        return this.Factory.CreateTSqlCursorDynamismMatcher(this.PrepareOptionTypeMatcher(false, xP_ast.Static.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Static.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Keyset.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Keyset.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Dynamic.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Dynamic.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Fast_Forward.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Fast_Forward.Value, ctxt) : null));
    }
    /// <summary>
    /// Same pattern as the dynamism matcher, but with two optional atom fields, Forward_Only and
    /// Scroll, in that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCursorForwardScrollMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlCursorForwardScroll xP_ast = ((TSqlCursorForwardScroll)(xP));
        return this.Factory.CreateTSqlCursorForwardScrollMatcher(this.PrepareOptionTypeMatcher(false, xP_ast.Forward_Only.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Forward_Only.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Scroll.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Scroll.Value, ctxt) : null));
    }
    /// <summary>
    /// Handles a node whose factory call takes no field matchers, so the resulting matcher depends
    /// only on which Prepare method was chosen.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCursorGlobalMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlCursorGlobal xP_ast = ((TSqlCursorGlobal)(xP));
        return this.Factory.CreateTSqlCursorGlobalMatcher();
    }
    /// <summary>
    /// Field-less node like the global-cursor case: only the cast and the factory call run.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCursorLocalMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlCursorLocal xP_ast = ((TSqlCursorLocal)(xP));
        return this.Factory.CreateTSqlCursorLocalMatcher();
    }
    /// <summary>
    /// Field-less node; the factory builds the matcher without consulting any child of the node.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCursorOptimisticMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlCursorOptimistic xP_ast = ((TSqlCursorOptimistic)(xP));
        return this.Factory.CreateTSqlCursorOptimisticMatcher();
    }
    /// <summary>
    /// Field-less node, prepared the same way as the other single-keyword cursor options above.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCursorReadOnlyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlCursorReadOnly xP_ast = ((TSqlCursorReadOnly)(xP));
        return this.Factory.CreateTSqlCursorReadOnlyMatcher();
    }
    /// <summary>
    /// Field-less node; no context lookups happen because no nested Prepare call is made.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCursorScrollMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlCursorScroll xP_ast = ((TSqlCursorScroll)(xP));
        return this.Factory.CreateTSqlCursorScrollMatcher();
    }
    /// <summary>
    /// Combines two required fields, one two-way choice and one optional compound field into a
    /// single matcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareSetCursorMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlSetCursor xP_ast = ((TSqlSetCursor)(xP));
        // The choice is encoded twice: its Kind as an int, and the matcher of whichever branch is
        // present. Any Kind other than Value1 is treated as Value2, so a node whose Kind is Value2
        // prepares Expr.Value2 and passes the int of Value2. C# evaluates arguments left to right,
        // so CursorName is prepared before CursorProperties, then Expr, then UpdatabilityClause.
        return this.Factory.CreateTSqlSetCursorMatcher(this.PrepareTypeMatcher(xP_ast.CursorName, ctxt), this.PrepareTypeMatcher(xP_ast.CursorProperties, ctxt), this.PrepareChoiceTypeMatcher(((int)(xP_ast.Expr.Kind)), xP_ast.Expr.Kind == ChoiceKind.Value1 ? this.PrepareTypeMatcher(xP_ast.Expr.Value1, ctxt) : this.PrepareTypeMatcher(xP_ast.Expr.Value2, ctxt)), this.PrepareOptionTypeMatcher(true, xP_ast.UpdatabilityClause.HasValue ? this.PrepareTypeMatcher(xP_ast.UpdatabilityClause.Value, ctxt) : null));
    }
    /// <summary>
    /// An optional Global atom precedes the required Value field; the factory receives them in that
    /// order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCloseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlClose xP_ast = ((TSqlClose)(xP));
        // When Global is absent, the inner matcher is null and the option wrapper still occupies
        // the first argument position.
        return this.Factory.CreateTSqlCloseMatcher(this.PrepareOptionTypeMatcher(false, xP_ast.Global.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Global.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.Value, ctxt));
    }
    /// <summary>
    /// Mirrors the close matcher, but the required field is CursorName rather than Value.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDeallocateMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDeallocate xP_ast = ((TSqlDeallocate)(xP));
        return this.Factory.CreateTSqlDeallocateMatcher(this.PrepareOptionTypeMatcher(false, xP_ast.Global.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Global.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.CursorName, ctxt));
    }
    /// <summary>
    /// Four fields, of which only FetchTarget is required; OrientationFrom and Action are compound
    /// options, and Global is an atom option.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFetchStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlFetchStatement xP_ast = ((TSqlFetchStatement)(xP));
        // The option flags here alternate true, false, then true, because OrientationFrom and
        // Action are prepared with PrepareTypeMatcher while Global uses PrepareAtomValueMatcher.
        return this.Factory.CreateTSqlFetchStatementMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.OrientationFrom.HasValue ? this.PrepareTypeMatcher(xP_ast.OrientationFrom.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Global.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Global.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.FetchTarget, ctxt), this.PrepareOptionTypeMatcher(true, xP_ast.Action.HasValue ? this.PrepareTypeMatcher(xP_ast.Action.Value, ctxt) : null));
    }
    /// <summary>
    /// Matches an open-cursor node: optional Global atom, required CursorName, and an optional
    /// compound Using clause.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOpenMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlOpen xP_ast = ((TSqlOpen)(xP));
        return this.Factory.CreateTSqlOpenMatcher(this.PrepareOptionTypeMatcher(false, xP_ast.Global.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Global.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.CursorName, ctxt), this.PrepareOptionTypeMatcher(true, xP_ast.Using.HasValue ? this.PrepareTypeMatcher(xP_ast.Using.Value, ctxt) : null));
    }
    /// <summary>
    /// CommandName is required; CommandArgumentList and WithClause are optional compounds, each
    /// passed as null inside its option wrapper when missing.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDbccStatementMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDbccStatement xP_ast = ((TSqlDbccStatement)(xP));
        return this.Factory.CreateTSqlDbccStatementMatcher(this.PrepareTypeMatcher(xP_ast.CommandName, ctxt), this.PrepareOptionTypeMatcher(true, xP_ast.CommandArgumentList.HasValue ? this.PrepareTypeMatcher(xP_ast.CommandArgumentList.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_ast.WithClause.HasValue ? this.PrepareTypeMatcher(xP_ast.WithClause.Value, ctxt) : null));
    }
    /// <summary>
    /// The only field is a list, so the whole node reduces to one sequence matcher over
    /// WithElements.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDbccWithClauseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDbccWithClause xP_ast = ((TSqlDbccWithClause)(xP));
        // PrepareCompoundSequenceTypeMatcher receives the list as a whole, so element order and
        // count are handled there rather than here.
        return this.Factory.CreateTSqlDbccWithClauseMatcher(this.PrepareCompoundSequenceTypeMatcher(xP_ast.WithElements, ctxt));
    }
    /// <summary>
    /// IfExists and WithNoDependents are optional compounds around the required AssemblyNames list.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropAssemblyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDropAssembly xP_ast = ((TSqlDropAssembly)(xP));
        return this.Factory.CreateTSqlDropAssemblyMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.IfExists.HasValue ? this.PrepareTypeMatcher(xP_ast.IfExists.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.AssemblyNames, ctxt), this.PrepareOptionTypeMatcher(true, xP_ast.WithNoDependents.HasValue ? this.PrepareTypeMatcher(xP_ast.WithNoDependents.Value, ctxt) : null));
    }
    /// <summary>
    /// An optional IfExists compound is followed by a required list of database names.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropDatabaseMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDropDatabase xP_ast = ((TSqlDropDatabase)(xP));
        return this.Factory.CreateTSqlDropDatabaseMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.IfExists.HasValue ? this.PrepareTypeMatcher(xP_ast.IfExists.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.DatabaseNames, ctxt));
    }
    /// <summary>
    /// Same shape as the drop-database matcher: an optional IfExists and a required IndexNames
    /// sequence.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropIndexMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDropIndex xP_ast = ((TSqlDropIndex)(xP));
        return this.Factory.CreateTSqlDropIndexMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.IfExists.HasValue ? this.PrepareTypeMatcher(xP_ast.IfExists.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.IndexNames, ctxt));
    }
    /// <summary>
    /// The single field ProcedureOrProc is a required atom, so it is prepared directly with
    /// PrepareAtomValueMatcher and has no option wrapper.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropProcedureStartMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDropProcedureStart xP_ast = ((TSqlDropProcedureStart)(xP));
        return this.Factory.CreateTSqlDropProcedureStartMatcher(this.PrepareAtomValueMatcher(xP_ast.ProcedureOrProc, ctxt));
    }
    /// <summary>
    /// One required compound field; the route name is the only child examined.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropRouteMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDropRoute xP_ast = ((TSqlDropRoute)(xP));
        return this.Factory.CreateTSqlDropRouteMatcher(this.PrepareTypeMatcher(xP_ast.RouteName, ctxt));
    }
    /// <summary>
    /// Unlike the list-based drop matchers, the name here is a single compound prepared with
    /// PrepareTypeMatcher, not a sequence.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropSynonymMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDropSynonym xP_ast = ((TSqlDropSynonym)(xP));
        return this.Factory.CreateTSqlDropSynonymMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.IfExists.HasValue ? this.PrepareTypeMatcher(xP_ast.IfExists.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.SynonymName, ctxt));
    }
    /// <summary>
    /// Takes a list of trigger names, so it uses the sequence helper like the drop-index and
    /// drop-database matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropTriggerMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDropTrigger xP_ast = ((TSqlDropTrigger)(xP));
        return this.Factory.CreateTSqlDropTriggerMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.IfExists.HasValue ? this.PrepareTypeMatcher(xP_ast.IfExists.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.TriggerNames, ctxt));
    }
    /// <summary>
    /// Optional IfExists followed by a single required TypeName compound.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDropTypeMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlDropType xP_ast = ((TSqlDropType)(xP));
        return this.Factory.CreateTSqlDropTypeMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.IfExists.HasValue ? this.PrepareTypeMatcher(xP_ast.IfExists.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.TypeName, ctxt));
    }
    /// <summary>
    /// IndexName is required; On is an optional atom, while ObjectName and WithIndexOption are
    /// optional compounds.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIndexOnObjectMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlIndexOnObject xP_ast = ((TSqlIndexOnObject)(xP));
        // Each optional field is checked independently, so an On keyword may be matched without an
        // ObjectName, and the reverse, with null standing in for whichever is absent.
        return this.Factory.CreateTSqlIndexOnObjectMatcher(this.PrepareTypeMatcher(xP_ast.IndexName, ctxt), this.PrepareOptionTypeMatcher(false, xP_ast.On.HasValue ? this.PrepareAtomValueMatcher(xP_ast.On.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_ast.ObjectName.HasValue ? this.PrepareTypeMatcher(xP_ast.ObjectName.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_ast.WithIndexOption.HasValue ? this.PrepareTypeMatcher(xP_ast.WithIndexOption.Value, ctxt) : null));
    }
    /// <summary>
    /// A required EqualsExpr is paired with an optional ContextSpecificationWithClause compound.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareContextSpecificationMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlContextSpecification xP_ast = ((TSqlContextSpecification)(xP));
        return this.Factory.CreateTSqlContextSpecificationMatcher(this.PrepareTypeMatcher(xP_ast.EqualsExpr, ctxt), this.PrepareOptionTypeMatcher(true, xP_ast.ContextSpecificationWithClause.HasValue ? this.PrepareTypeMatcher(xP_ast.ContextSpecificationWithClause.Value, ctxt) : null));
    }
    /// <summary>
    /// Wraps the single required VarbinaryVariable compound.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCookieIntoMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlCookieInto xP_ast = ((TSqlCookieInto)(xP));
        return this.Factory.CreateTSqlCookieIntoMatcher(this.PrepareTypeMatcher(xP_ast.VarbinaryVariable, ctxt));
    }
    /// <summary>
    /// The context specification is a two-way choice, and it is followed by the ExecuteOptions
    /// list.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteAsBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteAsBody xP_ast = ((TSqlExecuteAsBody)(xP));
        // As in the set-cursor matcher, only the branch selected by Kind is prepared; a Value2
        // node never touches Value1.
        return this.Factory.CreateTSqlExecuteAsBodyMatcher(this.PrepareChoiceTypeMatcher(((int)(xP_ast.ContextSpecification.Kind)), xP_ast.ContextSpecification.Kind == ChoiceKind.Value1 ? this.PrepareTypeMatcher(xP_ast.ContextSpecification.Value1, ctxt) : this.PrepareTypeMatcher(xP_ast.ContextSpecification.Value2, ctxt)), this.PrepareCompoundSequenceTypeMatcher(xP_ast.ExecuteOptions, ctxt));
    }
    /// <summary>
    /// Argument and ExecuteOptions are both lists, with the required ServerName prepared between
    /// them.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteAtBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteAtBody xP_ast = ((TSqlExecuteAtBody)(xP));
        return this.Factory.CreateTSqlExecuteAtBodyMatcher(this.PrepareCompoundSequenceTypeMatcher(xP_ast.Argument, ctxt), this.PrepareTypeMatcher(xP_ast.ServerName, ctxt), this.PrepareCompoundSequenceTypeMatcher(xP_ast.ExecuteOptions, ctxt));
    }
    /// <summary>
    /// Six fields in factory order: optional ReturnStatusName, optional Assign atom, ModuleName,
    /// Parameters list, optional WithClause, and ExecuteOptions list.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteBody xP_ast = ((TSqlExecuteBody)(xP));
        // ReturnStatusName and Assign are prepared independently, so a node may carry one without
        // the other, and each missing one reaches the factory as a null-wrapped option.
        return this.Factory.CreateTSqlExecuteBodyMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.ReturnStatusName.HasValue ? this.PrepareTypeMatcher(xP_ast.ReturnStatusName.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Assign.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Assign.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.ModuleName, ctxt), this.PrepareCompoundSequenceTypeMatcher(xP_ast.Parameters, ctxt), this.PrepareOptionTypeMatcher(true, xP_ast.WithClause.HasValue ? this.PrepareTypeMatcher(xP_ast.WithClause.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.ExecuteOptions, ctxt));
    }
    /// <summary>
    /// Extends the execute-body shape with three required compounds, ProviderName, InitString and
    /// ProcedureName, in place of ModuleName, and has no WithClause.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteOpenDataSourceBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteOpenDataSourceBody xP_ast = ((TSqlExecuteOpenDataSourceBody)(xP));
        return this.Factory.CreateTSqlExecuteOpenDataSourceBodyMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.ReturnStatusName.HasValue ? this.PrepareTypeMatcher(xP_ast.ReturnStatusName.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Assign.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Assign.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.ProviderName, ctxt), this.PrepareTypeMatcher(xP_ast.InitString, ctxt), this.PrepareTypeMatcher(xP_ast.ProcedureName, ctxt), this.PrepareCompoundSequenceTypeMatcher(xP_ast.Parameters, ctxt), this.PrepareCompoundSequenceTypeMatcher(xP_ast.ExecuteOptions, ctxt));
    }
    /// <summary>
    /// Name is an optional compound, Value is required, and Assign, Output and Comma are optional
    /// atoms.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteProcedureArgMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteProcedureArg xP_ast = ((TSqlExecuteProcedureArg)(xP));
        // Comma is matched as a field of the argument itself. Whether it is present or null is
        // therefore part of this argument's matcher, not of the list that contains it.
        return this.Factory.CreateTSqlExecuteProcedureArgMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.Name.HasValue ? this.PrepareTypeMatcher(xP_ast.Name.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Assign.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Assign.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.Value, ctxt), this.PrepareOptionTypeMatcher(false, xP_ast.Output.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Output.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Comma.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Comma.Value, ctxt) : null));
    }
    /// <summary>
    /// Field-less node; the factory call takes no arguments.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteRecompileOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteRecompileOption xP_ast = ((TSqlExecuteRecompileOption)(xP));
        return this.Factory.CreateTSqlExecuteRecompileOptionMatcher();
    }
    /// <summary>
    /// The parentheses are optional atoms around the required ResultSetsItems list. A node without
    /// them passes null for both wrappers but still prepares the list.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteResultSetOptionMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteResultSetOption xP_ast = ((TSqlExecuteResultSetOption)(xP));
        return this.Factory.CreateTSqlExecuteResultSetOptionMatcher(this.PrepareOptionTypeMatcher(false, xP_ast.Lpar.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Lpar.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.ResultSetsItems, ctxt), this.PrepareOptionTypeMatcher(false, xP_ast.Rpar.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Rpar.Value, ctxt) : null));
    }
    /// <summary>
    /// Has the same six-field layout as the general execute body, in the same order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteSpExecSqlBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteSpExecSqlBody xP_ast = ((TSqlExecuteSpExecSqlBody)(xP));
        return this.Factory.CreateTSqlExecuteSpExecSqlBodyMatcher(this.PrepareOptionTypeMatcher(true, xP_ast.ReturnStatusName.HasValue ? this.PrepareTypeMatcher(xP_ast.ReturnStatusName.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, xP_ast.Assign.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Assign.Value, ctxt) : null), this.PrepareTypeMatcher(xP_ast.ModuleName, ctxt), this.PrepareCompoundSequenceTypeMatcher(xP_ast.Parameters, ctxt), this.PrepareOptionTypeMatcher(true, xP_ast.WithClause.HasValue ? this.PrepareTypeMatcher(xP_ast.WithClause.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.ExecuteOptions, ctxt));
    }
    /// <summary>
    /// An Argument list, then an optional Aas atom, an optional LoginOrUser compound, and the
    /// ExecuteOptions list.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareExecuteStringBodyMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlExecuteStringBody xP_ast = ((TSqlExecuteStringBody)(xP));
        return this.Factory.CreateTSqlExecuteStringBodyMatcher(this.PrepareCompoundSequenceTypeMatcher(xP_ast.Argument, ctxt), this.PrepareOptionTypeMatcher(false, xP_ast.Aas.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Aas.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_ast.LoginOrUser.HasValue ? this.PrepareTypeMatcher(xP_ast.LoginOrUser.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.ExecuteOptions, ctxt));
    }
    /// <summary>
    /// Name is required; Semicolon is an optional atom and Number an optional compound, so a name
    /// with a semicolon but no number yields a null-wrapped Number.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareModuleNameMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlModuleName xP_ast = ((TSqlModuleName)(xP));
        return this.Factory.CreateTSqlModuleNameMatcher(this.PrepareTypeMatcher(xP_ast.Name, ctxt), this.PrepareOptionTypeMatcher(false, xP_ast.Semicolon.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Semicolon.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, xP_ast.Number.HasValue ? this.PrepareTypeMatcher(xP_ast.Number.Value, ctxt) : null));
    }
    /// <summary>
    /// Field-less node, prepared the same way as the other keyword-only nodes in this class.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNoRevertMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlNoRevert xP_ast = ((TSqlNoRevert)(xP));
        return this.Factory.CreateTSqlNoRevertMatcher();
    }
    /// <summary>
    /// An optional Aas atom precedes the required Column sequence.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareResultSetsDefinitionColumnMatcher(Zenletia.Common.AST.ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt) {
        TSqlResultSetsDefinitionColumn xP_ast = ((TSqlResultSetsDefinitionColumn)(xP));
        return this.Factory.CreateTSqlResultSetsDefinitionColumnMatcher(this.PrepareOptionTypeMatcher(false, xP_ast.Aas.HasValue ? this.PrepareAtomValueMatcher(xP_ast.Aas.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(xP_ast.Column, ctxt));
    }
}

}
