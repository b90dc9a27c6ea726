// Brought over from 062_MiberiaSparkSqlAst/src/SparkCreateDatabaseSchema.Node.cs: 220's SparkEmit and delegate providers use this node, which 220 does
// not hold; the same class in 220's namespace on 220's bases (SparkSetItem, SparkCompound ...).
// Added: the other half of the partial node class SparkCreateDatabaseSchema (its first half, SparkCreateDatabaseSchema.cs, declares only
// its members); the first commit uses it (SparkEmit.CreateCreateDatabaseSchema, SparkConstants.CreateDatabaseSchema, the delegate provider
// and the parser) but does not hold this half; written from its callers, in the form of the other
// generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public partial class SparkCreateDatabaseSchema
	{

		/// <summary>
		/// Every member-setting constructor reads this field with a discard, which forces the
		/// class's static initialization, and with it the read of SparkLanguageServices.InitToken,
		/// to run before a node's members are assigned.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value as the identifier of this node type's serializer
		/// delegate.
		/// </summary>
		private const long uniqueKey = 639276723799100005L;

		/// <summary>
		/// The validation call sits in the this(...) argument list, so it runs before any base
		/// constructor. It either throws or returns true, which means create is always passed on
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkCreateDatabaseSchema(SqlKeyword create, SparkDatabaseSchemaKeyword databaseSchema, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISparkCreateDbSchemaOption> options)
			: this(MemberValidation(create, databaseSchema, name, options) ? create : null, databaseSchema, ifNotExists, name, options, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, SparkDatabaseSchemaKeyword databaseSchema, SqlName name, Sequence<ISparkCreateDbSchemaOption> options)
		{
			// For example, with create set and databaseSchema null, missing becomes
			// "DatabaseSchema" whatever name and options hold. IfNotExists is not a parameter here
			// and is never checked.
			string missing =
				create == null ? "Create" :
				databaseSchema == null ? "DatabaseSchema" :
				name == null ? "Name" :
				options == null ? "Options" :
				null;
			if (missing != null)
			{
				// The member name becomes the exception's ParamName. Builder.BuildImpl catches
				// this exception type and hands it to GetMissingMemberException.
				throw new ArgumentNullException(missing, "SparkCreateDatabaseSchema must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The serializer's CreateObject uses this constructor. It assigns members without null
		/// checks. The unused int only keeps its signature apart from the validating internal
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkCreateDatabaseSchema(SqlKeyword create, SparkDatabaseSchemaKeyword databaseSchema, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISparkCreateDbSchemaOption> options, int __filler)
			: base(0)
		{
			_ = InitToken;
			Create = create;
			DatabaseSchema = databaseSchema;
			IfNotExists = ifNotExists;
			Name = name;
			Options = options;
		}

		[ExcludeFromCodeCoverage]
		internal SparkCreateDatabaseSchema(SqlKeyword create, SparkDatabaseSchemaKeyword databaseSchema, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISparkCreateDbSchemaOption> options, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, databaseSchema, name, options) ? create : null, databaseSchema, ifNotExists, name, options)
		{
		}

		/// <summary>
		/// The false argument is the same error flag that the isError constructor forwards, so a
		/// node built here is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkCreateDatabaseSchema(ref LocationInfo locationInfo, SqlKeyword create, SparkDatabaseSchemaKeyword databaseSchema, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISparkCreateDbSchemaOption> options)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Create = create;
			DatabaseSchema = databaseSchema;
			IfNotExists = ifNotExists;
			Name = name;
			Options = options;
		}

		/// <summary>
		/// All five members stay at their defaults, so callers must not expect Create or Name to be
		/// set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkCreateDatabaseSchema(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory uses this for error nodes that carry raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkCreateDatabaseSchema(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// NodeFactory uses this for error nodes that carry only a location, passing true as the
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkCreateDatabaseSchema(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkCreateDatabaseSchema(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// This is the same constant that Builder.TypeId returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.CreateDatabaseSchema;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 5.
			switch (index)
			{
				case 0:
					return slot.Fill(Create);
				case 1:
					return slot.Fill(DatabaseSchema);
				case 2:
					// Option and Sequence fill the slot through their own Fill methods rather than
					// slot.Fill.
					return IfNotExists.Fill(ref slot);
				case 3:
					return slot.Fill(Name);
				case 4:
					return Options.Fill(ref slot);
				default:
					// SlotCount is 5, so the valid indexes are 0 to 4. Any other index, including
					// a negative one, ends here.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		/// <summary>
		/// The lazy check is not locked, so concurrent first reads may each create a NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkCreateDatabaseSchema, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkCreateDatabaseSchema Copy(SparkDatabaseSchemaKeyword databaseSchema = null, Option<SqlIfNotExists>? ifNotExists = null, SqlName name = null, Sequence<ISparkCreateDbSchemaOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only an omitted ifNotExists argument keeps the current value. Because the parameter
			// is nullable, an Option passed without a value still replaces IfNotExists.
			var copy = SparkEmit.Instance.CreateCreateDatabaseSchema(Create, databaseSchema ?? DatabaseSchema, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists, name ?? Name, options ?? Options);
			// Builder.BuildImpl passes its CopyTrackerToken through this parameter.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, this path runs Create through the replacer as well, so the keyword
			// token can change here.
			return SparkEmit.Instance.CreateCreateDatabaseSchema(ctx.Apply(Create), ctx.Apply(DatabaseSchema), ctx.Apply(IfNotExists), ctx.Apply(Name), ctx.Apply(Options));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkCreateDatabaseSchema, Builder>
		{
			protected override SparkCreateDatabaseSchema CreateErrorNode(ref LocationInfo location)
			{
				return new SparkCreateDatabaseSchema(ref location);
			}

			protected override SparkCreateDatabaseSchema CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkCreateDatabaseSchema(text);
			}

			public override Builder CreateBuilder(SparkCreateDatabaseSchema node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute lets composition discover this delegate through
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkCreateDatabaseSchema>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SparkCreateDatabaseSchema node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Create);
				ctx.Write(node.DatabaseSchema);
				// The Option writes its own form; Option.Read in CreateObject reads it back.
				node.IfNotExists.Serialize(ctx);
				ctx.Write(node.Name);
				// The Sequence writes its own form; Sequence.Read in CreateObject reads it back.
				node.Options.Serialize(ctx);
			}

			protected override SparkCreateDatabaseSchema CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SparkCreateDatabaseSchema((SqlKeyword)ctx.Read(), (SparkDatabaseSchemaKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), Sequence<ISparkCreateDbSchemaOption>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// The builder has no Create field. With an origin, Copy keeps the origin's keyword.
		/// Without one, BuildImpl calls SparkEmit.CreateDatabaseSchema, which receives no keyword
		/// argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkCreateDatabaseSchema>
		{
			private Member<SparkDatabaseSchemaKeyword> databaseSchema;
			private Member<SqlIfNotExists> ifNotExists;
			private Member<SqlName> name;
			/// <summary>
			/// This is a plain field rather than a Member, so it has no nested builder, and its
			/// setter must call SetModified itself.
			/// </summary>
			private Sequence<ISparkCreateDbSchemaOption> options;

			public Builder(SparkCreateDatabaseSchema origin = null) : base(origin)
			{
				if (origin != null)
				{
					databaseSchema.Value = origin.DatabaseSchema;
					// When the origin has no IF NOT EXISTS, ifNotExists is left empty.
					if (origin.IfNotExists.HasValue)
					{
						ifNotExists.Value = origin.IfNotExists.Value;
					}
					name.Value = origin.Name;
					options = origin.Options;
				}
			}

			public override int TypeId => SparkConstants.CreateDatabaseSchema;

			public SparkDatabaseSchemaKeyword DatabaseSchema
			{
				get => databaseSchema.Value;
				// DatabaseSchema and Name reject null here. The IfNotExists setter accepts null
				// because that member is optional.
				set => databaseSchema.SetValue(value ?? throw new ArgumentNullException("value", "DatabaseSchema value can't be null."), this);
			}

			public TBuilder GetDatabaseSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkDatabaseSchemaKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref databaseSchema);
			}

			public void SetDatabaseSchemaBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkDatabaseSchemaKeyword
			{
				databaseSchema.SetBuilder(builder, this);
			}

			public MemberProxy<SparkDatabaseSchemaKeyword> GetDatabaseSchemaSlot()
			{
				// The ref lambda hands the proxy the field itself, so writes through the proxy
				// reach this builder's member.
				return CreateMemberProxy(this, builder => ref builder.databaseSchema);
			}

			public SqlIfNotExists IfNotExists
			{
				get => ifNotExists.Value;
				set => ifNotExists.SetValue(value, this);
			}

			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref ifNotExists);
			}

			public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
			{
				ifNotExists.SetBuilder(builder, this);
			}

			public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.ifNotExists);
			}

			public SqlName Name
			{
				get => name.Value;
				set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.name);
			}

			public Sequence<ISparkCreateDbSchemaOption> Options
			{
				get => options;
				set
				{
					// The setter has no null check. With an origin, Copy treats null as keeping
					// the origin's Options. Without one, null is passed on to the emitter.
					options = value;
					SetModified();
				}
			}

			protected override SparkCreateDatabaseSchema BuildImpl()
			{
				if (Origin != null)
				{
					// The Option is always wrapped, so Copy never falls back to the origin's
					// IfNotExists. The builder's current value decides it, and the constructor
					// preloaded that value from the origin.
					return Origin.Copy(databaseSchema.GetValue(), Option.New(ifNotExists.GetValue()), name.GetValue(), options, CopyTrackerToken);
				}
				try
				{
					// Comments collected by the builder are passed only on this path; the Copy
					// path above does not receive them.
					return SparkEmit.Instance.CreateDatabaseSchema(databaseSchema.GetValue(), name.GetValue(), ifNotExists.GetValue(), options, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// Only this path is inside the try, so only emitter null-member failures are
					// turned into a missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
