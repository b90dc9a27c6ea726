/*
 * Models a grant clause as an immutable compound node with a required Create keyword, an optional
 * ANY keyword and a required Sequence_ keyword. The validated constructors null-check only the two
 * required children, while the optional Any is stored as given. GetSlot, the Serializer and
 * Replace all handle the children in the order Create, Any, Sequence_. The Builder tracks ANY as a
 * three-state flag, and Copy turns that flag into adding, removing or keeping the keyword.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents a COMPOUND syntax node of type CreateSequenceGrant.
	/// <code>
	/// SqlKeyword Create
	/// Option&lt;SqlKeyword&gt; Any
	/// SqlKeyword Sequence_
	/// </code>
	/// </summary>
	public class OraCreateSequenceGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
	{
		/// <summary>
		/// Required keyword child at slot 0.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
		public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
		/// <summary>
		/// Optional child: an empty Option means the clause had no ANY keyword. It is never
		/// null-checked.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Any;
		/// <summary>
		/// Required keyword child at slot 2, and the last value serialized.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
		public readonly Miberia.AnsiSql.AST.SqlKeyword Sequence_;

		/// <summary>The syntax node type</summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore")]
		public const string NodeName = "CreateSequenceGrant";

		/// <summary>
		/// Validates only create and sequence_; any is passed through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		internal OraCreateSequenceGrant(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> any, Miberia.AnsiSql.AST.SqlKeyword sequence_)
			: this(MemberValidation(create, sequence_) ? create : default(Miberia.AnsiSql.AST.SqlKeyword), any, sequence_, 0)
		{
		}

		/// <summary>
		/// Reports the first null in field order, so with both null the exception names "Create".
		/// It returns a bool so it can sit in a constructor initializer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword sequence_)
		{
			string memberName = create == null ? "Create" : sequence_ == null ? "Sequence_" : null;
			if (memberName != null)
				throw new System.ArgumentNullException(memberName, "OraCreateSequenceGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children without checks. The int only separates this overload from the
		/// internal constructor, and the Serializer calls it with 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateSequenceGrant(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> any, Miberia.AnsiSql.AST.SqlKeyword sequence_, int __filler)
			: base(0)
		{
			Create = create;
			Any = any;
			Sequence_ = sequence_;
		}

		/// <summary>
		/// Validated path that also keeps the source location, with isError false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		internal OraCreateSequenceGrant(Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> any, Miberia.AnsiSql.AST.SqlKeyword sequence_, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, sequence_) ? create : default(Miberia.AnsiSql.AST.SqlKeyword), any, sequence_)
		{
		}

		/// <summary>
		/// Protected constructor that stores the location and all three children, passing isError
		/// false to the base.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateSequenceGrant(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> any, Miberia.AnsiSql.AST.SqlKeyword sequence_)
			: base(ref locationInfo, false)
		{
			Create = create;
			Any = any;
			Sequence_ = sequence_;
		}

		/// <summary>
		/// Lets subclasses choose the error flag; all children stay unset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateSequenceGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from text; its children stay unset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected internal OraCreateSequenceGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location with isError fixed to true, used by NodeFactory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected internal OraCreateSequenceGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateSequenceGrant(PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CreateSequenceGrant; } }

		/// <summary>
		/// Slot 1 is filled through the Option's own Fill, because it may hold no keyword. Any
		/// index outside 0 to 2 throws ArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Create);
				case 1: return Any.Fill(ref slot);
				case 2: return slot.Fill(Sequence_);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; }}

		/// <summary>
		/// The factory is created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraCreateSequenceGrant, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraCreateSequenceGrant, Builder>
		{
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateSequenceGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateSequenceGrant(ref location);
			}

			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateSequenceGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateSequenceGrant(text);
			}

			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraCreateSequenceGrant node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; Key identifies this node type's stored
		/// data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCreateSequenceGrant>
		{
			[ExcludeFromCodeCoverage]
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Any serializes itself between the two keyword writes, and CreateObject reads it back
			/// with Option.Read at the same position. The three steps must stay in step.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(OraCreateSequenceGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Create);
				node.Any.Serialize(ctx);
				ctx.Write(node.Sequence_);
			}

			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateSequenceGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads follow the write order. The
				// filler constructor skips null checks.
				return new OraCreateSequenceGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Represents a builder for creating a syntax node of the type CreateSequenceGrant.
		/// </summary>
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCreateSequenceGrant>
		{
			/// <param name="origin">The origin of the builder. This can be null.</param>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			public Builder(OraCreateSequenceGrant origin = default(OraCreateSequenceGrant))
				: base(origin)
			{
				// Sets any to true only when the origin has ANY. An origin without ANY leaves it
				// null, which Copy treats as keeping the origin's current Option.
				if(origin != null)
				{
					if(origin.Any.HasValue) this.any = origin.Any.HasValue;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return OraConstants.CreateSequenceGrant; } }

			/// <summary>
			/// Three states: null keeps the existing Any, true adds the ANY keyword, and false
			/// removes it.
			/// </summary>
			[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter")]
			private System.Nullable<System.Boolean> any;

			/// <summary>
			/// Assigning the flag also calls SetModified.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public System.Nullable<System.Boolean> Any { get { return any; } set { any = value; SetModified(); } }

			/// <summary>
			/// With an origin, the flag goes to Copy; without one, it goes to OraEmit along with
			/// the comments. An ArgumentNullException is rewrapped through
			/// GetMissingMemberException.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateSequenceGrant BuildImpl()
			{
				if(Origin != null) return Origin.Copy(any, this.CopyTrackerToken);
				try
				{
					return OraEmit.Instance.CreateSequenceGrant(any, this.Comments);
				}
				catch (ArgumentNullException AE)
				{
					throw GetMissingMemberException(AE);
				}
			}

		}
		/// <summary>
		/// The flag selects Any: true wraps Keyword.Any in an Option, false gives Option.Empty, and
		/// null keeps this node's Any. For example, Copy(false) on a node that has ANY yields a
		/// node without it. The copy is then recorded with TrackCopy.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		public OraCreateSequenceGrant Copy(bool? any = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraCreateSequenceGrant copy = OraEmit.Instance.CreateCreateSequenceGrant(Create, any.HasValue ? any.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Any : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty : Any, Sequence_);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to Create, Any and Sequence_ in slot order and returns a
		/// new node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCreateSequenceGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Sequence_));
		}

		/// <summary>
		/// Serializer key for this node type, different from the other grant nodes here.
		/// </summary>
		private const long uniqueKey = 639276723779377931L;

		private static NodeFactory factory;
	}
}
