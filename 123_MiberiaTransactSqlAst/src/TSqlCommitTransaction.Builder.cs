/*
 * Mutable builder for COMMIT TRANSACTION nodes. It can be seeded from an existing node, lets
 * callers change each member, and then produces either a copy of that seed node or a brand-new
 * node. WITH, DELAYED_DURABILITY and the equals sign are each held as a nullable bool, where null
 * means "not set", and the ON/OFF choice is held as a nullable enum. The transaction name is held
 * either as a finished value or as a nested builder.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
  public partial class TSqlCommitTransaction
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlCommitTransaction>
		{
			private SqlWorkTransactionKeyword transaction;

			private Member<SqlName> transactionName;

			private bool? with;

			private bool? delayed_Durability;

			private bool? equal;

			private OnOffKeyword? onOff;

			/// <summary>
			/// When seeding from a node, each optional flag becomes true only if the node carries
			/// that token. A missing token leaves its field null, and Copy in BuildImpl reads null
			/// as "keep the node's current value".
			/// </summary>
			public Builder(TSqlCommitTransaction origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Transaction.HasValue)
					{
						this.transaction = origin.Transaction.Value;
					}
					if (origin.TransactionName.HasValue)
					{
						this.transactionName.Value = origin.TransactionName.Value;
					}
					if (origin.With.HasValue)
					{
						this.with = origin.With.HasValue;
					}
					if (origin.Delayed_Durability.HasValue)
					{
						this.delayed_Durability = origin.Delayed_Durability.HasValue;
					}
					if (origin.Equal.HasValue)
					{
						this.equal = origin.Equal.HasValue;
					}
					if (origin.OnOff.HasValue)
					{
						// The ON/OFF token is reduced to its kind, so the builder stores an enum
						// value and not the token itself.
						this.onOff = (OnOffKeyword)origin.OnOff.Value.Kind;
					}
				}
			}

			public override int TypeId =>TSqlConstants.CommitTransaction;

			public SqlWorkTransactionKeyword Transaction
			{
				get
				{
					return transaction;
				}
				set
				{
					this.transaction = value;
					SetModified();
				}
			}

			public SqlName TransactionName
			{
				get
				{
					return transactionName.Value;
				}
				set
				{
					transactionName.SetValue(value, this);
				}
			}

			/// <summary>
			/// Hands the name slot to the base builder by ref, so a nested builder created through
			/// the factory is stored back into transactionName.
			/// </summary>
			public TBuilder GetTransactionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref transactionName);
			}

			public void SetTransactionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				transactionName.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda lets the proxy read and write the transactionName field
			/// itself rather than a copy of it.
			/// </summary>
			public MemberProxy<SqlName> GetTransactionNameSlot()
			{
				return CreateMemberProxy(this, (Builder builder) =>  ref builder.transactionName);
			}

			public bool? With
			{
				get
				{
					return with;
				}
				set
				{
					this.with = value;
					SetModified();
				}
			}

			public bool? Delayed_Durability
			{
				get
				{
					return delayed_Durability;
				}
				set
				{
					this.delayed_Durability = value;
					SetModified();
				}
			}

			public bool? Equal
			{
				get
				{
					return equal;
				}
				set
				{
					this.equal = value;
					SetModified();
				}
			}

			public OnOffKeyword? OnOff
			{
				get
				{
					return onOff;
				}
				set
				{
					this.onOff = value;
					SetModified();
				}
			}

			/// <summary>
			/// A nested name builder, when present, takes precedence over a stored name value. With
			/// an origin, the node is copied, and null flags keep the origin's tokens. Without one,
			/// a new node is emitted carrying the builder's comments. An ArgumentNullException from
			/// emitting is rethrown as a missing-member error.
			/// </summary>
			protected override TSqlCommitTransaction BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(transaction, Option.New<SqlName>(transactionName.Builder?.Build() ?? transactionName.Value), with, delayed_Durability, equal, onOff, this.CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.CommitTransaction(transaction, transactionName.Builder?.Build() ?? transactionName.Value, with, delayed_Durability, equal, onOff, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
