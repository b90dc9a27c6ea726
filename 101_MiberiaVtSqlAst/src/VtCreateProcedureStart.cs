// Added: the first commit uses this node class (VtEmit.CreateCreateProcedureStart, VtConstants.CreateProcedureStart, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	/// <summary>
	/// CREATE [options] PROCEDURE [IF NOT EXISTS]: the ANSI procedure start with the IF NOT EXISTS clause.
	/// </summary>
	public class VtCreateProcedureStart : SqlCreateProcedureStart, IVtAst
	{
		/// <summary>
		/// Holds the optional IF NOT EXISTS clause. The constructors that take member values assign
		/// it. The error and raw-text constructors leave it at the default Option value.
		/// </summary>
		public readonly Option<SqlIfNotExists> IfNotExists;

		public new const string NodeName = "CreateProcedureStart";

		/// <summary>
		/// Each constructor that takes member values reads this field, which makes the class's
		/// static field initialisers run first, and with them the read of
		/// VtLanguageServices.InitToken. The class has no static constructor, so without that read
		/// the runtime may put off this initialisation.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Used only as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723798101003L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so the checks happen before
		/// any base constructor runs. It either throws or returns true, so the conditional always
		/// passes create on. IfNotExists is not checked, which lets the clause be absent.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure, Option<SqlIfNotExists> ifNotExists)
			: this(MemberValidation(create, startOptions, procedure) ? create : null, startOptions, procedure, ifNotExists, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure)
		{
			// Example: with create set and both startOptions and procedure null, missing is
			// "StartOptions", and that name becomes the exception's ParamName.
			string missing =
				create == null ? "Create" :
				startOptions == null ? "StartOptions" :
				procedure == null ? "Procedure" :
				null;
			if (missing != null)
			{
				// If this is thrown while Builder.BuildImpl creates a node, its catch turns it
				// into the builder's missing-member exception.
				throw new ArgumentNullException(missing, "VtCreateProcedureStart must not contain null members.");
			}
			// Returning true is what lets the conditional in the validating constructors pass
			// create through unchanged.
			return true;
		}

		/// <summary>
		/// The unused int only gives this unvalidated overload its own signature.
		/// Serializer.CreateObject calls it with 0, and the 0 passed to base selects the base
		/// class's matching four-argument overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure, Option<SqlIfNotExists> ifNotExists, int __filler)
			: base(create, startOptions, procedure, 0)
		{
			_ = InitToken;
			IfNotExists = ifNotExists;
		}

		/// <summary>
		/// Checks members the same way as the first constructor, then passes the caller's location
		/// on by ref to the unvalidated overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, startOptions, procedure) ? create : null, startOptions, procedure, ifNotExists)
		{
		}

		[ExcludeFromCodeCoverage]
		protected VtCreateProcedureStart(ref LocationInfo locationInfo, SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlKeyword procedure, Option<SqlIfNotExists> ifNotExists)
			: base(ref locationInfo, create, startOptions, procedure)
		{
			_ = InitToken;
			IfNotExists = ifNotExists;
		}

		/// <summary>
		/// Error-node constructor: it neither reads InitToken nor sets IfNotExists.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected VtCreateProcedureStart(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal VtCreateProcedureStart(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always passes true as the base's error flag. NodeFactory uses it for error nodes at a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal VtCreateProcedureStart(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected VtCreateProcedureStart(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Must equal Builder.TypeId, which returns the same constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => VtConstants.CreateProcedureStart;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => VtLanguageServices.Instance;

		/// <summary>
		/// Indexes 0 to 3 map to Create, StartOptions, Procedure and IfNotExists, and the result is
		/// whatever the chosen Fill returns. Keyword tokens go through slot.Fill, while the
		/// sequence and the option fill the slot themselves. Any other index, negatives included,
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 4.
			switch (index)
			{
				case 0:
					return slot.Fill(Create);
				case 1:
					return StartOptions.Fill(ref slot);
				case 2:
					return slot.Fill(Procedure);
				case 3:
					return IfNotExists.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Hides the inherited static Factory, so code that uses this type gets a factory typed to
		/// this node and its Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<VtCreateProcedureStart, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new VtCreateProcedureStart Copy(Sequence<SqlStartOption> startOptions = null, Option<SqlIfNotExists>? ifNotExists = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null startOptions keeps StartOptions, and a null Nullable keeps IfNotExists.
			// Passing an Option with no value, instead of leaving the argument out, drops the
			// clause, because only a missing Nullable falls back. Create and Procedure always come
			// from this node.
			var copy = VtEmit.Instance.CreateCreateProcedureStart(Create, startOptions ?? StartOptions, Procedure, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, all four members go through the context, so a replacer can also swap
			// the CREATE and PROCEDURE keywords.
			return VtEmit.Instance.CreateCreateProcedureStart(ctx.Apply(Create), ctx.Apply(StartOptions), ctx.Apply(Procedure), ctx.Apply(IfNotExists));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtCreateProcedureStart, Builder>
		{
			protected override VtCreateProcedureStart CreateErrorNode(ref LocationInfo location)
			{
				return new VtCreateProcedureStart(ref location);
			}

			protected override VtCreateProcedureStart CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtCreateProcedureStart(text);
			}

			public override Builder CreateBuilder(VtCreateProcedureStart node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute lets a composition container find this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<VtCreateProcedureStart>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(VtCreateProcedureStart node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Create);
				// The sequence and the option write themselves, matching the Sequence.Read and
				// Option.Read calls in CreateObject.
				node.StartOptions.Serialize(ctx);
				ctx.Write(node.Procedure);
				node.IfNotExists.Serialize(ctx);
			}

			/// <summary>
			/// The two keyword reads are cast, so a different node type at either of those
			/// positions throws InvalidCastException.
			/// </summary>
			protected override VtCreateProcedureStart CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new VtCreateProcedureStart((SqlKeyword)ctx.Read(), Sequence<SqlStartOption>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<VtCreateProcedureStart>
		{
			private Sequence<SqlStartOption> startOptions;
			private Member<SqlIfNotExists> ifNotExists;

			public Builder(VtCreateProcedureStart origin = null) : base(origin)
			{
				// With no origin, startOptions stays null and ifNotExists stays unset.
				if (origin != null)
				{
					startOptions = origin.StartOptions;
					// Copies the clause only when the origin has one, so an absent clause leaves
					// the member unset.
					if (origin.IfNotExists.HasValue)
					{
						ifNotExists.Value = origin.IfNotExists.Value;
					}
				}
			}

			public override int TypeId => VtConstants.CreateProcedureStart;

			public Sequence<SqlStartOption> StartOptions
			{
				get => startOptions;
				set
				{
					startOptions = value;
					// Marks the builder as changed; a direct write to the field would skip this.
					SetModified();
				}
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
				// The lambda returns a reference to the field, so reads and writes through the
				// proxy act on this builder's own ifNotExists.
				return CreateMemberProxy(this, builder => ref builder.ifNotExists);
			}

			protected override VtCreateProcedureStart BuildImpl()
			{
				// With an origin, building means copying it, so its CREATE and PROCEDURE tokens
				// are kept and only the two editable members come from the builder.
				if (Origin != null)
				{
					return Origin.Copy(startOptions, Option.New(ifNotExists.GetValue()), CopyTrackerToken);
				}
				// Without an origin no keyword tokens are passed in. An ArgumentNullException
				// raised while the node is created becomes the builder's missing-member exception.
				try
				{
					return VtEmit.Instance.CreateProcedureStart(startOptions, ifNotExists.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
