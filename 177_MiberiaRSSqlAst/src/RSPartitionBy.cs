/*
 * RSPartitionBy represents a PARTITION BY ( elements ) clause with an optional INCLUDE keyword,
 * built on the shared SqlPartitionBy node. The internal constructors first check that the five
 * required members are non-null, then pass on to protected constructors that call the base and
 * store Include. GetSlot exposes the six children by index in the same order the Serializer writes
 * them and CreateObject reads them back. Copy, Replace and the Builder each produce a new node
 * through RSEmit rather than changing this one.
 */
namespace Miberia.RS.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using static Zenletia.Common.AST.Compound;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Miberia.AnsiSql.AST;
	using Miberia.Pg.Sql.Ast;
	//@begin Usings
	//@end Usings

	public class RSPartitionBy : SqlPartitionBy
		, IRSAst
		, IRSUnloadOption
		, IRSCompound
	{
		/// <summary>
		/// Either holds the INCLUDE keyword or is empty; Copy and the Builder only track whether it
		/// is present, as a bool.
		/// </summary>
		[Last]
		public readonly Option<PgKeyword> Include = default;

		//@begin AdditionalMembers
		//@end AdditionalMembers

		#region "Constructors"
		[ExcludeFromCodeCoverage]
		internal RSPartitionBy(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar, Option<PgKeyword> include) :
			this(RSPartitionBy.MemberValidation(partition, by, lpar, elements, rpar) ? partition : default, by, lpar, elements, rpar, include, 0)
		{
		}

		/// <summary>
		/// Checks members in declaration order and reports only the first null one, so a call with
		/// both by and rpar null throws naming "By". It returns a bool so that it can run inside a
		/// constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar)
		{
			string paramName =
				partition is null ? "Partition" :
				by is null ? "By" :
				lpar is null ? "Lpar" :
				elements is null ? "Elements" :
				rpar is null ? "Rpar" :
				default(string);

			if (paramName != default(string))
				throw new ArgumentNullException(paramName, "RSPartitionBy must not contain null members.");

			// Always true, so the conditional in the initializers always passes partition through;
			// it only forces validation to run before chaining.
			return true;
		}

		/// <summary>
		/// The unused int parameter separates this signature from the internal one; this path skips
		/// MemberValidation and is what the Serializer calls, passing 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPartitionBy(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar, Option<PgKeyword> include, int __filler) :
			base(partition, by, lpar, elements, rpar, 0)
		{
			// Reads the static InitToken, which the static constructor takes from
			// RSLanguageServices.InitToken, and discards the value.
			_ = InitToken;
			this.Include = include;
		}

		/// <summary>
		/// Same check as the plain internal constructor, but forwards the location first to the
		/// matching protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSPartitionBy(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar, Option<PgKeyword> include, ref LocationInfo locationInfo) :
			this(ref locationInfo, RSPartitionBy.MemberValidation(partition, by, lpar, elements, rpar) ? partition : default, by, lpar, elements, rpar, include)
		{
		}

		[ExcludeFromCodeCoverage]
		protected RSPartitionBy(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar, Option<PgKeyword> include) :
			base(ref locationInfo, partition, by, lpar, elements, rpar)
		{
			_ = InitToken;
			this.Include = include;
		}

		/// <summary>
		/// Error and text-based constructors leave Include at its default, an empty option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSPartitionBy(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal RSPartitionBy(Sequence<PlainAtom> text) :
			base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory to build an error node from a location alone, always with isError
		/// set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSPartitionBy(ref LocationInfo locationInfo) :
			base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected RSPartitionBy(PlainAtom node) :
			base(node)
		{
			_ = InitToken;
		}

		static RSPartitionBy()
		{
			InitToken = RSLanguageServices.InitToken;
		}
		#endregion

		public const string NodeName = "PartitionBy";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return RSConstants.PartitionBy;
			}
		}

		/// <summary>
		/// Indexes 0 to 5 match SlotCount; Elements and Include are a sequence and an option, so
		/// they fill the slot themselves. Index 6 or higher throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: // Partition
					return slot.Fill(this.Partition);
				case 1: // By
					return slot.Fill(this.By);
				case 2: // Lpar
					return slot.Fill(this.Lpar);
				case 3: // Elements
					return this.Elements.Fill(ref slot);
				case 4: // Rpar
					return slot.Fill(this.Rpar);
				case 5: // Include
					return this.Include.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

		/// <summary>
		/// Created on first access and cached in the static factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<RSPartitionBy, RSPartitionBy.Builder> Factory
		{
			get
			{
				return RSPartitionBy.factory ?? (RSPartitionBy.factory = new RSPartitionBy.NodeFactory());
			}
		}

		/// <summary>
		/// A null elements keeps the current list. For include, null keeps the current option, true
		/// sets Keyword.Include, and false empties it. Partition, By, Lpar and Rpar are always
		/// reused from this node, and TrackCopy links the result to trackerTokenSource.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSPartitionBy Copy(Sequence<ISqlPartitionByElement, SqlComma> elements = default, bool? include = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var __result__ = RSEmit.Instance.CreatePartitionBy(this.Partition, this.By, this.Lpar, elements ?? this.Elements, this.Rpar, include.HasValue ? include.Value ? (Option<PgKeyword>)(PgKeyword)Miberia.Pg.Sql.Ast.Keyword.Include : Option.Empty : this.Include);
            this.TrackCopy(__result__, trackerTokenSource);
			return __result__;
		}

		/// <summary>
		/// Every child, including the optional Include, goes through ctx.Apply; unlike Copy, no
		/// copy tracking is done.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var __result__ = RSEmit.Instance.CreatePartitionBy(ctx.Apply(this.Partition), ctx.Apply(this.By), ctx.Apply(this.Lpar), ctx.Apply(this.Elements), ctx.Apply(this.Rpar), ctx.Apply(this.Include));
			return __result__;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return RSLanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSPartitionBy, RSPartitionBy.Builder>
		{
			protected override RSPartitionBy CreateErrorNode(ref LocationInfo location)
			{
				return new RSPartitionBy(ref location);
			}

			protected override RSPartitionBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSPartitionBy(text);
			}

			public override RSPartitionBy.Builder CreateBuilder(RSPartitionBy node)
			{
				return new RSPartitionBy.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSPartitionBy>
		{
			private Sequence<ISqlPartitionByElement, SqlComma> elements = default;
			private SequenceBuilder<ISqlPartitionByElement, SqlComma> elementsBuilder;
			private bool? include = default;

			/// <summary>
			/// include is only set when the origin has INCLUDE, so an absent keyword stays null,
			/// which Copy treats as keep-as-is.
			/// </summary>
			public Builder(RSPartitionBy origin = default)
				: base(origin)
			{
				if (origin is object)
				{
					this.elements = origin.Elements;
					if (origin.Include.HasValue)
						this.include = origin.Include.HasValue;
				}
			}

			public override int TypeId
			{
				get
				{
					return RSConstants.PartitionBy;
				}
			}

			/// <summary>
			/// Seeded on first use from the current elements; in BuildImpl its result takes
			/// precedence over the elements field.
			/// </summary>
			public SequenceBuilder<ISqlPartitionByElement, SqlComma> ElementsBuilder
			{
				get
				{
					return this.elementsBuilder ?? (this.elementsBuilder = CreateSequenceBuilder<ISqlPartitionByElement, SqlComma>(this.elements));
				}
			}
	
			public Sequence<ISqlPartitionByElement, SqlComma> Elements
			{
				get
				{
					return this.elements;
				}
	
				set
				{
					this.elements = value;
					SetModified();
					// Drops any pending sequence builder so it cannot override the value just
					// assigned.
					this.elementsBuilder = default;
				}
			}

			public bool? Include
			{
				get
				{
					return this.include;
				}

				set
				{
					this.include = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, builds by copying it with the pending values and the copy tracker
			/// token. Without one, it creates a fresh node with the builder's comments, and turns
			/// an ArgumentNullException from a missing member into the builder's missing-member
			/// exception.
			/// </summary>
			protected override RSPartitionBy BuildImpl()
			{
				if (this.Origin is object)
				{
					return this.Origin.Copy(
						this.elementsBuilder?.Build() ?? this.elements,
						this.include,
						CopyTrackerToken);
				}

				try
				{
					return RSEmit.Instance.PartitionBy(
						this.elementsBuilder?.Build() ?? this.elements,
						this.include,
						this.Comments);
				}
				catch (System.ArgumentNullException exc)
				{
					throw this.GetMissingMemberException(exc);
				}
			}
		}

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSPartitionBy>
		{
			public override long Key { get { return RSPartitionBy.uniqueKey; } }

			protected override void WriteChildren(RSPartitionBy node, SerializerContext ctx)
			{
				ctx.Write(node.Partition);
				ctx.Write(node.By);
				ctx.Write(node.Lpar);
				node.Elements.Serialize(ctx);
				ctx.Write(node.Rpar);
				node.Include.Serialize(ctx);
			}

			/// <summary>
			/// Reads in exactly the order WriteChildren writes; the trailing 0 picks the protected
			/// constructor that skips validation.
			/// </summary>
			protected override RSPartitionBy CreateObject(SerializerContext ctx)
			{
				return new RSPartitionBy(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Sequence<ISqlPartitionByElement, SqlComma>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					Option<PgKeyword>.Read(ctx),
					0/*DUMMY*/);
			}
		}
		#endregion Serializer

		/// <summary>
		/// Returned by the Serializer as its Key.
		/// </summary>
		private const long uniqueKey = 639276723833027815L;
		private static readonly Nil InitToken;
		private static NodeFactory factory = null;
	}

}
