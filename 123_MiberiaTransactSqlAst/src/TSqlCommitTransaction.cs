/*
 * Immutable AST node for a T-SQL COMMIT statement: a required COMMIT keyword plus optional
 * WORK/TRANSACTION keyword, transaction name, WITH, DELAYED_DURABILITY, '=' and ON/OFF tokens. The
 * base TSqlTransaction holds the transaction keyword and name. This class adds the remaining
 * tokens, exposes them as seven ordered slots, and reports a grammar label for assessment. Copy
 * and Replace make changed nodes through TSqlEmit instead of mutating this one, and the nested
 * Builder, NodeFactory and Serializer all go through these constructors and Copy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using Model = Miberia.Assessment.AssessmentMode.Model;
namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  ///   <para>
  ///     The class that represents the CommitTransact node
  ///   </para>
  /// </summary>
  [Category("Statement - Transaction", true, false)]
  public partial class TSqlCommitTransaction : TSqlTransaction, ISqlCommit, IDynamicGrammarElement, ISqlCodeUnit, IScriptTopLevelElement
	{

		/// <summary>
		/// Constant category reported for every COMMIT node regardless of its members.
		/// </summary>
		public string CodeUnitCategory => "TRANSACTION";

		[First]
		public readonly SqlKeyword Commit;
		[After("TransactionName")]
		public readonly Option<SqlKeyword>   With;
		public readonly Option<TSqlKeyword>  Delayed_Durability;
		public readonly Option<SqlOperator>  Equal;
		public readonly Option<SqlOnOffKeyword>  OnOff;
		public const string NodeName = "CommitTransaction";
		/// <summary>
		/// Serializer.Key returns this value to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723842463393L;

		/// <summary>
		/// Only two labels can result. With no transaction keyword, or a WORK keyword, the result
		/// is "COMMIT WORK". Otherwise the keyword's own text is appended, e.g. a TRANSACTION
		/// keyword gives "COMMIT " plus that keyword's text.
		/// </summary>
		public string GetGrammarElement(Model.IElementsContext elementsContext)
		{
			if (GetElementKind() == ElementKind.CommitWork)
			{
				return "COMMIT WORK";
			}
			// Safe to read Transaction.Value here, because GetElementKind has already returned
			// CommitWork when the keyword is absent.
			return $"COMMIT {Transaction.Value.Text}";
		}

		public ElementKind GetElementKind()
		{
			// A bare COMMIT with no keyword is classed the same as COMMIT WORK.
			if (!Transaction.HasValue)
			{
				return ElementKind.CommitWork;
			}
			return (WorkTransaction)Transaction.Value.Kind == WorkTransaction.Work ? ElementKind.CommitWork : ElementKind.CommitTransaction;
		}

		/// <summary>
		/// Validation runs inside the constructor-chaining expression, so a null COMMIT keyword
		/// throws before any base constructor executes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlCommitTransaction(SqlKeyword commit, Option<SqlWorkTransactionKeyword>  transaction, Option<SqlName>  transactionName, Option<SqlKeyword>  with, Option<TSqlKeyword>  delayed_Durability, Option<SqlOperator>  equal, Option<SqlOnOffKeyword>  onOff) : this(MemberValidation(commit) ? commit : null, transaction, transactionName, with, delayed_Durability, equal, onOff, 0)
		{
		}

		/// <summary>
		/// Always returns true when it returns at all, because its only purpose is to throw for a
		/// null COMMIT keyword.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword commit)
		{
		string error = commit == null ? "Commit" : null;
			if (error != null)
			{
				// The parameter name "Commit" identifies the missing member in the exception.
				throw new ArgumentNullException(error, "TSqlCommitTransaction must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int only separates this overload from the validating internal one with the
		/// same seven node parameters. It skips validation and passes 0 to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCommitTransaction(SqlKeyword commit, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, Option<SqlKeyword> with, Option<TSqlKeyword> delayed_Durability, Option<SqlOperator> equal, Option<SqlOnOffKeyword> onOff, int __filler):base(transaction, transactionName, 0)
		{
			this.Commit = commit;
			this.With = with;
			this.Delayed_Durability = delayed_Durability;
			this.Equal = equal;
			this.OnOff = onOff;
			
		}

		///<inheritdoc />
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlCommitTransaction(SqlKeyword commit, Option<SqlWorkTransactionKeyword>  transaction, Option<SqlName>  transactionName, Option<SqlKeyword>  with, Option<TSqlKeyword>  delayed_Durability, Option<SqlOperator>  equal, Option<SqlOnOffKeyword>  onOff, ref LocationInfo  locationInfo) : this(ref locationInfo, MemberValidation(commit) ? commit : null, transaction, transactionName, with, delayed_Durability, equal, onOff)
		{
		}

		/// <summary>
		/// Same as the unvalidated overload above, but it also records source location, and the
		/// base stores the transaction keyword and name.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCommitTransaction(ref LocationInfo locationInfo, SqlKeyword commit, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, Option<SqlKeyword> with, Option<TSqlKeyword> delayed_Durability, Option<SqlOperator> equal, Option<SqlOnOffKeyword> onOff):base(ref  locationInfo, transaction, transactionName)
		{
			this.Commit = commit;
			this.With = with;
			this.Delayed_Durability = delayed_Durability;
			this.Equal = equal;
			this.OnOff = onOff;
			
		}

			/// <summary>
			///   <para>Constructor used to create an error node</para>
			/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCommitTransaction(ref LocationInfo locationInfo, bool isError):base(ref  locationInfo, isError){
		}

			/// <summary>
			///   <para>Constructor used to create an error node</para>
			/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlCommitTransaction(Sequence<PlainAtom> text):base(text){
		}

			/// <summary>
			///   <para>Constructor used to create an error node</para>
			/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlCommitTransaction(ref LocationInfo locationInfo):base(ref locationInfo, true){
		}

			/// <summary>
			///   <para>Constructor used to create an error node</para>
			/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCommitTransaction(PlainAtom node):base(node){
		}

			/// <summary>
			///   <para>The AST type id for this node</para>
			/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.CommitTransaction; }
		}

		/// <summary>
		/// Slot order matches serialization order: COMMIT, transaction keyword, name, WITH,
		/// DELAYED_DURABILITY, '=', ON/OFF. Any index outside 0 through 6 throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Commit);
				case 1: return Transaction.Fill(ref  slot);
				case 2: return TransactionName.Fill(ref  slot);
				case 3: return With.Fill(ref  slot);
				case 4: return Delayed_Durability.Fill(ref  slot);
				case 5: return Equal.Fill(ref  slot);
				case 6: return OnOff.Fill(ref  slot);
				default:throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must stay equal to the number of cases in GetSlot.
			get { return 7; }
		}

		private static NodeFactory factory = null;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlCommitTransaction, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlTransaction CopyTransaction(Option<SqlWorkTransactionKeyword>?  transaction, Option<SqlName>?  transactionName, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Base-class copy hook. Passing default for the four tokens this class owns keeps them
			// unchanged.
			return this.Copy(transaction, transactionName, default, default, default, default, trackerTokenSource);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlCommitTransaction Copy(Option<SqlWorkTransactionKeyword>?  transaction = null,Option<SqlName>?  transactionName = null,bool?  with = null,bool?  delayed_Durability = null,bool?  equal = null,OnOffKeyword?  onOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		// Every null argument keeps the current member. For the three flags, true creates a fresh
		// keyword or operator token and false clears the option. For example, Copy(with: false)
		// drops WITH and keeps everything else, and Copy(onOff: X) converts the enum X into an
		// ON/OFF token. COMMIT itself is always reused.
		TSqlCommitTransaction newNode = TSqlEmit.Instance.CreateCommitTransaction(this.Commit, transaction.HasValue ? transaction.Value : this.Transaction, transactionName.HasValue ? transactionName.Value : this.TransactionName, with.HasValue ?  with.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : Option.Empty : this.With,  delayed_Durability.HasValue ?  delayed_Durability.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Delayed_Durability : Option.Empty : this.Delayed_Durability,  equal.HasValue ?  equal.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equal : Option.Empty : this.Equal,  onOff.HasValue ? (Option<SqlOnOffKeyword>)(SqlOnOffKeyword)onOff.Value : this.OnOff);
			// Links the new node to this one through the tracker token source, when one is
			// supplied.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			 // Every member, including COMMIT, passes through the replacer context, and the node
			 // is then rebuilt through TSqlEmit without validation.
			 return TSqlEmit.Instance.CreateCommitTransaction(ctx.Apply(this.Commit), ctx.Apply(this.Transaction), ctx.Apply(this.TransactionName), ctx.Apply(this.With), ctx.Apply(this.Delayed_Durability), ctx.Apply(this.Equal), ctx.Apply(this.OnOff));
		}
	}
}
