using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Describes the option that applies the SCOPE attribute to an column defined in the typed table
	/// </summary>
	public class Db2ColumnOptionScope : Db2Compound, ISqlColumnDefinitionOption 
	{
		/// <summary>
		/// Represents the <code>SCOPE</code> keyword denoting scope
		/// </summary>
		public readonly SqlKeyword Scope;

		/// <summary>
		/// Identifies the full column name to be set in scope
		/// </summary>
		public readonly SqlName Name;

		/// <summary>
		/// Identifies this node type in serialized streams; the serializer reports it as its key,
		/// so changing it breaks reading data written with the old value.
		/// </summary>
		private const long uniqueKey = 639276723740090162L;

		/// <summary>
		/// Constructs a new <see cref="Db2ColumnOptionScope"/> using the specified member values.
		/// <param name="scope">The value to use for member <see cref="Scope"/>.</param>
		/// <param name="name">The value to use for member <see cref="Name"/>.</param>
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2ColumnOptionScope(SqlKeyword scope, SqlName name)
			:this(MemberValidation(scope, name) ? scope : null, name, 0)
		{
		}

		/// <summary>
		/// Member validation method checks if not null members where provided.
		/// </summary>
		/// <param name="scope">The first parameter.</param>
		/// <param name="name">The second parameter.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword scope, SqlName name)
		{
			// Scope is checked before Name, so when both are null the exception names Scope.
			string paramName = scope == null? "Scope": name == null? "Name": null;
			if (paramName != null)
			{ 
				throw new ArgumentNullException(paramName, "Db2ColumnOptionScope must not contain null members.");
			}
			// Always true when it returns; callers use it inside a conditional expression so
			// validation runs before the chained constructor call.
			return true;
		}

		/// <summary>
		/// Constructs a new <see cref="Db2ColumnOptionScope"/> with the specified arguments.
		/// </summary>
		/// <param name="scope">Value to use as the <see cref="Scope"/> member of the new node.</param>
		/// <param name="name">Value to use as the <see cref="Name"/> member of the new node.</param>
		/// <param name="__filler">Unused. Simply identifies the constructor variant.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2ColumnOptionScope(SqlKeyword scope, SqlName name, int __filler)
			: base(0)
		{
			// This constructor does no null checks; the serializer uses it to rebuild nodes from
			// stored children.
			this.Scope = scope;
			this.Name = name;
		}
		/// <summary>
		/// Constructs a new <see cref="Db2ColumnOptionScope"/> using the specified member values and location info.
		/// <param name="scope">The value to use for member <see cref="Scope"/>.</param>
		/// <param name="name">The value to use for member <see cref="Name"/>.</param>
		/// <param name="locationInfo">The location info.</param>
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2ColumnOptionScope(SqlKeyword scope, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(scope, name) ? scope : null, name)
		{
			
		}
		/// <summary>
		/// Constructs a new <see cref="Db2ColumnOptionScope"/> with the specified arguments.
		/// </summary>
		/// <param name="locationInfo">The <see cref="LocationInfo"/> to use, may not be <c>null</c>.</param>
		/// <param name="scope">Value to use as the <see cref="Scope"/> member of the new node.</param>
		/// <param name="name">Value to use as the <see cref="Name"/> member of the new node.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2ColumnOptionScope(ref LocationInfo locationInfo, SqlKeyword scope, SqlName name)
			: base(ref locationInfo, false)
		{
			this.Scope = scope;
			this.Name = name;
		}
		/// <summary>
		/// Initializes a new instance of <see cref="Db2ColumnOptionScope"/>
		/// as an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2ColumnOptionScope(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Constructs an error version of <see cref="Db2ColumnOptionScope"/>.
		/// </summary>
		/// <param name="text">Unparsed text that should be associated with this error.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2ColumnOptionScope(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2ColumnOptionScope(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2ColumnOptionScope(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Gets the node name for <see cref="Db2ColumnOptionScope"/>.
		/// </summary>
		public const string NodeName = "ColumnOptionScope";

		/// <summary>
		/// Gets the type for <see cref="Db2ColumnOptionScope"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.ColumnOptionScope; }
		}
		
		#region AST Accessors
		/// <summary>
		/// Slot indices follow the order in which the serializer writes children; SlotCount must
		/// match the number of cases.
		/// </summary>
		private const int index_Scope = 0;
		private const int index_Name = 1;
		/// <summary>
		/// Precondition: index=0
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case index_Scope: return slot.Fill(Scope);
				case index_Name: return slot.Fill(Name);
			}
			// Any index other than 0 or 1 is rejected, even though the summary above mentions only
			// index 0.
			throw new ArgumentException("Index out of bounds");
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		#endregion

		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2ColumnOptionScope, Builder> Factory
		{
			// Lazily created without locking; two threads may each create a factory, but the
			// factories are interchangeable.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ColumnOptionScope, Builder> 
		{
			protected override Db2ColumnOptionScope CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ColumnOptionScope(ref location);
			}
		
			protected override Db2ColumnOptionScope CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ColumnOptionScope(text);
			}
		
			public override Builder CreateBuilder(Db2ColumnOptionScope node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Creates a copy of this <see cref="Db2ColumnOptionScope"/>. 
		/// </summary>
		/// <param name="name">A replacement for the <see cref="Name"/> member of the copy.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2ColumnOptionScope Copy(SqlName name = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Scope is always carried over unchanged; only Name can be replaced, and a null
			// argument keeps the current Name.
			var newCopy = Db2Emit.Instance.CreateColumnOptionScope(Scope, name ?? Name);
			TrackCopy(newCopy, trackerTokenSource);
			return newCopy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rebuilding goes through the emitter rather than a constructor, so the rewritten node
			// gets the same handling as a freshly created one.
			return Db2Emit.Instance.CreateColumnOptionScope(ctx.Apply(Scope), ctx.Apply(Name));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ColumnOptionScope>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(Db2ColumnOptionScope node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject: Scope first, then
				// Name.
				ctx.Write(node.Scope);
				ctx.Write(node.Name);
			}
			protected override Db2ColumnOptionScope CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the unchecked constructor, so null children read from the stream are not
				// rejected here.
				return new Db2ColumnOptionScope((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Builder for the <see cref="Db2ColumnOptionScope"/> node type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ColumnOptionScope>
		{
			/// <summary>
			/// Only Name is editable; Scope has no builder member and is always taken from the
			/// origin or supplied by the emitter.
			/// </summary>
			private BaseBuilder.Member<SqlName> name;
			public Builder(Db2ColumnOptionScope origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
				}
			}

			/// <summary>
			/// Gets the type for <see cref="Db2ColumnOptionScope.Builder" />.
			/// </summary>
			public override int TypeId
			{
				get { return Db2Constants.ColumnOptionScope; }
			}
			
				
			public SqlName Name
			{
				get { return name.Value; }
				// Null is rejected at assignment time, so an explicitly cleared Name fails here
				// rather than at build time.
				set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.name);
			}
			protected override Db2ColumnOptionScope BuildImpl()
			{
				if (Origin != null) 
				{
					// With an origin, building copies it and keeps its Scope keyword, replacing
					// only Name.
					return Origin.Copy(name.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin the emitter supplies the node; if Name was never set, the
					// resulting null-argument error is turned into a missing-member error.
					return Db2Emit.Instance.ColumnOptionScope(name.GetValue(), Comments);
				}
				catch(ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
