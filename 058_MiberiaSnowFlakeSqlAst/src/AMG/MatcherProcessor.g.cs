#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG; 

public abstract partial class MatcherProcessor : BaseMatcherProcessor 
{

    public virtual IMatcher PrepareNameExprGetOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfNameExprGetOption n = (SfNameExprGetOption)xP;
        return Factory.CreateSfNameExprGetOptionMatcher( PrepareTypeMatcher((ICompound)n.Value, ctxt));
    }

    public virtual IMatcher PrepareNameExprPutOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfNameExprPutOption n = (SfNameExprPutOption)xP;
        return Factory.CreateSfNameExprPutOptionMatcher( PrepareTypeMatcher((ICompound)n.Value, ctxt));
    }

    public virtual IMatcher PrepareObjectConstructMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfObjectConstruct n = (SfObjectConstruct)xP;
        return Factory.CreateSfObjectConstructMatcher( PrepareAtomValueMatcher((Atom)n.Name, ctxt), PrepareTypeMatcher((ICompound)n.JsonObjectContent, ctxt));
    }

    public virtual IMatcher PrepareObjectConstructEntryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfObjectConstructEntry n = (SfObjectConstructEntry)xP;
        return Factory.CreateSfObjectConstructEntryMatcher( PrepareTypeMatcher((ICompound)n.Key, ctxt), PrepareTypeMatcher((ICompound)n.Value, ctxt));
    }

    public virtual IMatcher PrepareParameterDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfParameterDeclaration n = (SfParameterDeclaration)xP;
        return Factory.CreateSfParameterDeclarationMatcher( PrepareOptionTypeMatcher(true, n.Name.HasValue ? PrepareTypeMatcher((ICompound)n.Name.Value, ctxt): null), PrepareOptionTypeMatcher(true, n.ParameterMode.HasValue ? PrepareTypeMatcher((ICompound)n.ParameterMode.Value, ctxt): null), PrepareTypeMatcher((ICompound)n.DataType, ctxt), PrepareOptionTypeMatcher(true, n.DefaultClause.HasValue ? PrepareTypeMatcher((ICompound)n.DefaultClause.Value, ctxt): null));
    }

    public virtual IMatcher PreparePipeStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfPipeStatement n = (SfPipeStatement)xP;
        return Factory.CreateSfPipeStatementMatcher( PrepareTypeMatcher((ICompound)n.Source, ctxt), PrepareTypeMatcher((ICompound)n.Consumer, ctxt));
    }

    public virtual IMatcher PrepareProcedureJsBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfProcedureJsBody n = (SfProcedureJsBody)xP;
        return Factory.CreateSfProcedureJsBodyMatcher( PrepareTypeMatcher((ICompound)n.ProcedureBody, ctxt));
    }

    public virtual IMatcher PreparePutMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfPut n = (SfPut)xP;
        return Factory.CreateSfPutMatcher( PrepareTypeMatcher((ICompound)n.File, ctxt), PrepareTypeMatcher((ICompound)n.Stage, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)n.Options, ctxt));
    }

    public virtual IMatcher PrepareQueryMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfQuery n = (SfQuery)xP;
        return Factory.CreateSfQueryMatcher( PrepareTypeMatcher((ICompound)n.Statement, ctxt));
    }

    public virtual IMatcher PrepareRaiseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfRaise n = (SfRaise)xP;
        return Factory.CreateSfRaiseMatcher( PrepareOptionTypeMatcher(true, n.Name.HasValue ? PrepareTypeMatcher((ICompound)n.Name.Value, ctxt): null));
    }

    public virtual IMatcher PrepareResultsetDeclarationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfResultsetDeclaration n = (SfResultsetDeclaration)xP;
        return Factory.CreateSfResultsetDeclarationMatcher( PrepareTypeMatcher((ICompound)n.Name, ctxt), PrepareOptionTypeMatcher(true, n.Mode.HasValue ? PrepareTypeMatcher((ICompound)n.Mode.Value, ctxt): null), PrepareOptionTypeMatcher(true, n.Query.HasValue ? PrepareTypeMatcher((ICompound)n.Query.Value, ctxt): null));
    }

    public virtual IMatcher PrepareRowAccessPolicyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfRowAccessPolicy n = (SfRowAccessPolicy)xP;
        return Factory.CreateSfRowAccessPolicyMatcher( PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher((Atom)n.With.Value, ctxt): null), PrepareTypeMatcher((ICompound)n.PolicyName, ctxt), PrepareTypeMatcher((ICompound)n.ColumnNames, ctxt));
    }

    public virtual IMatcher PrepareShowPrimaryKeysStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfShowPrimaryKeysStatement n = (SfShowPrimaryKeysStatement)xP;
        return Factory.CreateSfShowPrimaryKeysStatementMatcher();
    }

    public virtual IMatcher PrepareShowStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfShowStatement n = (SfShowStatement)xP;
        return Factory.CreateSfShowStatementMatcher( PrepareAtomValueMatcher((Atom)n.ObjectKind, ctxt));
    }

    public virtual IMatcher PrepareSpecificLanguagueMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfSpecificLanguague n = (SfSpecificLanguague)xP;
        return Factory.CreateSfSpecificLanguagueMatcher( PrepareAtomValueMatcher((Atom)n.Keyword, ctxt));
    }

    public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfStat n = (SfStat)xP;
        return Factory.CreateSfStatMatcher( PrepareTypeMatcher((ICompound)n.Stat, ctxt), PrepareOptionTypeMatcher(false, n.Semicolon.HasValue ? PrepareAtomValueMatcher((Atom)n.Semicolon.Value, ctxt): null));
    }

    public virtual IMatcher PrepareSystemFunctionCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfSystemFunctionCall n = (SfSystemFunctionCall)xP;
        return Factory.CreateSfSystemFunctionCallMatcher( PrepareAtomValueMatcher((Atom)n.Function, ctxt), PrepareTypeMatcher((ICompound)n.ArgumentList, ctxt));
    }

    public virtual IMatcher PrepareTableScopeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfTableScope n = (SfTableScope)xP;
        return Factory.CreateSfTableScopeMatcher( PrepareOptionTypeMatcher(true, n.Scope.HasValue ? PrepareTypeMatcher((ICompound)n.Scope.Value, ctxt): null));
    }

    public virtual IMatcher PrepareUnpivotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfUnpivot n = (SfUnpivot)xP;
        return Factory.CreateSfUnpivotMatcher( PrepareTypeMatcher((ICompound)n.RelatedQuery, ctxt), PrepareTypeMatcher((ICompound)n.ValueColumn, ctxt), PrepareTypeMatcher((ICompound)n.NameColumn, ctxt), PrepareTypeMatcher((ICompound)n.ColumnNamesList, ctxt));
    }

    public virtual IMatcher PrepareUseStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfUseStatement n = (SfUseStatement)xP;
        return Factory.CreateSfUseStatementMatcher( PrepareAtomValueMatcher((Atom)n.StorageKind, ctxt), PrepareTypeMatcher((ICompound)n.Name, ctxt));
    }

    public virtual IMatcher PrepareUsingMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfUsing n = (SfUsing)xP;
        return Factory.CreateSfUsingMatcher(PrepareOptionTypeMatcher(false ,n.Lpar.HasValue ? PrepareAtomValueMatcher(n.Lpar.Value, ctxt): null), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)n.Arguments, ctxt), PrepareOptionTypeMatcher(false, n.Rpar.HasValue ? PrepareAtomValueMatcher(n.Rpar.Value, ctxt): null), PrepareOptionTypeMatcher(true, n.Alias.HasValue ? PrepareTypeMatcher((ICompound)n.Alias.Value, ctxt): null));
    }

    public virtual IMatcher PrepareUsingTemplateTableSourceMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfUsingTemplateTableSource n = (SfUsingTemplateTableSource)xP;
        return Factory.CreateSfUsingTemplateTableSourceMatcher( PrepareTypeMatcher((ICompound)n.Query, ctxt));
    }

    public virtual IMatcher PrepareVariableDeclarationSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfVariableDeclarationSpecification n = (SfVariableDeclarationSpecification)xP;
        return Factory.CreateSfVariableDeclarationSpecificationMatcher( PrepareTypeMatcher((ICompound)n.Mode, ctxt), PrepareTypeMatcher((ICompound)n.Expr, ctxt));
    }

    public virtual IMatcher PrepareWhenIntoStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfWhenIntoStatement n = (SfWhenIntoStatement)xP;
        return Factory.CreateSfWhenIntoStatementMatcher( PrepareTypeMatcher((ICompound)n.Condition, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)n.InsertIntoValues, ctxt));
    }

    public virtual IMatcher PrepareWhileMatcher(ICompound xP, IPrepareContext ctxt)
    {
        SfWhile n = (SfWhile)xP;
        return Factory.CreateSfWhileMatcher( PrepareTypeMatcher((ICompound)n.Condition, ctxt), PrepareTypeMatcher((ICompound)n.Body, ctxt));
    }

}
