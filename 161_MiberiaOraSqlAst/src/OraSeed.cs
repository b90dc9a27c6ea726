/*
 * Immutable syntax-tree node for a seed clause: a keyword, a left parenthesis, a value expression
 * and a right parenthesis, exposed as four slots in source order. It follows the same pattern as
 * the cell assignment node: validating internal constructors, an unchecked overload used by
 * deserialization, a MEF-exported serializer, a lazily created factory and a builder. Only the
 * seed value can be changed through Copy or the Builder. Copy reuses the keyword and parentheses
 * of the existing node.
 */
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System;
	using System.Diagnostics.CodeAnalysis;
	public class OraSeed : OraCompound
	{
		public readonly OraKeyword Seed;
		public readonly SqlPunctuator Lpar;
		public readonly SqlExpr SeedValue;
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// Validates before chaining to the unchecked constructor, so a null child throws
		/// ArgumentNullException before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSeed(OraKeyword seed, SqlPunctuator lpar, SqlExpr seedValue, SqlPunctuator rpar)
			: this(MemberValidation(seed, lpar, seedValue, rpar) ? seed : default, lpar, seedValue, rpar, default)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword seed, SqlPunctuator lpar, SqlExpr seedValue, SqlPunctuator rpar)
		{
			// Reports only the first null child. A null seed keyword is named through NodeName,
			// which holds "Seed".
			string member = default;
			if (seed is null)
				member = NodeName;
			else if (lpar is null)
				member = "Lpar";
			else if (seedValue is null)
				member = "SeedValue";
			else if (rpar is null)
				member = "Rpar";
			if (!(member is null))
				throw new ArgumentNullException(member, "OraSeed must not contain null members.");
			return true;
		}
		/// <summary>
		/// Unchecked store, called by Serializer.CreateObject with 0 as the unused int.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSeed(OraKeyword seed, SqlPunctuator lpar, SqlExpr seedValue, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.Seed = seed;
			this.Lpar = lpar;
			this.SeedValue = seedValue;
			this.Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		internal OraSeed(OraKeyword seed, SqlPunctuator lpar, SqlExpr seedValue, SqlPunctuator rpar, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(seed, lpar, seedValue, rpar) ? seed : default, lpar, seedValue, rpar)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraSeed(ref LocationInfo locationInfo, OraKeyword seed, SqlPunctuator lpar, SqlExpr seedValue, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Seed = seed;
			this.Lpar = lpar;
			this.SeedValue = seedValue;
			this.Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		protected OraSeed(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraSeed(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error node at a location, with every child left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSeed(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraSeed(PlainAtom node)
			: base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.Seed;
			}
		}
		/// <summary>
		/// Indexes 0 to 3 return the keyword, the parentheses and the value in source order. Any
		/// other index throws, which matches a SlotCount of 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Seed);
				case 1:
					return slot.Fill(this.Lpar);
				case 2:
					return slot.Fill(this.SeedValue);
				case 3:
					return slot.Fill(this.Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}
		public const string NodeName = "Seed";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723780649617L;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSeed, Builder>
		{
			protected override OraSeed CreateErrorNode(ref LocationInfo location)
			{
				return new OraSeed(ref location);
			}
			protected override OraSeed CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSeed(text);
			}
			public override Builder CreateBuilder(OraSeed node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Created on first access, then the same instance is reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraSeed, Builder> Factory
		{
			get
			{
				return factory ??= new NodeFactory();
			}
		}

		/// <summary>
		/// A null seedValue keeps the current value, and the keyword and parentheses are always
		/// reused. The copy is registered with TrackCopy against the optional tracker source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraSeed Copy(
			SqlExpr seedValue = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var builder = OraEmit.Instance.CreateSeed(
				seed: this.Seed,
				lpar: this.Lpar,
				seedValue: seedValue ?? this.SeedValue,
				rpar: this.Rpar);
			this.TrackCopy(builder, trackerTokenSource);
			return builder;
		}
		/// <summary>
		/// Every child, including the keyword and parentheses, goes through the replacer context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateSeed(
				seed: ctx.Apply(this.Seed),
				lpar: ctx.Apply(this.Lpar),
				seedValue: ctx.Apply(this.SeedValue),
				rpar: ctx.Apply(this.Rpar));
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSeed>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			/// <summary>
			/// The order must match the casts in CreateObject: keyword, left parenthesis,
			/// expression, then right parenthesis.
			/// </summary>
			protected override void WriteChildren(OraSeed node, SerializerContext ctx)
			{
				ctx.Write(node.Seed);
				ctx.Write(node.Lpar);
				ctx.Write(node.SeedValue);
				ctx.Write(node.Rpar);
			}
			protected override OraSeed CreateObject(SerializerContext ctx)
			{
				return new OraSeed((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Tracks only the seed value; the other children come from the origin or from
		/// OraEmit.Seed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraSeed>
		{
			private Member<SqlExpr> seedValue;
			public Builder(OraSeed origin = null)
				: base(origin)
			{
				if (!(origin is null))
				{
					this.seedValue.Value = origin.SeedValue;
				}
			}
			public override int TypeId
			{
				get
				{
					return OraConstants.Seed;
				}
			}
			public SqlExpr SeedValue
			{
				get
				{
					return this.seedValue.Value;
				}
				// Null is rejected here with an ArgumentNullException naming the value parameter.
				set
				{
					this.seedValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(SeedValue)} value can't be null."), this);
				}
			}
			public TBuilder GetSeedValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.seedValue);
			}
			public void SetSeedValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.seedValue.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetSeedValueSlot()
			{
				return CreateMemberProxy(this, x => ref x.seedValue);
			}
			/// <summary>
			/// With an origin, copies it so the keyword, parentheses and copy tracking carry over.
			/// Otherwise emits a new seed clause with the builder's comments, and an
			/// ArgumentNullException becomes the exception from GetMissingMemberException.
			/// </summary>
			protected override OraSeed BuildImpl()
			{
				if (!(this.Origin is null))
				{
					return this.Origin.Copy(
						this.seedValue.GetValue(),
						CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.Seed(
						seedValue: this.seedValue.GetValue(),
						comments: this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
