/*
 * Models a row format clause with three children: the Serde keyword, a literal SerdeName, and an
 * optional WithSerdeProperties child held in an Option. The validating constructors null-check
 * only the two mandatory members, so a node without properties is always accepted. The
 * serializer's read path and the error-node constructors skip even that check. Children are read
 * through GetSlot and rebuilt through Copy and Replace via RSEmit. The nested Builder can hold
 * either a finished node or a nested builder for both SerdeName and WithSerdeProperties.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.RS.Sql.Ast
{
	// RSRowFormatSerde: RSCompound
	//	(0) (Mandatory) Serde: RSKeyword
	//	(1) (Mandatory) SerdeName: SqlLiteralExpr
	//	(2) (Optional) WithSerdeProperties: RSWithSerdeProperties
	public class RSRowFormatSerde
	: RSRowFormatOption
	{
		public new const string NodeName = "RowFormatSerde";

		private static NodeFactory factory;
		/// <summary>
		/// Used only as the Key of the nested Serializer.
		/// </summary>
		private const long uniqueKey = 639276723832821625;

		public readonly RSKeyword Serde;
		public readonly Miberia.AnsiSql.AST.SqlLiteralExpr SerdeName;
		/// <summary>
		/// Option is a value type here, since Copy takes it as Option&lt;...&gt;? and reads
		/// HasValue. This field is therefore never null, and a missing child is an Option whose
		/// HasValue is false.
		/// </summary>
		public readonly Option<Miberia.RS.Sql.Ast.RSWithSerdeProperties> WithSerdeProperties;

		/// <summary>
		/// Validates only Serde and SerdeName in the initializer, before any field is set;
		/// MemberValidation returns true when it returns, so serde always passes through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSRowFormatSerde(RSKeyword serde, Miberia.AnsiSql.AST.SqlLiteralExpr serdeName, Option<RSWithSerdeProperties> withSerdeProperties)
			: this(MemberValidation(serde, serdeName) ? serde : null, serdeName, withSerdeProperties, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(RSKeyword serde, Miberia.AnsiSql.AST.SqlLiteralExpr serdeName)
		{
			// Checks in slot order; if both members are null, the exception names Serde.
			string missingMember = serde is null ? "Serde"
				: serdeName is null ? "SerdeName"
				: null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "RSRowFormatSerde must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int is never read and only separates this unvalidated signature from the internal
		/// validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSRowFormatSerde(RSKeyword serde, Miberia.AnsiSql.AST.SqlLiteralExpr serdeName, Option<RSWithSerdeProperties> withSerdeProperties, int __filler) : base(0)
		{
			Serde = serde;
			SerdeName = serdeName;
			WithSerdeProperties = withSerdeProperties;
		}

		[ExcludeFromCodeCoverage]
		internal RSRowFormatSerde(RSKeyword serde, Miberia.AnsiSql.AST.SqlLiteralExpr serdeName, Option<RSWithSerdeProperties> withSerdeProperties, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(serde, serdeName) ? serde : null, serdeName, withSerdeProperties)
		{
		}

		[ExcludeFromCodeCoverage]
		protected RSRowFormatSerde(ref LocationInfo locationInfo, RSKeyword serde, Miberia.AnsiSql.AST.SqlLiteralExpr serdeName, Option<RSWithSerdeProperties> withSerdeProperties) : base(ref locationInfo, false)
		{
			Serde = serde;
			SerdeName = serdeName;
			WithSerdeProperties = withSerdeProperties;
		}

		[ExcludeFromCodeCoverage]
		protected RSRowFormatSerde(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal RSRowFormatSerde(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal RSRowFormatSerde(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected RSRowFormatSerde(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => RSConstants.RowFormatSerde;

		/// <summary>
		/// Slot 2 delegates to the Option's own Fill, which receives the slot whether or not a
		/// value is present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Serde);
				case 1:
					return slot.Fill((ICompound)SerdeName);
				case 2:
					return WithSerdeProperties.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<RSRowFormatSerde, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null serdeName keeps the current value, and Serde is always reused. For
		/// withSerdeProperties, leaving the argument null keeps the current Option. Any supplied
		/// Option replaces it, including one without a value, which drops the properties.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSRowFormatSerde Copy(Miberia.AnsiSql.AST.SqlLiteralExpr serdeName = null, Option<RSWithSerdeProperties>? withSerdeProperties = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			RSRowFormatSerde copy = RSEmit.Instance.CreateRowFormatSerde(Serde, serdeName ?? SerdeName, withSerdeProperties.HasValue ? withSerdeProperties.Value : WithSerdeProperties);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return RSEmit.Instance.CreateRowFormatSerde(ctx.Apply<RSKeyword>(Serde), ctx.Apply<Miberia.AnsiSql.AST.SqlLiteralExpr>(SerdeName), ctx.Apply<RSWithSerdeProperties>(WithSerdeProperties));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSRowFormatSerde, Builder>
		{
			protected override RSRowFormatSerde CreateErrorNode(ref LocationInfo location)
			{
				return new RSRowFormatSerde(ref location);
			}

			protected override RSRowFormatSerde CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSRowFormatSerde(text);
			}

			public override Builder CreateBuilder(RSRowFormatSerde node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<RSRowFormatSerde>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Serde and SerdeName are written first and the Option serializes itself last.
			/// CreateObject reads them back in that order, using Option.Read at the same position.
			/// </summary>
			protected override void WriteChildren(RSRowFormatSerde node, SerializerContext ctx)
			{
				ctx.Write<RSKeyword>(node.Serde);
				ctx.Write<Miberia.AnsiSql.AST.SqlLiteralExpr>(node.SerdeName);
				node.WithSerdeProperties.Serialize(ctx);
			}

			protected override RSRowFormatSerde CreateObject(SerializerContext ctx)
			{
				return new RSRowFormatSerde((RSKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(), Option<RSWithSerdeProperties>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSRowFormatSerde>
		{
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> serdeName;
			private BaseBuilder.Member<RSWithSerdeProperties> withSerdeProperties;

			/// <summary>
			/// The properties value is copied only when the origin has one; otherwise the member
			/// stays unset.
			/// </summary>
			public Builder(RSRowFormatSerde origin = null) : base(origin)
			{
				if (origin is not null)
				{
					serdeName.Value = origin.SerdeName;
					if (origin.WithSerdeProperties.HasValue)
					{
						withSerdeProperties.Value = origin.WithSerdeProperties.Value;
					}
				}
			}

			public override int TypeId => RSConstants.RowFormatSerde;

			public Miberia.AnsiSql.AST.SqlLiteralExpr SerdeName
			{
				get { return serdeName.Value; }
				// Null is refused because SerdeName is mandatory.
				set { serdeName.SetValue(value ?? throw new ArgumentNullException("value", "SerdeName value can't be null."), this); }
			}

			public TBuilder GetSerdeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, TNode, TBuilder>(factory, ref serdeName);
			}

			public void SetSerdeNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
			{
				serdeName.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr>)builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetSerdeNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(this, builder => ref builder.serdeName);
			}

			public RSWithSerdeProperties WithSerdeProperties
			{
				get { return withSerdeProperties.Value; }
				// Null is accepted here because the properties child is optional.
				set { withSerdeProperties.SetValue(value, this); }
			}

			public TBuilder GetWithSerdePropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : RSWithSerdeProperties
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<RSWithSerdeProperties, TNode, TBuilder>(factory, ref withSerdeProperties);
			}

			/// <summary>
			/// Shortcut that gets the properties builder through RSWithSerdeProperties.Factory.
			/// </summary>
			public RSWithSerdeProperties.Builder GetWithSerdePropertiesBuilder()
			{
				return GetWithSerdePropertiesBuilder<RSWithSerdeProperties, RSWithSerdeProperties.Builder>(RSWithSerdeProperties.Factory);
			}

			public void SetWithSerdePropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : RSWithSerdeProperties
			{
				withSerdeProperties.SetBuilder((IAstBuilder<RSWithSerdeProperties>)builder, this);
			}

			public MemberProxy<RSWithSerdeProperties> GetWithSerdePropertiesSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, RSWithSerdeProperties>(this, builder => ref builder.withSerdeProperties);
			}

			/// <summary>
			/// For the properties child, a nested builder that builds a non-null node wins over the
			/// stored value. With an origin, that result is wrapped by Option.New and always passed
			/// to Copy, so Copy uses the builder's properties instead of the origin's; this is why
			/// the constructor seeds them from the origin. Without an origin, a fresh node is
			/// created from SerdeName, the properties and Comments, and any ArgumentNullException
			/// is rethrown through GetMissingMemberException.
			/// </summary>
			protected override RSRowFormatSerde BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(serdeName.GetValue(), Option.New<RSWithSerdeProperties>(((IBuilder<RSWithSerdeProperties>)withSerdeProperties.Builder)?.Build() ?? withSerdeProperties.Value), CopyTrackerToken);
				}
				try
				{
					return RSEmit.Instance.RowFormatSerde(serdeName.GetValue(), ((IBuilder<RSWithSerdeProperties>)withSerdeProperties.Builder)?.Build() ?? withSerdeProperties.Value, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
