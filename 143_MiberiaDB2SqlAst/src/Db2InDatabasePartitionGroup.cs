/*
 * Models the DB2 tablespace option that names a partition group: a required In keyword, optional
 * Database, Partition and Group keywords, and a required group name. Nodes come from several
 * paths: validating constructors, Db2Emit calls made by Copy, Replace and the Builder, or the
 * serializer, which reads members back in the order WriteChildren wrote them. GetSlot and
 * SlotCount expose the five members as ordered child slots. The nested Builder keeps each optional
 * keyword as a nullable flag and the name as a member slot. It builds either by copying an origin
 * node or by calling the Db2Emit factory.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a InDatabasePartitionGroup for node "Db2InDatabasePartitionGroup".
	/// </summary>
	public  class Db2InDatabasePartitionGroup : Db2TablespaceBodyOption
	{
		public readonly SqlKeyword In;
		/// <summary>
		/// Each optional keyword is either present or Option.Empty; Copy and the Builder treat
		/// these three as on/off flags rather than as keyword values.
		/// </summary>
		public readonly Option<SqlKeyword> Database;
		public readonly Option<SqlKeyword> Partition;
		public readonly Option<SqlKeyword> Group;
		public readonly SqlName GroupName;
		public const string NodeName = "InDatabasePartitionGroup";

		/// <summary>
		/// Created by the Factory property on first access and reused afterwards.
		/// </summary>
		private static Db2InDatabasePartitionGroup.NodeFactory factory;
		/// <summary>
		/// Makes error nodes from a location or from raw text, and builders seeded from an existing
		/// node.
		/// </summary>
		private class NodeFactory : Factory<Db2InDatabasePartitionGroup, Db2InDatabasePartitionGroup.Builder>
		{
			protected override Db2InDatabasePartitionGroup CreateErrorNode(ref LocationInfo location)
			{
				return new Db2InDatabasePartitionGroup(ref location);
			}
			protected override Db2InDatabasePartitionGroup CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2InDatabasePartitionGroup(text);
			}
			public override Db2InDatabasePartitionGroup.Builder CreateBuilder(Db2InDatabasePartitionGroup node)
			{
				return new Db2InDatabasePartitionGroup.Builder(node);
			}
		}

		/// <summary>
		/// Identifies this node type in serialized data; Serializer.Key returns it.
		/// </summary>
		private const long uniqueKey = 639276723740786221;
		private const int anonymousArgumentCount = 0;

		/// <summary>
		/// Initializes a new instance with the specified members.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">One of the arguments is null.</exception>
		[ExcludeFromCodeCoverage]
		internal Db2InDatabasePartitionGroup(SqlKeyword @in, Option<SqlKeyword> database, Option<SqlKeyword> partition, Option<SqlKeyword> group, SqlName groupName)
		 : this((MemberValidation(@in, groupName)) ? @in : null, database, partition, group, groupName, 0)
		{
		}

		/// <summary>
		/// Runs inside the constructor initializers, so a null In or GroupName throws before any
		/// base constructor runs. In is tested first, so if both are null the exception names In.
		/// It returns true only so it fits into the conditional expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @in, SqlName groupName)
		{
			var argumentName = @in == null ? "In" : groupName == null ? "GroupName" : null;
			if (argumentName != null) throw new ArgumentNullException(argumentName, "Db2InDatabasePartitionGroup must not contain null members.");

			return true;
		}

		/// <summary>
		/// Assigns members without any null check; the validating constructor and
		/// Serializer.CreateObject both end here, and the int parameter only keeps its signature
		/// apart from the public one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2InDatabasePartitionGroup(SqlKeyword @in, Option<SqlKeyword> database, Option<SqlKeyword> partition, Option<SqlKeyword> group, SqlName groupName, int __filler)
			:base(anonymousArgumentCount)
		{
			In = @in;
			Database = database;
			Partition = partition;
			Group = group;
			GroupName = groupName;
		}

		/// <summary>
		/// Initializes a new instance with the specified members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2InDatabasePartitionGroup(SqlKeyword @in, Option<SqlKeyword> database, Option<SqlKeyword> partition, Option<SqlKeyword> group, SqlName groupName, ref LocationInfo locationInfo)
		 : this(ref locationInfo, (MemberValidation(@in, groupName)) ? @in : null, database, partition, group, groupName)
		{
		}

		/// <summary>
		/// Like the unvalidated constructor, but records a source location and passes false for the
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2InDatabasePartitionGroup(ref LocationInfo locationInfo, SqlKeyword @in, Option<SqlKeyword> database, Option<SqlKeyword> partition, Option<SqlKeyword> group, SqlName groupName)
			:base(ref locationInfo, false)
		{
			In = @in;
			Database = database;
			Partition = partition;
			Group = group;
			GroupName = groupName;
		}

		[ExcludeFromCodeCoverage]
		protected Db2InDatabasePartitionGroup(ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2InDatabasePartitionGroup(Sequence<PlainAtom>text)
			:base(text)
		{
		}

		/// <summary>
		/// Error node at a location; its member fields keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2InDatabasePartitionGroup(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2InDatabasePartitionGroup(PlainAtom node)
			:base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.InDatabasePartitionGroup; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order: 0 In, 1 Database, 2 Partition, 3 Group, 4
			// GroupName. Any other index throws. Optional members fill their slot through
			// Option.Fill.
			switch (index)
			{
				case 0: return slot.Fill(In);
				case 1: return Database.Fill(ref slot);
				case 2: return Partition.Fill(ref slot);
				case 3: return Group.Fill(ref slot);
				case 4: return slot.Fill((ICompound)GroupName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		/// <summary>
		/// Gets the factory for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2InDatabasePartitionGroup, Db2InDatabasePartitionGroup.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Each nullable flag decides one keyword: null keeps the current value, true sets the
		/// standard keyword, and false clears it to Option.Empty. For example, Copy(database:
		/// false) on a node with Database present yields a node without it, while Partition, Group
		/// and In stay as they were. A null groupName keeps GroupName, and In is always carried
		/// over.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2InDatabasePartitionGroup Copy(bool? database = default(bool?), bool? partition = default(bool?), bool? group = default(bool?), SqlName groupName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Db2Emit.Instance.CreateInDatabasePartitionGroup(In, database.HasValue ? database.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Database : Option.Empty : Database, partition.HasValue ? partition.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Partition : Option.Empty : Partition, group.HasValue ? group.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Group : Option.Empty : Group, groupName ?? GroupName);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with every member, In included, passed through the replacer
			// context.
			return Db2Emit.Instance.CreateInDatabasePartitionGroup(ctx.Apply(In), ctx.Apply(Database), ctx.Apply(Partition), ctx.Apply(Group), ctx.Apply(GroupName));
		}
		/// <summary>
		/// Contains logic for deserializing Db2InDatabasePartitionGroup values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2InDatabasePartitionGroup>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2InDatabasePartitionGroup node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: In, the three optional
				// keywords, then GroupName.
				ctx.Write<SqlKeyword>(node.In);
				node.Database.Serialize(ctx);
				node.Partition.Serialize(ctx);
				node.Group.Serialize(ctx);
				ctx.Write<SqlName>(node.GroupName);
			}

			protected override Db2InDatabasePartitionGroup CreateObject(SerializerContext ctx)
			{
				// Goes through the unvalidated constructor by passing the filler argument.
				return new Db2InDatabasePartitionGroup((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// A builder for Db2InDatabasePartitionGroup.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2InDatabasePartitionGroup>
		{
			public Builder(Db2InDatabasePartitionGroup origin = null)
				:base(origin)
			{
				// A flag is copied only when its keyword is present, so an absent keyword leaves
				// the flag null rather than false. In Copy both cases produce the same empty
				// option.
				if (origin != null) {
					if (origin.Database.HasValue)
						database = origin.Database.HasValue;
					if (origin.Partition.HasValue)
						partition = origin.Partition.HasValue;
					if (origin.Group.HasValue)
						group = origin.Group.HasValue;
					// Assigned through Value rather than the GroupName setter, so the setter's
					// null check does not run here.
					groupName.Value = origin.GroupName;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.InDatabasePartitionGroup; }
			}
			/// <summary>
			/// Null means unset; Copy applies null, true and false as described there.
			/// </summary>
			private bool? database;
			public bool? Database
			{
				get { return database; }
				set { database = value; SetModified(); }
			}

			private bool? partition;
			public bool? Partition
			{
				get { return partition; }
				set { partition = value; SetModified(); }
			}

			private bool? group;
			public bool? Group
			{
				get { return group; }
				set { group = value; SetModified(); }
			}

			private Member<SqlName> groupName;
			public SqlName GroupName
			{
				get { return groupName.Value; }
				set { groupName.SetValue(value ?? throw new ArgumentNullException("value", "GroupName value can't be null."), this); }
			}
			/// <summary>
			/// Returns a nested builder for the group name, held in the groupName member slot, so
			/// the name can be built in place.
			/// </summary>
			public TBuilder GetGroupNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref groupName);
			}
			
			public void SetGroupNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.groupName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}
			
			public MemberProxy<SqlName> GetGroupNameSlot()
			{
				// The accessor returns the field by reference, so the proxy reads and writes this
				// builder's slot directly.
				return CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(static builder => ref builder.groupName));
			}
			protected override Db2InDatabasePartitionGroup BuildImpl()
			{
				// With an origin, the builder's values are applied through Copy, which keeps the
				// origin's In keyword and receives the copy tracker token.
				if (Origin != null)
				{
					var origin = Origin;
					var database = this.database;
					var partition = this.partition;
					var group = this.group;
					var groupName = this.groupName.GetValue();
					return origin.Copy(database, partition, group, groupName, CopyTrackerToken);
				}

				// Without an origin, In is not passed to the factory. Any ArgumentNullException
				// raised while building is rethrown through GetMissingMemberException.
				try
				{
					var factory = Db2Emit.Instance;
					var groupName = this.groupName.GetValue();
					var database = this.database;
					var partition = this.partition;
					var group = this.group;
					return factory.InDatabasePartitionGroup(groupName, database, partition, group, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
