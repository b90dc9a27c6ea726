/*
 * Models the parenthesised parameter list of a geometry type: a PgGeometryTypeKeyword and a signed
 * numeric Srid between Lpar, Comma and Rpar punctuators, all five required. Nodes come from PgEmit
 * or the Builder. A Builder over an existing node yields a Copy that can change only Type and Srid
 * and keeps the punctuators. GetSlot, Replace and the Serializer all handle the children in the
 * order Lpar, Type, Comma, Srid, Rpar.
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
	///	<c>GeometryTypeParameters :== '(' GeometryTypeKeyword ',' <see cref="SqlSignedNumericLiteral"/> ')'</c>
	///	</summary>
	public class PgGeometryTypeParameters : SqlCompound
	{
		 /// <summary>
		 /// Each constructor reads this field, so its static initializer, and with it
		 /// PgLanguageServices.InitToken, has run before any node exists.
		 /// </summary>
		 private static readonly Nil initToken = PgLanguageServices.InitToken;
		public readonly SqlPunctuator Lpar;
		public readonly PgGeometryTypeKeyword Type;
		public readonly SqlPunctuator Comma;
		public readonly SqlSignedNumericLiteral Srid;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "GeometryTypeParameters";
		/// <summary>
		/// Checks in the order Lpar, Type, Comma, Srid, Rpar, so the exception names the first null
		/// member found. The method returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator lpar, PgGeometryTypeKeyword type, SqlPunctuator comma, SqlSignedNumericLiteral srid, SqlPunctuator rpar)
		{
			if (lpar == null) throw new ArgumentNullException("Lpar", "PgGeometryTypeParameters must not contain null members.");
			if (type == null) throw new ArgumentNullException("Type", "PgGeometryTypeParameters must not contain null members.");
			if (comma == null) throw new ArgumentNullException("Comma", "PgGeometryTypeParameters must not contain null members.");
			if (srid == null) throw new ArgumentNullException("Srid", "PgGeometryTypeParameters must not contain null members.");
			if (rpar == null) throw new ArgumentNullException("Rpar", "PgGeometryTypeParameters must not contain null members.");
			return true;
		}
		/// <summary>
		/// Assigns without null checks; the validating overload below and the Serializer both reach
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgGeometryTypeParameters(SqlPunctuator lpar, PgGeometryTypeKeyword type, SqlPunctuator comma, SqlSignedNumericLiteral srid, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			_ = initToken;
			this.Lpar = lpar;
			this.Type = type;
			this.Comma = comma;
			this.Srid = srid;
			this.Rpar = rpar;
		}
		/// <summary>
		/// Validation runs before chaining. The true result passes lpar through, and the null
		/// branch is never taken because a failed check throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgGeometryTypeParameters(SqlPunctuator lpar, PgGeometryTypeKeyword type, SqlPunctuator comma, SqlSignedNumericLiteral srid, SqlPunctuator rpar)
			: this
			(
				lpar: MemberValidation(lpar, type, comma, srid, rpar) ? lpar : null,
				type: type,
				comma: comma,
				srid: srid,
				rpar: rpar,
				__filler: 0
			)
		{
		}
		/// <summary>
		/// Runs the same checks, then records locationInfo and passes false so the node is not an
		/// error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgGeometryTypeParameters(SqlPunctuator lpar, PgGeometryTypeKeyword type, SqlPunctuator comma, SqlSignedNumericLiteral srid, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, type, comma, srid, rpar) ? lpar : null, type, comma, srid, rpar)
		{
		}
		[ExcludeFromCodeCoverage]
		protected PgGeometryTypeParameters(ref LocationInfo locationInfo, SqlPunctuator lpar, PgGeometryTypeKeyword type, SqlPunctuator comma, SqlSignedNumericLiteral srid, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			_ = initToken;
			this.Lpar = lpar;
			this.Type = type;
			this.Comma = comma;
			this.Srid = srid;
			this.Rpar = rpar;
		}
		/// <summary>
		/// Error-node constructors assign no members, so all five stay null; NodeFactory uses the
		/// LocationInfo and text overloads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgGeometryTypeParameters(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = initToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal PgGeometryTypeParameters(Sequence<PlainAtom> text) : base(text) { _ = initToken; }
		[ExcludeFromCodeCoverage]
		protected internal PgGeometryTypeParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = initToken; }
		[ExcludeFromCodeCoverage]
		protected PgGeometryTypeParameters(PlainAtom node)
			: base(node)
		{
			_ = initToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.GeometryTypeParameters; } }
		/// <summary>
		/// Indices 0 to 4 match SlotCount 5 and the grammar order. Every slot is filled directly
		/// because no child is optional, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Lpar);
				case 1: return slot.Fill(this.Type);
				case 2: return slot.Fill(this.Comma);
				case 3: return slot.Fill(this.Srid);
				case 4: return slot.Fill(this.Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory? factory = null;
		[ExcludeFromCodeCoverage]
		public static Factory<PgGeometryTypeParameters, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// Only Type and Srid can change, and a null argument keeps the current one. For example,
		/// Copy(srid: x) keeps this Type and all three punctuators and replaces only Srid. The copy
		/// is built through PgEmit and then handed to TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgGeometryTypeParameters Copy(PgGeometryTypeKeyword? type = null, SqlSignedNumericLiteral? srid = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			var copy = PgEmit.Instance.CreateGeometryTypeParameters(
				lpar: this.Lpar,
				type: type == null ? this.Type : type,
				comma: this.Comma,
				srid: srid ?? this.Srid,
				rpar: this.Rpar);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Rebuilds through PgEmit with each of the five children passed through ctx.Apply in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateGeometryTypeParameters
			(
				lpar: ctx.Apply(this.Lpar),
				type: ctx.Apply(this.Type),
				comma: ctx.Apply(this.Comma),
				srid: ctx.Apply(this.Srid),
				rpar: ctx.Apply(this.Rpar)
			);
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PgGeometryTypeParameters, PgGeometryTypeParameters.Builder>
		{
			protected override PgGeometryTypeParameters CreateErrorNode(ref LocationInfo location)
			{
				return new PgGeometryTypeParameters(ref location);
			}

			protected override PgGeometryTypeParameters CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgGeometryTypeParameters(text);
			}

			public override PgGeometryTypeParameters.Builder CreateBuilder(PgGeometryTypeParameters node)
			{
				return new PgGeometryTypeParameters.Builder(node);
			}
		}

		/// <summary>
		/// WriteChildren and CreateObject must use the same five-child order. CreateObject goes
		/// through the unchecked constructor, so a read node is not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgGeometryTypeParameters>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PgGeometryTypeParameters node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.Type);
				ctx.Write(node.Comma);
				ctx.Write(node.Srid);
				ctx.Write(node.Rpar);
			}

			protected override PgGeometryTypeParameters CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new PgGeometryTypeParameters(
					lpar: (SqlPunctuator)ctx.Read(),
					type: (PgGeometryTypeKeyword)ctx.Read(),
					comma: (SqlPunctuator)ctx.Read(),
					srid: (SqlSignedNumericLiteral)ctx.Read(),
					rpar: (SqlPunctuator)ctx.Read(),
					__filler: default
				);
			}
		}

		const long uniqueKey = 639276723732237496L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgGeometryTypeParameters>
		{
			/// <summary>
			/// The builder holds no punctuators: with an origin they come from it through Copy, and
			/// otherwise PgEmit.GeometryTypeParameters receives only Type and Srid.
			/// </summary>
			PgGeometryTypeKeyword? type;
			Member<SqlSignedNumericLiteral> srid;

			/// <summary>
			/// Both members are taken from the origin, so an unmodified builder hands them back to
			/// Copy unchanged.
			/// </summary>
			public Builder(PgGeometryTypeParameters? origin = default) : base(origin)
			{
				if (origin != null)
				{
					this.type = origin.Type;
					this.srid.Value = origin.Srid;
				}
			}

			public override int TypeId { get { return PgConstants.GeometryTypeParameters; } }

			/// <summary>
			/// Null is rejected only when there is no origin. With an origin, a null Type reaches
			/// Copy, which then keeps the origin's Type.
			/// </summary>
			public PgGeometryTypeKeyword Type { get { return this.type!; } set { if (Origin == null && value == null) throw new ArgumentNullException("value", "Type value can't be null."); this.type = value; SetModified(); } }

			/// <summary>
			/// Null is rejected whether or not there is an origin.
			/// </summary>
			public SqlSignedNumericLiteral Srid { get { return this.srid.Value!; } set { this.srid.SetValue(value ?? throw new ArgumentNullException("value", "Srid value can't be null."), this); } }
			public TBuilder GetSridBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSignedNumericLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref this.srid); }
			public void SetSridBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSignedNumericLiteral { this.srid.SetBuilder(builder, this); }
			public MemberProxy<SqlSignedNumericLiteral> GetSridSlot() { return CreateMemberProxy(this, static b => ref b.srid); }

			/// <summary>
			/// With an origin, the build is a Copy carrying Type and the Srid member's current
			/// value. Without one, PgEmit.GeometryTypeParameters builds the node with the collected
			/// Comments, and an ArgumentNullException, such as one from a Type that was never set,
			/// is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override PgGeometryTypeParameters BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy
					(
						type: type,
						srid: this.srid.GetValue(),
						trackerTokenSource: this.CopyTrackerToken
					);
				}
				try
				{
					return PgEmit.Instance.GeometryTypeParameters
					(
						type!,
						this.srid.GetValue()!,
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
