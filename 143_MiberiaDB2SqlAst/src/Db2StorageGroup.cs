/*
 * Models a USING STOGROUP clause as an immutable tree node with three required children: a USING
 * keyword, a STOGROUP keyword and the group name. The internal constructors reject null children
 * through MemberValidation, while the serializer's path does not check them. GetSlot, Replace and
 * the serializer handle the three children in the same order. Copy and the nested Builder only let
 * the name change. The keywords are carried over from an origin node, and a builder without an
 * origin calls Db2Emit with just the name and its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
	using self = Miberia.DB2.Sql.Ast.Db2StorageGroup;

	public partial class Db2StorageGroup: Db2Compound
	{
		public readonly SqlKeyword Using;
		public readonly Db2Keyword STOGROUP;
		public readonly SqlName StorageGroupName;
		public const string NodeName = "StorageGroup";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740811628L;

		[ExcludeFromCodeCoverage]
		internal Db2StorageGroup(SqlKeyword @using, Db2Keyword sTOGROUP, SqlName storageGroupName) : this(MemberValidation(@using, sTOGROUP, storageGroupName)? @using: null, sTOGROUP, storageGroupName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @using, Db2Keyword sTOGROUP, SqlName storageGroupName)
		{
			// Only the first null member is reported, checked in the order Using, STOGROUP,
			// StorageGroupName. For example, with Using and StorageGroupName both null, the
			// exception names Using.
			string member_name = ((@using == null)? "Using": (sTOGROUP == null)? "STOGROUP": (storageGroupName == null)? "StorageGroupName": null);
			if (member_name != null)
				throw new System.ArgumentNullException(member_name, "Db2StorageGroup must not contain null members.");
			return true;
		}

		/// <summary>
		/// Skips validation; the int only sets this overload apart, and the serializer calls it
		/// with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2StorageGroup(SqlKeyword @using, Db2Keyword sTOGROUP, SqlName storageGroupName, int __filler) : base((0))
		{
			this.Using = @using;
			this.STOGROUP = sTOGROUP;
			this.StorageGroupName = storageGroupName;
		}

		[ExcludeFromCodeCoverage]
		internal Db2StorageGroup(SqlKeyword @using, Db2Keyword sTOGROUP, SqlName storageGroupName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@using, sTOGROUP, storageGroupName)? @using: null, sTOGROUP, storageGroupName)
		{
		}

		/// <summary>
		/// Non-error node with a location, since false is passed to the base as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2StorageGroup(ref LocationInfo locationInfo, SqlKeyword @using, Db2Keyword sTOGROUP, SqlName storageGroupName) : base(ref locationInfo, false)
		{
			this.Using = @using;
			this.STOGROUP = sTOGROUP;
			this.StorageGroupName = storageGroupName;
		}

		[ExcludeFromCodeCoverage]
		protected Db2StorageGroup(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2StorageGroup(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node with only a location; all three members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2StorageGroup(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2StorageGroup(PlainAtom node) : base(node)
		{
		}
	}
}

namespace Miberia.DB2.Sql.Ast
{
	using self = Miberia.DB2.Sql.Ast.Db2StorageGroup;

	public partial class Db2StorageGroup: Db2Compound
	{
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.StorageGroup; }
		}


		/// <summary>
		/// Indices 0 to 2 map to Using, STOGROUP and StorageGroupName, and anything else throws
		/// ArgumentException. SlotCount must stay at 3 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Using);
				case 1: return slot.Fill(STOGROUP);
				case 2: return slot.Fill(StorageGroupName);

				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<self, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// Only the name can be replaced; a null argument keeps the current name, and both keywords
		/// are always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public self Copy(SqlName storageGroupName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = Db2Emit.Instance.CreateStorageGroup(this.Using, this.STOGROUP, storageGroupName ?? this.StorageGroupName);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer may substitute any of the three children, including the
			// keywords.
			return Db2Emit.Instance.CreateStorageGroup(ctx.Apply(this.Using), ctx.Apply(this.STOGROUP), ctx.Apply(this.StorageGroupName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<self, Builder>
		{
			protected override self CreateErrorNode(ref LocationInfo location)
			{
				return new self(ref location);
			}

			protected override self CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new self(text);
			}

			public override Builder CreateBuilder(self node)
			{
				return new Builder(node);
			}
		}
	}
}

namespace Miberia.DB2.Sql.Ast
{
	using self = Miberia.DB2.Sql.Ast.Db2StorageGroup;

	public partial class Db2StorageGroup: Db2Compound
	{
		[ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<self>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(self node, SerializerContext ctx)
			{
				ctx.Write(node.Using);
				ctx.Write(node.STOGROUP);
				ctx.Write(node.StorageGroupName);
			}

			/// <summary>
			/// Reads in write order and casts each result to its member's type. This constructor
			/// does not run MemberValidation.
			/// </summary>
			protected override self CreateObject(SerializerContext ctx)
			{
				return new self((SqlKeyword)(object)ctx.Read(), (Db2Keyword)(object)ctx.Read(), (SqlName)(object)ctx.Read(), 0);
			}
		}
	}
}

namespace Miberia.DB2.Sql.Ast
{
	using self = Miberia.DB2.Sql.Ast.Db2StorageGroup;

	public partial class Db2StorageGroup: Db2Compound
	{
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<self>
		{
			/// <summary>
			/// Copies the name from the origin without a check, because it is a required member;
			/// the builder holds no keyword members.
			/// </summary>
			public Builder(self origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.storageGroupName.Value = origin.StorageGroupName;
				}
			}

			public override int TypeId { get { return Db2Constants.StorageGroup; } }

			Zenletia.Common.AST.BaseBuilder.Member<SqlName> storageGroupName;
			static MemberAccessor<SqlName, Builder> storageGroupNameAccessor;
			public SqlName StorageGroupName
			{
				get { return this.storageGroupName.Value; }
				// Rejects null as soon as it is assigned, instead of leaving the error to
				// BuildImpl.
				set { this.storageGroupName.SetValue(value ?? throw new ArgumentNullException("value", "StorageGroupName value can't be null."), this); }
			}
			public TBuilder GetStorageGroupNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode> where TNode: SqlName
			{
				return GetBuilder(factory, ref this.storageGroupName);
			}

			public void SetStorageGroupNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				this.storageGroupName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetStorageGroupNameSlot()
			{
				return CreateMemberProxy(this, storageGroupNameAccessor ?? (storageGroupNameAccessor = new MemberAccessor<SqlName, Builder>(member => ref member.storageGroupName)));
			}

			/// <summary>
			/// With an origin, Copy keeps the origin's keywords and takes the name from the
			/// member's GetValue. Without one, Db2Emit builds the node from the name and the
			/// builder's Comments, and an ArgumentNullException it raises is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override self BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(storageGroupName.GetValue(), trackerTokenSource: this.CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.StorageGroup(this.storageGroupName.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
