/*
 * Models a DB2 root view definition as a syntax-tree node. It adds an OID column definition, an
 * optional comma and optional WITH options to the MODE and DB2SQL keywords and the parentheses
 * held by the base class. The public constructors check that the required children are non-null,
 * then chain to protected constructors that only assign fields. GetSlot, the serializer's write
 * order and CreateObject's read order all follow the same sequence of seven children. Copy,
 * Replace and the nested Builder each produce a new node through Db2Emit, since the fields are
 * readonly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2RootViewDefinition : Db2ViewDefinition
	{
		/// <summary>
		/// Required child; both validating constructors reject null here, while the comma and WITH
		/// options stay optional.
		/// </summary>
		[After("Lpar")]
		public readonly Db2OIDColumnDefinition OIDColumnDefinition;
		public readonly Option<SqlPunctuator> Comma;
		public readonly Option<Db2WithOptions> Db2WithOptions;

		public const string NodeName = "RootViewDefinition";
		/// <summary>
		/// Built lazily by the Factory getter on first access and reused afterwards.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type among the exported serializer
		/// delegates.
		/// </summary>
		const long uniqueKey = 639276723740262127L;

#pragma warning disable CS0109 // Member does not hide an inherited member; new keyword is not required
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new public static Factory<Db2RootViewDefinition, Builder> Factory
		{
			get => factory ?? (factory = new NodeFactory());
		}
#pragma warning restore CS0109 // Member does not hide an inherited member; new keyword is not required

		#region Constructors

		#region Simple Constructor
		/// <summary>
		/// Validation runs inside the this(...) argument list, so a null member throws before any
		/// base constructor runs. The throw null branch is never reached, because MemberValidation
		/// either returns true or throws itself.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2RootViewDefinition(Db2Keyword mODE, Db2Keyword dB2SQL, Option<SqlPunctuator> lpar,
			Db2OIDColumnDefinition oIDColumnDefinition, Option<SqlPunctuator> comma, Option<Db2WithOptions> db2WithOptions, Option<SqlPunctuator> rpar)
			: this(MemberValidation(mODE, dB2SQL, oIDColumnDefinition) ? mODE :throw null, dB2SQL, lpar, oIDColumnDefinition, comma, db2WithOptions, rpar, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword mODE, Db2Keyword dB2SQL, Db2OIDColumnDefinition oIDColumnDefinition)
		{
			// Checks run in a fixed order and only the first null is reported; with both DB2SQL
			// and OIDColumnDefinition null, the exception names "DB2SQL".
			var nullMemberName = mODE is null ? "MODE" : dB2SQL is null ? "DB2SQL" : oIDColumnDefinition is null ? "OIDColumnDefinition" :
				default(string);
			if (nullMemberName is not null)
				throw new ArgumentNullException(nullMemberName, "Db2RootViewDefinition must not contain null members.");
			return true;
		}

		/// <summary>
		/// The extra int parameter gives this overload a signature distinct from the internal one.
		/// It performs no null check, which is why CreateObject calls it with 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2RootViewDefinition(Db2Keyword mODE, Db2Keyword dB2SQL, Option<SqlPunctuator> lpar,
			Db2OIDColumnDefinition oIDColumnDefinition, Option<SqlPunctuator> comma, Option<Db2WithOptions> db2WithOptions, Option<SqlPunctuator> rpar, int __filler)
			: base(mODE, dB2SQL, lpar, rpar, 0)
		{
			OIDColumnDefinition = oIDColumnDefinition;
			Comma = comma;
			Db2WithOptions = db2WithOptions;
		}
		#endregion

		#region Location Constructor

		/// <summary>
		/// Same validation as the simple constructor, then forwards the location by reference to
		/// the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2RootViewDefinition(Db2Keyword mODE, Db2Keyword dB2SQL, Option<SqlPunctuator> lpar,
			Db2OIDColumnDefinition oIDColumnDefinition, Option<SqlPunctuator> comma, Option<Db2WithOptions> db2WithOptions, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(mODE, dB2SQL, oIDColumnDefinition) ? mODE :throw null, dB2SQL, lpar, oIDColumnDefinition, comma, db2WithOptions, rpar)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2RootViewDefinition(ref LocationInfo locationInfo, Db2Keyword mODE, Db2Keyword dB2SQL, Option<SqlPunctuator> lpar,
			Db2OIDColumnDefinition oIDColumnDefinition, Option<SqlPunctuator> comma, Option<Db2WithOptions> db2WithOptions, Option<SqlPunctuator> rpar)
			: base(ref locationInfo, mODE, dB2SQL, lpar, rpar)
		{
			OIDColumnDefinition = oIDColumnDefinition;
			Comma = comma;
			Db2WithOptions = db2WithOptions;
		}

		#endregion

		#region Error Constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2RootViewDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		#endregion

		#region Sequence Constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2RootViewDefinition(Sequence<PlainAtom> text) : base(text)
		{
		}
		#endregion

		#region Synthesized Constructor
		/// <summary>
		/// Passes isError true to the base; NodeFactory uses this constructor for error nodes
		/// created from a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2RootViewDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2RootViewDefinition(PlainAtom node) : base(node)
		{
		}

		#endregion

		#region AstType

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.RootViewDefinition;

		#endregion

		#region Slots

		/// <summary>
		/// Index order matches the constructor parameter order. Required children fill the slot
		/// directly, while optional ones fill through their Option wrapper. Any index outside 0 to
		/// 6 throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(MODE);
				case 1: return slot.Fill(DB2SQL);
				case 2: return Lpar.Fill(ref slot);
				case 3: return slot.Fill(OIDColumnDefinition);
				case 4: return Comma.Fill(ref slot);
				case 5: return Db2WithOptions.Fill(ref slot);
				case 6: return Rpar.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		#endregion

		#region CopyViewDefinition

		/// <summary>
		/// Passes null and default for the OID column, comma and WITH options, so only the
		/// parentheses can change and everything else is carried over.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Db2ViewDefinition CopyViewDefinition(bool? lpar, bool? rpar, ICopyTrackerTokenSource trackerTokenSource) =>
			Copy(lpar, null, null, default, rpar, trackerTokenSource);

		/// <summary>
		/// Each bool? argument follows the same rule: null keeps the current value, true inserts a
		/// fresh punctuator and false clears it. For example, Copy(comma: false) drops the comma
		/// and keeps every other child. MODE and DB2SQL are always copied unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2RootViewDefinition Copy(bool? lpar = default, Db2OIDColumnDefinition oIDColumnDefinition = default, bool? comma = default, Option<Db2WithOptions>? db2WithOptions = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null oIDColumnDefinition or db2WithOptions argument keeps the current child; any
			// non-null db2WithOptions value replaces it.
			var newNode = Db2Emit.Instance.CreateRootViewDefinition(MODE, DB2SQL, lpar.HasValue ? lpar.Value ? Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty : Lpar,
				oIDColumnDefinition ?? OIDColumnDefinition, comma.HasValue ? comma.Value ? Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty : Comma, db2WithOptions ?? Db2WithOptions, rpar.HasValue ? rpar.Value ? Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty : Rpar);
			// The new node is passed to TrackCopy together with the token source before it is
			// returned.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		#endregion

		#region Replace

		/// <summary>
		/// Runs each child through the context in slot order and rebuilds the node from the results
		/// via Db2Emit.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => Db2Emit.Instance.CreateRootViewDefinition(
			ctx.Apply(MODE),
			ctx.Apply(DB2SQL),
			ctx.Apply(Lpar),
			ctx.Apply(OIDColumnDefinition),
			ctx.Apply(Comma),
			ctx.Apply(Db2WithOptions),
			ctx.Apply(Rpar));

		#endregion

		/// <summary>
		/// Both overloads produce error nodes, one from a location and one from raw text.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2RootViewDefinition, Builder>
		{

			protected override Db2RootViewDefinition CreateErrorNode(ref LocationInfo location)
				=> new Db2RootViewDefinition(ref location);

			protected override Db2RootViewDefinition CreateErrorNode(Sequence<PlainAtom> text)
				=> new Db2RootViewDefinition(text);

			public override Builder CreateBuilder(Db2RootViewDefinition node) => 
				new Builder(node);
		}

		#region Serializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2RootViewDefinition>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Must keep the same order that CreateObject reads in, or children would be
			/// deserialized into the wrong positions.
			/// </summary>
			protected override void WriteChildren(Db2RootViewDefinition node, SerializerContext ctx)
			{
				ctx.Write(node.MODE);
				ctx.Write(node.DB2SQL);
				node.Lpar.Serialize(ctx);
				ctx.Write(node.OIDColumnDefinition);
				node.Comma.Serialize(ctx);
				node.Db2WithOptions.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so no null check runs on the children that are read
			/// back.
			/// </summary>
			protected override Db2RootViewDefinition CreateObject(SerializerContext ctx) =>
				new Db2RootViewDefinition((Db2Keyword)ctx.Read(), (Db2Keyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), (Db2OIDColumnDefinition)ctx.Read(),
					Option<SqlPunctuator>.Read(ctx), Option<Db2WithOptions>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
		}
		#endregion

		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2RootViewDefinition>
		{
			/// <summary>
			/// Punctuation flags are set only when the origin has that token, and then to true. On
			/// build, Copy therefore inserts a new punctuator rather than reusing the origin's
			/// instance. An absent token leaves the flag null, which keeps the origin's empty
			/// value.
			/// </summary>
			public Builder(Db2RootViewDefinition origin = default) : base(origin)
			{
				if (origin is not null)
				{
					if (origin.Lpar.HasValue) @lpar = origin.Lpar.HasValue;
					oIDColumnDefinition.Value = origin.OIDColumnDefinition;
					if (origin.Comma.HasValue) @comma = origin.Comma.HasValue;
					if (origin.Db2WithOptions.HasValue) @db2WithOptions.Value = origin.Db2WithOptions.Value;
					if (origin.Rpar.HasValue) @rpar = origin.Rpar.HasValue;
				}
			}

			public override int TypeId => Db2Constants.RootViewDefinition;

			bool? lpar;
			public bool? Lpar
			{
				get => lpar;
				set
				{
					lpar = value;
					// Every setter marks the builder modified, even when the value is unchanged.
					SetModified();
				}
			}

			Member<Db2OIDColumnDefinition> oIDColumnDefinition;
			public Db2OIDColumnDefinition OIDColumnDefinition
			{
				get => oIDColumnDefinition.Value;
				// Null is rejected because the node requires this child.
				set => oIDColumnDefinition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OIDColumnDefinition value can't be null."), this);
			}

			public TBuilder GetOIDColumnDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2OIDColumnDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder(factory, ref oIDColumnDefinition);

			public void SetOIDColumnDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2OIDColumnDefinition => oIDColumnDefinition.SetBuilder(builder, this);

			public MemberProxy<Db2OIDColumnDefinition> GetOIDColumnDefinitionSlot() => CreateMemberProxy<Builder, Db2OIDColumnDefinition>(this, static builder => ref builder.oIDColumnDefinition);

			bool? comma;
			public bool? Comma
			{
				get => comma;
				set
				{
					comma = value;
					SetModified();
				}
			}

			Member<Db2WithOptions> db2WithOptions;
			public Db2WithOptions Db2WithOptions
			{
				get => db2WithOptions.Value;
				// Null is accepted because WITH options are optional.
				set => db2WithOptions.SetValue(value, this);
			}

			public TBuilder GetDb2WithOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2WithOptions where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				GetBuilder(factory, ref db2WithOptions);

			/// <summary>
			/// Convenience overload that supplies Db2WithOptions.Factory as the builder factory.
			/// </summary>
			public Db2WithOptions.Builder GetDb2WithOptionsBuilder() =>
				GetDb2WithOptionsBuilder<Db2WithOptions, Db2WithOptions.Builder>(Db2WithOptions.Factory);

			public void SetDb2WithOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2WithOptions => db2WithOptions.SetBuilder(builder, this);

			public MemberProxy<Db2WithOptions> GetDb2WithOptionsSlot() => CreateMemberProxy<Builder, Db2WithOptions>(this, static builder => ref builder.db2WithOptions);

			bool? rpar;
			public bool? Rpar
			{
				get => rpar;
				set
				{
					rpar = value;
					SetModified();
				}
			}

			protected override Db2RootViewDefinition BuildImpl()
			{
				// Option.New always yields a non-null argument, so the WITH options come from this
				// builder's member instead of falling back to the origin's value. A child builder,
				// when one is set, takes precedence over a directly assigned value.
				if (Origin is not null)
					return Origin.Copy(lpar, oIDColumnDefinition.GetValue(), comma, 
						Option.New(db2WithOptions.Builder?.Build() ?? db2WithOptions.Value), rpar, CopyTrackerToken);
				try
				{
					// Without an origin, the node is built from scratch and the builder's comments
					// are passed along.
					return Db2Emit.Instance.RootViewDefinition(oIDColumnDefinition.GetValue(), lpar, comma, db2WithOptions.Builder?.Build() ?? db2WithOptions.Value, rpar, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Translates the ArgumentNullException raised for a missing required child
					// into the builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
