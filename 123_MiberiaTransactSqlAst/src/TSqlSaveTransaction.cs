/*
 * Defines the syntax tree node for a T-SQL SAVE TRANSACTION statement, which adds a required SAVE
 * keyword to the optional transaction keyword and transaction name held by TSqlTransaction.
 * Internal constructors reject a null keyword, while the filler-argument constructor skips that
 * check and is the one the serializer uses. GetSlot, the Serializer and Replace all visit the
 * children in the same order: keyword, transaction keyword, then name. Copy and the Builder
 * produce new nodes through TSqlEmit.Instance, and the Builder copies from an existing node when
 * it has an origin.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
	[Category("Statement - Transaction")]
	[GrammarElement("SAVE TRANSACTION")]
	public class TSqlSaveTransaction :
		TSqlTransaction
	{
		public string CodeUnitCategory { get { return "TRANSACTION"; } }
		public ElementKind GetElementKind() => ElementKind.SaveTransaction;

		#region Node Members
		[FirstAttribute]
		public readonly TSqlKeyword Save;

		#endregion

		public const string NodeName = "SaveTransaction";

#region Constructors

		[ExcludeFromCodeCoverage]
		internal TSqlSaveTransaction(
			TSqlKeyword save,
			Option<SqlWorkTransactionKeyword> transaction,
			Option<SqlName> transactionName
		):
			this(MemberValidation(save) ? save : null, transaction, transactionName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			TSqlKeyword save
		)
		{
			// The name is computed first so the exception can report which member was missing.
			var argumentName = 
				save == null ? "Save" :
				null;
			if( argumentName != null ) { throw new System.ArgumentNullException(argumentName, "TSqlSaveTransaction must not contain null members." ); }
			return true;
		}

		/// <summary>
		/// Performs no null check; the serializer reaches the node through this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlSaveTransaction(
			TSqlKeyword save,
			Option<SqlWorkTransactionKeyword> transaction,
			Option<SqlName> transactionName,
			int __filler
		):
			base(transaction, transactionName, 0)
		{
			Save = save;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlSaveTransaction(
			TSqlKeyword save,
			Option<SqlWorkTransactionKeyword> transaction,
			Option<SqlName> transactionName,
			ref LocationInfo locationInfo
		):
			this(ref locationInfo, MemberValidation(save) ? save : null, transaction, transactionName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSaveTransaction(
			ref LocationInfo locationInfo,
			TSqlKeyword save,
			Option<SqlWorkTransactionKeyword> transaction,
			Option<SqlName> transactionName
		):
			base(ref locationInfo, transaction, transactionName)
		{
			Save = save;
		}

		/// <summary>
		/// The error-node constructors below leave Save unassigned, so Save may be null on nodes
		/// built through them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlSaveTransaction(
			ref LocationInfo locationInfo,
			bool isError
		):
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlSaveTransaction(
			Sequence<PlainAtom> text
		):
			base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlSaveTransaction(
			ref LocationInfo locationInfo
		):
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSaveTransaction(
			PlainAtom node
		):
			base(node)
		{
		}
#endregion

#region Children Access

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.SaveTransaction; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot ) { switch( index ) {
			case 0: return slot.Fill(Save);
			case 1: return Transaction.Fill(ref slot);
			case 2: return TransactionName.Fill(ref slot);
			default: throw new ArgumentException( "Index out of bounds" ); } }

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
#endregion
#region Factory

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public new static Factory<TSqlSaveTransaction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlSaveTransaction, Builder>
		{
			/// <summary>
			/// Both CreateErrorNode overloads build error nodes that have no children.
			/// </summary>
			protected override TSqlSaveTransaction CreateErrorNode(ref LocationInfo location) { return new TSqlSaveTransaction(ref location); }
			protected override TSqlSaveTransaction CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlSaveTransaction(text); }
			public override Builder CreateBuilder( TSqlSaveTransaction node ) { return new Builder( node ); }
		}
#endregion
#region Copy

		[ExcludeFromCodeCoverage]
		protected override TSqlTransaction CopyTransaction(Option<SqlWorkTransactionKeyword>? transaction, Option<SqlName>? transactionName, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(transaction, transactionName, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public TSqlSaveTransaction Copy(
			Option<SqlWorkTransactionKeyword>? transaction = null, 
			Option<SqlName>? transactionName = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null argument keeps this node's member, while any supplied Option replaces it,
			// even an empty one. Save is always taken from this node.
			var result = TSqlEmit.Instance.CreateSaveTransaction(Save, transaction == null ? Transaction : transaction.Value, transactionName == null ? TransactionName : transactionName.Value );
			TrackCopy( result, trackerTokenSource );
			return result;
		}
#endregion
	#region Replace

	[ExcludeFromCodeCoverage]
	protected override Compound Replace( ReplacerContext ctx ) { return TSqlEmit.Instance.CreateSaveTransaction( ctx.Apply(Save), ctx.Apply(Transaction), ctx.Apply(TransactionName)); }
	#endregion

#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlSaveTransaction>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Identifies this serializer; it must stay unique among exported serializer delegates.
			/// </summary>
			const long uniqueKey = 0x08DF2ACB15CFB750L;

			protected override void WriteChildren( TSqlSaveTransaction node, SerializerContext ctx)
			{
				// Reads in CreateObject must follow this exact write order, or the children will
				// be decoded into the wrong members.
				ctx.Write(node.Save);
				node.Transaction.Serialize(ctx);
				node.TransactionName.Serialize(ctx);
			}

			protected override TSqlSaveTransaction CreateObject( SerializerContext ctx)
			{
				return new TSqlSaveTransaction(
					(TSqlKeyword)ctx.Read(),
					Option<SqlWorkTransactionKeyword>.Read(ctx),
					Option<SqlName>.Read(ctx),
					0
				);
			}
		}
#endregion
#region Builder
		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<TSqlSaveTransaction>
		{
			public Builder(TSqlSaveTransaction origin=null): base(origin)
			{
				if( origin != null )
				{
					// Only present values are copied, so an empty Option on the origin leaves the
					// builder's fields at their defaults.
					if( origin.Transaction.HasValue ) { transaction = origin.Transaction.Value; }
					if( origin.TransactionName.HasValue ) { transactionName.Value = origin.TransactionName.Value; }
				}
			}

			public override int TypeId { get { return TSqlConstants.SaveTransaction; } }


			SqlWorkTransactionKeyword transaction;
			Member<SqlName> transactionName;

			public SqlWorkTransactionKeyword Transaction
			{
				get { return transaction; }
				// SetModified is called directly here, whereas TransactionName goes through
				// Member.SetValue, which receives the builder as an argument.
				set { transaction = value; SetModified(); }
			}

			public SqlName TransactionName
			{
				get { return transactionName.Value; }
				set { transactionName.SetValue( value, this ); }
			}

			/// <summary>
			/// Returns a nested builder for the name through GetBuilder, which takes the
			/// transactionName field by reference.
			/// </summary>
			public TBuilder GetTransactionNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder( factory, ref transactionName );

			public void SetTransactionNameBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlName
				=> transactionName.SetBuilder( builder, this );

			public MemberProxy<SqlName> GetTransactionNameSlot() => CreateMemberProxy(this, builder => ref builder.transactionName);

			protected override TSqlSaveTransaction BuildImpl()
			{
				// With an origin, the result is a copy that keeps the origin's Save keyword. A
				// nested name builder, if one was set, takes precedence over the stored name
				// value.
				if( Origin != null ) { return Origin.Copy(transaction, Option.New(transactionName.Builder?.Build() ?? transactionName.Value), CopyTrackerToken); }
				// Without an origin, the node is created from the transaction, the name and the
				// collected Comments. A missing required member surfaces as an
				// ArgumentNullException and is rethrown as a missing-member error.
				try { return TSqlEmit.Instance.SaveTransaction(transaction, transactionName.Builder?.Build() ?? transactionName.Value, Comments); }
				catch( ArgumentNullException ex ) { throw GetMissingMemberException(ex); }
			}
		}
#endregion
	}
}
