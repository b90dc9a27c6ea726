using System;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
	/// <content>
	/// Automatically generated class. Do not edit.
	/// Please use the <see cref="TSqlEmit"/> class if you need to build TSqlOnPartitions nodes.
	/// </content>
	public class TSqlOnPartitions : TSqlCompound
	{
		/// <summary>
		/// On Element
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword On;
		/// <summary>
		/// Partitions Element
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Partitions;
		/// <summary>
		/// Lpar Element
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		/// <summary>
		/// PartitionsValue Element
		/// </summary>
		public readonly Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> PartitionsValue;
		/// <summary>
		/// Rpar Element
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitions"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlOnPartitions(Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword partitions, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> partitionsValue, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: this
			(
				MemberValidation(on, partitions, lpar, partitionsValue, rpar) ?
					on
					: default(Miberia.AnsiSql.AST.SqlKeyword),
				partitions,
				lpar,
				partitionsValue,
				rpar,
				0
			)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword partitions, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> partitionsValue, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			string memberName
				 = on is null ? "On"
				 : partitions is null ? "Partitions"
				 : lpar is null ? "Lpar"
				 : partitionsValue is null ? "PartitionsValue"
				 : rpar is null ? "Rpar"
				 : null;
			if (memberName is not null)
			{
				throw new ArgumentNullException(memberName, "TSqlOnPartitions must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitions"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlOnPartitions(Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword partitions, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> partitionsValue, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.On = on;
			this.Partitions = partitions;
			this.Lpar = lpar;
			this.PartitionsValue = partitionsValue;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitions"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlOnPartitions(Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword partitions, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> partitionsValue, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this
			(
				ref locationInfo,
				MemberValidation(on, partitions, lpar, partitionsValue, rpar) ?
					on
					: default(Miberia.AnsiSql.AST.SqlKeyword),
				partitions,
				lpar,
				partitionsValue,
				rpar
			)
		{
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitions"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlOnPartitions(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword partitions, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> partitionsValue, Miberia.AnsiSql.AST.SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.On = on;
			this.Partitions = partitions;
			this.Lpar = lpar;
			this.PartitionsValue = partitionsValue;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitions"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlOnPartitions(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitions"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlOnPartitions(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Constructs a <see cref="TSqlOnPartitions"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlOnPartitions(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Initializes a <see cref="TSqlOnPartitions"/> node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlOnPartitions(Zenletia.Common.AST.PlainAtom node) : 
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
				return TSqlConstants.OnPartitions;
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
					return slot.Fill(this.Partitions);
				case 2:
					return slot.Fill(this.Lpar);
				case 3:
					return this.PartitionsValue.Fill(ref slot);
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
		public const string NodeName = "OnPartitions";

		/// <summary>
		/// Serializer for this class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlOnPartitions>
		{
			/// <summary>
			/// Uniquely identifies the node being serialized.
			/// </summary>
			public override long Key
			{
				get 
				{ 
					return TSqlOnPartitions.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the children of a node.
			/// </summary>
			protected override void WriteChildren(TSqlOnPartitions node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.On);
				ctx.Write(node.Partitions);
				ctx.Write(node.Lpar);
				node.PartitionsValue.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Create a <see cref="TSqlOnPartitions"/> node and populates its children.
			/// </summary>
			protected override TSqlOnPartitions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TSqlOnPartitions(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
					Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
					(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
					0
			);

			}
		}

		/// <summary>
		/// Gets a factory of TSqlOnPartitions nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TSqlOnPartitions, Builder> Factory
		{
			get 
			{
				return TSqlOnPartitions.factory
					?? (TSqlOnPartitions.factory
					= new NodeFactory());
			}
		}

		private static NodeFactory factory;
	
		private const long uniqueKey = 639276723842188821L;

		/// <summary>
		/// Factory of <see cref="TSqlOnPartitions"/> nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TSqlOnPartitions, Builder>
		{
			protected override TSqlOnPartitions CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new TSqlOnPartitions(ref location);
			}

			protected override TSqlOnPartitions CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TSqlOnPartitions(text);
			}
			
			public override Builder CreateBuilder(TSqlOnPartitions node)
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
		public TSqlOnPartitions Copy
		(
			Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> partitionsValue = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			TSqlOnPartitions copy = TSqlEmit.Instance.CreateOnPartitions(this.On, this.Partitions, this.Lpar, partitionsValue ?? this.PartitionsValue, this.Rpar);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateOnPartitions
			(
				ctx.Apply(On),
				ctx.Apply(Partitions),
				ctx.Apply(Lpar),
				ctx.Apply(PartitionsValue),
				ctx.Apply(Rpar)
			);
		}

		/// <summary>
		/// Build context for <see cref="TSqlOnPartitions"/> nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlOnPartitions>
		{
			private Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> partitionsValue;

			private Zenletia.Common.AST.SequenceBuilder<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> partitionsValueBuilder;

			public Builder(TSqlOnPartitions origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					this.partitionsValue = origin.PartitionsValue;
				}
			}


			public override int TypeId
			{
				get
				{
					return TSqlConstants.OnPartitions;
				}
			}

			/// <summary>
			/// Gets a builder for <see cref="PartitionsValue"/> property.
			/// </summary>
			public Zenletia.Common.AST.SequenceBuilder<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> PartitionsValueBuilder
			{
				get
				{
					return this.partitionsValueBuilder
						?? (this.partitionsValueBuilder
						= this.CreateSequenceBuilder<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma>(this.partitionsValue));
				}
			}

			/// <summary>
			/// Gets or sets the value of <see cref="PartitionsValue"/> property.
			/// </summary>
			public Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> PartitionsValue
			{
				get
				{ 
					return this.partitionsValue;
				}
				
				set
				{
					this.partitionsValue = value;
					this.SetModified();
					this.partitionsValueBuilder = null;
				}
			}
			
			protected override TSqlOnPartitions BuildImpl()
			{
				if (this.Origin is not null)
				{
					return this.Origin.Copy(
						partitionsValue : this.partitionsValueBuilder?.Build() ?? this.PartitionsValue,
						trackerTokenSource : this.CopyTrackerToken
					);
 				}
				else
				{
					try
					{
						return TSqlEmit.Instance.OnPartitions(
							partitionsValue : this.partitionsValueBuilder?.Build() ?? this.PartitionsValue,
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
