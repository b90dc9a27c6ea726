/*
 * Represents an index clause as a syntax node with optional Update, Invalidate and Global keywords
 * and a required Indexes keyword. Only Indexes is null-checked on creation; the other three are
 * Option values that may be empty. Builder models each optional keyword as a nullable flag, and
 * Copy turns those flags into present or absent keywords while always reusing Indexes. GetSlot,
 * Replace and the nested Serializer all visit the four children in the same fixed order.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using System.Diagnostics.CodeAnalysis;
	using Miberia.AnsiSql.AST;
	using System.CodeDom;
	using Zenletia.Common.Tools;

	public class OraUpdateIndexClause : OraClause
	{
		public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Update;
		public readonly Option<OraKeyword> Invalidate;
		public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Global;
		public readonly OraKeyword Indexes;
		public new const string NodeName = "UpdateIndexClause";

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword indexes)
		{
			// Only Indexes is required. Empty options are valid, so nothing else is checked.
			string p = indexes == null ? "Indexes" : null;
			if (p != null)
			{
				throw new ArgumentNullException(p, $"{typeof(OraUpdateIndexClause).Name} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Validation runs in the initializer argument, before the base constructor. It throws or
		/// returns true, so update always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraUpdateIndexClause(Option<Miberia.AnsiSql.AST.SqlKeyword> update, Option<OraKeyword> invalidate, Option<Miberia.AnsiSql.AST.SqlKeyword> @global, OraKeyword indexes) : this(MemberValidation(indexes) ? update : default, invalidate, @global, indexes, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraUpdateIndexClause(Option<Miberia.AnsiSql.AST.SqlKeyword> update, Option<OraKeyword> invalidate, Option<Miberia.AnsiSql.AST.SqlKeyword> @global, OraKeyword indexes, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(indexes) ? update : default, invalidate, @global, indexes) { }

		/// <summary>
		/// Non-validating overload: the int parameter only sets it apart from the validating one,
		/// and CreateObject calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraUpdateIndexClause(Option<Miberia.AnsiSql.AST.SqlKeyword> update, Option<OraKeyword> invalidate, Option<Miberia.AnsiSql.AST.SqlKeyword> @global, OraKeyword indexes, int __filler)
			: base(0)
		{
			this.Update = update;
			this.Invalidate = invalidate;
			this.Global = @global;
			this.Indexes = indexes;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraUpdateIndexClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Option<Miberia.AnsiSql.AST.SqlKeyword> update, Option<OraKeyword> invalidate, Option<Miberia.AnsiSql.AST.SqlKeyword> @global, OraKeyword indexes)
			: base(ref locationInfo, false)
		{
			this.Update = update;
			this.Invalidate = invalidate;
			this.Global = @global;
			this.Indexes = indexes;
		}

		/// <summary>
		/// The error-node constructors below leave all members at their defaults, so Indexes is
		/// null on these nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraUpdateIndexClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraUpdateIndexClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraUpdateIndexClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraUpdateIndexClause(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.UpdateIndexClause;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Each optional child fills the slot through its Option, which handles the absent
			// case; slot 3 is always Indexes. Any index outside 0 to 3 throws.
			switch (index)
			{
				case 0:
					return this.Update.Fill(ref slot);
				case 1:
					return this.Invalidate.Fill(ref slot);
				case 2:
					return this.Global.Fill(ref slot);
				case 3:
					return slot.Fill((Zenletia.Common.AST.Atom)this.Indexes);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraUpdateIndexClause, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraUpdateIndexClause Copy(bool? update = default(bool?), bool? invalidate = default(bool?), bool? @global = default(bool?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each flag follows the same rule: null keeps this node's option, true puts in a fresh
			// keyword and false empties it. For example, Copy(update: false, @global: true) drops
			// Update, keeps Invalidate as it is and adds Global. Indexes is always reused.
			OraUpdateIndexClause node = OraEmit.Instance.CreateUpdateIndexClause(update == null ? this.Update : update.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Update : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty, invalidate == null ? this.Invalidate : invalidate.Value ? (Zenletia.Common.AST.Option<OraKeyword>)(OraKeyword)Keyword.Invalidate : (Zenletia.Common.AST.Option<OraKeyword>)Zenletia.Common.AST.Option.Empty, @global == null ? this.Global : @global.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Global : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty, this.Indexes);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Both optional and required children go through the replacer, and the result is a new
			// node.
			return OraEmit.Instance.CreateUpdateIndexClause(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Update), ctx.Apply<OraKeyword>(this.Invalidate), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Global), ctx.Apply<OraKeyword>(this.Indexes));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraUpdateIndexClause, Builder>
		{
			protected override OraUpdateIndexClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraUpdateIndexClause(ref location);
			}

			protected override OraUpdateIndexClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraUpdateIndexClause(text);
			}

			public override Builder CreateBuilder(OraUpdateIndexClause node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: Zenletia.Common.AST.Compound.CompoundSerializer<OraUpdateIndexClause>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraUpdateIndexClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Each Option serializes itself, including its empty state. This order must match
				// the three Option reads and the final read in CreateObject.
				node.Update.Serialize(ctx);
				node.Invalidate.Serialize(ctx);
				node.Global.Serialize(ctx);
				ctx.Write(node.Indexes);
			}

			protected override OraUpdateIndexClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Uses the non-validating constructor, so a null Indexes read from the stream is
				// not rejected here.
				return new OraUpdateIndexClause(Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<OraKeyword>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (OraKeyword)ctx.Read(), 0);
			}
		}

		private static NodeFactory factory;
		private const long uniqueKey = 639276723778296794L; // ——[ DO NOT DELETE OR MODIFY THIS LINE ]——

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraUpdateIndexClause>
		{
			/// <summary>
			/// A null flag means no explicit choice; when there is an origin, Copy then keeps the
			/// origin's option.
			/// </summary>
			private bool? update;
			private bool? invalidate;
			private bool? @global;

			public Builder(OraUpdateIndexClause origin = null)
				: base(origin)
			{
				// Only present keywords are recorded, so a flag loaded from an origin is true or
				// null, never false. An absent keyword stays null, and Copy keeps it absent.
				if (origin != null)
				{
					if (origin.Update.HasValue)
					{
						this.update = origin.Update.HasValue;
					}

					if (origin.Invalidate.HasValue)
					{
						this.invalidate = origin.Invalidate.HasValue;
					}

					if (origin.Global.HasValue)
					{
						this.@global = origin.Global.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.UpdateIndexClause;
				}
			}

			public bool? Update
			{
				get
				{
					return this.update;
				}

				set
				{
					this.update = value;
					// A value of false asks Copy to remove the keyword, while null leaves the
					// choice to the origin.
					SetModified();
				}
			}

			public bool? Invalidate
			{
				get
				{
					return this.invalidate;
				}

				set
				{
					this.invalidate = value;
					SetModified();
				}
			}

			public bool? Global
			{
				get
				{
					return this.@global;
				}

				set
				{
					this.@global = value;
					SetModified();
				}
			}

			protected override OraUpdateIndexClause BuildImpl()
			{
				if (this.Origin != null)
				{
					// Example: an origin with only Update loads update as true. Setting Invalidate
					// to true and then building calls Copy(true, true, null), which keeps Update,
					// adds Invalidate and leaves Global empty.
					return this.Origin.Copy(this.update, this.invalidate, this.@global, this.CopyTrackerToken);
				}

				try
				{
					// Without an origin, the three flags and the comments are passed to the
					// emitter. An ArgumentNullException from it is turned into the builder's
					// missing-member error.
					return OraEmit.Instance.UpdateIndexClause(this.update, this.invalidate, this.@global, this.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
