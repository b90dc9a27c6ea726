/*
 * Builds matchers for Sybase SQL syntax-tree nodes and defines one of the matcher types they
 * produce. The constructor fills a 70-slot delegate table, indexed by node-kind constants, with
 * the Prepare methods. Each Prepare method casts the incoming node to its concrete class, turns
 * any children into sub-matchers and hands them to the shared Factory in the node's field order.
 * Optional children go through PrepareOptionTypeMatcher, which receives a null inner matcher when
 * the child is absent. SyObjectNameMatcher checks a node's Keyword atom and ObjectName compound,
 * either once with Match or as a lazy stream of combined results with MultiMatchCompound, and can
 * also print itself as pattern text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Sybase.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Every Prepare method below builds its result through this one factory instance, so
        /// swapping it changes the matchers produced for all node kinds.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        public MatcherProcessor() : base()
        {
            #region Initialization of functions

            // Runs after the base constructor and replaces any array already held in the field;
            // every SyConstants value used as an index must be below 70, or the assignment throws
            // IndexOutOfRangeException, and any slot without an assignment here stays null.
            this.functions = new Func<ICompound, IPrepareContext, IMatcher>[70];
            // Each slot is keyed by a node-kind constant, so two constants with the same value
            // would leave only the later delegate in the table.
            this.functions[SyConstants.ObjectName] = this.PrepareObjectNameMatcher;
            this.functions[SyConstants.AtLocation] = this.PrepareAtLocationMatcher;
            this.functions[SyConstants.CompositePartitioningScheme] = this.PrepareCompositePartitioningSchemeMatcher;
            this.functions[SyConstants.Current] = this.PrepareCurrentMatcher;
            this.functions[SyConstants.CurrentRemoteUser] = this.PrepareCurrentRemoteUserMatcher;
            this.functions[SyConstants.CurrentTimestamp] = this.PrepareCurrentTimestampMatcher;
            this.functions[SyConstants.HashPartitioningScheme] = this.PrepareHashPartitioningSchemeMatcher;
            this.functions[SyConstants.InDbSpace] = this.PrepareInDbSpaceMatcher;
            this.functions[SyConstants.IqUniqueConstraint] = this.PrepareIqUniqueConstraintMatcher;
            this.functions[SyConstants.LastUser] = this.PrepareLastUserMatcher;
            this.functions[SyConstants.Lock] = this.PrepareLockMatcher;
            this.functions[SyConstants.PartitionBy] = this.PreparePartitionByMatcher;
            this.functions[SyConstants.PartitionSubpartitionOption] = this.PreparePartitionSubpartitionOptionMatcher;
            this.functions[SyConstants.PartitionElement] = this.PreparePartitionElementMatcher;
            this.functions[SyConstants.RangePartitionDeclaration] = this.PrepareRangePartitionDeclarationMatcher;
            this.functions[SyConstants.RangePartitioningScheme] = this.PrepareRangePartitioningSchemeMatcher;
            this.functions[SyConstants.RLV] = this.PrepareRLVMatcher;
            this.functions[SyConstants.WithTableOption] = this.PrepareWithTableOptionMatcher;
            this.functions[SyConstants.CreateVariable] = this.PrepareCreateVariableMatcher;
            this.functions[SyConstants.DropVariable] = this.PrepareDropVariableMatcher;
            this.functions[SyConstants.ByteOrderMark] = this.PrepareByteOrderMarkMatcher;
            this.functions[SyConstants.CommentsIntroducedBy] = this.PrepareCommentsIntroducedByMatcher;
            this.functions[SyConstants.DelimitedBy] = this.PrepareDelimitedByMatcher;
            this.functions[SyConstants.Encoding] = this.PrepareEncodingMatcher;
            this.functions[SyConstants.EscapeCharacter] = this.PrepareEscapeCharacterMatcher;
            this.functions[SyConstants.Escapes] = this.PrepareEscapesMatcher;
            this.functions[SyConstants.Format] = this.PrepareFormatMatcher;
            this.functions[SyConstants.HexadecimalOnOff] = this.PrepareHexadecimalOnOffMatcher;
            this.functions[SyConstants.Quote] = this.PrepareQuoteMatcher;
            this.functions[SyConstants.Quotes] = this.PrepareQuotesMatcher;
            this.functions[SyConstants.RowDelimitedBy] = this.PrepareRowDelimitedByMatcher;
            this.functions[SyConstants.Skip] = this.PrepareSkipMatcher;
            this.functions[SyConstants.Strip] = this.PrepareStripMatcher;
            this.functions[SyConstants.ContainsExpression] = this.PrepareContainsExpressionMatcher;
            this.functions[SyConstants.DmlTableFactor] = this.PrepareDmlTableFactorMatcher;
            this.functions[SyConstants.ForceIndex] = this.PrepareForceIndexMatcher;
            this.functions[SyConstants.KeyJoin] = this.PrepareKeyJoinMatcher;
            this.functions[SyConstants.NoneTableVersionName] = this.PrepareNoneTableVersionNameMatcher;
            this.functions[SyConstants.OldFinalTableVersionName] = this.PrepareOldFinalTableVersionNameMatcher;
            this.functions[SyConstants.OpenStringTableFactor] = this.PrepareOpenStringTableFactorMatcher;
            this.functions[SyConstants.ScanningOption] = this.PrepareScanningOptionMatcher;
            this.functions[SyConstants.MessageClientDestination] = this.PrepareMessageClientDestinationMatcher;
            this.functions[SyConstants.MessageClientType] = this.PrepareMessageClientTypeMatcher;
            this.functions[SyConstants.MessageConsoleDestination] = this.PrepareMessageConsoleDestinationMatcher;
            this.functions[SyConstants.MessageDebugOnly] = this.PrepareMessageDebugOnlyMatcher;
            this.functions[SyConstants.MessageDestination] = this.PrepareMessageDestinationMatcher;
            this.functions[SyConstants.MessageLogDestination] = this.PrepareMessageLogDestinationMatcher;
            this.functions[SyConstants.MessageStatement] = this.PrepareMessageStatementMatcher;
            this.functions[SyConstants.CommentOnForeignKey] = this.PrepareCommentOnForeignKeyMatcher;
            this.functions[SyConstants.Delete] = this.PrepareDeleteMatcher;
            this.functions[SyConstants.FirstClause] = this.PrepareFirstClauseMatcher;
            this.functions[SyConstants.Into] = this.PrepareIntoMatcher;
            this.functions[SyConstants.SetTemporaryOptionStatement] = this.PrepareSetTemporaryOptionStatementMatcher;
            this.functions[SyConstants.StartAt] = this.PrepareStartAtMatcher;
            this.functions[SyConstants.Stat] = this.PrepareStatMatcher;
            this.functions[SyConstants.TopClause] = this.PrepareTopClauseMatcher;


            #endregion
        }

        #region AMG matcher preparators

        #region PrepareSyDeleteMatcher

        /// <summary>
        /// Builds the matcher for a DELETE node from its ten optional parts, passed to the factory
        /// in the node's field order. Each absent part (HasValue false) becomes
        /// PrepareOptionTypeMatcher with a null inner matcher rather than being skipped, so the
        /// argument positions never shift.
        /// </summary>
        public virtual IMatcher PrepareDeleteMatcher(ICompound xP, IPrepareContext ctxt)
        {
                SyDelete c = (SyDelete)xP;
                // The flag is false only for From, the one part prepared with
                // PrepareAtomValueMatcher; every part prepared with PrepareTypeMatcher passes
                // true.
                return Factory.CreateSyDeleteMatcher(
                PrepareOptionTypeMatcher(true, c.TopClause.HasValue ? PrepareTypeMatcher(c.TopClause.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, c.From.HasValue ? PrepareAtomValueMatcher(c.From.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.TableName.HasValue ? PrepareTypeMatcher(c.TableName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.Alias.HasValue ? PrepareTypeMatcher(c.Alias.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.WithHint.HasValue ? PrepareTypeMatcher(c.WithHint.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.OutputClause.HasValue ? PrepareTypeMatcher(c.OutputClause.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.FromClause.HasValue ? PrepareTypeMatcher(c.FromClause.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.Where.HasValue ? PrepareTypeMatcher(c.Where.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.OptionClause.HasValue ? PrepareTypeMatcher(c.OptionClause.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.Using.HasValue ? PrepareTypeMatcher(c.Using.Value, ctxt) : null));
        }

        #endregion // PrepareSyDeleteMatcher

        #region PrepareSyFirstClauseMatcher

        /// <summary>
        /// A first clause carries no children to match, so the factory call takes no sub-matchers.
        /// </summary>
        public virtual IMatcher PrepareFirstClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
                // The cast still throws InvalidCastException when the node is some other type,
                // even though its fields are not read.
                SyFirstClause c = (SyFirstClause)xP;
                return Factory.CreateSyFirstClauseMatcher();
        }

        #endregion // PrepareSyFirstClauseMatcher

        #region PrepareSyIntoMatcher

        /// <summary>
        /// The whole Arguments list is turned into a single sequence matcher rather than one
        /// matcher per element, so the list is matched as a unit.
        /// </summary>
        public virtual IMatcher PrepareIntoMatcher(ICompound xP, IPrepareContext ctxt)
        {
                SyInto c = (SyInto)xP;
                return Factory.CreateSyIntoMatcher(
                PrepareCompoundSequenceTypeMatcher(c.Arguments, ctxt));
        }

        #endregion // PrepareSyIntoMatcher

        #region PrepareSySetTemporaryOptionStatementMatcher

        /// <summary>
        /// Temporary is an optional atom and is wrapped accordingly, while OptionName and
        /// OptionValue are always present and go straight to PrepareTypeMatcher without an option
        /// wrapper.
        /// </summary>
        public virtual IMatcher PrepareSetTemporaryOptionStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
                SySetTemporaryOptionStatement c = (SySetTemporaryOptionStatement)xP;
                return Factory.CreateSySetTemporaryOptionStatementMatcher(
                PrepareOptionTypeMatcher(false, c.Temporary.HasValue ? PrepareAtomValueMatcher(c.Temporary.Value, ctxt) : null),
                PrepareTypeMatcher(c.OptionName, ctxt),
                PrepareTypeMatcher(c.OptionValue, ctxt));
        }

        #endregion // PrepareSySetTemporaryOptionStatementMatcher

        #region PrepareSyStartAtMatcher

        /// <summary>
        /// The single Expression child is required, so no option wrapping is applied.
        /// </summary>
        public virtual IMatcher PrepareStartAtMatcher(ICompound xP, IPrepareContext ctxt)
        {
                SyStartAt c = (SyStartAt)xP;
                return Factory.CreateSyStartAtMatcher(
                PrepareTypeMatcher(c.Expression, ctxt));
        }

        #endregion // PrepareSyStartAtMatcher

        #region PrepareSyStatMatcher

        /// <summary>
        /// Pairs the required Stat child with an optional trailing Semicolon atom; a missing
        /// semicolon yields an option matcher with a null inner matcher.
        /// </summary>
        public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
                SyStat c = (SyStat)xP;
                return Factory.CreateSyStatMatcher(
                PrepareTypeMatcher(c.Stat, ctxt),
                PrepareOptionTypeMatcher(false, c.Semicolon.HasValue ? PrepareAtomValueMatcher(c.Semicolon.Value, ctxt) : null));
        }

        #endregion // PrepareSyStatMatcher

        #region PrepareSyTopClauseMatcher

        /// <summary>
        /// Expression is required; Percent is an optional atom (flag false), while WithTies and
        /// StartAt are optional compounds (flag true), in the order the factory expects.
        /// </summary>
        public virtual IMatcher PrepareTopClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
                SyTopClause c = (SyTopClause)xP;
                return Factory.CreateSyTopClauseMatcher(
                PrepareTypeMatcher(c.Expression, ctxt),
                PrepareOptionTypeMatcher(false, c.Percent.HasValue ? PrepareAtomValueMatcher(c.Percent.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.WithTies.HasValue ? PrepareTypeMatcher(c.WithTies.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, c.StartAt.HasValue ? PrepareTypeMatcher(c.StartAt.Value, ctxt) : null));
        }

        #endregion // PrepareSyTopClauseMatcher


        #region SyObjectNameMatcher

        /// <summary>
        /// Matches an object-name node by checking its Keyword atom with one sub-matcher and its
        /// ObjectName compound with another; both must succeed.
        /// </summary>
        public class SyObjectNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Supplied once through the constructor and read by Match, MultiMatchCompound and
            /// GenerateMatchinePattern.
            /// </summary>
            IMatcher KeywordPropMatcher;
            IMatcher ObjectNamePropMatcher;
            public SyObjectNameMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
            }

            /// <summary>
            /// Single-result match: any node that is not a SyObjectName fails at once, otherwise
            /// the two children are checked in order and their results are folded together.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
              if (compound is SyObjectName)
              {

                SyObjectName c = (SyObjectName)compound;
                // Seeded with a successful empty result so that Combine has something to
                // accumulate into.
                IMatchResult bs = new MatchResult(true);
                IMatchResult tmp;

                tmp = KeywordPropMatcher.MatchAtom(c.Keyword);
                // Returns the child's own failed result instead of MatchResult.Fail, and the
                // ObjectName check never runs when the keyword already fails.
                if (!tmp.Success) return tmp;
                bs = bs.Combine(tmp);

                tmp = ObjectNamePropMatcher.MatchCompound(c.ObjectName);
                if (!tmp.Success) return tmp;
                bs = bs.Combine(tmp);
                return bs;

              }
              else
                return MatchResult.Fail;
            }
            /// <summary>
            /// Enumerates every way both children can match, starting from currBs; yields nothing
            /// for a node of another type. The result is lazy, so no child matching happens until
            /// the caller iterates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                // The pattern variable obj replaces the explicit cast used in Match.
                if (compound is SyObjectName obj)
                {
                    foreach(IMatchResult partial in KeywordPropMatcher.MultiMatchAtom(obj.Keyword, bs, ctxt))
                    {
                        bs = partial;
                        // The keyword result just produced is passed in as the starting state, so
                        // each yielded result carries bindings from both children; for example,
                        // two keyword partials each allowing three object-name partials yield six
                        // results.
                        foreach(IMatchResult partial2 in ObjectNamePropMatcher.MultiMatchCompound(obj.ObjectName, bs, ctxt))
                        {
                            bs = partial2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes a textual pattern in which each child's pattern follows a binding of the form
            /// @`_.Keyword` or @`_.ObjectName`, joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
              builder.Append("(");
              builder.Append("SyObjectName _");
              builder.Append(": (");
              // Produces, for example, "(SyObjectName _: ((@`_.Keyword` :K)&(@`_.ObjectName`
              // :N)))", where K and N are the text written by the two sub-matchers.
              builder.Append("("); builder.Append("@`"); builder.Append("_.Keyword"); builder.Append("`"); builder.Append(" :"); KeywordPropMatcher.GenerateMatchinePattern(builder); builder.Append(")&");
              builder.Append("("); builder.Append("@`"); builder.Append("_.ObjectName"); builder.Append("`"); builder.Append(" :"); ObjectNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
              builder.Append("))");

            }
        }

        #endregion // SyObjectNameMatcher

        #region SyAtLocationMatcher

        public partial class SyAtLocationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores the sub-matcher that this matcher uses for the node's Location.
            /// </summary>
            IMatcher LocationPropMatcher; public SyAtLocationMatcher(IMatcher LocationPropMatcher) { this.LocationPropMatcher = LocationPropMatcher; }
        }

        #endregion // SyAtLocationMatcher

        #endregion
    }
}
