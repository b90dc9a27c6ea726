/*
 * Builds a matcher for each kind of Ora* syntax-tree node. Each method receives the node as an
 * ICompound and casts it to its concrete class. It then prepares a child matcher for every field,
 * using the processor's helpers: PrepareTypeMatcher for nested nodes, PrepareAtomValueMatcher for
 * atom values, PrepareCompoundSequenceTypeMatcher for repeated items, PrepareOptionTypeMatcher for
 * optional fields and PrepareChoiceTypeMatcher for two-way alternatives. The child matchers go to
 * the matching Factory.Create call, and the same ctxt is passed to every helper. Every method is
 * virtual, so a subclass can replace how one node kind is prepared without touching the others.
 */
using Zenletia.Common.AST;


namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {

        /// <summary>
        /// The partition name and the item sequence are always prepared. Subpartition is optional:
        /// when it has no value, the option helper receives null instead of an inner matcher, so an
        /// absent subpartition still takes its argument slot.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLobPartitionStorageMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException if a node of any other class is passed
            // in. The same holds for the cast at the top of every method in this file.
            var xlps = (OraLobPartitionStorage)xP;
            return Factory.CreateOraLobPartitionStorageMatcher(
                            this.PrepareTypeMatcher(xlps.PartitionName, ctxt),
                            /*Items*/this.PrepareCompoundSequenceTypeMatcher(xlps.LobOrVarrayItems, ctxt), 
                            this.PrepareOptionTypeMatcher(true, xlps.Subpartition.HasValue ? this.PrepareTypeMatcher(xlps.Subpartition.Value, ctxt) : null));
        }

        /// <summary>
        /// The choice is decided by Kind alone. Kind 1 builds from Value1, and any other Kind, not
        /// only 2, builds from Value2. The Kind is passed together with the chosen matcher. For
        /// example, Kind 2 yields PrepareChoiceTypeMatcher(2, PrepareTypeMatcher(Value2, ctxt)),
        /// and Value1 is never visited.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLobSegnameOrLobParametersMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xlsolp = (OraLobSegnameOrLobParameters)xP;
            return Factory.CreateOraLobSegnameOrLobParametersMatcher(
                            this.PrepareChoiceTypeMatcher(xlsolp.LobClause.Kind, 
                                xlsolp.LobClause.Kind == 1 
                                    ? this.PrepareTypeMatcher(xlsolp.LobClause.Value1, ctxt) 
                                    : this.PrepareTypeMatcher(xlsolp.LobClause.Value2, ctxt)));
        }

        /// <summary>
        /// The segment name is required and is always prepared. The LOB parameters are optional and
        /// become a null inner matcher when absent.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLobSegnameWithLobParametersMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xlswlp = (OraLobSegnameWithLobParameters)xP;
            return Factory.CreateOraLobSegnameWithLobParametersMatcher(
                this.PrepareTypeMatcher(xlswlp.LobSegName, ctxt),
                this.PrepareOptionTypeMatcher(true, xlswlp.LobParameters.HasValue ? this.PrepareTypeMatcher(xlswlp.LobParameters.Value, ctxt) : null));
        }

        /// <summary>
        /// Throughout this file, the option flag is false where the wrapped matcher comes from
        /// PrepareAtomValueMatcher and true where it comes from PrepareTypeMatcher. Here
        /// SecureBasic is an atom (false), while Name and Parameters are nodes (true). Items is
        /// required.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLobStorageClauseMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xlsc = (OraLobStorageClause)xP;
            return Factory.CreateOraLobStorageClauseMatcher(
                this.PrepareTypeMatcher(xlsc.Items, ctxt),
                this.PrepareOptionTypeMatcher(false, xlsc.SecureBasic.HasValue ? this.PrepareAtomValueMatcher(xlsc.SecureBasic.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xlsc.Name.HasValue ? this.PrepareTypeMatcher(xlsc.Name.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xlsc.Parameters.HasValue ? this.PrepareTypeMatcher(xlsc.Parameters.Value, ctxt) : null));
        }

        /// <summary>
        /// This works like the other two-way choices: Kind 1 takes Value1 and any other Kind takes
        /// Value2. Both alternatives are nested nodes, so both branches use PrepareTypeMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLobStorageClauseOrVarrayColPropertiesMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xlscvcp = (OraLobStorageClauseOrVarrayColProperties)xP;
            return Factory.CreateOraLobStorageClauseOrVarrayColPropertiesMatcher(
                this.PrepareChoiceTypeMatcher(xlscvcp.Item.Kind,
                    xlscvcp.Item.Kind == 1
                        ? this.PrepareTypeMatcher(xlscvcp.Item.Value1, ctxt)
                        : this.PrepareTypeMatcher(xlscvcp.Item.Value2, ctxt)));
        }

        /// <summary>
        /// Both parameter alternatives are nested nodes. The Kind == 1 test picks Value1, and every
        /// other Kind falls through to Value2.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLobStorageParametersMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xlsp = (OraLobStorageParameters)xP;
            return Factory.CreateOraLobStorageParametersMatcher(
                this.PrepareChoiceTypeMatcher(xlsp.Parameter.Kind,
                    xlsp.Parameter.Kind == 1
                        ? this.PrepareTypeMatcher(xlsp.Parameter.Value1, ctxt)
                        : this.PrepareTypeMatcher(xlsp.Parameter.Value2, ctxt)));
        }

        /// <summary>
        /// A subpartition has no optional parts: a required name plus a sequence of items, prepared
        /// in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLobSubpartitionMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xls = (OraLobSubpartition)xP;
            return Factory.CreateOraLobSubpartitionMatcher(this.PrepareTypeMatcher(xls.SubpartitionName, ctxt),
                this.PrepareCompoundSequenceTypeMatcher(xls.Items, ctxt));
        }

        /// <summary>
        /// The only child is the access option sequence, handed whole to the sequence helper.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAccessParametersMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xap = (OraAccessParameters)xP;
            return Factory.CreateOraAccessParametersMatcher(
                this.PrepareCompoundSequenceTypeMatcher(xap.AccessOption, ctxt));
        }

        /// <summary>
        /// Unlike most choices here, the alternatives differ in form. Kind 1 is an atom value
        /// prepared with PrepareAtomValueMatcher, and any other Kind is a nested node prepared with
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAllPrimaryUniqueForeignItemMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xapufi = (OraAllPrimaryUniqueForeignItem)xP;
            return Factory.CreateOraAllPrimaryUniqueForeignItemMatcher(
                            this.PrepareChoiceTypeMatcher(xapufi.AllPrimaryUniqueForeignItem.Kind,
                                xapufi.AllPrimaryUniqueForeignItem.Kind == 1 
                                    ? this.PrepareAtomValueMatcher(xapufi.AllPrimaryUniqueForeignItem.Value1, ctxt) 
                                    : this.PrepareTypeMatcher(xapufi.AllPrimaryUniqueForeignItem.Value2, ctxt)));
        }

        /// <summary>
        /// There is a single required child, the column expression, prepared as a nested node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsExpressionColumnOptionMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xaeco = (OraAsExpressionColumnOption)xP;
            return Factory.CreateOraAsExpressionColumnOptionMatcher(
                this.PrepareTypeMatcher(xaeco.ColumnExpression, ctxt));
        }

        /// <summary>
        /// The matcher takes ten arguments, and TableSubquery in ninth place is the only required
        /// one. C# evaluates arguments left to right, so child matchers are prepared in exactly
        /// this field order. Aas is an atom, so its option flag is false, while the other eight
        /// options wrap nodes and pass true.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareAsSubqueryClauseMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xasc = (OraAsSubqueryClause)xP;
            return Factory.CreateOraAsSubqueryClauseMatcher(
                this.PrepareOptionTypeMatcher(true, xasc.ColumnNameList.HasValue ? this.PrepareTypeMatcher(xasc.ColumnNameList.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xasc.BlockchainClause.HasValue ? this.PrepareTypeMatcher(xasc.BlockchainClause.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xasc.DefaultCollation.HasValue ? this.PrepareTypeMatcher(xasc.DefaultCollation.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xasc.OnCommitDefinition.HasValue ? this.PrepareTypeMatcher(xasc.OnCommitDefinition.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xasc.OnCommitRows.HasValue ? this.PrepareTypeMatcher(xasc.OnCommitRows.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xasc.UsageQueue.HasValue ? this.PrepareTypeMatcher(xasc.UsageQueue.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xasc.Properties.HasValue ? this.PrepareTypeMatcher(xasc.Properties.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, xasc.Aas.HasValue ? this.PrepareAtomValueMatcher(xasc.Aas.Value, ctxt) : null),
                this.PrepareTypeMatcher(xasc.TableSubquery, ctxt),
                this.PrepareOptionTypeMatcher(true, xasc.WithOrWithoutData.HasValue ? this.PrepareTypeMatcher(xasc.WithOrWithoutData.Value, ctxt) : null));
        }

        /// <summary>
        /// The factory takes no child matchers, so the result depends only on the node's class.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareBinaryXmlMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xbx = (OraBinaryXml)xP;
            return Factory.CreateOraBinaryXmlMatcher();
        }

        /// <summary>
        /// Two required children, the column and the expression, are prepared in that order as
        /// nested nodes.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareColumnAsExprMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xcae = (OraColumnAsExpr)xP;
            return Factory.CreateOraColumnAsExprMatcher(
                this.PrepareTypeMatcher(xcae.Column, ctxt), 
                this.PrepareTypeMatcher(xcae.Expr, ctxt));
        }

        /// <summary>
        /// The node holds only a sequence of column constraints, which is passed to the sequence
        /// helper unchanged.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareColumnConstraintSequenceMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xccs = (OraColumnConstraintSequence)xP;
            return Factory.CreateOraColumnConstraintSequenceMatcher(
                this.PrepareCompoundSequenceTypeMatcher(xccs.ColumnConstraint, ctxt));
        }

        /// <summary>
        /// The encryption spec is the only child and is optional. An encrypt clause without it
        /// yields an option matcher with a null inner matcher.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareColumnEncryptMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xce = (OraColumnEncrypt)xP;
            return Factory.CreateOraColumnEncryptMatcher(
                this.PrepareOptionTypeMatcher(true, xce.EncryptSpect.HasValue ? this.PrepareTypeMatcher(xce.EncryptSpect.Value, ctxt) : null));
        }

        /// <summary>
        /// No and Log are checked separately, so each may be present without the other. For
        /// example, with only Log set, the first option receives null and the second receives the
        /// atom matcher for Log. The column name is always prepared.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareColumnNoLogMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xcnl = (OraColumnNoLog)xP;
            return Factory.CreateOraColumnNoLogMatcher(
                this.PrepareTypeMatcher(xcnl.ColumnName, ctxt),
                this.PrepareOptionTypeMatcher(false, xcnl.No.HasValue ? this.PrepareAtomValueMatcher(xcnl.No.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, xcnl.Log.HasValue ? this.PrepareAtomValueMatcher(xcnl.Log.Value, ctxt) : null));
        }

        /// <summary>
        /// A required name is followed by the sequence of inline constraints.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCtasColumnNameMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xccn = (OraCtasColumnName)xP;
            return Factory.CreateOraCtasColumnNameMatcher(this.PrepareTypeMatcher(xccn.Name, ctxt),
                this.PrepareCompoundSequenceTypeMatcher(xccn.InlineConstraints, ctxt));
        }

        /// <summary>
        /// Both children are optional. A default clause with neither set still produces two option
        /// matchers, each wrapping null.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareDefaultClauseMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xdc = (OraDefaultClause)xP;
            return Factory.CreateOraDefaultClauseMatcher(
                this.PrepareOptionTypeMatcher(true, xdc.OnNull.HasValue ? this.PrepareTypeMatcher(xdc.OnNull.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xdc.DefaultOption.HasValue ? this.PrepareTypeMatcher(xdc.DefaultOption.Value, ctxt) : null));
        }

        /// <summary>
        /// This method mixes every helper. The enable/disable keyword atom and the constraint
        /// choice are required. Validate and Cascade are optional atoms (flag false). Using-index
        /// and exceptions are optional nodes (flag true). The constraint choice uses Value1 only
        /// when Kind is 1.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEnableDisableClauseMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xedc = (OraEnableDisableClause)xP;
            return Factory.CreateOraEnableDisableClauseMatcher(
                this.PrepareAtomValueMatcher(xedc.EnableDisableKeyword, ctxt),
                this.PrepareOptionTypeMatcher(false, xedc.ValidateNoValidate.HasValue ? this.PrepareAtomValueMatcher(xedc.ValidateNoValidate.Value, ctxt) : null),
                this.PrepareChoiceTypeMatcher(xedc.Constraint.Kind, 
                    xedc.Constraint.Kind == 1
                        ? this.PrepareTypeMatcher(xedc.Constraint.Value1, ctxt)
                        : this.PrepareTypeMatcher(xedc.Constraint.Value2, ctxt)),
                this.PrepareOptionTypeMatcher(true, xedc.UsingIndex.HasValue ? this.PrepareTypeMatcher(xedc.UsingIndex.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xedc.ExceptionsClause.HasValue ? this.PrepareTypeMatcher(xedc.ExceptionsClause.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, xedc.Cascade.HasValue ? this.PrepareAtomValueMatcher(xedc.Cascade.Value, ctxt) : null));
        }

        /// <summary>
        /// All five parts are optional and independent of each other. Using, EncryptAlgorithm and
        /// IntegrityAlgorithm are atoms (flag false). IdentifiedByPassword and SaltOrNoSalt are
        /// nested nodes (flag true).
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareEncryptionSpecMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xes = (OraEncryptionSpec)xP;
            return Factory.CreateOraEncryptionSpecMatcher(
                this.PrepareOptionTypeMatcher(false, xes.Using.HasValue ? this.PrepareAtomValueMatcher(xes.Using.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, xes.EncryptAlgorithm.HasValue ? this.PrepareAtomValueMatcher(xes.EncryptAlgorithm.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xes.IdentifiedByPassword.HasValue ? this.PrepareTypeMatcher(xes.IdentifiedByPassword.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, xes.IntegrityAlgorithm.HasValue ? this.PrepareAtomValueMatcher(xes.IntegrityAlgorithm.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xes.SaltOrNoSalt.HasValue ? this.PrepareTypeMatcher(xes.SaltOrNoSalt.Value, ctxt) : null));
        }

        /// <summary>
        /// The optional file keyword is an atom. The choice builds an atom matcher when Kind is 1
        /// and a node matcher otherwise. The trailing LOB clause is an optional node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareFileWithClobOrBinaryAndLobParameterMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xfwc = (OraFileWithClobOrBinaryAndLobParameter)xP;
            return Factory.CreateOraFileWithClobOrBinaryAndLobParameterMatcher(
                this.PrepareOptionTypeMatcher(false, xfwc.FileKeyw.HasValue ? this.PrepareAtomValueMatcher(xfwc.FileKeyw.Value, ctxt) : null),
                this.PrepareChoiceTypeMatcher(xfwc.ClobOrBinaryXml.Kind,
                    xfwc.ClobOrBinaryXml.Kind == 1
                        ? this.PrepareAtomValueMatcher(xfwc.ClobOrBinaryXml.Value1, ctxt)
                        : this.PrepareTypeMatcher(xfwc.ClobOrBinaryXml.Value2, ctxt)),
                this.PrepareOptionTypeMatcher(true, xfwc.LobClause.HasValue ? this.PrepareTypeMatcher(xfwc.LobClause.Value, ctxt) : null));
        }

        /// <summary>
        /// No child matchers are built. The factory call takes no arguments.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForeignKeyMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xfk = (OraForeignKey)xP;
            return Factory.CreateOraForeignKeyMatcher();
        }

        /// <summary>
        /// The only child is the name, prepared as a nested node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareForExchangeMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xfxc = (OraForExchange)xP;
            return Factory.CreateOraForExchangeMatcher(
                this.PrepareTypeMatcher(xfxc.Name, ctxt));
        }

        /// <summary>
        /// Both the common sequence and the identity sequence are optional nodes. Either, both or
        /// neither may be present.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareGeneratedAsIdentityMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xgai = (OraGeneratedAsIdentity)xP;
            return Factory.CreateOraGeneratedAsIdentityMatcher(
                this.PrepareOptionTypeMatcher(true, xgai.CommonSequence.HasValue ? this.PrepareTypeMatcher(xgai.CommonSequence.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xgai.IdentitySequence.HasValue ? this.PrepareTypeMatcher(xgai.IdentitySequence.Value, ctxt) : null));
        }

        /// <summary>
        /// No child matchers are built for this node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIdentityLimitValueMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xilv = (OraIdentityLimitValue)xP;
            return Factory.CreateOraIdentityLimitValueMatcher();
        }

        /// <summary>
        /// The left and right parentheses are optional atoms checked one at a time. A node with
        /// only one of them set still prepares, with null for the missing side. The option sequence
        /// between them is always prepared.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIdentitySequenceOptionsMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xiso = (OraIdentitySequenceOptions)xP;
            return Factory.CreateOraIdentitySequenceOptionsMatcher(
                        this.PrepareOptionTypeMatcher(false, xiso.Lpar.HasValue ? this.PrepareAtomValueMatcher(xiso.Lpar.Value, ctxt) : null),
                            this.PrepareCompoundSequenceTypeMatcher(xiso.CommonSequenceOption, ctxt),
                        this.PrepareOptionTypeMatcher(false, xiso.Rpar.HasValue ? this.PrepareAtomValueMatcher(xiso.Rpar.Value, ctxt) : null));
        }

        /// <summary>
        /// The start-with option is a choice between two nested nodes. Kind 1 selects Value1, and
        /// all other kinds select Value2.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareIdentityStartWithOptionMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xisw = (OraIdentityStartWithOption)xP;
            return Factory.CreateOraIdentityStartWithOptionMatcher(
                this.PrepareChoiceTypeMatcher(xisw.StartWithOption.Kind,
                    xisw.StartWithOption.Kind == 1
                        ? this.PrepareTypeMatcher(xisw.StartWithOption.Value1, ctxt)
                        : this.PrepareTypeMatcher(xisw.StartWithOption.Value2, ctxt)));
        }

        /// <summary>
        /// The enable/disable keyword is a required atom. All and Keys are optional atoms, each
        /// wrapped with flag false.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareLogicalReplicationMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xlrc = (OraLogicalReplication)xP;
            return Factory.CreateOraLogicalReplicationMatcher(
                this.PrepareAtomValueMatcher(xlrc.EnableDisable, ctxt),
                this.PrepareOptionTypeMatcher(false, xlrc.All.HasValue ? this.PrepareAtomValueMatcher(xlrc.All.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, xlrc.Keys.HasValue ? this.PrepareAtomValueMatcher(xlrc.Keys.Value, ctxt) : null));
        }

        /// <summary>
        /// Here the choice is reversed compared with AllPrimaryUniqueForeignItem: Kind 1 is a
        /// nested node and any other Kind is an atom. StorageTable is required. Substitutable,
        /// Properties and ReturnAs are optional nodes, and GlobalOrLocal is an optional atom.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNestedTableColPropertiesMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xntcp = (OraNestedTableColProperties)xP;
            return Factory.CreateOraNestedTableColPropertiesMatcher(
                this.PrepareChoiceTypeMatcher(xntcp.NestedItemOrKeyword.Kind,
                    xntcp.NestedItemOrKeyword.Kind == 1 
                        ? this.PrepareTypeMatcher(xntcp.NestedItemOrKeyword.Value1, ctxt) 
                        : this.PrepareAtomValueMatcher(xntcp.NestedItemOrKeyword.Value2, ctxt)),
                this.PrepareOptionTypeMatcher(true, xntcp.Substitutable.HasValue ? this.PrepareTypeMatcher(xntcp.Substitutable.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, xntcp.GlobalOrLocal.HasValue ? this.PrepareAtomValueMatcher(xntcp.GlobalOrLocal.Value, ctxt) : null),
                this.PrepareTypeMatcher(xntcp.StorageTable, ctxt),
                this.PrepareOptionTypeMatcher(true, xntcp.Properties.HasValue ? this.PrepareTypeMatcher(xntcp.Properties.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xntcp.ReturnAs.HasValue ? this.PrepareTypeMatcher(xntcp.ReturnAs.Value, ctxt) : null));
        }

        /// <summary>
        /// The node's items are passed as one sequence to the sequence helper.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareNestedTablePropertiesMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xntp = (OraNestedTableProperties)xP;
            return Factory.CreateOraNestedTablePropertiesMatcher(
                this.PrepareCompoundSequenceTypeMatcher(xntp.Items, ctxt));
        }

        /// <summary>
        /// No child matchers are built for this node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareObjectRelationalMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xor = (OraObjectRelational)xP;
            return Factory.CreateOraObjectRelationalMatcher();
        }

        /// <summary>
        /// ObjectType is required and prepared first. The five optional parts that follow each
        /// become an option matcher, wrapping null when absent.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareObjectTableMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xot = (OraObjectTable)xP;
            return Factory.CreateOraObjectTableMatcher(
                this.PrepareTypeMatcher(xot.ObjectType, ctxt),
                this.PrepareOptionTypeMatcher(true, xot.ObjectProperties.HasValue ? this.PrepareTypeMatcher(xot.ObjectProperties.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xot.CommitRows.HasValue ? this.PrepareTypeMatcher(xot.CommitRows.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xot.OidClause.HasValue ? this.PrepareTypeMatcher(xot.OidClause.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xot.OidIndexClause.HasValue ? this.PrepareTypeMatcher(xot.OidIndexClause.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, xot.PhysicalAndTableProperty.HasValue ? this.PrepareTypeMatcher(xot.PhysicalAndTableProperty.Value, ctxt) : null));
        }

        /// <summary>
        /// The single Item child is prepared as a nested node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareOutOfLineConstraintPropertyMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xolcp = (OraOutOfLineConstraintProperty)xP;
            return Factory.CreateOraOutOfLineConstraintPropertyMatcher(
                this.PrepareTypeMatcher(xolcp.Item, ctxt));
        }

        /// <summary>
        /// No child matchers are built. The result depends only on the node's class.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PreparePrivateTableScopeMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xpts = (OraPrivateTableScope)xP;
            return Factory.CreateOraPrivateTableScopeMatcher();
        }

        /// <summary>
        /// No child matchers are built for the reject limit node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareRejectLimitMatcher(ICompound xP, Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var xrl = (OraRejectLimit)xP;
            return Factory.CreateOraRejectLimitMatcher();
        }
    }
}
