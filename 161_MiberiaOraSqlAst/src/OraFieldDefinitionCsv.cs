/*
 * Holds a required Csv keyword plus two optional parts, a with-or-without keyword and an Embedded
 * keyword, as an immutable syntax-tree node. Only Csv is null-checked; the optional parts are
 * Option values, which fill slots, serialize and get replaced through their own Option helpers.
 * The nested Builder keeps the optional parts as a keyword field and a nullable bool, both seeded
 * from an origin node. BuildImpl either copies the origin with those values or asks OraEmit for a
 * new node. Copy turns the bool back into the Embedded keyword or an empty option.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public  class OraFieldDefinitionCsv : OraFieldDefinitionsItem
	{
		public  const string NodeName = "FieldDefinitionCsv";
		public  readonly SqlKeyword Csv;
		public  readonly Option<SqlWithOrWithoutKeyword> Keyword;
		public  readonly Option<OraKeyword> Embedded;

		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionCsv(
			SqlKeyword csv,
			Option<SqlWithOrWithoutKeyword> keyword,
			Option<OraKeyword> embedded
		) : this(
				(MemberValidation(csv) ? csv : null),
				keyword,
				embedded, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword csv)
		{
			// Keyword and Embedded are Option values and are not part of this check, so only a
			// null Csv throws.
			string key =
					(csv == null) ? "Csv" :

				null;
			if (key != null) throw new ArgumentNullException(key, "OraFieldDefinitionCsv must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without checking; the Serializer's CreateObject uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldDefinitionCsv(
			SqlKeyword csv,
			Option<SqlWithOrWithoutKeyword> keyword,
			Option<OraKeyword> embedded, int __filler) : base(0)
		{
			this.Csv = csv;
			this.Keyword = keyword;
			this.Embedded = embedded;
		}

		[ExcludeFromCodeCoverage]
		internal OraFieldDefinitionCsv(
			SqlKeyword csv,
			Option<SqlWithOrWithoutKeyword> keyword,
			Option<OraKeyword> embedded,
			ref LocationInfo locationInfo
		) : this(
			ref locationInfo,
			(MemberValidation(csv) ? csv : null),
			keyword,
			embedded)
		{
		}

		/// <summary>
		/// Assigns the members and records the location with isError false once the internal
		/// overload has validated Csv.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFieldDefinitionCsv(
			ref LocationInfo locationInfo,
			SqlKeyword csv,
			Option<SqlWithOrWithoutKeyword> keyword,
			Option<OraKeyword> embedded
		) : base(ref locationInfo, isError: false)
		{
			this.Csv = csv;
			this.Keyword = keyword;
			this.Embedded = embedded;
		}

		[ExcludeFromCodeCoverage]
		protected OraFieldDefinitionCsv(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraFieldDefinitionCsv(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraFieldDefinitionCsv(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraFieldDefinitionCsv(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.FieldDefinitionCsv;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is filled directly, while slots 1 and 2 let the Option fill the slot. The
			// Fill result is what GetSlot returns.
			return index switch
			{
				0 => slot.Fill(this.Csv),
				1 => this.Keyword.Fill(ref slot),
				2 => this.Embedded.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds")
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraFieldDefinitionCsv, Builder>
		{
			protected override OraFieldDefinitionCsv CreateErrorNode(ref LocationInfo location) => new OraFieldDefinitionCsv(ref location);

			protected override OraFieldDefinitionCsv CreateErrorNode(Sequence<PlainAtom> text) => new OraFieldDefinitionCsv(text);

			public override Builder CreateBuilder(OraFieldDefinitionCsv node) => new Builder(node);
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraFieldDefinitionCsv, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraFieldDefinitionCsv Copy(
			Option<SqlWithOrWithoutKeyword>? keyword = default,
			bool? embedded = default,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Null arguments keep the current members. For embedded, true stores Keyword.Embedded,
			// false stores Option.Empty and null keeps this.Embedded. For example, Copy(embedded:
			// false) on a node that has Embedded returns a node without it.
			var result = OraEmit.Instance.CreateFieldDefinitionCsv(
				this.Csv,
				keyword ?? this.Keyword,
				embedded.HasValue ? (embedded.Value ? (Option<OraKeyword>)(OraKeyword)Miberia.Ora.Sql.Ast.Keyword.Embedded : Option.Empty) : this.Embedded
			);

			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each member, including the two Options, through the replacer context before
			// rebuilding.
			return OraEmit.Instance.CreateFieldDefinitionCsv(
				ctx.Apply(this.Csv),
				ctx.Apply(this.Keyword),
				ctx.Apply(this.Embedded)
			);
		}

		private const long uniqueKey = 639276723778521039;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraFieldDefinitionCsv>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraFieldDefinitionCsv node, SerializerContext ctx)
			{
				ctx.Write(node.Csv);
				// Optional members write themselves, so CreateObject must read them back with
				// Option.Read in the same positions.
				node.Keyword.Serialize(ctx);
				node.Embedded.Serialize(ctx);
			}

			protected override OraFieldDefinitionCsv CreateObject(SerializerContext ctx) => new OraFieldDefinitionCsv(
				ctx.Read() as SqlKeyword,
				Option<SqlWithOrWithoutKeyword>.Read(ctx),
				Option<OraKeyword>.Read(ctx),
				0
			)
				;
		}

		[ExcludeFromCodeCoverage]
		public  class Builder : CompoundBuilder<OraFieldDefinitionCsv>
		{
			public Builder(OraFieldDefinitionCsv origin = default(OraFieldDefinitionCsv)) : base(origin)
			{
				// Seeds the properties from the origin so BuildImpl's Copy reproduces it when
				// nothing is changed. When the origin has no Embedded, embedded stays null, which
				// Copy treats as keeping the origin's value.
				if (origin != null)
				{
					if (origin.Keyword.HasValue) this.keyword = origin.Keyword.Value;
					if (origin.Embedded.HasValue) this.embedded = origin.Embedded.HasValue;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId => OraConstants.FieldDefinitionCsv;

			SqlWithOrWithoutKeyword keyword;
			public SqlWithOrWithoutKeyword Keyword
			{
				get => this.keyword;
				// Setting the property, even to its current value, still calls SetModified.
				set
				{
					this.keyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// Has three states when copying an origin: null keeps Embedded as it was, true adds
			/// it, and false removes it.
			/// </summary>
			bool? embedded;
			public bool? Embedded
			{
				get => this.embedded;
				set
				{
					this.embedded = value;
					SetModified();
				}
			}

			[ExcludeFromCodeCoverage]
			protected override OraFieldDefinitionCsv BuildImpl()
			{
				// With an origin, the builder's values override its members through Copy.
				// Otherwise OraEmit builds from them, and a thrown ArgumentNullException becomes
				// the builder's missing-member exception.
				if (Origin != null) return Origin.Copy(
					keyword: this.keyword,
					embedded: embedded,
					trackerTokenSource: CopyTrackerToken
				);

				try
				{
					return OraEmit.Instance.FieldDefinitionCsv(
						keyword: this.keyword,
						embedded: embedded,
						comments: Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
