/*
 * Represents an option node built from Lpar, an optional Not keyword, a Default keyword and Rpar.
 * It has validated construction, ordered slot access, copying, replacement, serialization and a
 * Builder. MemberValidation requires the three fixed tokens, while Not is an Option and may be
 * empty. The four children keep one order across the fields, GetSlot, Replace and the Serializer.
 * If any of these is reordered without the others, tree walks or round-tripping break. The Builder
 * edits only whether Not is present, as a bool?, and turns that into a node through Copy or
 * TdEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

#pragma warning disable 3006

namespace Miberia.T12Data.Sql.Ast
{
	public class TdNotDefault : TdOption
	{
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		/// <summary>
		/// May be empty, and MemberValidation does not check it.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Not;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Default;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		public const string NodeName = "NotDefault";
		static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type.
		/// </summary>
		const long uniqueKey = 639276723624430388L;

		/// <summary>
		/// Validates Lpar, Default and Rpar before delegating, so a null among them throws before
		/// any field is set. Not is passed through unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdNotDefault(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlPunctuator rpar)
					: this(MemberValidation(lpar, @default, rpar) ? lpar : default(SqlPunctuator), not, @default, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Checks Lpar, then Default, then Rpar, and reports only the first null. For example,
			// with Default and Rpar both null, the exception names "Default".
			string __missingMemberOrDefault = lpar == null ? "Lpar" : @default == null ? "Default" : rpar == null ? "Rpar" : null;
			if (__missingMemberOrDefault != null)
			{
				throw new System.ArgumentNullException(__missingMemberOrDefault, "TdNotDefault must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated overload selected by __filler. The Serializer uses it when reading.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNotDefault(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
					: base(0)
		{
			this.Lpar = lpar;
			this.Not = not;
			this.Default = @default;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal TdNotDefault(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
					: this(ref locationInfo, MemberValidation(lpar, @default, rpar) ? lpar : default(SqlPunctuator), not, @default, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNotDefault(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @default, Miberia.AnsiSql.AST.SqlPunctuator rpar)
					: base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.Not = not;
			this.Default = @default;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TdNotDefault(ref LocationInfo locationInfo, bool isError)
					: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNotDefault(Sequence<PlainAtom> text)
					: base(text)
		{
		}

		/// <summary>
		/// Error node from a location, with every child left null. NodeFactory uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdNotDefault(ref LocationInfo locationInfo)
					: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNotDefault(PlainAtom node)
					: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.NotDefault;
			}
		}

		/// <summary>
		/// Slots follow source order: 0 Lpar, 1 Not, 2 Default, 3 Rpar. Not fills the slot through
		/// its Option, so an empty Not is handled there. Any index outside 0 to 3 throws, matching
		/// SlotCount 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				{
					return slot.Fill(this.Lpar);
				}
				case 1:
				{
					return this.Not.Fill(ref slot);
				}
				case 2:
				{
					return slot.Fill(this.Default);
				}
				case 3:
				{
					return slot.Fill(this.Rpar);
				}
				default:
				{
					throw new System.ArgumentException("Index out of bounds");
				}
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

		[ExcludeFromCodeCoverage]
		public static Factory<TdNotDefault, TdNotDefault.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdNotDefault.NodeFactory());
			}
		}

		/// <summary>
		/// not has three values: null keeps this node's Not, true puts in the Not keyword, and
		/// false empties it. Lpar, Default and Rpar are reused. For example, Copy(false) on a node
		/// that has Not yields one whose Not is Option.Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdNotDefault Copy(bool? not = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdNotDefault __Copy = TdEmit.Instance.CreateNotDefault(this.Lpar, not.HasValue ? not.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>)Option.Empty : this.Not, this.Default, this.Rpar);
			this.TrackCopy(__Copy, trackerTokenSource);
			return __Copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the four children passes through the replacer in slot order before a new
			// node is emitted.
			return TdEmit.Instance.CreateNotDefault(ctx.Apply(this.Lpar), ctx.Apply(this.Not), ctx.Apply(this.Default), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdNotDefault, TdNotDefault.Builder>
		{
			protected override TdNotDefault CreateErrorNode(ref LocationInfo location)
			{
				return new TdNotDefault(ref location);
			}

			protected override TdNotDefault CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNotDefault(text);
			}

			public override TdNotDefault.Builder CreateBuilder(TdNotDefault node)
			{
				return new TdNotDefault.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdNotDefault>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes Lpar, Not, Default and Rpar in this order, and CreateObject depends on it.
			/// </summary>
			protected override void WriteChildren(TdNotDefault node, SerializerContext ctx)
			{
				ctx.Write<SqlPunctuator>(node.Lpar);
				node.Not.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Default);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override TdNotDefault CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads match the written order. The
				// filler overload skips MemberValidation.
				return new TdNotDefault((SqlPunctuator)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNotDefault>
		{
			/// <summary>
			/// Only whether Not is present can be edited here. Null means unchanged from the
			/// origin.
			/// </summary>
			private bool? not;

			public Builder(TdNotDefault origin = null)
								: base(origin)
			{
				if (origin != null)
				{
					// An origin without Not leaves the field null rather than false. So an
					// unmodified builder passes null to Copy, which keeps the origin's Not as it
					// is.
					if (origin.Not.HasValue)
					{
						this.not = origin.Not.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return TdConstants.NotDefault;
				}
			}

			public bool? Not
			{
				get
				{
					return this.not;
				}

				set
				{
					this.not = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// With an origin, Copy keeps Lpar, Default and Rpar and applies not. Without one,
			/// TdEmit.Instance.NotDefault builds the node from not and the builder's Comments. An
			/// ArgumentNullException there becomes the base missing-member exception.
			/// </summary>
			protected override TdNotDefault BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(not, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.NotDefault(not, this.Comments);
					}
					catch(System.ArgumentNullException __e)
					{
						throw base.GetMissingMemberException(__e);
					}
				}
			}
		}
	}
}
