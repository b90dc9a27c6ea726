namespace Miberia.Pg.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;


	
	///<summary>
	///A node class for the "CommentOnTransform" SQL-AST node.
	///</summary>
	/// <remarks>
	/// This class was code generated. 
	/// </remarks>
	public class PgCommentOnTransform : PgCompound, ISqlCommentType
	{
		#region Members
		
		public readonly SqlKeyword Transform;
		
		public readonly SqlKeyword For;
		
		public readonly SqlName TypeName;
		
		public readonly PgKeyword Language;
		
		public readonly SqlName LangName;
		#endregion


		public const string NodeName = "CommentOnTransform";

		#region Comment Properties

		public string GetCommentType()
		{
			// Yields the two keyword texts joined by one space. With keywords whose text is
			// TRANSFORM and FOR, the result is "TRANSFORM FOR", and the type name and language are
			// left out.
			return $"{this.Transform.Text} {this.For.Text}";
		}

		#endregion

		#region Constructors

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgCommentOnTransform(SqlKeyword transform, SqlKeyword @for, SqlName typeName, PgKeyword language, SqlName langName)
			: this(MemberValidation(transform, @for, typeName, language, langName) ? transform : default(AnsiSql.AST.SqlKeyword), @for, typeName, language, langName, 0)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword transform, SqlKeyword @for, SqlName typeName, PgKeyword language, SqlName langName)
		{
			// Only the first null member is reported, checked in declaration order: Transform,
			// For, TypeName, Language, LangName.
			var parameterName = transform is null ? nameof(Transform) 
				: @for is null ? nameof(For) 
				: typeName is null ? nameof(TypeName) 
				: language is null ? nameof(Language) 
				: langName is null ? nameof(LangName) 
				: null;
			if (!(parameterName is null))
				throw new System.ArgumentNullException(parameterName, "PgCommentOnTransform must not contain null members.");
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCommentOnTransform(SqlKeyword transform, SqlKeyword @for, SqlName typeName, PgKeyword language, SqlName langName, int __filler)
			: base(0)
		{
			this.Transform = transform;
			this.For = @for;
			this.TypeName = typeName;
			this.Language = language;
			this.LangName = langName;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgCommentOnTransform(SqlKeyword transform, SqlKeyword @for, SqlName typeName, PgKeyword language, SqlName langName, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(transform, @for, typeName, language, langName) ? transform : default(AnsiSql.AST.SqlKeyword), @for, typeName, language, langName)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCommentOnTransform(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword transform, SqlKeyword @for, SqlName typeName, PgKeyword language, SqlName langName)
			: base(ref locationInfo, false)
		{
			this.Transform = transform;
			this.For = @for;
			this.TypeName = typeName;
			this.Language = language;
			this.LangName = langName;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCommentOnTransform(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgCommentOnTransform(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgCommentOnTransform(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCommentOnTransform(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{ }
		#endregion

		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.CommentOnTransform; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// The slot indexes follow the member order and must match SlotCount, the serializer's
			// write order and the CreateObject read order.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Transform);
				case 1:
					return slot.Fill(this.For);
				case 2:
					return slot.Fill(this.TypeName);
				case 3:
					return slot.Fill(this.Language);
				case 4:
					return slot.Fill(this.LangName);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PgCommentOnTransform, PgCommentOnTransform.Builder> Factory
		{
			// The factory is created lazily with no lock, so two threads starting at once may each
			// build one. Either instance serves the same purpose.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		private static NodeFactory factory;

		#endregion

		#region Copy Methods and Replacement

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgCommentOnTransform Copy(SqlName typeName = null, SqlName langName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only TypeName and LangName can be replaced. The keywords are always reused from this
			// node, and a null argument keeps the current child.
			var copy = PgEmit.Instance.CreateCommentOnTransform(this.Transform, this.For, typeName ?? this.TypeName, this.Language, langName ?? this.LangName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Every child, keywords included, goes through the replacer, and the result is a new node
		/// made through PgEmit.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) => PgEmit.Instance.CreateCommentOnTransform(ctx.Apply(this.Transform), ctx.Apply(this.For), ctx.Apply(this.TypeName), ctx.Apply(this.Language), ctx.Apply(this.LangName));
		#endregion

		#region Factory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PgCommentOnTransform, PgCommentOnTransform.Builder>
		{
			protected override PgCommentOnTransform CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PgCommentOnTransform(ref location);
			protected override PgCommentOnTransform CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PgCommentOnTransform(text);
			public override PgCommentOnTransform.Builder CreateBuilder(PgCommentOnTransform node) => new PgCommentOnTransform.Builder(node);
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgCommentOnTransform>
		{
			/// <summary>
			/// This key is what the serializer is found by, so it must stay the same for already
			/// serialized data to read back.
			/// </summary>
			public override long Key => uniqueKey;
			protected override void WriteChildren(PgCommentOnTransform node, SerializerContext ctx)
			{
				ctx.Write(node.Transform);
				ctx.Write(node.For);
				ctx.Write(node.TypeName);
				ctx.Write(node.Language);
				ctx.Write(node.LangName);
			}
			/// <summary>
			/// The argument list is evaluated left to right, so the reads happen in the same order
			/// as WriteChildren. Changing the order on one side only would give the members the
			/// wrong values or fail the casts.
			/// </summary>
			protected override PgCommentOnTransform CreateObject(SerializerContext ctx) => new PgCommentOnTransform((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (PgKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
		}
		private const long uniqueKey = 639276723731593037L;
		#endregion
		#region Builder
		/// <summary>
		/// A builder class for the <see cref="PgCommentOnTransform">CommentOnTransform</see> SQL node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PgCommentOnTransform>
		{
			public Builder(PgCommentOnTransform origin = null)
				: base(origin)
			{
				// Only the two names are kept in the builder. The keyword members come again from
				// Origin when the node is built.
				if (origin != null)
				{
					this.typeName.Value = origin.TypeName;
					this.langName.Value = origin.LangName;
				}
			}
			
			public override int TypeId 
			{ 
				get { return PgConstants.CommentOnTransform; } 
			}

			
			//
			// TypeName property accessors.
			//

			/// <summary>
			/// Gets or sets the "TypeName" child. Returns the built node.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlName TypeName 
			{
				get 
				{
					return this.typeName.Value;
				}
				set 
				{
					// Null is rejected here, so an unset member can only come from never setting
					// it, not from setting it to null.
					this.typeName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TypeName value can't be null."), this);
				}
			}
			/// <summary>
			/// Gets the builder for "TypeName" child initialized with the 
			/// "TypeName" node. This method always returns the same 
			/// <see cref="Zenletia.Common.AST.CompoundBuilder"/> object, if the 
			/// "TypeName" child is not already a builder object.
			/// </summary>
			/// <remarks>
			/// This method assumes the concrete/actual type of the "TypeName" 
			/// child is <typeparamref name="TBuilder">TBuilder (as Builder)</typeparamref> and throws InvalidCastException if the assumption 
			/// is wrong. You can specify any concrete node (the builder must 
			/// be derived from "Builder") as a parameters, otherwise (i.e. 
			/// interface nodes), call this method with no parameters and use 
			/// SetBuilder method.
			/// </remarks>
			/// <typeparam name="TNode"><see cref="Miberia.AnsiSql.AST.SqlName">SqlName</see>; the node's type.</typeparam>
			/// <typeparam name="TBuilder">The node's builder type.</typeparam>
			/// <param name="factory">The factory object is used to create builder objects if child is null.</param>
			/// <returns>"TypeName" child as the specified builder.</returns>
			public TBuilder GetTypeNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.typeName);
			}

			/// <summary>
			/// Sets the "TypeName" child to the built node of the specified builder.
			/// </summary>
			/// <typeparam name="TNode"><see cref="Miberia.AnsiSql.AST.SqlName">SqlName</see>; the node's type.</typeparam>
			/// <param name="builder">The builder object to set.</param>
			public void SetTypeNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.typeName.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets the child slot as a proxy to which enables to build, get, 
			/// or set the node regardless of which node type is preferred.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<SqlName> GetTypeNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, b => ref b.typeName);
			}
			
			//
			// LangName property accessors.
			//

			/// <summary>
			/// Gets or sets the "LangName" child. Returns the built node.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlName LangName 
			{
				get 
				{
					return this.langName.Value;
				}
				set 
				{
					this.langName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LangName value can't be null."), this);
				}
			}
			/// <summary>
			/// Gets the builder for "LangName" child initialized with the 
			/// "LangName" node. This method always returns the same 
			/// <see cref="Zenletia.Common.AST.CompoundBuilder"/> object, if the 
			/// "LangName" child is not already a builder object.
			/// </summary>
			/// <remarks>
			/// This method assumes the concrete/actual type of the "LangName" 
			/// child is <typeparamref name="TBuilder">TBuilder (as Builder)</typeparamref> and throws InvalidCastException if the assumption 
			/// is wrong. You can specify any concrete node (the builder must 
			/// be derived from "Builder") as a parameters, otherwise (i.e. 
			/// interface nodes), call this method with no parameters and use 
			/// SetBuilder method.
			/// </remarks>
			/// <typeparam name="TNode"><see cref="Miberia.AnsiSql.AST.SqlName">SqlName</see>; the node's type.</typeparam>
			/// <typeparam name="TBuilder">The node's builder type.</typeparam>
			/// <param name="factory">The factory object is used to create builder objects if child is null.</param>
			/// <returns>"LangName" child as the specified builder.</returns>
			public TBuilder GetLangNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.langName);
			}

			/// <summary>
			/// Sets the "LangName" child to the built node of the specified builder.
			/// </summary>
			/// <typeparam name="TNode"><see cref="Miberia.AnsiSql.AST.SqlName">SqlName</see>; the node's type.</typeparam>
			/// <param name="builder">The builder object to set.</param>
			public void SetLangNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlName
			{
				this.langName.SetBuilder(builder, this);
			}
			/// <summary>
			/// Gets the child slot as a proxy to which enables to build, get, 
			/// or set the node regardless of which node type is preferred.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<SqlName> GetLangNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, b => ref b.langName);
			}
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName>
				typeName,
				langName;

			protected override PgCommentOnTransform BuildImpl()
			{
				// A builder made from an existing node copies that node and keeps its keywords and
				// its copy tracking token. A new builder instead goes through PgEmit.
				if (Origin != default(PgCommentOnTransform))
					return Origin.Copy(this.typeName.GetValue(), this.langName.GetValue(), CopyTrackerToken);
				try
				{
					// The ArgumentNullException for a member that was never set is turned into the
					// builder's missing member exception.
					return PgEmit.Instance.CommentOnTransform(this.typeName.GetValue(), this.langName.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
