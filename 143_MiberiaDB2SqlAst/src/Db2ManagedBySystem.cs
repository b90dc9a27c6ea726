using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a MANAGED BY SYSTEM clause.
	/// </summary>
	/// <remarks>
	///   <para>
	///     This <see cref="Compound"/> node represents a <see cref="Db2ManagedBySystem"/> syntax construct.
	///     For reference, a <see cref="Db2ManagedBySystem"/> construct may consist of the following members:
	///     <see cref="Db2Keyword.MANAGED"/>, <see cref="SqlKeyword.By"/>, <see cref="SqlKeyword.System"/> and
	///     <see cref="Containers"/>.
	///   </para>
	///   <para>
	///     To create instance of this node you may use the factory class <see cref="Factory"/>.
	///   </para> 
	/// </remarks>
	public class Db2ManagedBySystem: Db2ManagedBy
	{
		/// <summary>
		/// Gets the string value that identifies a <see cref="Db2ManagedBySystem"/> node.
		/// </summary>
		/// <value>The string value "ManagedBySystem".</value>
		public const string NodeName = "ManagedBySystem";

		/// <summary>
		/// Represents  the keyword for system
		/// </summary>
		public readonly SqlKeyword System;
		/// <summary>
		/// Represents the containers of the clause.
		/// </summary>
		public readonly Sequence<Db2SystemContainer> Containers;

		/// <summary>
		/// Created on first use of Factory and then reused; the check is not locked, so two threads
		/// may each build one.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serializer key for this node type; it must stay fixed and distinct from all other node
		/// keys.
		/// </summary>
		private const long uniqueKey = 639276723740796811L;

		#region Constructors

		[ExcludeFromCodeCoverage()]
		internal Db2ManagedBySystem(Db2Keyword mANAGED, SqlKeyword by, SqlKeyword system, Sequence<Db2SystemContainer> containers)
			: this(MemberValidation(mANAGED,by,system,containers) ? mANAGED : null, by, system, containers,0)
		{
		}

		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(Db2Keyword mANAGED, SqlKeyword by, SqlKeyword system, Sequence<Db2SystemContainer> containers)
		{
			// Only the first null member, in declaration order, is named.
			string __messageParameter = mANAGED == null?"MANAGED":
				by == null?"By":
				system == null?"System":
				containers == null?"Containers":
				null;
			if(__messageParameter != null)
			{
				throw new ArgumentNullException(__messageParameter,"Db2ManagedBySystem must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this unchecked overload apart; deserialization depends on
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected Db2ManagedBySystem(Db2Keyword mANAGED, SqlKeyword by, SqlKeyword system, Sequence<Db2SystemContainer> containers, int __filler)
			: base(mANAGED, by,0)
		{
			this.System = system;
			this.Containers = containers;
		}

		[ExcludeFromCodeCoverage()]
		internal Db2ManagedBySystem(Db2Keyword mANAGED, SqlKeyword by, SqlKeyword system, Sequence<Db2SystemContainer> containers, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(mANAGED,by,system,containers) ? mANAGED : null, by, system, containers)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected Db2ManagedBySystem(ref LocationInfo locationInfo, Db2Keyword mANAGED, SqlKeyword by, SqlKeyword system, Sequence<Db2SystemContainer> containers)
			: base(ref locationInfo, mANAGED, by)
		{
			this.System = system;
			this.Containers = containers;
		}

		/// <summary>
		/// Error-node constructor: System and Containers stay null.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected Db2ManagedBySystem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Returns instance of <see cref="Db2ManagedBySystem"/>
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal Db2ManagedBySystem(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected internal Db2ManagedBySystem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected Db2ManagedBySystem(PlainAtom node): base(node)
		{
		}

		#endregion Constructors

		#region Common Properties

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get
			{
				return Db2Constants.ManagedBySystem;
			}
		}

		#endregion Common Properties

		#region Serialization

		/// <summary>
		/// Order must match WriteChildren and CreateObject: MANAGED, By, System, Containers.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.MANAGED);
				case 1:
					return slot.Fill(this.By);
				case 2:
					return slot.Fill(this.System);
				case 3:
					return this.Containers.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get
			{
				// Must equal the number of cases in GetSlot.
				return 4;
			}
		}

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<Db2ManagedBySystem>
		{
			public override long Key
			{
				get
				{
					return Db2ManagedBySystem.uniqueKey;
				}
			}
			
			protected override void WriteChildren(Db2ManagedBySystem node, SerializerContext ctx)
			{
				ctx.Write(node.MANAGED);
				ctx.Write(node.By);
				// Written in the order CreateObject reads and casts them; reordering causes cast
				// failures on read.
				ctx.Write(node.System);
				node.Containers.Serialize(ctx);
			}

			protected override Db2ManagedBySystem CreateObject(SerializerContext ctx)
			{
				return new Db2ManagedBySystem((Db2Keyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), Sequence<Db2SystemContainer>.Read(ctx),0);
			}
		}

		#endregion Serialization

		#region Node Factory

		/// <summary>
		/// Gets the factory for this node.
		/// </summary>
		/// <value>
		/// A instance of <see cref="Factory"/> that can be used
		/// to build this node.
		/// </value>
		[ExcludeFromCodeCoverage()]
		public static Factory<Db2ManagedBySystem,Db2ManagedBySystem.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		[ExcludeFromCodeCoverage()]
		private class NodeFactory: Factory<Db2ManagedBySystem,Builder>
		{
			protected override Db2ManagedBySystem CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ManagedBySystem(ref location);
			}
			
			protected override Db2ManagedBySystem CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ManagedBySystem(text);
			}
			
			public override Builder CreateBuilder(Db2ManagedBySystem node)
			{
				return new Builder(node);
			}
		}

		#endregion Node Factory

		#region Copy Methods

		[ExcludeFromCodeCoverage()]
		protected override Db2ManagedBy CopyManagedBy(ICopyTrackerTokenSource trackerTokenSource)
		{
			// Null containers keep the current sequence.
			return this.Copy(null,trackerTokenSource);
		}

		[ExcludeFromCodeCoverage()]
		public Db2ManagedBySystem Copy(Sequence<Db2SystemContainer> containers = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2ManagedBySystem tNode = Db2Emit.Instance.CreateManagedBySystem(this.MANAGED, this.By, this.System, containers ?? this.Containers);
			this.TrackCopy(tNode, trackerTokenSource);
			return tNode;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateManagedBySystem(ctx.Apply(this.MANAGED), ctx.Apply(this.By), ctx.Apply(this.System), ctx.Apply(this.Containers));
		}

		#endregion Copy Methods

		#region Builder

		/// <summary>
		/// Represents a mutable <see cref="Db2ManagedBySystem"/> object. 
		/// </summary>
		/// <remarks>
		///   <para>
		///     This type is part of the framework's code factory infrastructure and 
		///     is used to construct <see cref="Db2ManagedBySystem"/> objects.
		///     For more flexible options for working with <see cref="Db2ManagedBySystem"/> objects
		///     see members of the <see cref="Factory"/> type.
		///   </para>
		/// </remarks>
		[ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<Db2ManagedBySystem>
		{
			Sequence<Db2SystemContainer> containers;
			SequenceBuilder<Db2SystemContainer> containersBuilder;

			public Builder(Db2ManagedBySystem origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.containers = origin.Containers;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.ManagedBySystem;
				}
			}

			public SequenceBuilder<Db2SystemContainer> ContainersBuilder
			{
				get
				{
					// Created lazily; once created it overrides the containers field in BuildImpl.
					return this.containersBuilder ?? (this.containersBuilder = base.CreateSequenceBuilder(this.containers));
				}
			}

			public Sequence<Db2SystemContainer> Containers
			{
				get
				{
					return this.containers;
				}
				set
				{
					this.containers = value;
					this.SetModified();
					// Drops the stale builder so the assigned sequence is the one that gets built.
					this.containersBuilder = null;
				}
			}

			protected override Db2ManagedBySystem BuildImpl()
			{
				if (this.Origin != null)
				{
					// Copying the origin keeps its keywords and copy tracking; only the containers
					// can change.
					return this.Origin.Copy(this.containersBuilder?.Build() ?? this.containers, this.CopyTrackerToken);
				}
				else
				{
        				try
        				{
          					return Db2Emit.Instance.ManagedBySystem(this.containersBuilder?.Build() ?? this.containers, this.Comments);
        				}
        				catch(ArgumentNullException __exception)
        				{
          					// Turns a null member from the factory into a missing-member error for
          					// this builder.
          					throw this.GetMissingMemberException(__exception);
        				}
  				}
			}
		}
		#endregion
	}
}
