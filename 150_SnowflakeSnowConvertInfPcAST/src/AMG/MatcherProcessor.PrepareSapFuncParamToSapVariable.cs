/*
 * Turns AST nodes that describe SAP functions, parameters, programs, structures, output ports and
 * variables into matchers, one virtual method per node kind, so a subclass can override any single
 * kind. Each method casts the incoming compound to its concrete node type, builds a sub-matcher
 * for every field, and passes them positionally to the matching Factory create method. Required
 * fields go straight through PrepareTypeMatcher, optional fields are prepared only when present
 * and then wrapped by PrepareOptionTypeMatcher, and child lists go through
 * PrepareCompoundSequenceTypeMatcher. The only state the methods share is the Factory and the ctxt
 * handed to every nested call.
 */
using System;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transformations.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
                /// <summary>
                /// Name, Type and SubType are required, and the other eight of the eleven arguments
                /// are optional fields. For example, when Precision holds 10 and Scale is empty,
                /// Precision becomes PrepareOptionTypeMatcher(true, PrepareTypeMatcher(10, ctxt))
                /// and Scale becomes PrepareOptionTypeMatcher(true, null).
                /// </summary>
                public virtual IMatcher PrepareSapFuncParamMatcher(ICompound xP, IPrepareContext ctxt)
                {
            // The explicit cast throws InvalidCastException if xP is any other node kind, so
            // callers must route only this node type here.
            InfPcSapFuncParam c = (InfPcSapFuncParam)xP;

                    // Arguments bind by position and are all IMatcher, so a reordered line would
                    // still compile but would pair a sub-matcher with the wrong field. C#
                    // evaluates them left to right, so sub-matchers are prepared in field order
                    // with the same ctxt.
                    return Factory.CreateInfPcSapFuncParamMatcher(
                        PrepareTypeMatcher(c.Name, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.Type, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.IsReference.HasValue? PrepareTypeMatcher(c.IsReference.Value,ctxt):null)
                        
                        ,
                        PrepareTypeMatcher(c.SubType, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Def.HasValue? PrepareTypeMatcher(c.Def.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.DataType.HasValue? PrepareTypeMatcher(c.DataType.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Precision.HasValue? PrepareTypeMatcher(c.Precision.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Scale.HasValue? PrepareTypeMatcher(c.Scale.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.IsOptional.HasValue? PrepareTypeMatcher(c.IsOptional.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.DefaultValue.HasValue? PrepareTypeMatcher(c.DefaultValue.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Order.HasValue? PrepareTypeMatcher(c.Order.Value,ctxt):null)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// Name is required and Description is optional. The two parameter lists are
                /// matched as sequences of compounds rather than field by field.
                /// </summary>
                public virtual IMatcher PrepareSapFunctionMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapFunction c = (InfPcSapFunction)xP;

                    return Factory.CreateInfPcSapFunctionMatcher(
                        PrepareTypeMatcher(c.Name, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Description.HasValue? PrepareTypeMatcher(c.Description.Value,ctxt):null)
                        
                        ,
                        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)c.SapFuncParams, ctxt)
                        
                        ,
                        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)c.SapTableParams, ctxt)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// Both names are required, and the two instance parameter lists are prepared as
                /// compound sequences in the same way as on the function node.
                /// </summary>
                public virtual IMatcher PrepareSapFunctionInstanceMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapFunctionInstance c = (InfPcSapFunctionInstance)xP;

                    return Factory.CreateInfPcSapFunctionInstanceMatcher(
                        PrepareTypeMatcher(c.FunctionName, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.DsqInstName, ctxt)
                        
                        ,
                        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)c.SapFuncInstanceParams, ctxt)
                        
                        ,
                        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)c.SapTableInstanceParams, ctxt)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// All three name fields are optional and DsqInstName is the only required one. A
                /// port with every option empty still yields a matcher, whose optional slots hold
                /// PrepareOptionTypeMatcher(true, null).
                /// </summary>
                public virtual IMatcher PrepareSapOutputPortMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapOutputPort c = (InfPcSapOutputPort)xP;

                    return Factory.CreateInfPcSapOutputPortMatcher(
                        PrepareOptionTypeMatcher(true, c.PortName.HasValue? PrepareTypeMatcher(c.PortName.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.FieldName.HasValue? PrepareTypeMatcher(c.FieldName.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.VarName.HasValue? PrepareTypeMatcher(c.VarName.Value,ctxt):null)
                        
                        ,
                        PrepareTypeMatcher(c.DsqInstName, ctxt)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// Name and ProgramType are required, and the five remaining fields are each
                /// wrapped as optional, even when a value is present.
                /// </summary>
                public virtual IMatcher PrepareSapProgramMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapProgram c = (InfPcSapProgram)xP;

                    return Factory.CreateInfPcSapProgramMatcher(
                        PrepareTypeMatcher(c.Name, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.ProgramType, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.InstallTime.HasValue? PrepareTypeMatcher(c.InstallTime.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.HostName.HasValue? PrepareTypeMatcher(c.HostName.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.UserName.HasValue? PrepareTypeMatcher(c.UserName.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.ClientSpace.HasValue? PrepareTypeMatcher(c.ClientSpace.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.IsValid.HasValue? PrepareTypeMatcher(c.IsValid.Value,ctxt):null)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// The first seven fields are required. SapFunctionInstance and SapCodeBlock are
                /// optional, and their values go through PrepareTypeMatcher rather than the
                /// compound-sequence path used for child lists elsewhere.
                /// </summary>
                public virtual IMatcher PrepareSapProgramFlowObjectMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapProgramFlowObject c = (InfPcSapProgramFlowObject)xP;

                    return Factory.CreateInfPcSapProgramFlowObjectMatcher(
                        PrepareTypeMatcher(c.RefSourceName, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.RefDbdName, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.RefSourceInstName, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.Type, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.JoinBitmap, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.Order, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.DsqInstName, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.SapFunctionInstance.HasValue? PrepareTypeMatcher(c.SapFunctionInstance.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.SapCodeBlock.HasValue? PrepareTypeMatcher(c.SapCodeBlock.Value,ctxt):null)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// Only Name and the field list are prepared. The list goes through the sequence
                /// helper, so matching on fields depends on how that helper treats element order
                /// and count.
                /// </summary>
                public virtual IMatcher PrepareSapStructureMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapStructure c = (InfPcSapStructure)xP;

                    return Factory.CreateInfPcSapStructureMatcher(
                        PrepareTypeMatcher(c.Name, ctxt)
                        
                        ,
                        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)c.SapStructureFields, ctxt)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// DataType is required here, while on the function-parameter node it is optional.
                /// Precision, Scale and Order are optional.
                /// </summary>
                public virtual IMatcher PrepareSapStructureFieldMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapStructureField c = (InfPcSapStructureField)xP;

                    return Factory.CreateInfPcSapStructureFieldMatcher(
                        PrepareTypeMatcher(c.Name, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.DataType, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Precision.HasValue? PrepareTypeMatcher(c.Precision.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Scale.HasValue? PrepareTypeMatcher(c.Scale.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Order.HasValue? PrepareTypeMatcher(c.Order.Value,ctxt):null)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// c.Value.Value first reads the option stored in the node's Value property and
                /// then its content, only once HasValue confirms the option is filled. ValueType
                /// stays required even when Value is empty.
                /// </summary>
                public virtual IMatcher PrepareSapTableInstanceParamMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapTableInstanceParam c = (InfPcSapTableInstanceParam)xP;

                    return Factory.CreateInfPcSapTableInstanceParamMatcher(
                        PrepareTypeMatcher(c.Name, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.Type, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Value.HasValue? PrepareTypeMatcher(c.Value.Value,ctxt):null)
                        
                        ,
                        PrepareTypeMatcher(c.ValueType, ctxt)
                        
                        ,
                        PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)c.SapFuncInstanceParamFlds, ctxt)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// Name and Type are required, and Def, IsOptional and Order are optional, the same
                /// three options that the function-parameter node carries with the same wrapping.
                /// </summary>
                public virtual IMatcher PrepareSapTableParamMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapTableParam c = (InfPcSapTableParam)xP;

                    return Factory.CreateInfPcSapTableParamMatcher(
                        PrepareTypeMatcher(c.Name, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.Type, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Def.HasValue? PrepareTypeMatcher(c.Def.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.IsOptional.HasValue? PrepareTypeMatcher(c.IsOptional.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Order.HasValue? PrepareTypeMatcher(c.Order.Value,ctxt):null)
                        
                    )
                    ;
                }
                
                /// <summary>
                /// Scale precedes Precision in this argument list, the reverse of the
                /// function-parameter and structure-field methods. Swapping them to look consistent
                /// would hand each matcher to the other's factory parameter.
                /// </summary>
                public virtual IMatcher PrepareSapVariableMatcher(ICompound xP, IPrepareContext ctxt)
                {
            InfPcSapVariable c = (InfPcSapVariable)xP;

                    return Factory.CreateInfPcSapVariableMatcher(
                        PrepareTypeMatcher(c.Name, ctxt)
                        
                        ,
                        PrepareTypeMatcher(c.SubType, ctxt)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.VarDef.HasValue? PrepareTypeMatcher(c.VarDef.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.DataType.HasValue? PrepareTypeMatcher(c.DataType.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Scale.HasValue? PrepareTypeMatcher(c.Scale.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.Precision.HasValue? PrepareTypeMatcher(c.Precision.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.DefaultValue.HasValue? PrepareTypeMatcher(c.DefaultValue.Value,ctxt):null)
                        
                        ,
                        PrepareOptionTypeMatcher(true, c.IsOutputPort.HasValue? PrepareTypeMatcher(c.IsOutputPort.Value,ctxt):null)
                        
                        ,
                        PrepareTypeMatcher(c.DsqInstName, ctxt)
                        
                    )
                    ;
                }
                
    }
}
