/*
 * Models a Geometry data type node whose only required child is the Geometry keyword, optionally
 * preceded by Public and Dot and followed by PgGeometryTypeParameters. New nodes come from PgEmit
 * or from the Builder, which either copies an origin node through Copy or builds a fresh one
 * through PgEmit.GeometryType. GetSlot, Replace and the Serializer all walk the four children in
 * the same order: Public, Dot, Geometry, Parameters.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;

	///	<summary>
	///	<c>GeometryType :== (Public)? (Dot)? ('Geometry') (GeometryTypeParameters)?</c>
	///	</summary>
	public class PgGeometryType : SqlDataType
	{
		 /// <summary>
		 /// Each constructor reads this field, so its static initializer, and with it
		 /// PgLanguageServices.InitToken, has run before any node exists.
		 /// </summary>
		 private static readonly Nil initToken = PgLanguageServices.InitToken;
		public readonly Option<SqlKeyword> Public;
		public readonly Option<SqlOperator> Dot;
		public readonly SqlKeyword Geometry;
		public readonly Option<PgGeometryTypeParameters> Parameters;

		/// <summary>
		/// Value and GetName are fixed, whatever Public, Dot, Parameters or the name format hold.
		/// </summary>
		public override SqlType Value { get { return SqlType.Geometry; } }
		public const string NodeName = "GeometryType";
		public override string GetName(NameFormat format) { return "Geometry"; }

		/// <summary>
		/// Only Geometry is null-checked, because the other members are Option values. The method
		/// returns true or throws, so it can run inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword geometry)
		{
			if (geometry == null) throw new ArgumentNullException("Geometry", "PgGeometryType must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		internal PgGeometryType(Option<SqlKeyword> @public, Option<SqlOperator> dot, SqlKeyword geometry, Option<PgGeometryTypeParameters> parameters) : this(MemberValidation(geometry) ? @public : default, dot, geometry, parameters, 0) { }

		[ExcludeFromCodeCoverage]
		internal PgGeometryType(Option<SqlKeyword> @public, Option<SqlOperator> dot, SqlKeyword geometry, Option<PgGeometryTypeParameters> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(geometry) ? @public : default, dot, geometry, parameters) { }

		/// <summary>
		/// Assigns members without any null check. The Serializer uses this overload, so
		/// deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgGeometryType(Option<SqlKeyword> @public, Option<SqlOperator> dot, SqlKeyword geometry, Option<PgGeometryTypeParameters> parameters, int __filler)
			: base(0)
		{
			_ = initToken;
			this.Public = @public;
			this.Dot = dot;
			this.Geometry = geometry;
			this.Parameters = parameters;
		}
		[ExcludeFromCodeCoverage]
		protected PgGeometryType(ref LocationInfo locationInfo, Option<SqlKeyword> @public, Option<SqlOperator> dot, SqlKeyword geometry, Option<PgGeometryTypeParameters> parameters)
			: base(ref locationInfo, false)
		{
			_ = initToken;
			this.Public = @public;
			this.Dot = dot;
			this.Geometry = geometry;
			this.Parameters = parameters;
		}
		/// <summary>
		/// Error-node constructors assign no members, so Geometry stays null on such nodes;
		/// NodeFactory uses the LocationInfo and text overloads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgGeometryType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = initToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal PgGeometryType(Sequence<PlainAtom> text) : base(text) { _ = initToken; }
		[ExcludeFromCodeCoverage]
		protected internal PgGeometryType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = initToken; }
		[ExcludeFromCodeCoverage]
		protected PgGeometryType(PlainAtom node)
			: base(node)
		{
			_ = initToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.GeometryType; } }
		/// <summary>
		/// Indices 0 to 3 follow the grammar order and must agree with SlotCount; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return this.Public.Fill(ref slot);
				case 1: return this.Dot.Fill(ref slot);
				case 2: return slot.Fill(this.Geometry);
				case 3: return this.Parameters.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory? factory = null;
		[ExcludeFromCodeCoverage]
		public static Factory<PgGeometryType, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// Each bool? works the same way: true inserts a new Public keyword or Dot operator, false
		/// removes it, and null keeps this node's value. For example, Copy(dot: false) on a node
		/// with Dot yields one without Dot but with the same Public, Geometry and Parameters.
		/// Geometry is always reused. A null parameters keeps the current Option, while an empty
		/// Option clears it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgGeometryType Copy(bool? @public = null, bool? dot = null, Option<PgGeometryTypeParameters>? parameters = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			var copy = PgEmit.Instance.CreateGeometryType(
				@public: @public == true ? (SqlKeyword)AnsiSql.AST.Keyword.Public : @public == false ? Option.Empty : this.Public,
				dot: dot == true ? (SqlOperator)AnsiSql.AST.Operator.Dot : dot == false ? Option.Empty : this.Dot,
				geometry: this.Geometry,
				parameters: parameters ?? this.Parameters);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Rebuilds through PgEmit with every child passed through ctx.Apply.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateGeometryType
			(
				@public: ctx.Apply(this.Public),
				dot: ctx.Apply(this.Dot),
				geometry: ctx.Apply(this.Geometry),
				parameters: ctx.Apply(this.Parameters)
			);
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PgGeometryType, Builder>
		{
			protected override PgGeometryType CreateErrorNode(ref LocationInfo location)
			{
				return new PgGeometryType(ref location);
			}

			protected override PgGeometryType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgGeometryType(text);
			}

			public override PgGeometryType.Builder CreateBuilder(PgGeometryType node)
			{
				return new PgGeometryType.Builder(node);
			}
		}

		/// <summary>
		/// WriteChildren and CreateObject must handle the children in the same order, with the
		/// optional ones going through Option Serialize and Read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgGeometryType>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PgGeometryType node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.Public.Serialize(ctx);
				node.Dot.Serialize(ctx);
				ctx.Write(node.Geometry);
				node.Parameters.Serialize(ctx);
			}

			protected override PgGeometryType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new PgGeometryType(
					@public: Option<SqlKeyword>.Read(ctx),
					dot: Option<SqlOperator>.Read(ctx),
					geometry: (SqlKeyword)ctx.Read(),
					parameters: Option<PgGeometryTypeParameters>.Read(ctx),
					__filler: default
				);
			}
		}

		const long uniqueKey = 639276723732235059L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgGeometryType>
		{
			/// <summary>
			/// Public and Dot are held only as presence flags. Null means unset, which Copy treats
			/// as keeping the origin's member.
			/// </summary>
			bool? @public;
			bool? dot;
			Member<PgGeometryTypeParameters> parameters;

			/// <summary>
			/// A flag becomes true only when the origin has that member and otherwise stays null;
			/// Parameters is copied when present.
			/// </summary>
			public Builder(PgGeometryType? origin = default) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Public.HasValue) @public = origin.Public.HasValue;
					if (origin.Dot.HasValue) dot = origin.Dot.HasValue;
					if (origin.Parameters.HasValue) this.parameters.Value = origin.Parameters.Value;
				}
			}

			public override int TypeId { get { return PgConstants.GeometryType; } }

			public bool? Public { get { return @public; } set { @public = value; SetModified(); } }

			public bool? Dot { get { return dot; } set { dot = value; SetModified(); } }
			public PgGeometryTypeParameters? Parameters { get { return this.parameters.Value; } set { this.parameters.SetValue(value, this); } }
			public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgGeometryTypeParameters where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.parameters); }
			public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgGeometryTypeParameters { this.parameters.SetBuilder(builder, this); }
			public MemberProxy<PgGeometryTypeParameters?> GetParametersSlot() { return CreateMemberProxy(this, static b => ref b.parameters); }

			/// <summary>
			/// With an origin, the build is a Copy in which a nested Parameters builder wins over a
			/// stored value. Without one, PgEmit.GeometryType builds the node with the collected
			/// Comments, and an ArgumentNullException is rethrown as the builder's missing-member
			/// exception.
			/// </summary>
			protected override PgGeometryType BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy
					(
						@public: @public,
						dot: dot,
						parameters: this.parameters.Builder?.Build() ?? this.parameters.Value,
						trackerTokenSource: this.CopyTrackerToken
					);
				}
				try
				{
					return PgEmit.Instance.GeometryType
					(
						@public,
						dot,
						this.parameters.Builder?.Build() ?? this.parameters.Value,
						comments: this.Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
