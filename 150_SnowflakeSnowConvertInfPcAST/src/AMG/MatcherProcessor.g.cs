using System.Collections;

using System.Collections.Generic;

using System.Collections.Immutable;


using System.Diagnostics.CodeAnalysis;

using System.Linq;

using System.Text;


using System.Xml.Serialization;

using Zenletia.Common.AST;

using Zenletia.Common.AST.Fixing;

using Zenletia.Common.AST.Visitors.Modifiers;

using Zenletia.Common.Tools;

using Zenletia.Common.Tools.Matching;

using Zenletia.Common.Tools.Matching.Compound;

using Zenletia.Common.Tools.Matching.Sequence;

using Zenletia.Common.Tools.Matching.Terminal;

using Zenletia.Common.Tools.Matching.Transformer;

using Zenletia.Common.Tools.Matching.Type;

using Snowflake.Etl.AST;

using Snowflake.SnowConvert.InfPc.AST.AMG;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    abstract public partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class InfPcMetadataExtensionMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            
            IMatcher VendorNamePropMatcher;
            
            IMatcher DomainNamePropMatcher;
            
            IMatcher DataTypePropMatcher;
            
            IMatcher ValuePropMatcher;
            
            OptionMatcher MaxLengthPropMatcher;
            
            OptionMatcher DescriptionPropMatcher;
            
            OptionMatcher IsShareReadPropMatcher;
            
            OptionMatcher IsShareWritePropMatcher;
            
            OptionMatcher IsClientVisiblePropMatcher;
            
            OptionMatcher IsClientEditablePropMatcher;
            
            OptionMatcher IsReusablePropMatcher;
            
            OptionMatcher ComponentVersionPropMatcher;
            
            public InfPcMetadataExtensionMatcher(IMatcher NamePropMatcher, IMatcher VendorNamePropMatcher, IMatcher DomainNamePropMatcher, IMatcher DataTypePropMatcher, IMatcher ValuePropMatcher,OptionMatcher MaxLengthPropMatcher,OptionMatcher DescriptionPropMatcher,OptionMatcher IsShareReadPropMatcher,OptionMatcher IsShareWritePropMatcher,OptionMatcher IsClientVisiblePropMatcher,OptionMatcher IsClientEditablePropMatcher,OptionMatcher IsReusablePropMatcher,OptionMatcher ComponentVersionPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                
                this.VendorNamePropMatcher = VendorNamePropMatcher;
                
                this.DomainNamePropMatcher = DomainNamePropMatcher;
                
                this.DataTypePropMatcher = DataTypePropMatcher;
                
                this.ValuePropMatcher = ValuePropMatcher;
                
                this.MaxLengthPropMatcher = MaxLengthPropMatcher;
                
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                
                this.IsShareReadPropMatcher = IsShareReadPropMatcher;
                
                this.IsShareWritePropMatcher = IsShareWritePropMatcher;
                
                this.IsClientVisiblePropMatcher = IsClientVisiblePropMatcher;
                
                this.IsClientEditablePropMatcher = IsClientEditablePropMatcher;
                
                this.IsReusablePropMatcher = IsReusablePropMatcher;
                
                this.ComponentVersionPropMatcher = ComponentVersionPropMatcher;
                
            }
            
            override public  IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is InfPcMetadataExtension)) {
                    IMatchResult resultProp;
                    InfPcMetadataExtension target = ((InfPcMetadataExtension)(compound));
                    result = new MatchResult(true);
                    resultProp = NamePropMatcher.MatchCompound(target.Name);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    resultProp = VendorNamePropMatcher.MatchCompound(target.VendorName);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    resultProp = DomainNamePropMatcher.MatchCompound(target.DomainName);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    resultProp = DataTypePropMatcher.MatchCompound(target.DataType);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    resultProp = ValuePropMatcher.MatchCompound(target.Value);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.MaxLength.HasValue && this.MaxLengthPropMatcher.Specified)) {
                        resultProp = MaxLengthPropMatcher.Matcher.MatchCompound(target.MaxLength.Value);
                    }
                    else {
                        if ((!target.MaxLength.HasValue 
                                    && !this.MaxLengthPropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.Description.HasValue 
                                && this.DescriptionPropMatcher.Specified)) {
                        resultProp = this.DescriptionPropMatcher.Matcher.MatchCompound(target.Description.Value);
                    }
                    else {
                        if ((!target.Description.HasValue 
                                    && !this.DescriptionPropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.IsShareRead.HasValue 
                                && this.IsShareReadPropMatcher.Specified)) {
                        resultProp = this.IsShareReadPropMatcher.Matcher.MatchCompound(target.IsShareRead.Value);
                    }
                    else {
                        if ((!target.IsShareRead.HasValue 
                                    && !this.IsShareReadPropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.IsShareWrite.HasValue 
                                && this.IsShareWritePropMatcher.Specified)) {
                        resultProp = this.IsShareWritePropMatcher.Matcher.MatchCompound(target.IsShareWrite.Value);
                    }
                    else {
                        if ((!target.IsShareWrite.HasValue 
                                    && !this.IsShareWritePropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.IsClientVisible.HasValue 
                                && this.IsClientVisiblePropMatcher.Specified)) {
                        resultProp = this.IsClientVisiblePropMatcher.Matcher.MatchCompound(target.IsClientVisible.Value);
                    }
                    else {
                        if ((!target.IsClientVisible.HasValue 
                                    && !this.IsClientVisiblePropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.IsClientEditable.HasValue 
                                && this.IsClientEditablePropMatcher.Specified)) {
                        resultProp = this.IsClientEditablePropMatcher.Matcher.MatchCompound(target.IsClientEditable.Value);
                    }
                    else {
                        if ((!target.IsClientEditable.HasValue 
                                    && !this.IsClientEditablePropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.IsReusable.HasValue 
                                && this.IsReusablePropMatcher.Specified)) {
                        resultProp = this.IsReusablePropMatcher.Matcher.MatchCompound(target.IsReusable.Value);
                    }
                    else {
                        if ((!target.IsReusable.HasValue 
                                    && !this.IsReusablePropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.ComponentVersion.HasValue 
                                && this.ComponentVersionPropMatcher.Specified)) {
                        resultProp = this.ComponentVersionPropMatcher.Matcher.MatchCompound(target.ComponentVersion.Value);
                    }
                    else {
                        if ((!target.ComponentVersion.HasValue 
                                    && !this.ComponentVersionPropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            override public  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if ((compound is InfPcMetadataExtension)) {
                    IEnumerable<IMatchResult> __nextMatchesProp__64;
                    InfPcMetadataExtension target = ((InfPcMetadataExtension)(compound));
                    foreach (IMatchResult CurrNamePropResult in NamePropMatcher.MultiMatchCompound(target.Name, currResult, ctxt)) {
                        IEnumerable<IMatchResult> __nextMatchesProp__63;
                        currResult = CurrNamePropResult;
                        foreach (IMatchResult CurrVendorNamePropResult in VendorNamePropMatcher.MultiMatchCompound(target.VendorName, currResult, ctxt)) {
                            currResult = CurrVendorNamePropResult;
                            foreach (IMatchResult CurrDomainNamePropResult in DomainNamePropMatcher.MultiMatchCompound(target.DomainName, currResult, ctxt)) {
                                IEnumerable<IMatchResult> __nextMatchesProp__65;
                                currResult = CurrDomainNamePropResult;
                                foreach (IMatchResult CurrDataTypePropResult in DataTypePropMatcher.MultiMatchCompound(target.DataType, currResult, ctxt)) {
                                    IEnumerable<IMatchResult> __nextMatchesProp__66;
                                    currResult = CurrDataTypePropResult;
                                    foreach (IMatchResult CurrValuePropResult in ValuePropMatcher.MultiMatchCompound(target.Value, currResult, ctxt)) {
                                        IEnumerable<IMatchResult> __nextMatchesProp__67;
                                        currResult = CurrValuePropResult;
                                        if ((target.MaxLength.HasValue 
                                                    && this.MaxLengthPropMatcher.Specified)) {
                                            __nextMatchesProp__63 = MaxLengthPropMatcher.Matcher.MultiMatchCompound(target.MaxLength.Value, currResult, ctxt);
                                        }
                                        else {
                                            if ((!target.MaxLength.HasValue 
                                                        && !this.MaxLengthPropMatcher.Specified)) {
                                                __nextMatchesProp__63 = MatchResult.SingleElementSequence(currResult);
                                            }
                                            else {
                                                yield break;
                                            }
                                        }
                                        foreach (IMatchResult CurrMaxLengthPropResult in __nextMatchesProp__63) {
                                            IEnumerable<IMatchResult> __nextMatchesProp__68;
                                            currResult = CurrMaxLengthPropResult;
                                            if ((target.Description.HasValue 
                                                        && this.DescriptionPropMatcher.Specified)) {
                                                __nextMatchesProp__64 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(target.Description.Value, currResult, ctxt);
                                            }
                                            else {
                                                if ((!target.Description.HasValue 
                                                            && !this.DescriptionPropMatcher.Specified)) {
                                                    __nextMatchesProp__64 = MatchResult.SingleElementSequence(currResult);
                                                }
                                                else {
                                                    yield break;
                                                }
                                            }
                                            foreach (IMatchResult CurrDescriptionPropResult in __nextMatchesProp__64) {
                                                IEnumerable<IMatchResult> __nextMatchesProp__69;
                                                currResult = CurrDescriptionPropResult;
                                                if ((target.IsShareRead.HasValue 
                                                            && this.IsShareReadPropMatcher.Specified)) {
                                                    __nextMatchesProp__65 = this.IsShareReadPropMatcher.Matcher.MultiMatchCompound(target.IsShareRead.Value, currResult, ctxt);
                                                }
                                                else {
                                                    if ((!target.IsShareRead.HasValue 
                                                                && !this.IsShareReadPropMatcher.Specified)) {
                                                        __nextMatchesProp__65 = MatchResult.SingleElementSequence(currResult);
                                                    }
                                                    else {
                                                        yield break;
                                                    }
                                                }
                                                foreach (IMatchResult CurrIsShareReadPropResult in __nextMatchesProp__65) {
                                                    IEnumerable<IMatchResult> __nextMatchesProp__70;
                                                    currResult = CurrIsShareReadPropResult;
                                                    if ((target.IsShareWrite.HasValue 
                                                                && this.IsShareWritePropMatcher.Specified)) {
                                                        __nextMatchesProp__66 = this.IsShareWritePropMatcher.Matcher.MultiMatchCompound(target.IsShareWrite.Value, currResult, ctxt);
                                                    }
                                                    else {
                                                        if ((!target.IsShareWrite.HasValue 
                                                                    && !this.IsShareWritePropMatcher.Specified)) {
                                                            __nextMatchesProp__66 = MatchResult.SingleElementSequence(currResult);
                                                        }
                                                        else {
                                                            yield break;
                                                        }
                                                    }
                                                    foreach (IMatchResult CurrIsShareWritePropResult in __nextMatchesProp__66) {
                                                        currResult = CurrIsShareWritePropResult;
                                                        if ((target.IsClientVisible.HasValue 
                                                                    && this.IsClientVisiblePropMatcher.Specified)) {
                                                            __nextMatchesProp__67 = this.IsClientVisiblePropMatcher.Matcher.MultiMatchCompound(target.IsClientVisible.Value, currResult, ctxt);
                                                        }
                                                        else {
                                                            if ((!target.IsClientVisible.HasValue 
                                                                        && !this.IsClientVisiblePropMatcher.Specified)) {
                                                                __nextMatchesProp__67 = MatchResult.SingleElementSequence(currResult);
                                                            }
                                                            else {
                                                                yield break;
                                                            }
                                                        }
                                                        foreach (IMatchResult CurrIsClientVisiblePropResult in __nextMatchesProp__67) {
                                                            currResult = CurrIsClientVisiblePropResult;
                                                            if ((target.IsClientEditable.HasValue 
                                                                        && this.IsClientEditablePropMatcher.Specified)) {
                                                                __nextMatchesProp__68 = this.IsClientEditablePropMatcher.Matcher.MultiMatchCompound(target.IsClientEditable.Value, currResult, ctxt);
                                                            }
                                                            else {
                                                                if ((!target.IsClientEditable.HasValue 
                                                                            && !this.IsClientEditablePropMatcher.Specified)) {
                                                                    __nextMatchesProp__68 = MatchResult.SingleElementSequence(currResult);
                                                                }
                                                                else {
                                                                    yield break;
                                                                }
                                                            }
                                                            foreach (IMatchResult CurrIsClientEditablePropResult in __nextMatchesProp__68) {
                                                                currResult = CurrIsClientEditablePropResult;
                                                                if ((target.IsReusable.HasValue 
                                                                            && this.IsReusablePropMatcher.Specified)) {
                                                                    __nextMatchesProp__69 = this.IsReusablePropMatcher.Matcher.MultiMatchCompound(target.IsReusable.Value, currResult, ctxt);
                                                                }
                                                                else {
                                                                    if ((!target.IsReusable.HasValue 
                                                                                && !this.IsReusablePropMatcher.Specified)) {
                                                                        __nextMatchesProp__69 = MatchResult.SingleElementSequence(currResult);
                                                                    }
                                                                    else {
                                                                        yield break;
                                                                    }
                                                                }
                                                                foreach (IMatchResult CurrIsReusablePropResult in __nextMatchesProp__69) {
                                                                    currResult = CurrIsReusablePropResult;
                                                                    if ((target.ComponentVersion.HasValue 
                                                                                && this.ComponentVersionPropMatcher.Specified)) {
                                                                        __nextMatchesProp__70 = this.ComponentVersionPropMatcher.Matcher.MultiMatchCompound(target.ComponentVersion.Value, currResult, ctxt);
                                                                    }
                                                                    else {
                                                                        if ((!target.ComponentVersion.HasValue 
                                                                                    && !this.ComponentVersionPropMatcher.Specified)) {
                                                                            __nextMatchesProp__70 = MatchResult.SingleElementSequence(currResult);
                                                                        }
                                                                        else {
                                                                            yield break;
                                                                        }
                                                                    }
                                                                    foreach (IMatchResult CurrComponentVersionPropResult in __nextMatchesProp__70) {
                                                                        currResult = CurrComponentVersionPropResult;
                                                                        yield return currResult;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            override public  void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcMetadataExtension _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VendorName` :");
                this.VendorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DomainName` :");
                this.DomainNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MaxLength` :");
                this.MaxLengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsShareRead` :");
                this.IsShareReadPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsShareWrite` :");
                this.IsShareWritePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsClientVisible` :");
                this.IsClientVisiblePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsClientEditable` :");
                this.IsClientEditablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsReusable` :");
                this.IsReusablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ComponentVersion` :");
                this.ComponentVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public class InfPcNamedElementMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            
            public InfPcNamedElementMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                
            }
            
            override public  IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is InfPcNamedElement)) {
                    IMatchResult resultProp;
                    InfPcNamedElement target = ((InfPcNamedElement)(compound));
                    result = new MatchResult(true);
                    resultProp = NamePropMatcher.MatchCompound(target.Name);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            override public  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if ((compound is InfPcNamedElement)) {
                    InfPcNamedElement target = ((InfPcNamedElement)(compound));
                    foreach (IMatchResult CurrNamePropResult in NamePropMatcher.MultiMatchCompound(target.Name, currResult, ctxt)) {
                        currResult = CurrNamePropResult;
                        yield return currResult;
                    }
                }
            }
            
            override public  void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcNamedElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public class InfPcNameValuePairMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            
            IMatcher ValuePropMatcher;
            
            public InfPcNameValuePairMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                
                this.ValuePropMatcher = ValuePropMatcher;
                
            }
            
            override public  IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is InfPcNameValuePair)) {
                    IMatchResult resultProp;
                    InfPcNameValuePair target = ((InfPcNameValuePair)(compound));
                    result = new MatchResult(true);
                    resultProp = NamePropMatcher.MatchCompound(target.Name);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    resultProp = ValuePropMatcher.MatchCompound(target.Value);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            override public  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if ((compound is InfPcNameValuePair)) {
                    InfPcNameValuePair target = ((InfPcNameValuePair)(compound));
                    foreach (IMatchResult CurrNamePropResult in NamePropMatcher.MultiMatchCompound(target.Name, currResult, ctxt)) {
                        currResult = CurrNamePropResult;
                        foreach (IMatchResult CurrValuePropResult in ValuePropMatcher.MultiMatchCompound(target.Value, currResult, ctxt)) {
                            currResult = CurrValuePropResult;
                            yield return currResult;
                        }
                    }
                }
            }
            
            override public  void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcNameValuePair _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public class InfPcPartitionMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            
            OptionMatcher DescriptionPropMatcher;
            
            ISeqMatcher<InfPcKeyRange> KeyRangesPropMatcher;
            
            public InfPcPartitionMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, ISeqMatcher<InfPcKeyRange> KeyRangesPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                
                this.KeyRangesPropMatcher = KeyRangesPropMatcher;
                
            }
            
            override public  IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is InfPcPartition)) {
                    IMatchResult resultProp;
                    InfPcPartition target = ((InfPcPartition)(compound));
                    result = new MatchResult(true);
                    resultProp = NamePropMatcher.MatchCompound(target.Name);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    if ((target.Description.HasValue 
                                && this.DescriptionPropMatcher.Specified)) {
                        resultProp = this.DescriptionPropMatcher.Matcher.MatchCompound(target.Description.Value);
                    }
                    else {
                        if ((!target.Description.HasValue 
                                    && !this.DescriptionPropMatcher.Specified)) {
                            resultProp = new MatchResult(true);
                        }
                        else {
                            resultProp = MatchResult.Fail;
                        }
                    }
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                    resultProp = KeyRangesPropMatcher.Match(0, target.KeyRanges);
                    if (!resultProp.Success) {
                        return resultProp;
                    }
                    result = result.Combine(resultProp);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            override public  IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if ((compound is InfPcPartition)) {
                    InfPcPartition target = ((InfPcPartition)(compound));
                    foreach (IMatchResult CurrNamePropResult in NamePropMatcher.MultiMatchCompound(target.Name, currResult, ctxt)) {
                        IEnumerable<IMatchResult> __nextMatchesProp__71;
                        currResult = CurrNamePropResult;
                        if ((target.Description.HasValue 
                                    && this.DescriptionPropMatcher.Specified)) {
                            __nextMatchesProp__71 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(target.Description.Value, currResult, ctxt);
                        }
                        else {
                            if ((!target.Description.HasValue 
                                        && !this.DescriptionPropMatcher.Specified)) {
                                __nextMatchesProp__71 = MatchResult.SingleElementSequence(currResult);
                            }
                            else {
                                break;
                            }
                        }
                        foreach (IMatchResult CurrDescriptionPropResult in __nextMatchesProp__71) {
                            currResult = CurrDescriptionPropResult;
                            foreach (IMatchResult CurrKeyRangesPropResult in KeyRangesPropMatcher.MultiMatch(0, target.KeyRanges, currResult, ctxt)) {
                                currResult = CurrKeyRangesPropResult;
                                yield return currResult;
                            }
                        }
                    }
                }
            }
            
            override public  void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.KeyRanges` :");
                this.KeyRangesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class InfPcPowrmartMatcher : BaseTypeMatcher
        {
            IMatcher CreationDatePropMatcher;
            
            IMatcher RepositoryVersionPropMatcher;
            
            ISeqMatcher<InfPcRepository> RepositoriesPropMatcher;
            
            OptionMatcher ParseFailureReasonPropMatcher;
            
        }
    }
}
