using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///     Start of an Oracle CREATE TYPE statement.
    /// </summary>
    public class OraCreateTypeStart: SqlCreateTypeStart, ISqlTypeBodyStart
	{
		public const string NodeName = "CreateTypeStart";
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		private static NodeFactory factory = null;
		[AfterAttribute("Type")]
        public readonly OraKeyword Body;
		private const long uniqueKey = 639276723779024996L;

		/// <exclude />
		[ExcludeFromCodeCoverage]
        internal OraCreateTypeStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type, OraKeyword body)
            : this(MemberValidation(create, startOptions, type, body) ? create : null, startOptions, type, body, 0)
		{
		}

		/// <exclude />
		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type, OraKeyword body)
		{
			// The first null member found, checked in declaration order, names the exception, so
			// only one missing member is reported even when several are null.
			string failedMemberName = create == null ? "Create" : startOptions == null ? "StartOptions" : type == null ? "Type" : body == null ? "Body" : null;
			if (failedMemberName != null)
			{
				throw new ArgumentNullException(failedMemberName,
					"OraCreateTypeStart must not contain null members.");
			}
			// Always true when it returns; the constructor chains through this call only so
			// validation runs before the base constructor sees the arguments.
			return true;
		}

		/// <exclude />
		[ExcludeFromCodeCoverage]
        protected OraCreateTypeStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type, OraKeyword body, int __filler)
			: base(create, startOptions, type, 0)
		{
			// Reading InitToken forces the static initializer to run, which ties this node type to
			// OraLanguageServices before any instance is used.
			_ = InitToken;
			this.Body = body;
		}

		/// <exclude />
		[ExcludeFromCodeCoverage]
        internal OraCreateTypeStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type, OraKeyword body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, startOptions, type, body) ? create : null, startOptions, type, body)
		{
		}

		/// <exclude />
		[ExcludeFromCodeCoverage]
        protected OraCreateTypeStart(ref LocationInfo locationInfo, SqlKeyword create, Sequence<SqlStartOption> startOptions, SqlTypeOrDomainKeyword type, OraKeyword body)
			: base(ref locationInfo, create, startOptions, type)
		{
			_ = InitToken;
			this.Body = body;
		}

		/// <exclude />
		[ExcludeFromCodeCoverage]
        protected OraCreateTypeStart(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeStart(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeStart(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

		/// <exclude />
		[ExcludeFromCodeCoverage]
        protected OraCreateTypeStart(PlainAtom node)
            : base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Gets the numeric identifier of this element.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int AstType
		{
            get { return OraConstants.CreateTypeStart; }
		}

		/// <summary>
		/// Gets the slot at the given index in the child collection.
		/// </summary>
		/// <param name = "index">The slot index.</param>
		/// <param name = "slot">The slot to fill.</param>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match WriteChildren and CreateObject in the serializer and the
			// constructor parameter order; reordering one without the others breaks traversal or
			// round-tripping.
			switch (index)
			{
				case 0: return slot.Fill(this.Create);
				// StartOptions is a sequence and fills the slot itself rather than being passed as
				// a single atom.
				case 1: return this.StartOptions.Fill(ref slot);
				case 2: return slot.Fill(this.Type);
				case 3: return slot.Fill(this.Body);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Gets the number of slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int SlotCount
		{
			// Must equal the number of cases in GetSlot above.
			get { return 4; }
		}

		/// <summary>
		/// Gets the factory.
		/// </summary>
		public static new Factory<OraCreateTypeStart, OraCreateTypeStart.Builder> Factory
		{
			// Lazily created without locking, so two threads may each build a NodeFactory; the
			// last assignment wins.
			[ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="startOptions">Language element corresponding to: Definition of the startOptions parameter.</param>
		/// <param name="trackerTokenSource">Token used to track copies of this object.</param>
		[ExcludeFromCodeCoverage]
        public OraCreateTypeStart Copy(Sequence<SqlStartOption> startOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only StartOptions can be replaced; Create, Type and Body are always taken from this
			// node. A null argument keeps the current options.
			OraCreateTypeStart result = OraEmit.Instance.CreateCreateTypeStart(this.Create, startOptions ?? this.StartOptions, this.Type, this.Body);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <exclude />
		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member goes through the replacer context, so any child may be swapped, unlike
			// Copy.
			return OraEmit.Instance.CreateCreateTypeStart(
				ctx.Apply(this.Create),
				ctx.Apply(this.StartOptions),
				ctx.Apply(this.Type),
				ctx.Apply(this.Body));
		}

		/// <summary>
		/// Gets the <see cref="LanguageServices"/> for this element.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		/// <exclude />
		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateTypeStart, OraCreateTypeStart.Builder>
		{
			/// <summary>
			/// Instantiates a error node of type OraCreateTypeStart.
			/// </summary>
			protected override OraCreateTypeStart CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateTypeStart(ref location);
			}

			/// <summary>
			/// Instantiates a error node of type OraCreateTypeStart.
			/// </summary>
			protected override OraCreateTypeStart CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateTypeStart(text);
			}

			/// <summary>
			/// Creates a builder.
			/// </summary>
			/// <param name="node">The node for which the builder must be created.</param>
			/// <returns>The newly created builder.</returns>
			public override OraCreateTypeStart.Builder CreateBuilder(OraCreateTypeStart node) { return new OraCreateTypeStart.Builder(node); }
		}

		/// <exclude />
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeStart>
		{
			public override long Key
			{
				// Identifies this node type in serialized data; changing it makes previously
				// written data unreadable by this serializer.
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraCreateTypeStart node, SerializerContext ctx)
			{
				// Write order is the read order in CreateObject below and must stay in step with
				// it.
				ctx.Write(node.Create);
				node.StartOptions.Serialize(ctx);
				ctx.Write(node.Type);
				ctx.Write(node.Body);
			}

			/// <exclude />
			protected override OraCreateTypeStart CreateObject(SerializerContext ctx)
			{
				// Uses the constructor with the filler argument, which skips MemberValidation, so
				// deserialized nulls are not rejected here.
				return new OraCreateTypeStart(
					(SqlKeyword)ctx.Read(),
					Sequence<SqlStartOption>.Read(ctx),
					(SqlTypeOrDomainKeyword)ctx.Read(),
					(OraKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Builder for OraCreateTypeStart.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraCreateTypeStart>
		{
			private Sequence<SqlStartOption> startOptions;
			private SequenceBuilder<SqlStartOption> startOptionsBuilder;

			/// <summary>
			/// Initializes a new instance of this class.
			/// </summary>
			/// <param name="origin">Optional. The <see cref="OraCreateTypeStart"/> from which to derive initial values.</param>
			public Builder(OraCreateTypeStart origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Only StartOptions is carried over; the other members come from Origin when
					// building.
					this.startOptions = origin.StartOptions;
				}
			}

			public override int TypeId
			{
                get { return OraConstants.CreateTypeStart; }
			}

			/// <summary>
			/// Gets a <see cref="SequenceBuilder{T}"/> for the
			/// <see cref="StartOptions"/> element.
			/// </summary>
			public SequenceBuilder<SqlStartOption> StartOptionsBuilder
			{
				// The sequence builder is created on first access from the current StartOptions
				// value.
				get { return this.startOptionsBuilder ?? (this.startOptionsBuilder = this.CreateSequenceBuilder(this.startOptions)); }
			}

			/// <summary>
			/// StartOptions element.
			/// </summary>
			/// <value>Sequence of syntactic elements.</value>
			public Sequence<SqlStartOption> StartOptions
			{
				get { return this.startOptions; }
				set
				{
					this.startOptions = value;
					this.SetModified();
					// Dropping the sequence builder makes the newly set value take precedence in
					// BuildImpl.
					this.startOptionsBuilder = null;
				}
			}

			/// <exclude />
			protected override OraCreateTypeStart BuildImpl()
			{
				if (this.Origin != null)
				{
					// A pending sequence builder wins over the StartOptions field; with an origin,
					// building is a copy so the origin's other members are kept.
					return this.Origin.Copy(this.startOptionsBuilder?.Build() ?? this.startOptions, this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, only StartOptions and comments are supplied; the
					// remaining members are left to OraEmit.
					return OraEmit.Instance.CreateTypeStart(
						this.startOptionsBuilder?.Build() ?? this.startOptions,
						this.Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns a null member reported by construction into the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
