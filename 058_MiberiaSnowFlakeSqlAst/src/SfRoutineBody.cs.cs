/*
 * Defines an immutable syntax-tree node with two children: the keyword `Aas` and a routine body
 * that is either a literal expression or an `SfDoubleDollarSignBody`. The internal constructors
 * validate both members and throw `ArgumentNullException` if one is missing. The protected
 * constructors skip validation and are used by serialization and the error paths. `GetSlot`
 * exposes the two children in a fixed order, and the `Serializer` writes and reads them in that
 * same order. The nested `Builder` lets callers replace only the routine body, then either copies
 * its origin node or emits a new node through `SfEmit`.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfRoutineBody : SqlRoutineBody
	{
		#region Attributes
		public const string NodeName = "RoutineBody";

		public readonly SqlKeyword Aas;
		public readonly Choice<SqlLiteralExpr, SfDoubleDollarSignBody> RoutineBody;

		#endregion

		#region Constructors
		/// <summary>
		/// Validation runs inside the `this(...)` argument list, so it throws before any field is
		/// set; because `MemberValidation` either returns true or throws, the ternary always passes
		/// `aas` through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfRoutineBody
			(
				   SqlKeyword aas, 
				   Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody)
				: this
			(MemberValidation(aas, routineBody) ? aas : null, routineBody, 0)
		   {
		   }

		/// <summary>
		/// Checks `aas` first, so when both members are missing only "Aas" is reported; a body
		/// whose `Value` is null is reported under `NodeName`.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation
			(
				   SqlKeyword aas, 
				   Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody)
		   {
		string missingTag = null;
		if (aas == null) missingTag = "Aas";
		else if (routineBody.Value == null) missingTag = NodeName;
		if (missingTag != null)
				throw new ArgumentNullException(missingTag, "SfRoutineBody must not contain null members.");
			return true;
		   }

		/// <summary>
		/// The unused int parameter only separates this unvalidated overload from the validated
		/// internal one with the same member types; the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfRoutineBody
			(
				   SqlKeyword aas, 
				   Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody,
				int __filler)
				: base(0)
		{
			_ = InitToken; // Force ClassConstructor initialization;
			Aas = aas;
			RoutineBody = routineBody;
		}

		/// <summary>
		/// Same validation as the parameterless-location constructor, but the source location is
		/// forwarded to the base node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfRoutineBody
			(
				   SqlKeyword aas, 
				   Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(aas, routineBody) ? aas : null, routineBody)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfRoutineBody
			(
			ref LocationInfo locationInfo, 
				   SqlKeyword aas, 
				   Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody)
			: base(ref locationInfo, false)
		{
			_ = InitToken; // Force ClassConstructor initialization;
			Aas = aas;
			RoutineBody = routineBody;
		}

		/// <summary>
		/// Leaves `Aas` null and `RoutineBody` at its default value; only the location and error
		/// flag reach the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfRoutineBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken; // Force ClassConstructor initialization;
		}
		#endregion

		#region Error constructors
		/// <summary>
		/// Error node built from raw text, with both members left unset;
		/// `NodeFactory.CreateErrorNode` uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfRoutineBody(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken; // Force ClassConstructor initialization;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfRoutineBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken; // Force ClassConstructor initialization;
		}

		[ExcludeFromCodeCoverage]
		protected SfRoutineBody(PlainAtom node)
			: base(node)
		{
			_ = InitToken; // Force ClassConstructor initialization;
		}
		#endregion
		#region Implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.RoutineBody; } }		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is `Aas` and slot 1 is the body; this order must match `SlotCount` (2) and
			// the `Serializer`'s write order, and any other index throws.
			if (index == 0) return slot.Fill(Aas);
			if (index == 1) return RoutineBody.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SfRoutineBody, Builder> Factory
		{
			// The factory is created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion
		/// <summary>
		/// Only the body can be replaced. An argument whose `Kind` equals the default `ChoiceKind`
		/// keeps the current body, so `node.Copy()` yields a node with the same `Aas` and body.
		/// `Aas` is always carried over, and `TrackCopy` then links the result to the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfRoutineBody Copy(Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SfEmit.Instance.CreateRoutineBody(Aas, routineBody.Kind == default(ChoiceKind) ? RoutineBody : routineBody);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context separately, and a new node is
			// rebuilt from the results.
			return SfEmit.Instance.CreateRoutineBody(ctx.Apply<SqlKeyword>(Aas), ctx.Apply<SqlLiteralExpr, SfDoubleDollarSignBody>(RoutineBody));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
		/// <summary>
		/// Set once by the static constructor from `SfLanguageServices.InitToken`; the instance
		/// constructors read it.
		/// </summary>
		private static readonly Nil InitToken;
		#region Externally visible constants
		#endregion
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SfRoutineBody, Builder>
		{
			protected override SfRoutineBody CreateErrorNode(ref LocationInfo location)
			{
				return new SfRoutineBody(ref location);
			}

			protected override SfRoutineBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfRoutineBody(text);
			}

			public override Builder CreateBuilder(SfRoutineBody node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned as the serializer's `Key` to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276724022735502L;

		/// <summary>
		/// Exported for composition as an `ISerializerDelegate`. `CreateObject` reads children in
		/// the order `WriteChildren` writes them (keyword, then body) and uses the unvalidated
		/// constructor, so no null check happens on read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfRoutineBody>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SfRoutineBody node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
				node.RoutineBody.Serialize(ctx);
			}

			protected override SfRoutineBody CreateObject(SerializerContext ctx)
			{
				return new SfRoutineBody((SqlKeyword)ctx.Read(), Choice<SqlLiteralExpr, SfDoubleDollarSignBody>.Read(ctx), 0);
			}
		}

		static SfRoutineBody()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfRoutineBody>
		{
			#region Constructor and members
			/// <summary>
			/// Only the body is copied from the origin; `Aas` cannot be edited here and reaches the
			/// result through `Origin.Copy` in `BuildImpl`.
			/// </summary>
			public Builder(SfRoutineBody origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					routineBody = origin.RoutineBody;
				}
			}

			#region Attributes
			/// <summary>
			/// The plain value is used unless `routineBodyBuilder` has been created, in which case
			/// that builder's output wins at build time.
			/// </summary>
			Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody;
			ChoiceBuilder<SqlLiteralExpr, SfDoubleDollarSignBody> routineBodyBuilder;

			#endregion
			#endregion

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return SfConstants.RoutineBody; } }
			#region Slot accessors
 
			public ChoiceBuilder<SqlLiteralExpr, SfDoubleDollarSignBody> RoutineBodyBuilder
			{
				get
				{
					// Created lazily from whatever body is current when the property is first
					// read.
					return routineBodyBuilder ?? (routineBodyBuilder = CreateChoiceBuilder<SqlLiteralExpr, SfDoubleDollarSignBody>(routineBody));
				}
			}
			public Choice<SqlLiteralExpr, SfDoubleDollarSignBody> RoutineBody
			{
				get { return routineBody; } 
				set 
				{
					// A null value is rejected only for a builder without an origin. Setting marks
					// the builder modified and drops any pending choice builder so the new value
					// is not overwritten.
					if (Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), "RoutineBody value can't be null.");
					routineBody = value;
					SetModified();
					routineBodyBuilder = null;
				}
			}
			#endregion Slot accessors

			/// <summary>
			/// With an origin, any pending choice builder is built, stored back into `routineBody`,
			/// and passed to `Origin.Copy` with `CopyTrackerToken`; a default body keeps the
			/// origin's. Without an origin, `SfEmit` creates the node with the collected comments,
			/// and a missing member's `ArgumentNullException` is turned into the builder's
			/// missing-member exception.
			/// </summary>
			protected override SfRoutineBody BuildImpl()
			{
				if (Origin != null)
				{					
					var result = Origin;
					return result.Copy(routineBodyBuilder != null? 
						routineBody = routineBodyBuilder.Build()
						: routineBody, CopyTrackerToken);
				}
				try 
				{
					return SfEmit.Instance.RoutineBody(routineBodyBuilder != null? routineBody = routineBodyBuilder.Build() : routineBody, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
