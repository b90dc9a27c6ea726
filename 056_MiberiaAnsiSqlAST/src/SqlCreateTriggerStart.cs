/*
 * Represents the start of a CREATE TRIGGER statement: a CREATE keyword added to the trigger
 * keyword and name that the SqlTriggerStart base holds. The constructors check all three children
 * for null and pass trigger and name to the base. GetSlot and Serializer both order the children
 * as Create, Trigger, Name. Copy and CopyTriggerStart only let the name change. The Builder edits
 * just the name: with an origin it copies the origin, otherwise it passes the name and comments to
 * SqlEmit.Instance.CreateTriggerStart.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;

	using Zenletia.Common.Serialization;

	using System;

	using System.ComponentModel.Composition;


	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Class with the properties of a Create Trigger Start AST
	/// </summary>
	public class SqlCreateTriggerStart : SqlTriggerStart
	{
		/// <summary>
		/// The only child stored in this class; Trigger and Name live in the base.
		/// </summary>
		[Zenletia.Common.AST.Compound.First]
		public readonly SqlKeyword Create;
		
		///<summary>
		/// Unique key of serialization
		///</summary>
		private const long uniqueKey = 639276723486510339L;

		public const string NodeName = "CreateTriggerStart";

		/// <summary>
		/// Validation runs in the argument list, so null children throw before the base constructor
		/// stores trigger and name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateTriggerStart(SqlKeyword create, SqlKeyword trigger, SqlName name): this( MemberValidation(create, trigger, name)? create: null, trigger, name, default)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SqlKeyword trigger, SqlName name)
		{
			// The first null in the order Create, Trigger, Name is the one reported.
			var missingMemberName = create is null? "Create": trigger is null? "Trigger": name is null? "Name": null;
			if (missingMemberName != null) throw new System.ArgumentNullException(missingMemberName, "SqlCreateTriggerStart must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Skips validation; trigger and name go to a base constructor, and only Create is set
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateTriggerStart(SqlKeyword create, SqlKeyword trigger, SqlName name, int __filler) : base(trigger, name, default)
		{
			this.Create = create;
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlCreateTriggerStart(SqlKeyword create, SqlKeyword trigger, SqlName name, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(create, trigger, name)? create: null, trigger, name)
		{
		}
		
		/// <summary>
		/// Location-bearing form; the base stores trigger, name and location, and Create is set
		/// afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateTriggerStart(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword create, SqlKeyword trigger, SqlName name) : base(ref locationInfo, trigger, name)
		{
			this.Create = create;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlCreateTriggerStart(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateTriggerStart(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error node from a location: the error flag is true and all three children are left
		/// unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateTriggerStart(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlCreateTriggerStart(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.CreateTriggerStart; } }


		/// <summary>
		/// Create comes first at index 0, ahead of the base's Trigger and Name, which matches the
		/// order in the source text and in the serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Create);
				case 1:
					return slot.Fill(this.Trigger);
				case 2:
					return slot.Fill(this.Name);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the three cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Builds error nodes from a location or text, and builders from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<SqlCreateTriggerStart, SqlCreateTriggerStart.Builder>
		{
			protected override SqlCreateTriggerStart CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlCreateTriggerStart(ref location);
			}

			protected override SqlCreateTriggerStart CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlCreateTriggerStart(text);
			}

			public override SqlCreateTriggerStart.Builder CreateBuilder(SqlCreateTriggerStart node)
			{
				return new SqlCreateTriggerStart.Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlCreateTriggerStart, SqlCreateTriggerStart.Builder> Factory
		{
			get
			{
				// Created on first access and reused after that.
				return SqlCreateTriggerStart.factory ?? (SqlCreateTriggerStart.factory = new SqlCreateTriggerStart.NodeFactory());
			}
		}

		private static NodeFactory factory;
		
		/// <summary>
		/// Lets code that only knows SqlTriggerStart copy with a new name and still get a
		/// SqlCreateTriggerStart back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlTriggerStart CopyTriggerStart(SqlName name, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(name, trackerTokenSource);
		}
		
		[ExcludeFromCodeCoverage]
		public SqlCreateTriggerStart Copy(SqlName name = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Create and Trigger are always reused; only the name can change, and a null argument
			// keeps the current one. The current Name is cast to SqlName, which throws
			// InvalidCastException if it holds another kind of node.
			var result = SqlEmit.Instance.CreateCreateTriggerStart(Create, Trigger, (name ?? (SqlName) Name));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rebuilds from all three children after the replacer context has been applied to each
			// of them.
			return SqlEmit.Instance.CreateCreateTriggerStart(ctx.Apply(this.Create), ctx.Apply(this.Trigger), ctx.Apply(this.Name));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlCreateTriggerStart>
		{
			///<inheritdoc/>
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			///<inheritdoc/>
			protected override void WriteChildren(SqlCreateTriggerStart node, SerializerContext ctx)
			{
				// Write order must match the three reads in CreateObject.
				ctx.Write(node.Create);
				ctx.Write(node.Trigger);
				ctx.Write(node.Name);
			}

			///<inheritdoc/>
			protected override SqlCreateTriggerStart CreateObject(SerializerContext ctx)
			{
				// The filler constructor stores the read children without null checks or location.
				return new SqlCreateTriggerStart(
				(SqlKeyword)ctx.Read(),
				(SqlKeyword)ctx.Read(),
				(SqlName)ctx.Read(),
				0
				);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCreateTriggerStart>
		{
			/// <summary>
			/// Only the name can be edited; the two keywords are not held here and come from the
			/// origin or from SqlEmit.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;

			///<inheritdoc/>
			public Builder(SqlCreateTriggerStart origin = default): base(origin)
			{
				// The name is seeded from the origin so an unchanged builder rebuilds an
				// equivalent node.
				if (!(origin is null))
				{
					name.Value = origin.Name;
				}
			}

			///<inheritdoc/>
			public override int TypeId => SqlConstants.CreateTriggerStart;
			
			/// <summary>
			/// Gets or sets the value of <see cref="SqlCreateTriggerStart.Name"/>
			/// </summary>
			public SqlName Name
			{
				get
				{
					return this.name.Value;
				}
				set
				{
					// Rejects null; a name that is never set surfaces as a missing member in
					// BuildImpl.
					this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
				}
			}
			
			/// <summary>
			/// Gets the builder for the property <see cref="SqlCreateTriggerStart.Name"/>, or creates it if it doesn't exist.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlName
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
			}

			/// <summary>
			/// Sets a builder for the property <see cref="SqlCreateTriggerStart.Name"/>
			/// </summary>
			public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlName>)builder, this);
			}
			
			/// <summary>
			/// Gets a <see cref="Zenletia.Common.AST.MemberProxy{TChild}"/> that represents the member <see cref="Zenletia.Common.AST.BaseBuilder.Member{TNode}"/>.<see cref="Zenletia.Common.AST.BaseBuilder.Member{TNode}.Value"/>
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlCreateTriggerStart.Builder, SqlName>(this, builder => ref builder.name);
			}

			///<inheritdoc/>
			protected override SqlCreateTriggerStart BuildImpl()
			{
				if (!(Origin is null))
				{
					// The origin's keywords are reused through Copy, and only the builder's name
					// is passed in.
					return Origin.Copy(name.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin only the name and the builder's Comments are passed, so
					// SqlEmit supplies the keywords.
					return SqlEmit.Instance.CreateTriggerStart(
					name.GetValue(),
					Comments
					);
				}
				catch (System.ArgumentNullException ex)
				{
					// Turns SqlEmit's null-argument error into the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
