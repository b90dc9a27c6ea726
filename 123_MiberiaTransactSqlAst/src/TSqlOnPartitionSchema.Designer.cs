using System;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <content>
	/// Automatically generated class. Do not edit.
	/// Please use the <see cref="TSqlEmit"/> class if you need to build TSqlOnPartitionSchema nodes.
	/// </content>
	public class TSqlOnPartitionSchema : TSqlOnPartitionOrExpr
	{
		/// <summary>
		/// PartitionSchemaName Element
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlName PartitionSchemaName;
		/// <summary>
		/// Lpar Element
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		/// <summary>
		/// PartitionColumnName Element
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlName PartitionColumnName;
		/// <summary>
		/// Rpar Element
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitionSchema"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlOnPartitionSchema(Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlName partitionSchemaName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName partitionColumnName, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this
			(
				MemberValidation(on, partitionSchemaName, lpar, partitionColumnName, rpar) ?
					on
					: default(Miberia.AnsiSql.AST.SqlKeyword),
				partitionSchemaName,
				lpar,
				partitionColumnName,
				rpar,
				0
			)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlName partitionSchemaName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName partitionColumnName, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			string memberName
				 = on is null ? "On"
				 : partitionSchemaName is null ? "PartitionSchemaName"
				 : lpar is null ? "Lpar"
				 : partitionColumnName is null ? "PartitionColumnName"
				 : rpar is null ? "Rpar"
				 : null;
			if (memberName is not null)
			{
				throw new ArgumentNullException(memberName, "TSqlOnPartitionSchema must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitionSchema"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlOnPartitionSchema(Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlName partitionSchemaName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName partitionColumnName, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(on, 0)
		{
			this.PartitionSchemaName = partitionSchemaName;
			this.Lpar = lpar;
			this.PartitionColumnName = partitionColumnName;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitionSchema"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlOnPartitionSchema(Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlName partitionSchemaName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName partitionColumnName, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this
			(
				ref locationInfo,
				MemberValidation(on, partitionSchemaName, lpar, partitionColumnName, rpar) ?
					on
					: default(Miberia.AnsiSql.AST.SqlKeyword),
				partitionSchemaName,
				lpar,
				partitionColumnName,
				rpar
			)
		{
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitionSchema"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlOnPartitionSchema(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlName partitionSchemaName, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName partitionColumnName, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, on)
		{
			this.PartitionSchemaName = partitionSchemaName;
			this.Lpar = lpar;
			this.PartitionColumnName = partitionColumnName;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitionSchema"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlOnPartitionSchema(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitionSchema"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlOnPartitionSchema(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitionSchema"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlOnPartitionSchema(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Initializes a <see cref="TSqlOnPartitionSchema"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlOnPartitionSchema(Zenletia.Common.AST.PlainAtom node) : 
				base(node)
		{
		}

		/// <summary>
		/// Type identifier of this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.OnPartitionSchema;
			}
		}

		/// <summary>
		/// Fills the slot with the child at the given index.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.On);
				case 1:
					return slot.Fill(this.PartitionSchemaName);
				case 2:
					return slot.Fill(this.Lpar);
				case 3:
					return slot.Fill(this.PartitionColumnName);
				case 4:
					return slot.Fill(this.Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Number of children of this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Node name.
		/// </summary>
		public new const string NodeName = "OnPartitionSchema";

		/// <summary>
		/// Serializer for this class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlOnPartitionSchema>
		{
			/// <summary>
			/// Uniquely identifies the node being serialized.
			/// </summary>
			public override long Key
			{
				get 
				{ 
					return TSqlOnPartitionSchema.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the children of a node.
			/// </summary>
			protected override void WriteChildren(TSqlOnPartitionSchema node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.On);
				ctx.Write(node.PartitionSchemaName);
				ctx.Write(node.Lpar);
				ctx.Write(node.PartitionColumnName);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Create a <see cref="TSqlOnPartitionSchema"/> node and populates its children.
			/// </summary>
			protected override TSqlOnPartitionSchema CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TSqlOnPartitionSchema(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlName)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlName)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
					0
			);

			}
		}

		/// <summary>
		/// Gets a factory of TSqlOnPartitionSchema nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<TSqlOnPartitionSchema, Builder> Factory
		{
			get 
			{
				return TSqlOnPartitionSchema.factory
					?? (TSqlOnPartitionSchema.factory
					= new NodeFactory());
			}
		}

		private static NodeFactory factory;
	
		private const long uniqueKey = 639276723842190208L;

		/// <summary>
		/// Factory of <see cref="TSqlOnPartitionSchema"/> nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TSqlOnPartitionSchema, Builder>
		{
			protected override TSqlOnPartitionSchema CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TSqlOnPartitionSchema(ref location);
			}

			protected override TSqlOnPartitionSchema CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TSqlOnPartitionSchema(text);
			}
			
			public override Builder CreateBuilder(TSqlOnPartitionSchema node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Builds a copy of this instance, changing the considered properties.
		/// </summary>
		/// <returns>
		/// A copy of this instance with the specified modifications.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlOnPartitionOrExpr CopyOnPartitionOrExpr(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy
			(
				partitionSchemaName: null,
				partitionColumnName: null,
				trackerTokenSource : trackerTokenSource
			);
		}

		/// <summary>
		/// Builds a copy of this instance, changing the considered properties.
		/// </summary>
		/// <returns>
		/// A copy of this instance with the specified modifications.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlOnPartitionSchema Copy
		(
			Miberia.AnsiSql.AST.SqlName partitionSchemaName = null,
			Miberia.AnsiSql.AST.SqlName partitionColumnName = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			TSqlOnPartitionSchema copy = TSqlEmit.Instance.CreateOnPartitionSchema(this.On, partitionSchemaName ?? this.PartitionSchemaName, this.Lpar, partitionColumnName ?? this.PartitionColumnName, this.Rpar);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateOnPartitionSchema
			(
				ctx.Apply(On),
				ctx.Apply(PartitionSchemaName),
				ctx.Apply(Lpar),
				ctx.Apply(PartitionColumnName),
				ctx.Apply(Rpar)
			);
		}

		/// <summary>
		/// Build context for <see cref="TSqlOnPartitionSchema"/> nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlOnPartitionSchema>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> partitionSchemaName;

			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> partitionColumnName;

			public Builder(TSqlOnPartitionSchema origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					this.partitionSchemaName.Value = origin.PartitionSchemaName;
					this.partitionColumnName.Value = origin.PartitionColumnName;
				}
			}


			public override int TypeId
			{
				get
				{
					return TSqlConstants.OnPartitionSchema;
				}
			}

			/// <summary>
			/// Gets or sets the value of <see cref="PartitionSchemaName"/> property.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlName PartitionSchemaName
			{
				get
				{ 
					return partitionSchemaName.Value;
				}
				
				set
				{
					this.partitionSchemaName.SetValue(
						value
						?? throw new ArgumentNullException(nameof(value), "PartitionSchemaName value can't be null."),
						this
					);
				}
			}

			/// <summary>
			/// Returns a builder for <see cref="PartitionSchemaName"/> property.
			/// </summary>
			public TBuilder GetPartitionSchemaNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref partitionSchemaName);
			}

			/// <summary>
			/// Sets the builder associated to this builder for <see cref="PartitionSchemaName"/> property.
			/// </summary>
			public void SetPartitionSchemaNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				partitionSchemaName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns the slot for the <c>partitionSchemaName</c> property.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetPartitionSchemaNameSlot()
			{
				return CreateMemberProxy
				(
					this,
					((builder) => ref builder.partitionSchemaName)
				);
			}

			/// <summary>
			/// Gets or sets the value of <see cref="PartitionColumnName"/> property.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlName PartitionColumnName
			{
				get
				{ 
					return partitionColumnName.Value;
				}
				
				set
				{
					this.partitionColumnName.SetValue(
						value
						?? throw new ArgumentNullException(nameof(value), "PartitionColumnName value can't be null."),
						this
					);
				}
			}

			/// <summary>
			/// Returns a builder for <see cref="PartitionColumnName"/> property.
			/// </summary>
			public TBuilder GetPartitionColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref partitionColumnName);
			}

			/// <summary>
			/// Sets the builder associated to this builder for <see cref="PartitionColumnName"/> property.
			/// </summary>
			public void SetPartitionColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				partitionColumnName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns the slot for the <c>partitionColumnName</c> property.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetPartitionColumnNameSlot()
			{
				return CreateMemberProxy
				(
					this,
					((builder) => ref builder.partitionColumnName)
				);
			}
			
			protected override TSqlOnPartitionSchema BuildImpl()
			{
				if (this.Origin is not null)
				{
					return this.Origin.Copy
					(
						partitionSchemaName: this.partitionSchemaName.GetValue(),
						partitionColumnName: this.partitionColumnName.GetValue(),
						trackerTokenSource : this.CopyTrackerToken
					);
 				}
				else
				{
					try
					{
						return TSqlEmit.Instance.OnPartitionSchema
						(
							partitionSchemaName: this.partitionSchemaName.GetValue(),
							partitionColumnName: this.partitionColumnName.GetValue(),
							comments : this.Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		
	}
}
