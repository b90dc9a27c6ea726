/*
 * Builds matcher objects from SQL syntax-tree nodes, with one virtual method per node kind in this
 * part of the partial MatcherProcessor class. Each method casts the incoming ICompound to its
 * concrete node type and prepares a child matcher for every property through the base-class
 * helpers. It then passes those children by parameter name to the matching Create method on
 * Factory. Required compound properties go through PrepareTypeMatcher and atom properties through
 * PrepareAtomValueMatcher. Optional properties are wrapped by PrepareOptionTypeMatcher, two-way
 * choices by PrepareChoiceTypeMatcher and lists by PrepareCompoundSequenceTypeMatcher. The same
 * prepare context is passed unchanged into every nested call, so the resulting matcher tree
 * follows the node's properties.
 */
using System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{


		/// <summary>
		/// Both parentheses are optional atoms, so each is wrapped with the flag false around an
		/// atom matcher, while the optional parameters clause is a compound and is wrapped with
		/// true around a type matcher. Across this file, true always pairs with PrepareTypeMatcher
		/// and false with PrepareAtomValueMatcher. When a property is absent, the option helper
		/// receives null instead of a child matcher.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareLocalXMLIndexClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			// The cast fixes which node type this method accepts: passing a different ICompound
			// raises InvalidCastException before any child matcher is prepared. Every method below
			// starts with the same guard for its own type.
			var x = (OraLocalXMLIndexClause)xP;
			// Named arguments are evaluated left to right as written, so child matchers are
			// prepared in property order, each with the same ctxt. The HasValue test means Value
			// is read only for a property that is present, because the conditional operator
			// evaluates just one branch.
			return this.Factory.CreateOraLocalXMLIndexClauseMatcher(
				LparPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.Lpar.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Lpar.Value, ctxt): null ),
				ParitionXMLIndexParametersClauseSeqPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.ParitionXMLIndexParametersClauseSeq.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ParitionXMLIndexParametersClauseSeq.Value, ctxt): null ),
				RparPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.Rpar.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Rpar.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// Mixes an optional compound with a required one. NameOrAlias is checked with HasValue and
		/// wrapped as an option with true. IndexExpr is prepared directly with no presence check.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareNameOrAliasWithIndexExprMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraNameOrAliasWithIndexExpr)xP;
			return this.Factory.CreateOraNameOrAliasWithIndexExprMatcher(
				NameOrAliasPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.NameOrAlias.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.NameOrAlias.Value, ctxt): null ),
				IndexExprPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.IndexExpr, ctxt)
			);;
		}

		/// <summary>
		/// TableName is prepared unconditionally first, then the optional Alias is wrapped with
		/// true. The factory therefore always receives two matchers, one of which may be an option
		/// built from null.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareNameWithAliasMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraNameWithAlias)xP;
			return this.Factory.CreateOraNameWithAliasMatcher(
				TableNamePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.TableName, ctxt),
				AliasPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Alias.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Alias.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// StoreIn is optional and wrapped with true. PartitionSequence is required and prepared
		/// directly. The factory receives them in that order.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnCompPartitionedTableMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnCompPartitionedTable)xP;
			return this.Factory.CreateOraOnCompPartitionedTableMatcher(
				StoreInPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.StoreIn.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.StoreIn.Value, ctxt): null ),
				PartitionSequencePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.PartitionSequence, ctxt)
			);;
		}

		/// <summary>
		/// A two-way choice: the helper gets the numeric Kind together with the matcher for one
		/// branch only. Kind 1 prepares Value1, and any other Kind, for example 2, prepares Value2,
		/// so the branch not selected is never read.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnHashPartitionedTableMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnHashPartitionedTable)xP;
			return this.Factory.CreateOraOnHashPartitionedTableMatcher(
				ListOrRangePartitionSequencePropMatcher: base.PrepareChoiceTypeMatcher(
					(int)x.ListOrRangePartitionSequence.Kind,
					x.ListOrRangePartitionSequence.Kind==1? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ListOrRangePartitionSequence.Value1, ctxt): base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ListOrRangePartitionSequence.Value2, ctxt) )
			);;
		}

		/// <summary>
		/// Optional Ident compound wrapped with true, then a required PartitionDescription. The
		/// partition-item and subpartition-item methods below have exactly this shape for their own
		/// node types.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnPartitionedTableItemMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnPartitionedTableItem)xP;
			return this.Factory.CreateOraOnPartitionedTableItemMatcher(
				IdentPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Ident.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Ident.Value, ctxt): null ),
				PartitionDescriptionPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.PartitionDescription, ctxt)
			);;
		}

		/// <summary>
		/// Two sequence properties surround an optional atom and are followed by an optional
		/// compound. Sequences have no HasValue test: each is cast to ISequence of ICompound and
		/// always passed to the sequence helper, even when it holds no items. UsableOrUnsable is an
		/// atom, so it gets false, and IndexSubpartitionClause is a compound, so it gets true.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnPartitionedTableItemDescriptionMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnPartitionedTableItemDescription)xP;
			return this.Factory.CreateOraOnPartitionedTableItemDescriptionMatcher(
				SegmentAttrOrIndexCompressionSequencePropMatcher: base.PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)x.SegmentAttrOrIndexCompressionSequence, ctxt),
				UsableOrUnsablePropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.UsableOrUnsable.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.UsableOrUnsable.Value, ctxt): null ),
				TrailingSegmentAttrOrIndexCompressionSequencePropMatcher: base.PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)x.TrailingSegmentAttrOrIndexCompressionSequence, ctxt),
				IndexSubpartitionClausePropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.IndexSubpartitionClause.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.IndexSubpartitionClause.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// Same shape as the table-item method above: optional Ident with true, then a required
		/// PartitionDescription, each built against ctxt in that order.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnPartitionedTablePartitionItemMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnPartitionedTablePartitionItem)xP;
			return this.Factory.CreateOraOnPartitionedTablePartitionItemMatcher(
				IdentPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Ident.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Ident.Value, ctxt): null ),
				PartitionDescriptionPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.PartitionDescription, ctxt)
			);;
		}

		/// <summary>
		/// The only property is the Items list. It is cast to a sequence of compounds and handed
		/// whole to the sequence helper, which receives ctxt for its elements.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnPartitionedTableSequenceMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnPartitionedTableSequence)xP;
			return this.Factory.CreateOraOnPartitionedTableSequenceMatcher(
				ItemsPropMatcher: base.PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)x.Items, ctxt)
			);;
		}

		/// <summary>
		/// Third node type with the optional Ident and required PartitionDescription layout. Only
		/// the cast type and the factory method differ from the two item methods above.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnPartitionedTableSubpartitionItemMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnPartitionedTableSubpartitionItem)xP;
			return this.Factory.CreateOraOnPartitionedTableSubpartitionItemMatcher(
				IdentPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Ident.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Ident.Value, ctxt): null ),
				PartitionDescriptionPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.PartitionDescription, ctxt)
			);;
		}

		/// <summary>
		/// One required compound, so the matcher is just the type matcher of PlSqlFunctionName
		/// passed to the factory.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnPlSqlFunctionNameMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnPlSqlFunctionName)xP;
			return this.Factory.CreateOraOnPlSqlFunctionNameMatcher(
				PlSqlFunctionNamePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.PlSqlFunctionName, ctxt)
			);;
		}

		/// <summary>
		/// Here ListOrRangePartitionSequence is a single required compound prepared directly. On
		/// the hash-partitioned node, the property with the same name is a two-way choice instead.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOnRangeOrListPartitionedTableMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOnRangeOrListPartitionedTable)xP;
			return this.Factory.CreateOraOnRangeOrListPartitionedTableMatcher(
				ListOrRangePartitionSequencePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ListOrRangePartitionSequence, ctxt)
			);;
		}

		/// <summary>
		/// Single required compound, ConditionClause, prepared with no presence check.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareOptimizeClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraOptimizeClause)xP;
			return this.Factory.CreateOraOptimizeClauseMatcher(
				ConditionClausePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ConditionClause, ctxt)
			);;
		}

		/// <summary>
		/// PolicyClauseChoice is a two-way choice of compounds. Kind 1 selects Value1 and any other
		/// Kind selects Value2, and the Kind number is forwarded as an int alongside the chosen
		/// matcher.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PreparePolicyClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraPolicyClause)xP;
			return this.Factory.CreateOraPolicyClauseMatcher(
				PolicyClauseChoicePropMatcher: base.PrepareChoiceTypeMatcher(
					(int)x.PolicyClauseChoice.Kind,
					x.PolicyClauseChoice.Kind==1? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.PolicyClauseChoice.Value1, ctxt): base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.PolicyClauseChoice.Value2, ctxt) )
			);;
		}

		/// <summary>
		/// The property shares the node type's name and is a choice between two compounds. It uses
		/// the same Kind-1-or-else rule as the other choice methods.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareSegmentAttrOrIndexCompressionMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraSegmentAttrOrIndexCompression)xP;
			return this.Factory.CreateOraSegmentAttrOrIndexCompressionMatcher(
				SegmentAttrOrIndexCompressionPropMatcher: base.PrepareChoiceTypeMatcher(
					(int)x.SegmentAttrOrIndexCompression.Kind,
					x.SegmentAttrOrIndexCompression.Kind==1? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.SegmentAttrOrIndexCompression.Value1, ctxt): base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.SegmentAttrOrIndexCompression.Value2, ctxt) )
			);;
		}

		/// <summary>
		/// This is the widest node in this file, with six properties prepared in order. TableName
		/// is required, Alias is optional (true), and the two parentheses are separate optional
		/// atoms (false), so one can be present without the other. ElementList is an always-passed
		/// sequence, and Properties is an optional compound (true).
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareTableIndexClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraTableIndexClause)xP;
			return this.Factory.CreateOraTableIndexClauseMatcher(
				TableNamePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.TableName, ctxt),
				AliasPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Alias.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Alias.Value, ctxt): null ),
				LparPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.Lpar.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Lpar.Value, ctxt): null ),
				ElementListPropMatcher: base.PrepareCompoundSequenceTypeMatcher((global::Zenletia.Common.AST.ISequence<global::Zenletia.Common.AST.ICompound>)x.ElementList, ctxt),
				RparPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.Rpar.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Rpar.Value, ctxt): null ),
				PropertiesPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Properties.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Properties.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// The factory takes no arguments, so the resulting matcher depends only on the node type
		/// that the cast accepts.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareTieringClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraTieringClause)xP;
			return this.Factory.CreateOraTieringClauseMatcher();;
		}

		/// <summary>
		/// Three required atoms and one optional one. The factory receives TimeInterval, Keyw, No
		/// and Keyw2 in that order, with No wrapped with false because it is an atom.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareTrackingStatisticsClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraTrackingStatisticsClause)xP;
			return this.Factory.CreateOraTrackingStatisticsClauseMatcher(
				TimeIntervalPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.TimeInterval, ctxt),
				KeywPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Keyw, ctxt),
				NoPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.No.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.No.Value, ctxt): null ),
				Keyw2PropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Keyw2, ctxt)
			);;
		}

		/// <summary>
		/// One required atom, Keyword, prepared as an atom value matcher.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareUsableUnusableOptionMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraUsableUnusableOption)xP;
			return this.Factory.CreateOraUsableUnusableOptionMatcher(
				KeywordPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Keyword, ctxt)
			);;
		}

		/// <summary>
		/// Single required compound, Expr, prepared directly.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareMergeInsertRecordBodyMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraMergeInsertRecordBody)xP;
			return this.Factory.CreateOraMergeInsertRecordBodyMatcher(
				ExprPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Expr, ctxt)
			);;
		}

		/// <summary>
		/// Both Left and Right are required compounds, prepared in that order with the same
		/// context.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareAtDbLinkNameMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraAtDbLinkName)xP;
			return this.Factory.CreateOraAtDbLinkNameMatcher(
				LeftPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Left, ctxt),
				RightPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Right, ctxt)
			);;
		}

		/// <summary>
		/// Single required compound, ImplementationType.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareAggregateClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraAggregateClause)xP;
			return this.Factory.CreateOraAggregateClauseMatcher(
				ImplementationTypePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ImplementationType, ctxt)
			);;
		}

		/// <summary>
		/// Single required compound, Dblink.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareArrobaDblinkMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraArrobaDblink)xP;
			return this.Factory.CreateOraArrobaDblinkMatcher(
				DblinkPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Dblink, ctxt)
			);;
		}

		/// <summary>
		/// Choice between two compounds: Kind 1 prepares Value1, and every other Kind prepares
		/// Value2.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareArrobaDblinkOrPartitionMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraArrobaDblinkOrPartition)xP;
			return this.Factory.CreateOraArrobaDblinkOrPartitionMatcher(
				ArrobaDblinkOrPartitionPropMatcher: base.PrepareChoiceTypeMatcher(
					(int)x.ArrobaDblinkOrPartition.Kind,
					x.ArrobaDblinkOrPartition.Kind==1? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ArrobaDblinkOrPartition.Value1, ctxt): base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ArrobaDblinkOrPartition.Value2, ctxt) )
			);;
		}

		/// <summary>
		/// The optional part is the atom Aas, wrapped with false. Alias itself is a required
		/// compound and is always prepared.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareAsAliasMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraAsAlias)xP;
			return this.Factory.CreateOraAsAliasMatcher(
				AasPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.Aas.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Aas.Value, ctxt): null ),
				AliasPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Alias, ctxt)
			);;
		}

		/// <summary>
		/// OnNull is the only property and is optional. When it is absent, the factory still gets
		/// an option matcher, built from null.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareByDefaultMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraByDefault)xP;
			return this.Factory.CreateOraByDefaultMatcher(
				OnNullPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.OnNull.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.OnNull.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// No properties are passed, so all nodes of this type produce the same kind of factory
		/// matcher.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareByReferenceMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraByReference)xP;
			return this.Factory.CreateOraByReferenceMatcher();;
		}

		/// <summary>
		/// Like the by-reference method, the factory receives no child matchers.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCheckOptionMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCheckOption)xP;
			return this.Factory.CreateOraCheckOptionMatcher();;
		}

		/// <summary>
		/// Single required compound, CollationName. The collation method below has an identical
		/// body but accepts a different node type and calls a different factory method.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCollateMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCollate)xP;
			return this.Factory.CreateOraCollateMatcher(
				CollationNamePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.CollationName, ctxt)
			);;
		}

		/// <summary>
		/// Same body as the collate method, applied to its own node type and factory method.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCollationMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCollation)xP;
			return this.Factory.CreateOraCollationMatcher(
				CollationNamePropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.CollationName, ctxt)
			);;
		}

		/// <summary>
		/// A required atom followed by an optional atom. The optional atom is wrapped with false
		/// and built only when HighOrLowKeyw has a value.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareColumnCompressForTypeMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraColumnCompressForType)xP;
			return this.Factory.CreateOraColumnCompressForTypeMatcher(
				ForCompressKeywordCKeywordPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.ForCompressKeywordCKeyword, ctxt),
				HighOrLowKeywPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.HighOrLowKeyw.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.HighOrLowKeyw.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// The only property, No, is an optional atom wrapped with false. When it is absent, the
		/// option helper receives null.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareColumnCompressRowLevelLockingMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraColumnCompressRowLevelLocking)xP;
			return this.Factory.CreateOraColumnCompressRowLevelLockingMatcher(
				NoPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.No.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.No.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// Single required atom, Literal.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCommentClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCommentClause)xP;
			return this.Factory.CreateOraCommentClauseMatcher(
				LiteralPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Literal, ctxt)
			);;
		}

		/// <summary>
		/// All three properties are optional: WorkTransaction is an atom (false), while AndChain
		/// and Body are compounds (true). If none is present, the factory still gets three option
		/// matchers, each built from null.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCommitMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCommit)xP;
			return this.Factory.CreateOraCommitMatcher(
				WorkTransactionPropMatcher: base.PrepareOptionTypeMatcher(
					false,
					x.WorkTransaction.HasValue? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.WorkTransaction.Value, ctxt): null ),
				AndChainPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.AndChain.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.AndChain.Value, ctxt): null ),
				BodyPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Body.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Body.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// Clause is a two-way choice of compounds. The Kind number is passed along with the
		/// matcher of the branch it selects, with 1 selecting Value1 and anything else Value2.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCommitBodyMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCommitBody)xP;
			return this.Factory.CreateOraCommitBodyMatcher(
				ClausePropMatcher: base.PrepareChoiceTypeMatcher(
					(int)x.Clause.Kind,
					x.Clause.Kind==1? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Clause.Value1, ctxt): base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Clause.Value2, ctxt) )
			);;
		}

		/// <summary>
		/// Both Comment and Write are optional compounds wrapped with true, so either, both or
		/// neither may be present.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCommitCommentWriteClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCommitCommentWriteClause)xP;
			return this.Factory.CreateOraCommitCommentWriteClauseMatcher(
				CommentPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Comment.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Comment.Value, ctxt): null ),
				WritePropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Write.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Write.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// String is a required atom. Integer is optional and, going by the code, is prepared as a
		/// compound with PrepareTypeMatcher and the flag true, not as an atom.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCommitForceClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCommitForceClause)xP;
			return this.Factory.CreateOraCommitForceClauseMatcher(
				StringPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.String, ctxt),
				IntegerPropMatcher: base.PrepareOptionTypeMatcher(
					true,
					x.Integer.HasValue? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Integer.Value, ctxt): null )
			);;
		}

		/// <summary>
		/// Single required atom, Keyword.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCommonSequenceMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCommonSequence)xP;
			return this.Factory.CreateOraCommonSequenceMatcher(
				KeywordPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Keyword, ctxt)
			);;
		}

		/// <summary>
		/// Two required atoms, Keyword then ExtendKeyword, prepared in that order.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareCommonSequenceScaleShardOptionMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraCommonSequenceScaleShardOption)xP;
			return this.Factory.CreateOraCommonSequenceScaleShardOptionMatcher(
				KeywordPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.Keyword, ctxt),
				ExtendKeywordPropMatcher: base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.ExtendKeyword, ctxt)
			);;
		}

		/// <summary>
		/// The property shares the node type's name and is one required compound.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareConditionalExpressionMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraConditionalExpression)xP;
			return this.Factory.CreateOraConditionalExpressionMatcher(
				ConditionalExpressionPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.ConditionalExpression, ctxt)
			);;
		}

		/// <summary>
		/// Single required compound, Expression.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareConnectByRootMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraConnectByRoot)xP;
			return this.Factory.CreateOraConnectByRootMatcher(
				ExpressionPropMatcher: base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Expression, ctxt)
			);;
		}

		/// <summary>
		/// This choice mixes kinds: Kind 1 reads Value1 as an atom through PrepareAtomValueMatcher,
		/// while any other Kind, for example 2, reads Value2 as a compound through
		/// PrepareTypeMatcher. Changing either branch type means changing the matching helper here.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareConnectToClauseMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraConnectToClause)xP;
			return this.Factory.CreateOraConnectToClauseMatcher(
				UserPropMatcher: base.PrepareChoiceTypeMatcher(
					(int)x.User.Kind,
					x.User.Kind==1? base.PrepareAtomValueMatcher((global::Zenletia.Common.AST.Atom)x.User.Value1, ctxt): base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.User.Value2, ctxt) )
			);;
		}

		/// <summary>
		/// Constraints is a choice between two compounds. Kind 1 prepares Value1 and any other
		/// value prepares Value2, and the Kind is forwarded as an int with that single matcher.
		/// </summary>
		public virtual global::Zenletia.Common.Tools.Matching.IMatcher PrepareConstraintsOptionsMatcher(
			global::Zenletia.Common.AST.ICompound xP,
			global::Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
		{
			var x = (OraConstraintsOptions)xP;
			return this.Factory.CreateOraConstraintsOptionsMatcher(
				ConstraintsPropMatcher: base.PrepareChoiceTypeMatcher(
					(int)x.Constraints.Kind,
					x.Constraints.Kind==1? base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Constraints.Value1, ctxt): base.PrepareTypeMatcher((global::Zenletia.Common.AST.ICompound)x.Constraints.Value2, ctxt) )
			);;
		}
	}
}
