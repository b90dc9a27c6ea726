/*
 * Defines a DB2 syntax-tree node for a partition-by-size table option, made of three required
 * keywords, an optional EVERY keyword and an optional integer literal. Internal constructors check
 * the three required members and throw, naming the first null one; protected constructors assign
 * without checks for error nodes, deserialization and subclasses. Tree walkers reach the children
 * through five numbered slots in source order, and the serializer writes and reads them in that
 * same order. Edits go through the nested Builder, which either copies an existing node through
 * Copy or emits a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public partial class Db2PartitionBySize: SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IDb2Ast
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		public readonly Db2PartitionKeyword Partition;
		public readonly SqlKeyword By;
		public readonly SqlKeyword Size;
		/// <summary>
		/// Empty when the EVERY keyword is absent; Copy rebuilds this from a bool rather than
		/// taking a keyword.
		/// </summary>
		public readonly Option<SqlKeyword> Every;
		public readonly Option<SqlLiteralExpr> IntegerConstant;
		
		public const string NodeName = "PartitionBySize";
		#region Non-Terminal definition
		/// <summary>
		/// MemberValidation runs inside the initializer arguments, so the check happens before any
		/// field is set; it returns true or throws, so partition is always passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PartitionBySize(Db2PartitionKeyword partition, SqlKeyword by, SqlKeyword size, Option<SqlKeyword> every, Option<SqlLiteralExpr> integerConstant)
		: this(MemberValidation(partition, by, size) ? partition: null, by, size, every, integerConstant, 0) 
		{ }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2PartitionKeyword partition, SqlKeyword by, SqlKeyword size)
		{
			// Checks go in slot order, so if both Partition and Size are null the exception names
			// Partition.
			string missingMember =
				partition == null? "Partition":
				by == null? "By":
				size == null? "Size":
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "Db2PartitionBySize must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// This is the unchecked overload; the trailing int only distinguishes its signature from
		/// the checked internal constructor with the same member types.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PartitionBySize(Db2PartitionKeyword partition, SqlKeyword by, SqlKeyword size, Option<SqlKeyword> every, Option<SqlLiteralExpr> integerConstant, int __filler) : base(0)
		{
			_ = InitToken; // To force the class constructor
			this.Partition = partition;
			By = by;
			Size = size;
			Every = every;
			IntegerConstant = integerConstant;
		}
		/// <summary>
		/// Same null check as the plain internal constructor, but it also records the source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PartitionBySize(Db2PartitionKeyword partition, SqlKeyword by, SqlKeyword size, Option<SqlKeyword> every, Option<SqlLiteralExpr> integerConstant, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(partition, by, size) ? partition: null, by, size, every, integerConstant)
		{ }
		[ExcludeFromCodeCoverage]
		protected Db2PartitionBySize(ref LocationInfo locationInfo, Db2PartitionKeyword partition, SqlKeyword by, SqlKeyword size, Option<SqlKeyword> every, Option<SqlLiteralExpr> integerConstant)
		: base(ref locationInfo, false)
		{
			_ = InitToken; // To force the class constructor
			this.Partition = partition;
			By = by;
			Size = size;
			Every = every;
			IntegerConstant = integerConstant;
		}
		/// <summary>
		/// Builds a node with a location and no members, passing isError through to the base as
		/// given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PartitionBySize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken; // To force the class constructor
		}
		#endregion
		#region Error Nodes
		[ExcludeFromCodeCoverage]
		protected internal Db2PartitionBySize(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken; // To force the class constructor
		}
		/// <summary>
		/// Error node at a location; the base is always told this is an error, and every member
		/// stays null or default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2PartitionBySize(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken; // To force the class constructor
		}
		#endregion
		#region Indirect Ctors
		[ExcludeFromCodeCoverage]
		protected Db2PartitionBySize(PlainAtom node) : base(node)
		{
			_ = InitToken; // To force the class constructor
		}
		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{ get { return Db2Constants.PartitionBySize; } }
		/// <summary>
		/// Index 0 to 4 maps to the children in source order, matching SlotCount. The optional
		/// members fill the slot through their Option, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Partition);
				case 1: return slot.Fill(By);
				case 2: return slot.Fill(Size);
				case 3: return Every.Fill(ref slot);
				case 4: return IntegerConstant.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } } 
		
		#region AST Library
		/// <summary>
		/// Created on first access of Factory and then reused from this field.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<Db2PartitionBySize, Db2PartitionBySize.Builder> Factory
		{ get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2PartitionBySize, Db2PartitionBySize.Builder>
		{
			protected override Db2PartitionBySize CreateErrorNode(ref LocationInfo location)
			{ return new Db2PartitionBySize(ref location); }
			protected override Db2PartitionBySize CreateErrorNode(Sequence<PlainAtom> text)
			{ return new Db2PartitionBySize(text); }
			public override Builder CreateBuilder(Db2PartitionBySize node)
			{ return new Builder(node); }
		}
		/// <summary>
		/// Exported as an ISerializerDelegate so MEF composition can find it; Key returns uniqueKey
		/// to tag this node type in serialized data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2PartitionBySize>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here must match the read order in CreateObject, or members would be
			/// read into the wrong positions.
			/// </summary>
			protected override void WriteChildren(Db2PartitionBySize node, SerializerContext ctx)
			{
				ctx.Write(node.Partition);
				ctx.Write(node.By);
				ctx.Write(node.Size);
				node.Every.Serialize(ctx);
				node.IntegerConstant.Serialize(ctx);
			}
			/// <summary>
			/// Reads in write order and uses the filler constructor, so a deserialized node is not
			/// re-checked for null members.
			/// </summary>
			protected override Db2PartitionBySize CreateObject(SerializerContext ctx)
			{ return new Db2PartitionBySize(
					(Db2PartitionKeyword) ctx.Read(),
					(SqlKeyword) ctx.Read(),
					(SqlKeyword) ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlLiteralExpr>.Read(ctx),
					0);
			}
		}
		private const long uniqueKey= 639276723740171330L;
		#endregion AST Library
		[ExcludeFromCodeCoverage]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming","CA1710:IdentifiersShouldHaveCorrectSuffix")]
		public class Builder : CompoundBuilder<Db2PartitionBySize>
		{
			/// <summary>
			/// Only Partition, Every and IntegerConstant are taken from the origin, because By and
			/// Size have no setters here and Copy reuses the origin's. Every becomes true when the
			/// origin has the keyword and stays null otherwise.
			/// </summary>
			public Builder(Db2PartitionBySize origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.partition = origin.Partition;
					if (origin.Every.HasValue)
						this.every = origin.Every.HasValue;
					if (origin.IntegerConstant.HasValue)
						this.integerConstant.Value = origin.IntegerConstant.Value;
				}
			}
			
			public override int TypeId
			{ get { return Db2Constants.PartitionBySize; } }
			
			private Db2PartitionKeyword partition;
			public Db2PartitionKeyword Partition
			{
				get { return this.partition;}
				set
				{
					// Null is refused only for a fresh builder; with an Origin, a null Partition
					// makes Copy keep the origin's value.
					if(Origin == null && value == null)
						throw new ArgumentNullException("value", "Partition value can't be null.");
					this.partition = value; 
					SetModified();
				}
			}
			
			/// <summary>
			/// Three states feed Copy: null keeps the origin's EVERY, true adds the keyword, and
			/// false drops it.
			/// </summary>
			private bool? every;
			public bool? Every
			{
				get { return this.every;}
				set
				{
					this.every = value; 
					SetModified();
				}
			}

			/// <summary>
			/// Holds either a finished literal or a child builder; BuildImpl builds the child
			/// builder when one is set, and otherwise uses the stored value.
			/// </summary>
			private Member<SqlLiteralExpr> integerConstant;
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming","CA1720:IdentifiersShouldNotContainTypeNames", MessageId="integerconst")]
			public SqlLiteralExpr IntegerConstant
			{
				get { return this.integerConstant.Value; }
				set { this.integerConstant.SetValue(value, this); }
			}
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming","CA1720:IdentifiersShouldNotContainTypeNames", MessageId="integerconst")]
			public TBuilder GetIntegerConstantBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode: SqlLiteralExpr 
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{ return base.GetBuilder(factory, ref this.integerConstant); }
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming","CA1720:IdentifiersShouldNotContainTypeNames", MessageId="integerconst")]
			public void SetIntegerConstantBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLiteralExpr
			{ this.integerConstant.SetBuilder(builder, this); }
			/// <summary>
			/// The proxy reaches the field through a ref accessor, so edits made through it land in
			/// this builder's integerConstant.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming","CA1720:IdentifiersShouldNotContainTypeNames", MessageId="integerconst")]
			public MemberProxy<SqlLiteralExpr> GetIntegerConstantSlot()
			{ return CreateMemberProxy<Db2PartitionBySize.Builder, SqlLiteralExpr>(this, builder => ref builder.integerConstant); }
			
			/// <summary>
			/// With an Origin, the node is copied with only the edited members changed. Without
			/// one, a new node is emitted from Partition, Every, the literal and the comments.
			/// </summary>
			protected override Db2PartitionBySize BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(this.partition, this.every,
						Option.New<SqlLiteralExpr>(this.integerConstant.Builder?.Build() ?? this.integerConstant.Value),
						this.CopyTrackerToken);
				}
				// A null-argument failure from Db2Emit is rethrown as this builder's
				// missing-member exception.
				try
				{
					return Db2Emit.Instance.PartitionBySize(partition,
						every,
						this.integerConstant.Builder?.Build() ?? this.integerConstant.Value,
						this.Comments);
				} catch(ArgumentNullException ex)
				{ throw this.GetMissingMemberException(ex); }
			}
		}
		
		#region Helpers
		/// <summary>
		/// For each member, null keeps the current value. For example, Copy(every: false) on a node
		/// that has EVERY returns the same Partition, By, Size and literal with Every empty, while
		/// every: true inserts the shared Every keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2PartitionBySize Copy(
			Db2PartitionKeyword partition = null,
			bool? every = null,
			Option<SqlLiteralExpr>? integerConstant = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2PartitionBySize copy =
				Db2Emit.Instance.CreatePartitionBySize(partition == null? this.Partition: partition, By, Size, every.HasValue? every.Value? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Every: Option.Empty: Every, integerConstant.HasValue? integerConstant.Value: IntegerConstant);
			// The new node is registered with the tracker source so the copy can be traced back to
			// this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Rebuilds the node after applying ctx to each of the five members in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{ return Db2Emit.Instance.CreatePartitionBySize(ctx.Apply(this.Partition), ctx.Apply(By), ctx.Apply(Size), ctx.Apply(Every), ctx.Apply(IntegerConstant)); }
		#endregion
		
		#region IDb2Ast implementation
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
		#endregion
	}
}
