/*
 * Defines an immutable start-option node made of an optional scope type and a required `Temporary`
 * keyword. The internal constructors reject a null `Temporary`; the scope may be absent.
 * `GetSlot`, the `Serializer` and `Replace` all handle the children in the order scope, then
 * `Temporary`. The nested `Builder` lets only the scope be edited, either as a value or through a
 * child builder, and at build time it copies its origin or emits a new node through `SfEmit`.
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

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfScopedTemporary : SqlStartOption
	{
		#region Attributes
		public const string NodeName = "ScopedTemporary";

		public readonly Option<SfScopeType> Scope;
		public readonly SqlKeyword Temporary;

		#endregion

		#region Constructors
		/// <summary>
		/// Only `Temporary` is checked, because an absent scope is a valid `Option`.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation
			(
				   SqlKeyword temporary)
		   {
		string missingTag = null;
		if (temporary == null) missingTag = "Temporary";
		if (missingTag != null)
				throw new ArgumentNullException(missingTag, "SfScopedTemporary must not contain null members.");
			return true;
		   }

		/// <summary>
		/// Validation runs inside the `this(...)` argument list and either throws or returns true,
		/// so `scope` is always passed through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfScopedTemporary(Option<SfScopeType> scope, SqlKeyword temporary) : this(MemberValidation(temporary) ? scope : default, temporary, 0) { }

		[ExcludeFromCodeCoverage]
		internal SfScopedTemporary(Option<SfScopeType> scope, SqlKeyword temporary, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(temporary) ? scope : default, temporary) { }

		/// <summary>
		/// Unvalidated overload picked out by the unused int; the serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfScopedTemporary
			(
				   Option<SfScopeType> scope, 
				   SqlKeyword temporary,
				int __filler)
				: base(0)
		{
			_ = InitToken; // Force ClassConstructor initialization;
			Scope = scope;
			Temporary = temporary;
		}

		[ExcludeFromCodeCoverage]
		protected SfScopedTemporary
			(
			ref LocationInfo locationInfo, 
				   Option<SfScopeType> scope, 
				   SqlKeyword temporary)
			: base(ref locationInfo, false)
		{
			_ = InitToken; // Force ClassConstructor initialization;
			Scope = scope;
			Temporary = temporary;
		}

		[ExcludeFromCodeCoverage]
		protected SfScopedTemporary(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken; // Force ClassConstructor initialization;
		}
		#endregion

		#region Error constructors
		[ExcludeFromCodeCoverage]
		protected internal SfScopedTemporary(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken; // Force ClassConstructor initialization;
		}

		[ExcludeFromCodeCoverage]
		protected internal SfScopedTemporary(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken; // Force ClassConstructor initialization;
		}

		[ExcludeFromCodeCoverage]
		protected SfScopedTemporary(PlainAtom node)
			: base(node)
		{
			_ = InitToken; // Force ClassConstructor initialization;
		}
		#endregion
		#region Implementation

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.ScopedTemporary; } }		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the optional scope and slot 1 is `Temporary`; this must match `SlotCount`
			// (2), and any other index throws.
			if (index == 0) return Scope.Fill(ref slot);
			if (index == 1) return slot.Fill(Temporary);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SfScopedTemporary, Builder> Factory
		{
			// The factory is created on first access and then reused from the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion
		[ExcludeFromCodeCoverage]
		public SfScopedTemporary Copy(Option<SfScopeType>? scope = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current `Scope`, so `node.Copy()` duplicates the node,
			// while `node.Copy(Option.New<SfScopeType>(x))` substitutes `x`. `Temporary` is always
			// kept.
			var result = SfEmit.Instance.CreateScopedTemporary(scope.HasValue ? scope.Value : Scope, Temporary);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacer context before the node is rebuilt.
			return SfEmit.Instance.CreateScopedTemporary(ctx.Apply<SfScopeType>(Scope), ctx.Apply<SqlKeyword>(Temporary));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
		private static readonly Nil InitToken;
		#region Externally visible constants
		#endregion
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SfScopedTemporary, Builder>
		{
			protected override SfScopedTemporary CreateErrorNode(ref LocationInfo location)
			{
				return new SfScopedTemporary(ref location);
			}

			protected override SfScopedTemporary CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfScopedTemporary(text);
			}

			public override Builder CreateBuilder(SfScopedTemporary node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned as the serializer's `Key` to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276724022736615L;

		/// <summary>
		/// `CreateObject` reads the scope option and then the keyword, mirroring `WriteChildren`,
		/// and uses the unvalidated constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfScopedTemporary>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SfScopedTemporary node, SerializerContext ctx)
			{
				node.Scope.Serialize(ctx);
				ctx.Write(node.Temporary);
			}

			protected override SfScopedTemporary CreateObject(SerializerContext ctx)
			{
				return new SfScopedTemporary(Option<SfScopeType>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
		}

		static SfScopedTemporary()
		{
			InitToken = SfLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfScopedTemporary>
		{
			#region Constructor and members
			/// <summary>
			/// The origin's scope is copied only when present; `Temporary` is not editable and
			/// comes from the origin in `BuildImpl`.
			/// </summary>
			public Builder(SfScopedTemporary origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					if (origin.Scope.HasValue)
						scope.Value = origin.Scope.Value;
				}
			}

			#region Attributes
			/// <summary>
			/// Holds either a plain scope value or a child builder; at build time the builder's
			/// output takes precedence over the value.
			/// </summary>
			Member<SfScopeType> scope;

			#endregion
			#endregion

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return SfConstants.ScopedTemporary; } }
			#region Slot accessors
 
			public SfScopeType Scope
			{
				get { return scope.Value; } 
				set
				{
					scope.SetValue(value, this);
				}
			}

			/// <summary>
			/// Returns a typed builder for the scope made by the given factory, kept in the `scope`
			/// member so `BuildImpl` uses its result.
			/// </summary>
			public TBuilder GetScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfScopeType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SfScopeType, TNode, TBuilder>(factory, ref scope);
			}

			public void SetScopeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfScopeType
			{
				// Stores a scope builder whose result will replace `scope.Value` when this builder
				// is built.
				scope.SetBuilder(builder, this);
			}

			public MemberProxy<SfScopeType> GetScopeSlot()
			{
				// Gives callers by-reference access to the `scope` member through a proxy.
				return CreateMemberProxy<Builder, SfScopeType>(this, builder => ref builder.scope);
			}
			#endregion Slot accessors

			protected override SfScopedTemporary BuildImpl()
			{
				if (Origin != null)
				{					
					var result = Origin;
					// With an origin, the scope from the builder, or else the stored value, is
					// always wrapped and passed to `Copy`, so the origin's scope is replaced by
					// the builder's current one.
					return result.Copy(Option.New<SfScopeType>(scope.Builder?.Build() ?? scope.Value), CopyTrackerToken);
				}
				try 
				{
					// Without an origin, a new node is emitted with the collected comments; a null
					// `Temporary` surfaces as `ArgumentNullException` and is converted into the
					// missing-member exception.
					return SfEmit.Instance.ScopedTemporary(scope.Builder?.Build() ?? scope.Value, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
