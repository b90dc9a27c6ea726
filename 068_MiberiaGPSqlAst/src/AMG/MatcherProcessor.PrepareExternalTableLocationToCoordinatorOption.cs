/*
 * Builds a matcher tree from parsed GP SQL syntax nodes. Each method casts the incoming ICompound
 * to one concrete node type, prepares a child matcher for each of that node's fields, and passes
 * them in field order to the matching Factory create method. The inherited helpers split the work
 * by field shape: PrepareTypeMatcher for a single compound child,
 * PrepareCompoundSequenceTypeMatcher for a list, and PrepareAtomValueMatcher for a token atom. An
 * optional field is wrapped in PrepareOptionTypeMatcher, which gets null when the field has no
 * value. The same ctxt is handed unchanged to every nested call, so all children of one node are
 * prepared against one context. Because the casts are direct, a node of the wrong type throws
 * InvalidCastException instead of yielding a matcher.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The cast fails fast with InvalidCastException if the dispatcher routes another node kind
        /// here. ExprList goes through PrepareTypeMatcher as one compound child, not through the
        /// sequence helper, so whatever list structure it has is matched by that child's own
        /// preparer.
        /// </summary>
        public virtual IMatcher PrepareExternalTableLocationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPExternalTableLocation tNode = (GPExternalTableLocation)xP;
            return Factory.CreateGPExternalTableLocationMatcher(PrepareTypeMatcher<ICompound>(tNode.ExprList, ctxt));
        }

        /// <summary>
        /// Four children are passed in a fixed order: LogErrors, Persistently, Count,
        /// KeywordOptions. Only Count is required; the other three are optional. In this file,
        /// optional fields prepared by PrepareTypeMatcher are wrapped with the flag true, and atom
        /// fields prepared by PrepareAtomValueMatcher with false. For example, with Count set and
        /// only KeywordOptions present, the factory gets a null-wrapped LogErrors, a null-wrapped
        /// Persistently, the Count atom matcher, and a wrapped KeywordOptions atom matcher.
        /// </summary>
        public virtual IMatcher PrepareExternalTableSegmentRejectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPExternalTableSegmentReject tNode = (GPExternalTableSegmentReject)xP;
            return Factory.CreateGPExternalTableSegmentRejectMatcher(PrepareOptionTypeMatcher<ICompound>(true, tNode.LogErrors.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.LogErrors.Value, ctxt) : null),
                    PrepareOptionTypeMatcher<ICompound>(false, tNode.Persistently.HasValue ?
                        PrepareAtomValueMatcher<Atom>(tNode.Persistently.Value, ctxt) : null),
                    PrepareAtomValueMatcher<Atom>(tNode.Count, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(false, tNode.KeywordOptions.HasValue ?
                        PrepareAtomValueMatcher<Atom>(tNode.KeywordOptions.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// LiteralList is a sequence, so each literal gets its own child matcher and the list keeps
        /// its element order.
        /// </summary>
        public virtual IMatcher PrepareLiteralExprListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPLiteralExprList tNode = (GPLiteralExprList)xP;
            return Factory.CreateGPLiteralExprListMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.LiteralList, ctxt)
                );
        }

        /// <summary>
        /// The discarded cast only checks the node type. The node contributes no fields, so the
        /// resulting matcher has no children and any GPLogErrorsClause produces the same matcher
        /// shape.
        /// </summary>
        public virtual IMatcher PrepareLogErrorsClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (GPLogErrorsClause)xP;
            return Factory.CreateGPLogErrorsClauseMatcher();
        }

        /// <summary>
        /// Wraps the single required AtValue child. No null check is made here, so an unset AtValue
        /// is left to PrepareTypeMatcher to handle.
        /// </summary>
        public virtual IMatcher PrepareAtValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPAtValue tNode = (GPAtValue)xP;
            return Factory.CreateGPAtValueMatcher(PrepareTypeMatcher<ICompound>(tNode.AtValue, ctxt)
                );
        }

        /// <summary>
        /// ColumnName and Encoding are both required and are passed in that order. The
        /// default-column variant below passes Encoding alone.
        /// </summary>
        public virtual IMatcher PrepareColumnReferenceColumnNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPColumnReferenceColumnName tNode = (GPColumnReferenceColumnName)xP;
            return Factory.CreateGPColumnReferenceColumnNameMatcher(PrepareTypeMatcher<ICompound>(tNode.ColumnName, ctxt),
                    PrepareTypeMatcher<ICompound>(tNode.Encoding, ctxt)
                    );
        }

        /// <summary>
        /// Same as the column-name form but without the name, so only the Encoding child is
        /// matched.
        /// </summary>
        public virtual IMatcher PrepareColumnReferenceDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPColumnReferenceDefault tNode = (GPColumnReferenceDefault)xP;
            return Factory.CreateGPColumnReferenceDefaultMatcher(PrepareTypeMatcher<ICompound>(tNode.Encoding, ctxt)
                );
        }

        /// <summary>
        /// StorageParameters is prepared as an ordered sequence, one child matcher per parameter.
        /// </summary>
        public virtual IMatcher PrepareEncodingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPEncoding tNode = (GPEncoding)xP;
            return Factory.CreateGPEncodingMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.StorageParameters, ctxt)
                );
        }

        /// <summary>
        /// Two required name children, PartitionName then PartitionName2. Swapping them would hand
        /// the factory the wrong slot order.
        /// </summary>
        public virtual IMatcher PrepareIntoPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPIntoPartition tNode = (GPIntoPartition)xP;
            return Factory.CreateGPIntoPartitionMatcher(PrepareTypeMatcher<ICompound>(tNode.PartitionName, ctxt),
                    PrepareTypeMatcher<ICompound>(tNode.PartitionName2, ctxt)
                    );
        }

        /// <summary>
        /// Comma is an optional atom (flag false) and comes before the required storage directive.
        /// A body with no leading comma gives a null-wrapped first argument.
        /// </summary>
        public virtual IMatcher PrepareAfterPartitionColumnBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPAfterPartitionColumnBody tNode = (GPAfterPartitionColumnBody)xP;
            return Factory.CreateGPAfterPartitionColumnBodyMatcher(PrepareOptionTypeMatcher<ICompound>(false, tNode.Comma.HasValue ?
                        PrepareAtomValueMatcher<Atom>(tNode.Comma.Value, ctxt) : null),
                    PrepareTypeMatcher<ICompound>(tNode.ColumnReferenceStorageDirective, ctxt)
                    );
        }

        /// <summary>
        /// ColumnBody is a sequence, so each column body element is prepared by the method above or
        /// whichever preparer matches its type.
        /// </summary>
        public virtual IMatcher PrepareAfterPartitionElementColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPAfterPartitionElementColumn tNode = (GPAfterPartitionElementColumn)xP;
            return Factory.CreateGPAfterPartitionElementColumnMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.ColumnBody, ctxt)
                );
        }

        /// <summary>
        /// Single required TableSpace child.
        /// </summary>
        public virtual IMatcher PrepareAfterPartitionElementTableSpaceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPAfterPartitionElementTableSpace tNode = (GPAfterPartitionElementTableSpace)xP;
            return Factory.CreateGPAfterPartitionElementTableSpaceMatcher(PrepareTypeMatcher<ICompound>(tNode.TableSpace, ctxt)
                );
        }

        /// <summary>
        /// Single required WithClause child, prepared by whatever preparer handles that clause
        /// type.
        /// </summary>
        public virtual IMatcher PrepareAfterPartitionElementWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPAfterPartitionElementWith tNode = (GPAfterPartitionElementWith)xP;
            return Factory.CreateGPAfterPartitionElementWithMatcher(PrepareTypeMatcher<ICompound>(tNode.WithClause, ctxt)
                );
        }

        /// <summary>
        /// PartitionElements is prepared as a sequence, keeping the chain order of the elements.
        /// </summary>
        public virtual IMatcher PrepareChainedPartitionSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPChainedPartitionSpec tNode = (GPChainedPartitionSpec)xP;
            return Factory.CreateGPChainedPartitionSpecMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.PartitionElements, ctxt)
                );
        }

        /// <summary>
        /// Only the PartitionName child is matched for a default partition element.
        /// </summary>
        public virtual IMatcher PrepareDefaultPartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPDefaultPartitionElement tNode = (GPDefaultPartitionElement)xP;
            return Factory.CreateGPDefaultPartitionElementMatcher(PrepareTypeMatcher<ICompound>(tNode.PartitionName, ctxt)
                );
        }

        /// <summary>
        /// PartitionName and EveryBody are optional compounds (flag true) around the required
        /// EndBody. A node with neither gives null, EndBody matcher, null, in that order.
        /// </summary>
        public virtual IMatcher PrepareEndPartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPEndPartitionElement tNode = (GPEndPartitionElement)xP;
            return Factory.CreateGPEndPartitionElementMatcher(PrepareOptionTypeMatcher<ICompound>(true, tNode.PartitionName.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.PartitionName.Value, ctxt) : null),
                    PrepareTypeMatcher<ICompound>(tNode.EndBody, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.EveryBody.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.EveryBody.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// DataType is an optional compound ahead of the required Value.
        /// </summary>
        public virtual IMatcher PrepareEveryPartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPEveryPartitionElement tNode = (GPEveryPartitionElement)xP;
            return Factory.CreateGPEveryPartitionElementMatcher(PrepareOptionTypeMatcher<ICompound>(true, tNode.DataType.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.DataType.Value, ctxt) : null),
                    PrepareTypeMatcher<ICompound>(tNode.Value, ctxt)
                    );
        }

        /// <summary>
        /// Matches the inner PartitionSpec. The parentheses themselves carry no separate child
        /// matcher here.
        /// </summary>
        public virtual IMatcher PrepareParenthesizedPartitionSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPParenthesizedPartitionSpec tNode = (GPParenthesizedPartitionSpec)xP;
            return Factory.CreateGPParenthesizedPartitionSpecMatcher(PrepareTypeMatcher<ICompound>(tNode.PartitionSpec, ctxt)
                );
        }

        /// <summary>
        /// ByOption is a required atom and Options a sequence. Elements is read through a cast to
        /// SqlPartitionBy, so the value comes from the member as declared on that base type. If
        /// GPPartitionBy declares its own Elements, that one is bypassed.
        /// </summary>
        public virtual IMatcher PreparePartitionByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPPartitionBy tNode = (GPPartitionBy)xP;
            return Factory.CreateGPPartitionByMatcher(PrepareAtomValueMatcher<Atom>(tNode.ByOption, ctxt),
                    PrepareCompoundSequenceTypeMatcher<ICompound>(((SqlPartitionBy)tNode).Elements, ctxt),
                    PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.Options, ctxt)
                    );
        }

        /// <summary>
        /// A required PartitionElement followed by the AfterPartitionElement sequence, which holds
        /// the column, tablespace and with variants prepared by the methods above.
        /// </summary>
        public virtual IMatcher PreparePartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPPartitionElement tNode = (GPPartitionElement)xP;
            return Factory.CreateGPPartitionElementMatcher(PrepareTypeMatcher<ICompound>(tNode.PartitionElement, ctxt),
                    PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.AfterPartitionElement, ctxt)
                    );
        }

        /// <summary>
        /// ChainedSubpartitionSpec is optional (flag true), so an element without subpartitions
        /// passes a null-wrapped second argument.
        /// </summary>
        public virtual IMatcher PreparePartitionElementWithSubpartitionSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPPartitionElementWithSubpartitionSpec tNode = (GPPartitionElementWithSubpartitionSpec)xP;
            return Factory.CreateGPPartitionElementWithSubpartitionSpecMatcher(PrepareTypeMatcher<ICompound>(tNode.PartitionElement, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.ChainedSubpartitionSpec.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.ChainedSubpartitionSpec.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// PartitionOrSubpartition is matched as an atom value, and Name as a compound child.
        /// </summary>
        public virtual IMatcher PreparePartitionNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPPartitionName tNode = (GPPartitionName)xP;
            return Factory.CreateGPPartitionNameMatcher(PrepareAtomValueMatcher<Atom>(tNode.PartitionOrSubpartition, ctxt),
                    PrepareTypeMatcher<ICompound>(tNode.Name, ctxt)
                    );
        }

        /// <summary>
        /// PartitionSpec is a sequence here, unlike the single child in the parenthesized form.
        /// </summary>
        public virtual IMatcher PreparePartitionOrSubpartitionSpecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPPartitionOrSubpartitionSpec tNode = (GPPartitionOrSubpartitionSpec)xP;
            return Factory.CreateGPPartitionOrSubpartitionSpecMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.PartitionSpec, ctxt)
                );
        }

        /// <summary>
        /// Argument order is StartOrEnd atom (required), DataType (optional compound, flag true),
        /// Value (required), and ExclusiveOrInclusive (optional atom, flag false).
        /// </summary>
        public virtual IMatcher PrepareStartOrEndPartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPStartOrEndPartitionElement tNode = (GPStartOrEndPartitionElement)xP;
            return Factory.CreateGPStartOrEndPartitionElementMatcher(PrepareAtomValueMatcher<Atom>(tNode.StartOrEnd, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.DataType.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.DataType.Value, ctxt) : null),
                    PrepareTypeMatcher<ICompound>(tNode.Value, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(false, tNode.ExclusiveOrInclusive.HasValue ?
                        PrepareAtomValueMatcher<Atom>(tNode.ExclusiveOrInclusive.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// Only StartBody is required. PartitionName, EndBody and EveryBody are optional compounds.
        /// For example, with only StartBody present, the factory gets null, the StartBody matcher,
        /// null, null.
        /// </summary>
        public virtual IMatcher PrepareStartPartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPStartPartitionElement tNode = (GPStartPartitionElement)xP;
            return Factory.CreateGPStartPartitionElementMatcher(PrepareOptionTypeMatcher<ICompound>(true, tNode.PartitionName.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.PartitionName.Value, ctxt) : null),
                    PrepareTypeMatcher<ICompound>(tNode.StartBody, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.EndBody.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.EndBody.Value, ctxt) : null),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.EveryBody.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.EveryBody.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// RangeOrListOrHash is matched as one atom value, followed by the required Column child.
        /// </summary>
        public virtual IMatcher PrepareSubpartitionByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPSubpartitionBy tNode = (GPSubpartitionBy)xP;
            return Factory.CreateGPSubpartitionByMatcher(PrepareAtomValueMatcher<Atom>(tNode.RangeOrListOrHash, ctxt),
                    PrepareTypeMatcher<ICompound>(tNode.Column, ctxt)
                    );
        }

        /// <summary>
        /// A required SubpartitionElement plus an optional SubElement compound. The body preparer
        /// below builds the same two-argument shape for a different factory method.
        /// </summary>
        public virtual IMatcher PrepareSubpartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPSubpartitionElement tNode = (GPSubpartitionElement)xP;
            return Factory.CreateGPSubpartitionElementMatcher(PrepareTypeMatcher<ICompound>(tNode.SubpartitionElement, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.SubElement.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.SubElement.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// Same field layout as the element preparer above: a required element and an optional
        /// SubElement, wrapped with flag true.
        /// </summary>
        public virtual IMatcher PrepareSubpartitionElementBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPSubpartitionElementBody tNode = (GPSubpartitionElementBody)xP;
            return Factory.CreateGPSubpartitionElementBodyMatcher(PrepareTypeMatcher<ICompound>(tNode.SubpartitionElement, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.SubElement.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.SubElement.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// SubElement is a sequence here, one child matcher per entry in order.
        /// </summary>
        public virtual IMatcher PrepareSubpartitionElementsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPSubpartitionElements tNode = (GPSubpartitionElements)xP;
            return Factory.CreateGPSubpartitionElementsMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.SubElement, ctxt)
                    );
        }

        /// <summary>
        /// Matches the single TemplateSpec child.
        /// </summary>
        public virtual IMatcher PrepareSubpartitionTemplateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPSubpartitionTemplate tNode = (GPSubpartitionTemplate)xP;
            return Factory.CreateGPSubpartitionTemplateMatcher(PrepareTypeMatcher<ICompound>(tNode.TemplateSpec, ctxt)
                );
        }

        /// <summary>
        /// An optional PartitionName comes before the required ListValues sequence, which is
        /// prepared in its listed order.
        /// </summary>
        public virtual IMatcher PrepareValuesPartitionElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPValuesPartitionElement tNode = (GPValuesPartitionElement)xP;
            return Factory.CreateGPValuesPartitionElementMatcher(PrepareOptionTypeMatcher<ICompound>(true, tNode.PartitionName.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.PartitionName.Value, ctxt) : null),
                    PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.ListValues, ctxt)
                    );
        }

        /// <summary>
        /// Five arguments in order: Binary (optional atom, flag false), then Sensitivity,
        /// Scrollability and ParallelRetrieve (optional compounds, flag true), then the
        /// CursorOptions sequence. Each absent optional becomes a null-wrapped slot, so the
        /// position of every argument stays fixed.
        /// </summary>
        public virtual IMatcher PrepareCursorPropertiesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPCursorProperties tNode = (GPCursorProperties)xP;
            return Factory.CreateGPCursorPropertiesMatcher(PrepareOptionTypeMatcher<ICompound>(false, tNode.Binary.HasValue ?
                        PrepareAtomValueMatcher<Atom>(tNode.Binary.Value, ctxt) : null),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.Sensitivity.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.Sensitivity.Value, ctxt) : null),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.Scrollability.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.Scrollability.Value, ctxt) : null),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.ParallelRetrieve.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.ParallelRetrieve.Value, ctxt) : null),
                    PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.CursorOptions, ctxt)
                    );
        }

        /// <summary>
        /// Field-less node: the cast only checks the type, and the factory matcher takes no
        /// children.
        /// </summary>
        public virtual IMatcher PrepareParallelRetrieveMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (GPParallelRetrieve)xP;
            return Factory.CreateGPParallelRetrieveMatcher();
        }

        /// <summary>
        /// Matches DistributedOption as one compound, which can be either the BY form or the
        /// randomly/replicated form prepared below.
        /// </summary>
        public virtual IMatcher PrepareDistributedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPDistributed tNode = (GPDistributed)xP;
            return Factory.CreateGPDistributedMatcher(PrepareTypeMatcher<ICompound>(tNode.DistributedOption, ctxt)
                );
        }

        /// <summary>
        /// DistributedByBody is a sequence, so each distribution column becomes its own child
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareDistributedByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPDistributedBy tNode = (GPDistributedBy)xP;
            return Factory.CreateGPDistributedByMatcher(PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.DistributedByBody, ctxt)
                );
        }

        /// <summary>
        /// Column is required. Opclass is an optional compound and becomes a null-wrapped slot when
        /// absent.
        /// </summary>
        public virtual IMatcher PrepareDistributedByBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPDistributedByBody tNode = (GPDistributedByBody)xP;
            return Factory.CreateGPDistributedByBodyMatcher(PrepareTypeMatcher<ICompound>(tNode.Column, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.Opclass.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.Opclass.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// RandomlyOrReplicated is matched as one atom value.
        /// </summary>
        public virtual IMatcher PrepareDistributedRandomlyOrReplicatedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPDistributedRandomlyOrReplicated tNode = (GPDistributedRandomlyOrReplicated)xP;
            return Factory.CreateGPDistributedRandomlyOrReplicatedMatcher(PrepareAtomValueMatcher<Atom>(tNode.RandomlyOrReplicated, ctxt)
                );
        }

        /// <summary>
        /// Web is an optional atom (flag false) and IfNotExists an optional compound (flag true).
        /// TableNames and Options are sequences, so several table names are matched element by
        /// element in order.
        /// </summary>
        public virtual IMatcher PrepareDropExternalTableStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPDropExternalTableStatement tNode = (GPDropExternalTableStatement)xP;
            return Factory.CreateGPDropExternalTableStatementMatcher(PrepareOptionTypeMatcher<ICompound>(false, tNode.Web.HasValue ?
                        PrepareAtomValueMatcher<Atom>(tNode.Web.Value, ctxt) : null),
                    PrepareOptionTypeMatcher<ICompound>(true, tNode.IfNotExists.HasValue ?
                        PrepareTypeMatcher<ICompound>(tNode.IfNotExists.Value, ctxt) : null),
                    PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.TableNames, ctxt),
                    PrepareCompoundSequenceTypeMatcher<ICompound>(tNode.Options, ctxt)
                    );
        }

        /// <summary>
        /// Single required Expression child.
        /// </summary>
        public virtual IMatcher PrepareForExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPForExpr tNode = (GPForExpr)xP;
            return Factory.CreateGPForExprMatcher(PrepareTypeMatcher<ICompound>(tNode.Expression, ctxt)
                );
        }

        /// <summary>
        /// Stat is required. Semicolon is an optional atom, so a statement without one passes a
        /// null-wrapped second argument.
        /// </summary>
        public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPStat tNode = (GPStat)xP;
            return Factory.CreateGPStatMatcher(PrepareTypeMatcher<ICompound>(tNode.Stat, ctxt),
                    PrepareOptionTypeMatcher<ICompound>(false, tNode.Semicolon.HasValue ?
                        PrepareAtomValueMatcher<Atom>(tNode.Semicolon.Value, ctxt) : null)
                    );
        }

        /// <summary>
        /// Keyword is matched as one atom value.
        /// </summary>
        public virtual IMatcher PrepareWithWithoutValidationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            GPWithWithoutValidation tNode = (GPWithWithoutValidation)xP;
            return Factory.CreateGPWithWithoutValidationMatcher(PrepareAtomValueMatcher<Atom>(tNode.Keyword, ctxt)
                );
        }

        /// <summary>
        /// Field-less node: the discarded cast checks the type, and the matcher has no children.
        /// </summary>
        public virtual IMatcher PrepareProtocolPrivilegeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (GPProtocolPrivilege)xP;
            return Factory.CreateGPProtocolPrivilegeMatcher();
        }

        /// <summary>
        /// Field-less node like the two above: only the type is checked, and the factory takes no
        /// arguments.
        /// </summary>
        public virtual IMatcher PrepareCoordinatorOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (GPCoordinatorOption)xP;
            return Factory.CreateGPCoordinatorOptionMatcher();
        }
    }
}
