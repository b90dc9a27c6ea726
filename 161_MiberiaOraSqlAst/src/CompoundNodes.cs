/*
 * Defines three immutable syntax-tree node types for the Ora SQL dialect. Each node keeps its
 * child keywords, literals and optional parts in readonly fields and lists them by index through
 * GetSlot and SlotCount. New nodes come from Copy, Replace or a nested Builder, and those paths
 * create them through OraEmit.Instance rather than calling constructors directly. Each type has a
 * nested Serializer, keyed by a fixed long, that writes children in slot order and reads them back
 * in the same order. OraDelimitedBy's Value choice can hold an OraDetectedNewline node, which
 * links the first two types.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Node with a Delimited keyword, a By keyword and a Value that holds one of two alternatives.
	/// The Builder can change only Value.
	/// </summary>
	public class
	OraDelimitedBy
		: OraCompound
	{
		public readonly
		OraKeyword
		Delimited;

		public readonly
		SqlKeyword
		By;

		/// <summary>
		/// Copy treats a choice whose Kind is 0 as "no replacement given", and MemberValidation
		/// rejects a choice whose Value is null.
		/// </summary>
		public readonly
		Choice<
		OraHexadecimalString,
		OraDetectedNewline>
		Value;

		public const string
		NodeName = "DelimitedBy";

		/// <summary>
		/// Validating constructor. MemberValidation runs inside the chained-constructor arguments,
		/// so the check happens before the base constructor runs. It either throws or returns true,
		/// so the ternary always passes delimited through unchanged, and the trailing 0 selects the
		/// overload that only assigns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal
		OraDelimitedBy(
			OraKeyword delimited,
			SqlKeyword by,
			Choice<
			OraHexadecimalString,
			OraDetectedNewline> value)
		: this(
			MemberValidation(
				delimited,
				by,
				value) ? delimited : null,
			by,
			value,
			0)
		{
		}

		[ExcludeFromCodeCoverage]
		static
		bool
		MemberValidation(
			OraKeyword delimited,
			SqlKeyword by,
			Choice<
			OraHexadecimalString,
			OraDetectedNewline> value)
		{
			// Only the first null member is reported, checked in the order Delimited, By, Value.
			// For example, if both by and value are null, ParamName is "By".
			var isNull =
				delimited == null ? "Delimited"
				: by == null ? "By"
				: value.Value == null ? "Value"
				: null;

			if (isNull != null)
			{
				throw new ArgumentNullException(
				isNull,
				"OraDelimitedBy must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns without validating. The unused int only makes this signature differ from the
		/// validating one with the same member types. Serializer.CreateObject calls this overload,
		/// so deserialized nodes are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		OraDelimitedBy(
			OraKeyword delimited,
			SqlKeyword by,
			Choice<
			OraHexadecimalString,
			OraDetectedNewline> value,
			int __filler)
		: base(
			0)
		{
			this.Delimited = delimited;
			this.By = by;
			this.Value = value;
		}

		/// <summary>
		/// Same validation as the first constructor, but the location is passed by ref to the
		/// overload that records it instead of base(0).
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal
		OraDelimitedBy(
			OraKeyword delimited,
			SqlKeyword by,
			Choice<
			OraHexadecimalString,
			OraDetectedNewline> value,
			ref LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(
				delimited,
				by,
				value) ? delimited : null,
			by,
			value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected
		OraDelimitedBy(
			ref LocationInfo locationInfo,
			OraKeyword delimited,
			SqlKeyword by,
			Choice<
			OraHexadecimalString,
			OraDetectedNewline> value)
		: base(
			ref locationInfo)
		{
			this.Delimited = delimited;
			this.By = by;
			this.Value = value;
		}

		/// <summary>
		/// Error-node overloads leave every member at its default and skip validation. NodeFactory
		/// reaches them through the ref-location overload, which passes isError as true, and
		/// through the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		OraDelimitedBy(
			ref LocationInfo locationInfo,
			bool isError)
		: base(
			ref locationInfo,
			isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal
		OraDelimitedBy(
			Sequence<PlainAtom> text)
		: base(
			text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal
		OraDelimitedBy(
			ref LocationInfo locationInfo)
		: base(
			ref locationInfo,
			true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected
		OraDelimitedBy(
			PlainAtom node)
		: base(
			node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override
		int
		AstType
		{
			get { return OraConstants.DelimitedBy; }
		}

		/// <summary>
		/// Indices follow declaration order and must stay in step with SlotCount (3). The choice
		/// child fills the slot through its own Fill because it is not a single node. Any other
		/// index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override
		int
		GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Delimited);
				case 1: return slot.Fill(this.By);
				case 2: return this.Value.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override
		int
		SlotCount
		{
			get { return 3; }
		}

		/// <summary>
		/// Created on the first read of Factory and reused on later reads. The null-coalescing
		/// assignment takes no lock.
		/// </summary>
		static
		NodeFactory
		factory;

		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data. It must differ
		/// from the other types' keys and stay unchanged for data already written.
		/// </summary>
		const long uniqueKey = 639276723778561625L;

		[ExcludeFromCodeCoverage]
		public static
		Factory<OraDelimitedBy, Builder>
		Factory
		{
			get { return factory
			?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only Value can be replaced. Delimited and By are always carried over from this node. A
		/// default argument (Kind 0) keeps the current Value. TrackCopy then links the new node to
		/// this one through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public
		OraDelimitedBy
		Copy(
			Choice<
			OraHexadecimalString,
			OraDetectedNewline> value = default(
			Choice<
			OraHexadecimalString,
			OraDetectedNewline>),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var @new = OraEmit.Instance.CreateDelimitedBy(
				this.Delimited,
				this.By,
				value.Kind == 0
					? this.Value
					: value);

			this.TrackCopy(@new, trackerTokenSource);

			return @new;
		}

		/// <summary>
		/// Passes every child through the replacer context and builds a fresh node, with the
		/// arguments in constructor parameter order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override
		Compound
		Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateDelimitedBy(
				ctx.Apply<OraKeyword>(Delimited),
				ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(By),
				ctx.Apply<OraHexadecimalString, OraDetectedNewline>(Value));
		}

		/// <summary>
		/// Gives the shared Factory its error nodes, made from a location or from raw text, and its
		/// builders seeded from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class
		NodeFactory
		: Factory<OraDelimitedBy, Builder>
		{
			protected override
			OraDelimitedBy
			CreateErrorNode(
				ref LocationInfo location)
			{
				return new OraDelimitedBy(
					ref location);
			}

			protected override
			OraDelimitedBy
			CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new OraDelimitedBy(
					text);
			}

			public override
			Builder
			CreateBuilder(
				OraDelimitedBy node)
			{
				return new Builder(
					node);
			}
		}

		/// <summary>
		/// The MEF Export attribute lets a composition container find this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal
		class
		Serializer
		: CompoundSerializer<OraDelimitedBy>
		{
			public override
			long
			Key
			{
				get { return OraDelimitedBy.uniqueKey; }
			}

			/// <summary>
			/// The write order here (Delimited, By, Value) is the read order in CreateObject.
			/// Changing one without the other corrupts round-trips.
			/// </summary>
			protected override
			void
			WriteChildren(
				OraDelimitedBy node,
				SerializerContext ctx)
			{
				ctx.Write(node.Delimited);
				ctx.Write(node.By);
				node.Value.Serialize(ctx);
			}

			protected override
			OraDelimitedBy
			CreateObject(
				SerializerContext ctx)
			{
				return new OraDelimitedBy(
					(OraKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Choice<
					OraHexadecimalString,
					OraDetectedNewline>.Read(ctx),
					0);
			}
		}

		/// <summary>
		/// Holds only the Value part. Delimited and By are not settable here and come from the
		/// origin or from OraEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new
		class
		Builder
		: CompoundBuilder<OraDelimitedBy>
		{
			/// <summary>
			/// When valueBuilder exists, BuildImpl builds from it and stores the result back in
			/// value. Otherwise value is used as is.
			/// </summary>
			Choice<
			OraHexadecimalString,
			OraDetectedNewline>
			value;
			ChoiceBuilder<
			OraHexadecimalString,
			OraDetectedNewline>
			valueBuilder;

			/// <summary>
			/// With an origin, value starts as the origin's choice. Without one, it stays at its
			/// default until set.
			/// </summary>
			public
			Builder(OraDelimitedBy origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.value = origin.Value;
				}
			}

			public override
			int
			TypeId
			{
				get { return OraConstants.DelimitedBy; }
			}

			/// <summary>
			/// Created lazily from the current value. Assigning Value discards it, so edits made
			/// through an earlier ValueBuilder are lost once Value is set.
			/// </summary>
			public
			ChoiceBuilder<
			OraHexadecimalString,
			OraDetectedNewline>
			ValueBuilder
			{
				get { return this.valueBuilder
				?? (this.valueBuilder = CreateChoiceBuilder(this.value)); }
			}

			public
			Choice<
			OraHexadecimalString,
			OraDetectedNewline>
			Value
			{
				get { return this.value; }

				set
				{
				// The null check applies only when there is no origin. With an origin, a default
				// choice is accepted, and Copy then keeps the origin's Value.
				if (Origin == null && value.Value == null)
				{
					throw new ArgumentNullException(
						"value",
						"Value value can't be null.");
				}

				this.value = value;
				SetModified();

				this.valueBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, the result is a tracked copy. Otherwise OraEmit.Instance.DelimitedBy
			/// creates the node with the collected comments, and an ArgumentNullException from a
			/// missing part is turned into the builder's missing-member exception.
			/// </summary>
			protected override
			OraDelimitedBy
			BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
					value: this.valueBuilder != null
					? this.value = valueBuilder.Build()
					: this.value,
					trackerTokenSource: this.CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance
					.DelimitedBy(
					value: this.valueBuilder != null
							? this.value = valueBuilder.Build()
							: this.value,
					comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
				throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Node with an optional Detected keyword and a Newline keyword.
	/// </summary>
	public class
	OraDetectedNewline
		: OraCompound
	{
		public readonly
		Option<OraKeyword>
		Detected;

		public readonly
		OraKeyword
		Newline;

		public const string
		NodeName = "DetectedNewline";

		[ExcludeFromCodeCoverage]
		static
		bool
		MemberValidation(
			OraKeyword newline)
		{
			var isNull =
				newline == null ? "Newline"
				: null;

			if (isNull != null)
			{
				throw new ArgumentNullException(
				isNull,
				"OraDetectedNewline must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal OraDetectedNewline(Option<OraKeyword> detected, OraKeyword newline) : this(detected, newline, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraDetectedNewline(Option<OraKeyword> detected, OraKeyword newline, ref LocationInfo locationInfo) : this(ref locationInfo, detected, newline) { }

		[ExcludeFromCodeCoverage]
		protected
		OraDetectedNewline(
			Option<OraKeyword> detected,
			OraKeyword newline,
			int __filler)
		: base(
			0)
		{
			this.Detected = detected;
			this.Newline = newline;
		}

		[ExcludeFromCodeCoverage]
		protected
		OraDetectedNewline(
			ref LocationInfo locationInfo,
			Option<OraKeyword> detected,
			OraKeyword newline)
		: base(
			ref locationInfo)
		{
			this.Detected = detected;
			this.Newline = newline;
		}

		[ExcludeFromCodeCoverage]
		protected
		OraDetectedNewline(
			ref LocationInfo locationInfo,
			bool isError)
		: base(
			ref locationInfo,
			isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal
		OraDetectedNewline(
			Sequence<PlainAtom> text)
		: base(
			text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal
		OraDetectedNewline(
			ref LocationInfo locationInfo)
		: base(
			ref locationInfo,
			true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected
		OraDetectedNewline(
			PlainAtom node)
		: base(
			node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override
		int
		AstType
		{
			get { return OraConstants.DetectedNewline; }
		}

		/// <summary>
		/// Detected is an Option, so it fills the slot itself. Newline is filled as a plain node.
		/// SlotCount must stay 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override
		int
		GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return this.Detected.Fill(ref slot);
				case 1: return slot.Fill(this.Newline);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override
		int
		SlotCount
		{
			get { return 2; }
		}

		static
		NodeFactory
		factory;

		const long uniqueKey = 639276723778562848L;

		[ExcludeFromCodeCoverage]
		public static
		Factory<OraDetectedNewline, Builder>
		Factory
		{
			get { return factory
			?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Tri-state argument. null keeps the current Detected, true sets the Detected keyword, and
		/// false sets an empty option. For example, Copy(detected: false) on a node that has the
		/// keyword returns a copy without it, with the same Newline.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public
		OraDetectedNewline
		Copy(
			bool? detected = default(bool?),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var @new = OraEmit.Instance.CreateDetectedNewline(
				detected.HasValue
				? detected.Value
				? (Option<OraKeyword>)(OraKeyword)Keyword.Detected
				: (Option<OraKeyword>)Option.Empty
				: this.Detected,
				this.Newline);

			this.TrackCopy(@new, trackerTokenSource);

			return @new;
		}

		[ExcludeFromCodeCoverage]
		protected override
		Compound
		Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateDetectedNewline(
				ctx.Apply<OraKeyword>(Detected),
				ctx.Apply<OraKeyword>(Newline));
		}

		[ExcludeFromCodeCoverage]
		class
		NodeFactory
		: Factory<OraDetectedNewline, Builder>
		{
			protected override
			OraDetectedNewline
			CreateErrorNode(
				ref LocationInfo location)
			{
				return new OraDetectedNewline(
					ref location);
			}

			protected override
			OraDetectedNewline
			CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new OraDetectedNewline(
					text);
			}

			public override
			Builder
			CreateBuilder(
				OraDetectedNewline node)
			{
				return new Builder(
					node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal
		class
		Serializer
		: CompoundSerializer<OraDetectedNewline>
		{
			public override
			long
			Key
			{
				get { return OraDetectedNewline.uniqueKey; }
			}

			/// <summary>
			/// The option is written before Newline, and CreateObject reads them in that order.
			/// </summary>
			protected override
			void
			WriteChildren(
				OraDetectedNewline node,
				SerializerContext ctx)
			{
				node.Detected.Serialize(ctx);
				ctx.Write(node.Newline);
			}

			protected override
			OraDetectedNewline
			CreateObject(
				SerializerContext ctx)
			{
				return new OraDetectedNewline(
					Option<OraKeyword>.Read(ctx),
					(OraKeyword)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new
		class
		Builder
		: CompoundBuilder<OraDetectedNewline>
		{
			/// <summary>
			/// null means "unchanged". With an origin, Copy then keeps the origin's Detected.
			/// </summary>
			bool?
			detected;

			public
			Builder(OraDetectedNewline origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					// Seeds true only when the origin has the keyword. Otherwise detected stays
					// null, which Copy reads as keep.
					if (origin.Detected.HasValue)
					{
						this.detected = origin.Detected.HasValue;
					}
				}
			}

			public override
			int
			TypeId
			{
				get { return OraConstants.DetectedNewline; }
			}

			public
			bool?
			Detected
			{
				get { return this.detected; }

				set
				{
				this.detected = value;
				SetModified();

				}
			}

			/// <summary>
			/// Same flow as the other builders: with an origin, copy with the tri-state flag;
			/// otherwise create through OraEmit.Instance, mapping missing parts to the builder's
			/// exception.
			/// </summary>
			protected override
			OraDetectedNewline
			BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
					detected: this.detected,
					trackerTokenSource: this.CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance
					.DetectedNewline(
					detected: this.detected,
					comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
				throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Node with Enclosed, By and String as required children, plus an optional And keyword and an
	/// optional second literal.
	/// </summary>
	public class
	OraEnclosedBy
		: OraCompound
	{
		public readonly
		OraKeyword
		Enclosed;

		public readonly
		SqlKeyword
		By;

		public readonly
		SqlLiteral
		String;

		public readonly
		Option<SqlKeyword>
		And;

		public readonly
		Option<SqlLiteral>
		String2;

		public const string
		NodeName = "EnclosedBy";

		[ExcludeFromCodeCoverage]
		internal
		OraEnclosedBy(
			OraKeyword enclosed,
			SqlKeyword by,
			SqlLiteral @string,
			Option<SqlKeyword> and,
			Option<SqlLiteral> string2)
		: this(
			MemberValidation(
				enclosed,
				by,
				@string) ? enclosed : null,
			by,
			@string,
			and,
			string2,
			0)
		{
		}

		/// <summary>
		/// Only the three required children are checked. And and String2 are Options and may be
		/// empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static
		bool
		MemberValidation(
			OraKeyword enclosed,
			SqlKeyword by,
			SqlLiteral @string)
		{
			var isNull =
				enclosed == null ? "Enclosed"
				: by == null ? "By"
				: @string == null ? "String"
				: null;

			if (isNull != null)
			{
				throw new ArgumentNullException(
				isNull,
				"OraEnclosedBy must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected
		OraEnclosedBy(
			OraKeyword enclosed,
			SqlKeyword by,
			SqlLiteral @string,
			Option<SqlKeyword> and,
			Option<SqlLiteral> string2,
			int __filler)
		: base(
			0)
		{
			this.Enclosed = enclosed;
			this.By = by;
			this.String = @string;
			this.And = and;
			this.String2 = string2;
		}

		[ExcludeFromCodeCoverage]
		internal
		OraEnclosedBy(
			OraKeyword enclosed,
			SqlKeyword by,
			SqlLiteral @string,
			Option<SqlKeyword> and,
			Option<SqlLiteral> string2,
			ref LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(
				enclosed,
				by,
				@string) ? enclosed : null,
			by,
			@string,
			and,
			string2)
		{
		}

		[ExcludeFromCodeCoverage]
		protected
		OraEnclosedBy(
			ref LocationInfo locationInfo,
			OraKeyword enclosed,
			SqlKeyword by,
			SqlLiteral @string,
			Option<SqlKeyword> and,
			Option<SqlLiteral> string2)
		: base(
			ref locationInfo)
		{
			this.Enclosed = enclosed;
			this.By = by;
			this.String = @string;
			this.And = and;
			this.String2 = string2;
		}

		[ExcludeFromCodeCoverage]
		protected
		OraEnclosedBy(
			ref LocationInfo locationInfo,
			bool isError)
		: base(
			ref locationInfo,
			isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal
		OraEnclosedBy(
			Sequence<PlainAtom> text)
		: base(
			text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal
		OraEnclosedBy(
			ref LocationInfo locationInfo)
		: base(
			ref locationInfo,
			true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected
		OraEnclosedBy(
			PlainAtom node)
		: base(
			node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override
		int
		AstType
		{
			get { return OraConstants.EnclosedBy; }
		}

		/// <summary>
		/// Slots 3 and 4 are Options and fill the slot themselves. The order must match the
		/// serializer and SlotCount (5).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override
		int
		GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Enclosed);
				case 1: return slot.Fill(this.By);
				case 2: return slot.Fill(this.String);
				case 3: return this.And.Fill(ref slot);
				case 4: return this.String2.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override
		int
		SlotCount
		{
			get { return 5; }
		}

		static
		NodeFactory
		factory;

		const long uniqueKey = 639276723778564375L;

		[ExcludeFromCodeCoverage]
		public static
		Factory<OraEnclosedBy, Builder>
		Factory
		{
			get { return factory
			?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public
		OraEnclosedBy
		Copy(
			SqlLiteral @string = null,
			bool? and = null,
			Option<SqlLiteral>? string2 = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var @new = OraEmit.Instance.CreateEnclosedBy(
				this.Enclosed,
				this.By,
				@string == null
					? this.String
					: @string,
				and.HasValue
				? and.Value
				? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.And
				: (Option<SqlKeyword>)Option.Empty
				: this.And,
				string2.HasValue
					? string2.Value
					: this.String2);

			this.TrackCopy(@new, trackerTokenSource);

			return @new;
		}

		[ExcludeFromCodeCoverage]
		protected override
		Compound
		Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateEnclosedBy(
				ctx.Apply<OraKeyword>(Enclosed),
				ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(By),
				ctx.Apply<Miberia.AnsiSql.AST.SqlLiteral>(String),
				ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(And),
				ctx.Apply<Miberia.AnsiSql.AST.SqlLiteral>(String2));
		}

		[ExcludeFromCodeCoverage]
		class
		NodeFactory
		: Factory<OraEnclosedBy, Builder>
		{
			protected override
			OraEnclosedBy
			CreateErrorNode(
				ref LocationInfo location)
			{
				return new OraEnclosedBy(
					ref location);
			}

			protected override
			OraEnclosedBy
			CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new OraEnclosedBy(
					text);
			}

			public override
			Builder
			CreateBuilder(
				OraEnclosedBy node)
			{
				return new Builder(
					node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal
		class
		Serializer
		: CompoundSerializer<OraEnclosedBy>
		{
			public override
			long
			Key
			{
				get { return OraEnclosedBy.uniqueKey; }
			}

			protected override
			void
			WriteChildren(
				OraEnclosedBy node,
				SerializerContext ctx)
			{
				// Required children are written as nodes and the two Options through their own
				// Serialize. CreateObject mirrors this order with Option.Read.
				ctx.Write(node.Enclosed);
				ctx.Write(node.By);
				ctx.Write(node.String);
				node.And.Serialize(ctx);
				node.String2.Serialize(ctx);
			}

			protected override
			OraEnclosedBy
			CreateObject(
				SerializerContext ctx)
			{
				return new OraEnclosedBy(
					(OraKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlLiteral)ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					Option<SqlLiteral>.Read(ctx),
					0);
			}
		}

		/// <summary>
		/// Stores the second literal as a plain SqlLiteral rather than an Option, and unwraps it
		/// from the origin when present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new
		class
		Builder
		: CompoundBuilder<OraEnclosedBy>
		{
			SqlLiteral
			@string;
			bool?
			and;
			SqlLiteral
			string2;

			public
			Builder(OraEnclosedBy origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.@string = origin.String;
					// and is seeded true only when the origin has the And keyword. Otherwise it
					// stays null, meaning keep.
					if (origin.And.HasValue)
					{
						this.and = origin.And.HasValue;
					}
					if (origin.String2.HasValue)
					{
						this.string2 = origin.String2.Value;
					}
				}
			}

			public override
			int
			TypeId
			{
				get { return OraConstants.EnclosedBy; }
			}

			public
			SqlLiteral
			String
			{
				get { return this.@string; }

				set
				{
				// Null is refused only when there is no origin. With an origin, null makes Copy
				// keep the origin's String.
				if (Origin == null && value == null)
				{
					throw new ArgumentNullException(
						"value",
						"String value can't be null.");
				}

				this.@string = value;
				SetModified();

				}
			}

			public
			bool?
			And
			{
				get { return this.and; }

				set
				{
				this.and = value;
				SetModified();

				}
			}

			public
			SqlLiteral
			String2
			{
				get { return this.string2; }

				// No null check, because the second literal is optional.
				set
				{
				this.string2 = value;
				SetModified();

				}
			}

			/// <summary>
			/// The origin path wraps string2 in a nullable Option for Copy. The no-origin path
			/// hands the plain values to OraEmit.Instance.EnclosedBy, and a resulting
			/// ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override
			OraEnclosedBy
			BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
					@string: this.@string,
					and: this.and,
					string2: (Option<SqlLiteral>?)this.string2,
					trackerTokenSource: this.CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance
					.EnclosedBy(
					@string: this.@string,
					and: this.and,
					string2: this.string2,
					comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
				throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
