namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        #region Matchers para: Miberia.Ora.Sql.Ast.OraRejectLimit
        
        public partial class OraRejectLimitMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraRejectLimit)
                {
                    global::Miberia.Ora.Sql.Ast.OraRejectLimit comp = ((global::Miberia.Ora.Sql.Ast.OraRejectLimit)(compound));
                    yield return res;
                    
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("OraRejectLimit _");
                builder.Append(')');
            }

        }

        #endregion

        #region Matchers para: Miberia.Ora.Sql.Ast.OraRejectLimitValue
        
        public class OraRejectLimitValueMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher;
            
            public OraRejectLimitValueMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;

            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is global::Miberia.Ora.Sql.Ast.OraRejectLimitValue)
                {
                    global::Miberia.Ora.Sql.Ast.OraRejectLimitValue comp = ((global::Miberia.Ora.Sql.Ast.OraRejectLimitValue)(compound));
                    global::Zenletia.Common.Tools.Matching.IMatchResult aux;
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    if ((comp.Value.Kind == this.ValuePropMatcher.Kind))
                    {
                        if ((comp.Value.Kind == 1))
                        {
                            aux = this.ValuePropMatcher.Matcher.MatchAtom(((global::Zenletia.Common.AST.Atom)(comp.Value.Value1)));
                        }
                        else
                        {
                            if ((comp.Value.Kind == 2))
                            {
                                aux = this.ValuePropMatcher.Matcher.MatchAtom(((global::Zenletia.Common.AST.Atom)(comp.Value.Value2)));
                            }
                            else
                            {
                                aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraRejectLimitValue)
                {
                    global::Miberia.Ora.Sql.Ast.OraRejectLimitValue comp = ((global::Miberia.Ora.Sql.Ast.OraRejectLimitValue)(compound));
                    if ((comp.Value.Kind == this.ValuePropMatcher.Kind))
                    {
                        global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> mres;
                        if ((comp.Value.Kind == 1))
                        {
                            mres = this.ValuePropMatcher.Matcher.MultiMatchAtom(((global::Zenletia.Common.AST.Atom)(comp.Value.Value1)), res, ctxt);
                        }
                        else
                        {
                            if ((comp.Value.Kind == 2))
                            {
                                mres = this.ValuePropMatcher.Matcher.MultiMatchAtom(((global::Zenletia.Common.AST.Atom)(comp.Value.Value2)), res, ctxt);
                            }
                            else
                            {
                                yield break;
                            }
                        }
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres1 in mres)
                        {
                            res = auxres1;
                            yield return res;
                        }
                        
                    }
                }
            }
            
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("OraRejectLimitValue _");
                builder.Append(": ");
                builder.Append('(');
                builder.Append('(');
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }

        }

        #endregion

        #region Matchers para: Miberia.Ora.Sql.Ast.OraRelationalTable
        
        public class OraRelationalTableMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableElement> TableElementsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher BlockchainClausePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DefaultCollationPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OnCommitDefinitionPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher OnCommitRowsPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher UsageQueuePropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PropertiesPropMatcher;
            
            public OraRelationalTableMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableElement> TableElementsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher BlockchainClausePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DefaultCollationPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnCommitDefinitionPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher OnCommitRowsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher UsageQueuePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher PropertiesPropMatcher)
            {
                this.TableElementsPropMatcher = TableElementsPropMatcher;
                this.BlockchainClausePropMatcher = BlockchainClausePropMatcher;
                this.DefaultCollationPropMatcher = DefaultCollationPropMatcher;
                this.OnCommitDefinitionPropMatcher = OnCommitDefinitionPropMatcher;
                this.OnCommitRowsPropMatcher = OnCommitRowsPropMatcher;
                this.UsageQueuePropMatcher = UsageQueuePropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;

            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is global::Miberia.Ora.Sql.Ast.OraRelationalTable)
                {
                    global::Miberia.Ora.Sql.Ast.OraRelationalTable comp = ((global::Miberia.Ora.Sql.Ast.OraRelationalTable)(compound));
                    global::Zenletia.Common.Tools.Matching.IMatchResult aux;
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    aux = this.TableElementsPropMatcher.Match(0, comp.TableElements);
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    if ((comp.BlockchainClause.HasValue && this.BlockchainClausePropMatcher.Specified))
                    {
                        aux = this.BlockchainClausePropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.BlockchainClause.Value)));
                    }
                    else
                    {
                        if (((comp.BlockchainClause.HasValue == false) 
                                    && (this.BlockchainClausePropMatcher.Specified == false)))
                        {
                            aux = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    if ((comp.DefaultCollation.HasValue && this.DefaultCollationPropMatcher.Specified))
                    {
                        aux = this.DefaultCollationPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.DefaultCollation.Value)));
                    }
                    else
                    {
                        if (((comp.DefaultCollation.HasValue == false) 
                                    && (this.DefaultCollationPropMatcher.Specified == false)))
                        {
                            aux = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    if ((comp.OnCommitDefinition.HasValue && this.OnCommitDefinitionPropMatcher.Specified))
                    {
                        aux = this.OnCommitDefinitionPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.OnCommitDefinition.Value)));
                    }
                    else
                    {
                        if (((comp.OnCommitDefinition.HasValue == false) 
                                    && (this.OnCommitDefinitionPropMatcher.Specified == false)))
                        {
                            aux = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    if ((comp.OnCommitRows.HasValue && this.OnCommitRowsPropMatcher.Specified))
                    {
                        aux = this.OnCommitRowsPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.OnCommitRows.Value)));
                    }
                    else
                    {
                        if (((comp.OnCommitRows.HasValue == false) 
                                    && (this.OnCommitRowsPropMatcher.Specified == false)))
                        {
                            aux = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    if ((comp.UsageQueue.HasValue && this.UsageQueuePropMatcher.Specified))
                    {
                        aux = this.UsageQueuePropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.UsageQueue.Value)));
                    }
                    else
                    {
                        if (((comp.UsageQueue.HasValue == false) 
                                    && (this.UsageQueuePropMatcher.Specified == false)))
                        {
                            aux = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    if ((comp.Properties.HasValue && this.PropertiesPropMatcher.Specified))
                    {
                        aux = this.PropertiesPropMatcher.Matcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.Properties.Value)));
                    }
                    else
                    {
                        if (((comp.Properties.HasValue == false) 
                                    && (this.PropertiesPropMatcher.Specified == false)))
                        {
                            aux = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraRelationalTable)
                {
                    global::Miberia.Ora.Sql.Ast.OraRelationalTable comp = ((global::Miberia.Ora.Sql.Ast.OraRelationalTable)(compound));
                    global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> mres;
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres1 in this.TableElementsPropMatcher.MultiMatch(0, comp.TableElements, res, ctxt))
                    {
                        res = auxres1;
                        if ((comp.BlockchainClause.HasValue && this.BlockchainClausePropMatcher.Specified))
                        {
                            mres = this.BlockchainClausePropMatcher.Matcher.MultiMatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.BlockchainClause.Value)), res, ctxt);
                        }
                        else
                        {
                            if (((comp.BlockchainClause.HasValue == false) 
                                        && (this.BlockchainClausePropMatcher.Specified == false)))
                            {
                                mres = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                                break;
                            }
                        }
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres2 in mres)
                        {
                            res = auxres2;
                            if ((comp.DefaultCollation.HasValue && this.DefaultCollationPropMatcher.Specified))
                            {
                                mres = this.DefaultCollationPropMatcher.Matcher.MultiMatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.DefaultCollation.Value)), res, ctxt);
                            }
                            else
                            {
                                if (((comp.DefaultCollation.HasValue == false) 
                                            && (this.DefaultCollationPropMatcher.Specified == false)))
                                {
                                    mres = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                                }
                                else
                                {
                                    yield break;
                                }
                            }
                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres3 in mres)
                            {
                                res = auxres3;
                                if ((comp.OnCommitDefinition.HasValue && this.OnCommitDefinitionPropMatcher.Specified))
                                {
                                    mres = this.OnCommitDefinitionPropMatcher.Matcher.MultiMatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.OnCommitDefinition.Value)), res, ctxt);
                                }
                                else
                                {
                                    if (((comp.OnCommitDefinition.HasValue == false) 
                                                && (this.OnCommitDefinitionPropMatcher.Specified == false)))
                                    {
                                        mres = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres4 in mres)
                                {
                                    res = auxres4;
                                    if ((comp.OnCommitRows.HasValue && this.OnCommitRowsPropMatcher.Specified))
                                    {
                                        mres = this.OnCommitRowsPropMatcher.Matcher.MultiMatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.OnCommitRows.Value)), res, ctxt);
                                    }
                                    else
                                    {
                                        if (((comp.OnCommitRows.HasValue == false) 
                                                    && (this.OnCommitRowsPropMatcher.Specified == false)))
                                        {
                                            mres = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                    }
                                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres5 in mres)
                                    {
                                        res = auxres5;
                                        if ((comp.UsageQueue.HasValue && this.UsageQueuePropMatcher.Specified))
                                        {
                                            mres = this.UsageQueuePropMatcher.Matcher.MultiMatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.UsageQueue.Value)), res, ctxt);
                                        }
                                        else
                                        {
                                            if (((comp.UsageQueue.HasValue == false) 
                                                        && (this.UsageQueuePropMatcher.Specified == false)))
                                            {
                                                mres = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                        }
                                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres6 in mres)
                                        {
                                            res = auxres6;
                                            if ((comp.Properties.HasValue && this.PropertiesPropMatcher.Specified))
                                            {
                                                mres = this.PropertiesPropMatcher.Matcher.MultiMatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.Properties.Value)), res, ctxt);
                                            }
                                            else
                                            {
                                                if (((comp.Properties.HasValue == false) 
                                                            && (this.PropertiesPropMatcher.Specified == false)))
                                                {
                                                    mres = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                            }
                                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres7 in mres)
                                            {
                                                res = auxres7;
                                                yield return res;
                                            }
                                            
                                        }
                                        
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
            }
            
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("OraRelationalTable _");
                builder.Append(": ");
                builder.Append('(');
                builder.Append('(');
                builder.Append("@`_.TableElements` :");
                this.TableElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.BlockchainClause` :");
                this.BlockchainClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.DefaultCollation` :");
                this.DefaultCollationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.OnCommitDefinition` :");
                this.OnCommitDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.OnCommitRows` :");
                this.OnCommitRowsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.UsageQueue` :");
                this.UsageQueuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.Properties` :");
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }

        }

        #endregion

        #region Matchers para: Miberia.Ora.Sql.Ast.OraRelationalTableDefaultCollation
        
        public class OraRelationalTableDefaultCollationMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher DefaultCollationPropMatcher;
            
            public OraRelationalTableDefaultCollationMatcher(global::Zenletia.Common.Tools.Matching.IMatcher DefaultCollationPropMatcher)
            {
                this.DefaultCollationPropMatcher = DefaultCollationPropMatcher;

            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is global::Miberia.Ora.Sql.Ast.OraRelationalTableDefaultCollation)
                {
                    global::Miberia.Ora.Sql.Ast.OraRelationalTableDefaultCollation comp = ((global::Miberia.Ora.Sql.Ast.OraRelationalTableDefaultCollation)(compound));
                    global::Zenletia.Common.Tools.Matching.IMatchResult aux;
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    aux = this.DefaultCollationPropMatcher.MatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.DefaultCollation)));
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraRelationalTableDefaultCollation)
                {
                    global::Miberia.Ora.Sql.Ast.OraRelationalTableDefaultCollation comp = ((global::Miberia.Ora.Sql.Ast.OraRelationalTableDefaultCollation)(compound));
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres1 in this.DefaultCollationPropMatcher.MultiMatchCompound(((global::Zenletia.Common.AST.ICompound)(comp.DefaultCollation)), res, ctxt))
                    {
                        res = auxres1;
                        yield return res;
                    }
                    
                }
            }
            
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("OraRelationalTableDefaultCollation _");
                builder.Append(": ");
                builder.Append('(');
                builder.Append('(');
                builder.Append("@`_.DefaultCollation` :");
                this.DefaultCollationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }

        }

        #endregion

        #region Matchers para: Miberia.Ora.Sql.Ast.OraReturnAs
        
        public class OraReturnAsMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher LocatorOrValuePropMatcher;
            
            public OraReturnAsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher LocatorOrValuePropMatcher)
            {
                this.AasPropMatcher = AasPropMatcher;
                this.LocatorOrValuePropMatcher = LocatorOrValuePropMatcher;

            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is global::Miberia.Ora.Sql.Ast.OraReturnAs)
                {
                    global::Miberia.Ora.Sql.Ast.OraReturnAs comp = ((global::Miberia.Ora.Sql.Ast.OraReturnAs)(compound));
                    global::Zenletia.Common.Tools.Matching.IMatchResult aux;
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    if ((comp.Aas.HasValue && this.AasPropMatcher.Specified))
                    {
                        aux = this.AasPropMatcher.Matcher.MatchAtom(((global::Zenletia.Common.AST.Atom)(comp.Aas.Value)));
                    }
                    else
                    {
                        if (((comp.Aas.HasValue == false) 
                                    && (this.AasPropMatcher.Specified == false)))
                        {
                            aux = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    aux = this.LocatorOrValuePropMatcher.MatchAtom(((global::Zenletia.Common.AST.Atom)(comp.LocatorOrValue)));
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraReturnAs)
                {
                    global::Miberia.Ora.Sql.Ast.OraReturnAs comp = ((global::Miberia.Ora.Sql.Ast.OraReturnAs)(compound));
                    global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> mres;
                    if ((comp.Aas.HasValue && this.AasPropMatcher.Specified))
                    {
                        mres = this.AasPropMatcher.Matcher.MultiMatchAtom(((global::Zenletia.Common.AST.Atom)(comp.Aas.Value)), res, ctxt);
                    }
                    else
                    {
                        if (((comp.Aas.HasValue == false) 
                                    && (this.AasPropMatcher.Specified == false)))
                        {
                            mres = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres1 in mres)
                    {
                        res = auxres1;
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres2 in this.LocatorOrValuePropMatcher.MultiMatchAtom(((global::Zenletia.Common.AST.Atom)(comp.LocatorOrValue)), res, ctxt))
                        {
                            res = auxres2;
                            yield return res;
                        }
                        
                    }
                    
                }
            }
            
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("OraReturnAs _");
                builder.Append(": ");
                builder.Append('(');
                builder.Append('(');
                builder.Append("@`_.Aas` :");
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append('&');
                builder.Append('(');
                builder.Append("@`_.LocatorOrValue` :");
                this.LocatorOrValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }

        }

        #endregion

        #region Matchers para: Miberia.Ora.Sql.Ast.OraSaltNoSalt
        
        public class OraSaltNoSaltMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher;
            
            public OraSaltNoSaltMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher)
            {
                this.NoPropMatcher = NoPropMatcher;

            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is global::Miberia.Ora.Sql.Ast.OraSaltNoSalt)
                {
                    global::Miberia.Ora.Sql.Ast.OraSaltNoSalt comp = ((global::Miberia.Ora.Sql.Ast.OraSaltNoSalt)(compound));
                    global::Zenletia.Common.Tools.Matching.IMatchResult aux;
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    if ((comp.No.HasValue && this.NoPropMatcher.Specified))
                    {
                        aux = this.NoPropMatcher.Matcher.MatchAtom(((global::Zenletia.Common.AST.Atom)(comp.No.Value)));
                    }
                    else
                    {
                        if (((comp.No.HasValue == false) 
                                    && (this.NoPropMatcher.Specified == false)))
                        {
                            aux = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            aux = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraSaltNoSalt)
                {
                    global::Miberia.Ora.Sql.Ast.OraSaltNoSalt comp = ((global::Miberia.Ora.Sql.Ast.OraSaltNoSalt)(compound));
                    global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> mres;
                    if ((comp.No.HasValue && this.NoPropMatcher.Specified))
                    {
                        mres = this.NoPropMatcher.Matcher.MultiMatchAtom(((global::Zenletia.Common.AST.Atom)(comp.No.Value)), res, ctxt);
                    }
                    else
                    {
                        if (((comp.No.HasValue == false) 
                                    && (this.NoPropMatcher.Specified == false)))
                        {
                            mres = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres1 in mres)
                    {
                        res = auxres1;
                        yield return res;
                    }
                    
                }
            }
            
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("OraSaltNoSalt _");
                builder.Append(": ");
                builder.Append('(');
                builder.Append('(');
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }

        }

        #endregion

        #region Matchers para: Miberia.Ora.Sql.Ast.OraSharingExtendedData
        
        public class OraSharingExtendedDataMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            public OraSharingExtendedDataMatcher()
            {

            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is global::Miberia.Ora.Sql.Ast.OraSharingExtendedData)
                {
                    global::Miberia.Ora.Sql.Ast.OraSharingExtendedData comp = ((global::Miberia.Ora.Sql.Ast.OraSharingExtendedData)(compound));
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraSharingExtendedData)
                {
                    global::Miberia.Ora.Sql.Ast.OraSharingExtendedData comp = ((global::Miberia.Ora.Sql.Ast.OraSharingExtendedData)(compound));
                    yield return res;
                    
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("OraSharingExtendedData _");
                builder.Append(')');
            }

        }

        #endregion

        #region Matchers para: Miberia.Ora.Sql.Ast.OraSharingValue
        
        public class OraSharingValueMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
            
            public OraSharingValueMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;

            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is global::Miberia.Ora.Sql.Ast.OraSharingValue)
                {
                    global::Miberia.Ora.Sql.Ast.OraSharingValue comp = ((global::Miberia.Ora.Sql.Ast.OraSharingValue)(compound));
                    global::Zenletia.Common.Tools.Matching.IMatchResult aux;
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    aux = this.ValuePropMatcher.MatchAtom(((global::Zenletia.Common.AST.Atom)(comp.Value)));
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    res = res.Combine(aux);
                    
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
                if (compound is global::Miberia.Ora.Sql.Ast.OraSharingValue)
                {
                    global::Miberia.Ora.Sql.Ast.OraSharingValue comp = ((global::Miberia.Ora.Sql.Ast.OraSharingValue)(compound));
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult auxres1 in this.ValuePropMatcher.MultiMatchAtom(((global::Zenletia.Common.AST.Atom)(comp.Value)), res, ctxt))
                    {
                        res = auxres1;
                        yield return res;
                    }
                    
                }
            }
            
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("OraSharingValue _");
                builder.Append(": ");
                builder.Append('(');
                builder.Append('(');
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }

        }

        #endregion

        #region Matchers para: Miberia.Ora.Sql.Ast.OraSortColumnOption
        
        public partial class OraSortColumnOptionMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            
            public OraSortColumnOptionMatcher()
            {

            }
        }

        #endregion

    }
}
