using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Describes the option that applies the SECURED WITH attribute to a column defined in the typed table
	/// </summary>
	public class Db2ColumnOptionSecuredWith : Db2Compound, ISqlColumnDefinitionOption 
	{
		/// <summary>
		/// Identifies that the security label should be absent to a column
		/// </summary>
		public readonly Option<SqlKeyword> Column;

		/// <summary>
		/// Identifies the security attached to the column
		/// </summary>
		public readonly Db2SecuredWithSecurity Secured;

		/// <summary>
		/// Serialization key for this node type; it must stay stable and must differ from every
		/// other node's key.
		/// </summary>
		private const long uniqueKey = 639276723740092127L;

		/// <summary>
		/// Member validation method checks if not null members where provided.
		/// </summary>
		/// <param name="secured">The first parameter.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2SecuredWithSecurity secured)
		{
			// Only Secured is required; Column is an Option and may be empty.
			string paramName = secured == null? "Secured": null;
			if (paramName != null)
			{ 
				throw new ArgumentNullException(paramName, "Db2ColumnOptionSecuredWith must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Constructs a new <see cref="Db2ColumnOptionSecuredWith"/> with the specified arguments.
		/// </summary>
		/// <param name="column">Value to use as the <see cref="Column"/> member of the new node.</param>
		/// <param name="secured">Value to use as the <see cref="Secured"/> member of the new node.</param>
		/// <param name="__filler">Unused. Simply identifies the constructor variant.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2ColumnOptionSecuredWith(Option<SqlKeyword> column, Db2SecuredWithSecurity secured) : this(MemberValidation(secured) ? column : default, secured, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2ColumnOptionSecuredWith(Option<SqlKeyword> column, Db2SecuredWithSecurity secured, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(secured) ? column : default, secured) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2ColumnOptionSecuredWith(Option<SqlKeyword> column, Db2SecuredWithSecurity secured, int __filler)
			: base(0)
		{
			// No validation here; deserialization uses this constructor, so an empty Column and
			// any stored Secured pass through unchanged.
			this.Column = column;
			this.Secured = secured;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2ColumnOptionSecuredWith(ref LocationInfo locationInfo, Option<SqlKeyword> column, Db2SecuredWithSecurity secured)
			: base(ref locationInfo, false)
		{
			this.Column = column;
			this.Secured = secured;
		}
		/// <summary>
		/// Initializes a new instance of <see cref="Db2ColumnOptionSecuredWith"/>
		/// as an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2ColumnOptionSecuredWith(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		/// <summary>
		/// Constructs an error version of <see cref="Db2ColumnOptionSecuredWith"/>.
		/// </summary>
		/// <param name="text">Unparsed text that should be associated with this error.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2ColumnOptionSecuredWith(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2ColumnOptionSecuredWith(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2ColumnOptionSecuredWith(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Gets the node name for <see cref="Db2ColumnOptionSecuredWith"/>.
		/// </summary>
		public const string NodeName = "ColumnOptionSecuredWith";

		/// <summary>
		/// Gets the type for <see cref="Db2ColumnOptionSecuredWith"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.ColumnOptionSecuredWith; }
		}
		
		#region AST Accessors
		/// <summary>
		/// Slot order matches serialization order: Column first, then Secured.
		/// </summary>
		private const int index_Column = 0;
		private const int index_Secured = 1;
		/// <summary>
		/// Precondition: index=0
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Column fills the slot through the Option, so an empty Column is handled by the
				// Option rather than by slot.Fill.
				case index_Column: return Column.Fill(ref slot);
				case index_Secured: return slot.Fill(Secured);
			}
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
		public static Factory<Db2ColumnOptionSecuredWith, Builder> Factory
		{
			// Lazily created without locking; a race can only create interchangeable duplicate
			// factories.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2ColumnOptionSecuredWith, Builder> 
		{
			protected override Db2ColumnOptionSecuredWith CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ColumnOptionSecuredWith(ref location);
			}
		
			protected override Db2ColumnOptionSecuredWith CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ColumnOptionSecuredWith(text);
			}
		
			public override Builder CreateBuilder(Db2ColumnOptionSecuredWith node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Creates a copy of this <see cref="Db2ColumnOptionSecuredWith"/>. 
		/// </summary>
		/// <param name="column">A replacement for the <see cref="Column"/> member of the copy.</param>
		/// <param name="secured">A replacement for the <see cref="Secured"/> member of the copy.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2ColumnOptionSecuredWith Copy(bool? column = default, Db2SecuredWithSecurity secured = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For column, null keeps the current Column, true sets the COLUMN keyword and false
			// clears it. A null secured keeps the current Secured.
			var newCopy = Db2Emit.Instance.CreateColumnOptionSecuredWith(column.HasValue ? column.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Column : Option.Empty : Column, secured ?? Secured);
			TrackCopy(newCopy, trackerTokenSource);
			return newCopy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Both children, including an empty Column Option, go through the replacer, and the
			// node is rebuilt by the emitter.
			return Db2Emit.Instance.CreateColumnOptionSecuredWith(ctx.Apply(Column), ctx.Apply(Secured));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ColumnOptionSecuredWith>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(Db2ColumnOptionSecuredWith node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Column writes itself so that emptiness is preserved; Option<SqlKeyword>.Read in
				// CreateObject must read it back in the same position.
				node.Column.Serialize(ctx);
				ctx.Write(node.Secured);
			}
			protected override Db2ColumnOptionSecuredWith CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new Db2ColumnOptionSecuredWith(Option<SqlKeyword>.Read(ctx), (Db2SecuredWithSecurity)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Builder for the <see cref="Db2ColumnOptionSecuredWith"/> node type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ColumnOptionSecuredWith>
		{
			/// <summary>
			/// Three states: null means unset or absent, and true means the COLUMN keyword is
			/// present.
			/// </summary>
			private bool? column;
			private BaseBuilder.Member<Db2SecuredWithSecurity> secured;
			public Builder(Db2ColumnOptionSecuredWith origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// An origin with an empty Column yields null rather than false, so building a
					// copy keeps the origin's Column as it is.
					column = origin.Column.HasValue? origin.Column.HasValue : null;
					secured.Value = origin.Secured;
				}
			}

			/// <summary>
			/// Gets the type for <see cref="Db2ColumnOptionSecuredWith.Builder" />.
			/// </summary>
			public override int TypeId
			{
				get { return Db2Constants.ColumnOptionSecuredWith; }
			}
			
			
			public bool? Column
			{
				get { return column; }
				set
				{
					column = value;
					// The flag is a plain field, not a builder member, so the change has to be
					// recorded explicitly.
					SetModified();
				}
			}
			public Db2SecuredWithSecurity Secured
			{
				get { return secured.Value; }
				// Null is rejected immediately; to leave Secured unset, do not assign it.
				set { secured.SetValue(value ?? throw new ArgumentNullException("value", "Secured value can't be null."), this); }
			}
			public TBuilder GetSecuredBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2SecuredWithSecurity
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref secured);
			}

			public void SetSecuredBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2SecuredWithSecurity
			{
				secured.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Db2SecuredWithSecurity> GetSecuredSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.secured);
			}
			protected override Db2ColumnOptionSecuredWith BuildImpl()
			{
				if (Origin != null) 
				{
					// With an origin, a null column keeps the origin's Column, and only an
					// explicit false removes it.
					return Origin.Copy(column, secured.GetValue(), CopyTrackerToken);
				}
				try
				{
					// The emitter's argument order is secured first, then column, which differs
					// from the field order. A missing Secured becomes a missing-member error.
					return Db2Emit.Instance.ColumnOptionSecuredWith(secured.GetValue(), column, Comments);
				}
				catch(ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
