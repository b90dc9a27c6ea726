/*
 * Turns nodes of a parsed syntax tree into matcher objects, one method per node kind, all
 * following the same three steps. Each method casts the generic compound it receives to one
 * concrete node class, turns every child of that node into a child matcher through the inherited
 * helper methods, and passes the child matchers in a fixed order to the matching Factory method.
 * Required children go through PrepareTypeMatcher, optional children are wrapped by
 * PrepareOptionTypeMatcher, child lists go through PrepareCompoundSequenceTypeMatcher, and the raw
 * literal value goes through PrepareAtomValueMatcher. The same context object is passed unchanged
 * into every helper call, so any state it holds is shared by the whole build of one matcher tree.
 * The class is abstract and partial, and the ExcludeFromCodeCoverage attribute keeps it out of
 * coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    [ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds the matcher for an attribute node from a required name, a required value and an
        /// optional partition name. Because every method here is virtual, a subclass can replace
        /// how one node kind is matched and leave the rest as they are.
        /// </summary>
        public virtual IMatcher PrepareAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The explicit cast throws InvalidCastException when xP is some other compound type.
            // If xP is null, node is null and the first member access below throws instead, so
            // callers must send each node to the method for its own kind.
            var node = (InfPcAttribute)xP;
            // The arguments are positional, so their order must match the factory parameters
            // exactly. When PartitionName is absent, the third argument is
            // PrepareOptionTypeMatcher(true, null). The conditional operator reads .Value only
            // after HasValue is true, so an absent option is never unwrapped.
            return Factory.CreateInfPcAttributeMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareTypeMatcher(node.Value, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.PartitionName.HasValue? 
                        PrepareTypeMatcher(node.PartitionName.Value, ctxt):null
                ));
        }

        /// <summary>
        /// Builds a config matcher from a required name, three optional children and an attribute
        /// list. Each optional child becomes an option matcher that holds either a type matcher or
        /// null. For example, a config with only Description set yields option matchers holding a
        /// matcher, null and null, in that order.
        /// </summary>
        public virtual IMatcher PrepareConfigMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcConfig)xP;
            return Factory.CreateInfPcConfigMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Description.HasValue? 
                        PrepareTypeMatcher(node.Description.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.IsDefault.HasValue? 
                        PrepareTypeMatcher(node.IsDefault.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.VersionNumber.HasValue? 
                        PrepareTypeMatcher(node.VersionNumber.Value, ctxt):null
                )
                ,PrepareCompoundSequenceTypeMatcher(node.Attributes, ctxt)
                );
        }

        /// <summary>
        /// Builds the matcher for a reference to a config. It has two required children and an
        /// attribute list, and takes no option wrapper.
        /// </summary>
        public virtual IMatcher PrepareConfigReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcConfigReference)xP;
            return Factory.CreateInfPcConfigReferenceMatcher( 
                PrepareTypeMatcher(node.RefObjectName, ctxt)
                ,PrepareTypeMatcher(node.Type, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Attributes, ctxt)
                );
        }

        /// <summary>
        /// Builds the matcher for a connection reference. The five required children come first and
        /// the three optional ones follow. The attribute list is passed last, matching the factory
        /// parameter order.
        /// </summary>
        public virtual IMatcher PrepareConnectionReferenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcConnectionReference)xP;
            return Factory.CreateInfPcConnectionReferenceMatcher( 
                PrepareTypeMatcher(node.CnxRefName, ctxt)
                ,PrepareTypeMatcher(node.ConnectionType, ctxt)
                ,PrepareTypeMatcher(node.ConnectionSubType, ctxt)
                ,PrepareTypeMatcher(node.ConnectionNumber, ctxt)
                ,PrepareTypeMatcher(node.ConnectionName, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.PartitionName.HasValue? 
                        PrepareTypeMatcher(node.PartitionName.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Variable.HasValue? 
                        PrepareTypeMatcher(node.Variable.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.ComponentVersion.HasValue? 
                        PrepareTypeMatcher(node.ComponentVersion.Value, ctxt):null
                )
                ,PrepareCompoundSequenceTypeMatcher(node.Attributes, ctxt)
                );
        }

        /// <summary>
        /// Builds a connector matcher from six required children, all passed as plain type
        /// matchers. They form two groups of three, one for the source end and one for the target
        /// end. Swapping a From child with a To child here would silently reverse the direction
        /// being matched.
        /// </summary>
        public virtual IMatcher PrepareConnectorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcConnector)xP;
            return Factory.CreateInfPcConnectorMatcher( 
                PrepareTypeMatcher(node.FromInstance, ctxt)
                ,PrepareTypeMatcher(node.FromInstanceType, ctxt)
                ,PrepareTypeMatcher(node.FromField, ctxt)
                ,PrepareTypeMatcher(node.ToInstance, ctxt)
                ,PrepareTypeMatcher(node.ToInstanceType, ctxt)
                ,PrepareTypeMatcher(node.ToField, ctxt)
                );
        }

        /// <summary>
        /// Both children are optional, so a node that has neither still gives a valid matcher. It
        /// passes two option matchers, each holding null.
        /// </summary>
        public virtual IMatcher PrepareConWfRunInfoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcConWfRunInfo)xP;
            return Factory.CreateInfPcConWfRunInfoMatcher( 
                PrepareOptionTypeMatcher(true
                    ,node.ConWfRunInstName.HasValue? 
                        PrepareTypeMatcher(node.ConWfRunInstName.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.ConWfParamFile.HasValue? 
                        PrepareTypeMatcher(node.ConWfParamFile.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// Builds the matcher from one required child followed by one optional child. The required
        /// child is matched only as a type, through PrepareTypeMatcher. Its own inner structure is
        /// therefore not expanded here.
        /// </summary>
        public virtual IMatcher PrepareCustomMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcCustom)xP;
            return Factory.CreateInfPcCustomMatcher( 
                PrepareTypeMatcher(node.DailyFrequency, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Repeat.HasValue? 
                        PrepareTypeMatcher(node.Repeat.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// All three children are optional, and each one is decided separately. For example, a node
        /// with Hours and Minutes set but no RunOnce gives option matchers holding a matcher, a
        /// matcher and null.
        /// </summary>
        public virtual IMatcher PrepareDailyFrequencyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcDailyFrequency)xP;
            return Factory.CreateInfPcDailyFrequencyMatcher( 
                PrepareOptionTypeMatcher(true
                    ,node.Hours.HasValue? 
                        PrepareTypeMatcher(node.Hours.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Minutes.HasValue? 
                        PrepareTypeMatcher(node.Minutes.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.RunOnce.HasValue? 
                        PrepareTypeMatcher(node.RunOnce.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// Builds the matcher from EndType, which is always present, and three optional children.
        /// Nothing in this method forces exactly one of the optional children to be present. Any
        /// mix, including none at all, is passed to the factory unchanged.
        /// </summary>
        public virtual IMatcher PrepareEndOptionsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcEndOptions)xP;
            return Factory.CreateInfPcEndOptionsMatcher( 
                PrepareTypeMatcher(node.EndType, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.EndOn.HasValue? 
                        PrepareTypeMatcher(node.EndOn.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.EndAfter.HasValue? 
                        PrepareTypeMatcher(node.EndAfter.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.RunForever.HasValue? 
                        PrepareTypeMatcher(node.RunForever.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// The single child is optional. When it is absent, the factory receives one option matcher
        /// holding null.
        /// </summary>
        public virtual IMatcher PrepareErpSrcInfoMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcErpSrcInfo)xP;
            return Factory.CreateInfPcErpSrcInfoMatcher( 
                PrepareOptionTypeMatcher(true
                    ,node.SeblSrcInfo.HasValue? 
                        PrepareTypeMatcher(node.SeblSrcInfo.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// Required and optional children alternate here. Name is required, then three optional
        /// children come, then the required Expression, then three more optional children, and the
        /// two lists come last. Expression sits in fifth place even though it is required, so
        /// moving it to the front would misalign every later argument.
        /// </summary>
        public virtual IMatcher PrepareExprMacroMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcExprMacro)xP;
            return Factory.CreateInfPcExprMacroMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Description.HasValue? 
                        PrepareTypeMatcher(node.Description.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.ObjectVersion.HasValue? 
                        PrepareTypeMatcher(node.ObjectVersion.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Prototype.HasValue? 
                        PrepareTypeMatcher(node.Prototype.Value, ctxt):null
                )
                ,PrepareTypeMatcher(node.Expression, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.MacroType.HasValue? 
                        PrepareTypeMatcher(node.MacroType.Value, ctxt):null
                )
                ,PrepareOptionTypeMatcher(true
                    ,node.ReturnType.HasValue? 
                        PrepareTypeMatcher(node.ReturnType.Value, ctxt):null
                )
                ,PrepareOptionTypeMatcher(true
                    ,node.VersionNumber.HasValue? 
                        PrepareTypeMatcher(node.VersionNumber.Value, ctxt):null
                )
                ,PrepareCompoundSequenceTypeMatcher(node.MacroArguments, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.MacroDependencies, ctxt)
                );
        }

        /// <summary>
        /// Builds the matcher from two required children, an input field and an output field, kept
        /// in that order. There are no optional children and no lists.
        /// </summary>
        public virtual IMatcher PrepareFieldDependencyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcFieldDependency)xP;
            return Factory.CreateInfPcFieldDependencyMatcher( 
                PrepareTypeMatcher(node.InputField, ctxt)
                ,PrepareTypeMatcher(node.OutputField, ctxt)
                );
        }

        /// <summary>
        /// Builds the matcher from three optional children. Each is handled separately, in the same
        /// way as the others in this file.
        /// </summary>
        public virtual IMatcher PrepareFilterMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcFilter)xP;
            return Factory.CreateInfPcFilterMatcher( 
                PrepareOptionTypeMatcher(true
                    ,node.DayOfMonth.HasValue? 
                        PrepareTypeMatcher(node.DayOfMonth.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Day.HasValue? 
                        PrepareTypeMatcher(node.Day.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Occurrence.HasValue? 
                        PrepareTypeMatcher(node.Occurrence.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// Every child of this node is optional, and all of them follow the same
        /// HasValue-then-Value pattern. The factory therefore receives one option matcher per
        /// child, in declaration order, even when the node sets none of them. A child added here
        /// must go to the same position in the factory call, or the following arguments will shift.
        /// </summary>
        public virtual IMatcher PrepareFlatFileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcFlatFile)xP;
            return Factory.CreateInfPcFlatFileMatcher( 
                PrepareOptionTypeMatcher(true
                    ,node.FileName.HasValue? 
                        PrepareTypeMatcher(node.FileName.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.FileType.HasValue? 
                        PrepareTypeMatcher(node.FileType.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Delimited.HasValue? 
                        PrepareTypeMatcher(node.Delimited.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Delimiters.HasValue? 
                        PrepareTypeMatcher(node.Delimiters.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.RowDelimiter.HasValue? 
                        PrepareTypeMatcher(node.RowDelimiter.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.DelimitersInBinary.HasValue? 
                        PrepareTypeMatcher(node.DelimitersInBinary.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.QuoteCharacter.HasValue? 
                        PrepareTypeMatcher(node.QuoteCharacter.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.NullCharacter.HasValue? 
                        PrepareTypeMatcher(node.NullCharacter.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.NullCharType.HasValue? 
                        PrepareTypeMatcher(node.NullCharType.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.StageFileReinit.HasValue? 
                        PrepareTypeMatcher(node.StageFileReinit.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.StageFilePersist.HasValue? 
                        PrepareTypeMatcher(node.StageFilePersist.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Repeatable.HasValue? 
                        PrepareTypeMatcher(node.Repeatable.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.ConsecDelimitersAsOne.HasValue? 
                        PrepareTypeMatcher(node.ConsecDelimitersAsOne.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.MultiDelimitersAsAnd.HasValue? 
                        PrepareTypeMatcher(node.MultiDelimitersAsAnd.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.StripTrailingBlanks.HasValue? 
                        PrepareTypeMatcher(node.StripTrailingBlanks.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.PadBytes.HasValue? 
                        PrepareTypeMatcher(node.PadBytes.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.SkipLeadingBytes.HasValue? 
                        PrepareTypeMatcher(node.SkipLeadingBytes.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.SkipTrailingBytes.HasValue? 
                        PrepareTypeMatcher(node.SkipTrailingBytes.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.LineSequential.HasValue? 
                        PrepareTypeMatcher(node.LineSequential.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.KeepEscapeChar.HasValue? 
                        PrepareTypeMatcher(node.KeepEscapeChar.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.ShiftSensitiveData.HasValue? 
                        PrepareTypeMatcher(node.ShiftSensitiveData.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.EscapeCharacter.HasValue? 
                        PrepareTypeMatcher(node.EscapeCharacter.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.SkipRows.HasValue? 
                        PrepareTypeMatcher(node.SkipRows.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.CodePage.HasValue? 
                        PrepareTypeMatcher(node.CodePage.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// Builds the matcher from a required name, six optional children and a long run of child
        /// lists. Each list is turned into a sequence matcher by
        /// PrepareCompoundSequenceTypeMatcher. The lists are passed in a fixed order that the
        /// factory depends on. An empty list still gives its own sequence argument, so the argument
        /// count stays the same.
        /// </summary>
        public virtual IMatcher PrepareFolderMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcFolder)xP;
            return Factory.CreateInfPcFolderMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Description.HasValue? 
                        PrepareTypeMatcher(node.Description.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Shared.HasValue? 
                        PrepareTypeMatcher(node.Shared.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Owner.HasValue? 
                        PrepareTypeMatcher(node.Owner.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Group.HasValue? 
                        PrepareTypeMatcher(node.Group.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Permissions.HasValue? 
                        PrepareTypeMatcher(node.Permissions.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Uuid.HasValue? 
                        PrepareTypeMatcher(node.Uuid.Value, ctxt):null
                )
                ,PrepareCompoundSequenceTypeMatcher(node.Sources, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Targets, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Transformations, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Mappings, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Mapplets, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Shortcuts, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Sessions, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Worklets, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Workflows, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Configs, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Schedulers, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Tasks, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.ExprMacros, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.SessionExtensions, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.SessionComponents, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Instances, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.ConnectionReferences, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.Attributes, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.MetadataExtensions, ctxt)
                );
        }

        /// <summary>
        /// Order and Type are required but come after the optional Description. Expression is
        /// optional and is passed last. Keeping this interleaving keeps each argument in the
        /// factory slot that expects it.
        /// </summary>
        public virtual IMatcher PrepareGroupMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcGroup)xP;
            return Factory.CreateInfPcGroupMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Description.HasValue? 
                        PrepareTypeMatcher(node.Description.Value, ctxt):null
                ),PrepareTypeMatcher(node.Order, ctxt)
                ,PrepareTypeMatcher(node.Type, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Expression.HasValue? 
                        PrepareTypeMatcher(node.Expression.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// Builds the matcher from a required name and an optional group child. When the group is
        /// absent, the second argument is an option matcher holding null.
        /// </summary>
        public virtual IMatcher PrepareHashKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcHashKey)xP;
            return Factory.CreateInfPcHashKeyMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Group.HasValue? 
                        PrepareTypeMatcher(node.Group.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// Builds the matcher from a required name and value, followed by two optional children.
        /// Their order is the same as the factory parameters.
        /// </summary>
        public virtual IMatcher PrepareInitPropMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcInitProp)xP;
            return Factory.CreateInfPcInitPropMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareTypeMatcher(node.Value, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Description.HasValue? 
                        PrepareTypeMatcher(node.Description.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.UserDefined.HasValue? 
                        PrepareTypeMatcher(node.UserDefined.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// Builds the matcher from a required name, nine optional children and four child lists, in
        /// that order. The lists are passed after every optional child, even though they are
        /// unrelated to them. That way the factory signature stays one flat positional sequence.
        /// </summary>
        public virtual IMatcher PrepareInstanceElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcInstanceElement)xP;
            return Factory.CreateInfPcInstanceElementMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.Description.HasValue? 
                        PrepareTypeMatcher(node.Description.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Type.HasValue? 
                        PrepareTypeMatcher(node.Type.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Reusable.HasValue? 
                        PrepareTypeMatcher(node.Reusable.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.TransformationType.HasValue? 
                        PrepareTypeMatcher(node.TransformationType.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.TransformationName.HasValue? 
                        PrepareTypeMatcher(node.TransformationName.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.DbdName.HasValue? 
                        PrepareTypeMatcher(node.DbdName.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.AssociatedDsq.HasValue? 
                        PrepareTypeMatcher(node.AssociatedDsq.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.AssociatedDsqType.HasValue? 
                        PrepareTypeMatcher(node.AssociatedDsqType.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.InstanceId.HasValue? 
                        PrepareTypeMatcher(node.InstanceId.Value, ctxt):null
                )
                ,PrepareCompoundSequenceTypeMatcher(node.TableAttributes, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.ExprMacroDependencies, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.InitProps, ctxt)
                ,PrepareCompoundSequenceTypeMatcher(node.AssociatedSourceInstances, ctxt)
                );
        }

        /// <summary>
        /// Builds the matcher from a required name and four optional children. Start and end are
        /// separate options, so a node may set only one of them. It then still gives an option
        /// matcher holding null for the missing end.
        /// </summary>
        public virtual IMatcher PrepareKeyRangeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcKeyRange)xP;
            return Factory.CreateInfPcKeyRangeMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.StartRange.HasValue? 
                        PrepareTypeMatcher(node.StartRange.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.EndRange.HasValue? 
                        PrepareTypeMatcher(node.EndRange.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.SrcInstanceName.HasValue? 
                        PrepareTypeMatcher(node.SrcInstanceName.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Group.HasValue? 
                        PrepareTypeMatcher(node.Group.Value, ctxt):null
                )
                );
        }

        /// <summary>
        /// This is the only method here that uses PrepareAtomValueMatcher. The literal's value is a
        /// leaf value, not a node, so it is matched as a value instead of being expanded as a type.
        /// </summary>
        public virtual IMatcher PrepareLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcLiteral)xP;
            return Factory.CreateInfPcLiteralMatcher( 
                PrepareAtomValueMatcher(node.Value, ctxt)
                );
        }

        /// <summary>
        /// Builds the matcher from a required name and four optional children. The same pattern is
        /// used again here, so a node that gives only a name yields four option matchers, each
        /// holding null.
        /// </summary>
        public virtual IMatcher PrepareMacroArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var node = (InfPcMacroArgument)xP;
            return Factory.CreateInfPcMacroArgumentMatcher( 
                PrepareTypeMatcher(node.Name, ctxt)
                ,PrepareOptionTypeMatcher(true
                    ,node.DataType.HasValue? 
                        PrepareTypeMatcher(node.DataType.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Precision.HasValue? 
                        PrepareTypeMatcher(node.Precision.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.Scale.HasValue? 
                        PrepareTypeMatcher(node.Scale.Value, ctxt):null
                ),PrepareOptionTypeMatcher(true
                    ,node.ArgOrder.HasValue? 
                        PrepareTypeMatcher(node.ArgOrder.Value, ctxt):null
                )
                );
        }
    }
}
