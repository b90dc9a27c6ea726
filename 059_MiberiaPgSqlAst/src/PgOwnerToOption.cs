/*
 * Defines the syntax-tree node that wraps a single PgOwnerTo child and reports itself as out of
 * scope. Public construction goes through MemberValidation, which rejects a null child before the
 * field is set. The serializer and error paths use protected constructors that skip that check.
 * Copy and Replace rebuild the node through PgEmit, and Builder collects the child before emitting
 * a new node. Slot access, the slot count and the serializer all treat the node as having exactly
 * one child, Value.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;

namespace Miberia.Pg.Sql.Ast
{
	public class PgOwnerToOption
		: SqlCompound
		, ISqlRoutineCharacteristic
		, IPgAst
		, ISqlOutOfScopeFlagger
	{
		/// <summary>
		/// The only child. It is null on error nodes built by the location-only or text-only
		/// constructors.
		/// </summary>
		public readonly PgOwnerTo Value;
		public const string NodeName = "OwnerToOption";
		static readonly Nil InitToken;
		static NodeFactory factory;

		/// <summary>
		/// Constant true, so every instance of this node is flagged as out of scope, whatever its
		/// child holds.
		/// </summary>
		public bool IsOutOfScope { get { return true; } }

		[ExcludeFromCodeCoverage]
		internal PgOwnerToOption(PgOwnerTo value)
			: this(MemberValidation(value) ? value : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(PgOwnerTo value)
		{
			// Holds the name of the first null member, or null when all members are present. It is
			// passed to ArgumentNullException as the parameter name.
			string __memberNullName =
				  value == null  ? "Value"
				: null;
			if (__memberNullName != null)
				throw new ArgumentNullException(__memberNullName, "PgOwnerToOption must not contain null members.");
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgOwnerToOption(PgOwnerTo value, int __filler)
			 : base(0)
		{
			_ = InitToken;
			this.Value = value;
		}
		
		[ExcludeFromCodeCoverage]
		internal PgOwnerToOption(PgOwnerTo value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(value) ? value : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PgOwnerToOption(ref LocationInfo locationInfo, PgOwnerTo value)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Value = value;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgOwnerToOption(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PgOwnerToOption(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PgOwnerToOption(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true)
		{
		    _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgOwnerToOption(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.OwnerToOption; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Value);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgOwnerToOption, PgOwnerToOption.Builder> Factory
		{
			// Created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public PgOwnerToOption Copy(
			      Choice<SqlName, PgOwnerToKeyword> value = default(Choice<SqlName, PgOwnerToKeyword>)
			, ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			// The new child comes from PgOwnerTo.Copy with the given choice and token source. The
			// default choice is passed through unchanged rather than skipped here.
			var copy = PgEmit.Instance.CreateOwnerToOption(this.Value.Copy(
				value,
				trackerTokenSource));
			// Records the link between this node and its copy through the optional token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node around whatever the context returns for the single child.
			return PgEmit.Instance.CreateOwnerToOption(ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		static PgOwnerToOption()
		{
			InitToken = PgLanguageServices.InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgOwnerToOption, PgOwnerToOption.Builder>
		{
			/// <summary>
			/// Builds an error node with its location set and Value left null.
			/// </summary>
			protected override PgOwnerToOption CreateErrorNode(ref LocationInfo location) { return new PgOwnerToOption(ref location); }
			protected override PgOwnerToOption CreateErrorNode(Sequence<PlainAtom> text) { return new PgOwnerToOption(text); }
			public override PgOwnerToOption.Builder CreateBuilder(PgOwnerToOption node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgOwnerToOption>
		{
			public Builder(PgOwnerToOption origin = null)
			    : base(origin)
			{
				if (origin != null)
				{
					// Starting from an existing node pre-fills the child, so a builder made from a
					// node rebuilds it unchanged unless Value is reassigned.
					this.value.Value = origin.Value;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.OwnerToOption; }
			}

			public PgOwnerTo Value
			{
				get { return value.Value; }
				// Assigning null throws at once, instead of failing later when the node is built.
				set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
			}
			
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PgOwnerTo
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PgOwnerTo, TNode, TBuilder>(factory, ref value);
			}
			
			public PgOwnerTo.Builder GetValueBuilder()
			{
				return GetValueBuilder<PgOwnerTo, PgOwnerTo.Builder>(PgOwnerTo.Factory);
			}
			
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PgOwnerTo
			{
				value.SetBuilder(builder, this);
			}
			
			public MemberProxy<PgOwnerTo> GetValueSlot()
			{
				return CreateMemberProxy<Builder, PgOwnerTo>(this, (builder) => ref builder.value);
			}

			private Member<PgOwnerTo> value;

			protected override PgOwnerToOption BuildImpl()
			{
				try
				{
					// A child that was never set reaches the emitter as null. The resulting
					// ArgumentNullException is turned into the builder's missing-member error.
					return PgEmit.Instance.OwnerToOption(value.GetValue());
				}
				catch (ArgumentNullException nullEx)
				{
					throw GetMissingMemberException(nullEx);
				}
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgOwnerToOption>		
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PgOwnerToOption node, SerializerContext ctx)
			{
				// Writes the child in slot order. CreateObject must read it back in the same
				// order.
				ctx.Write(node.Value);
			}

			protected override PgOwnerToOption CreateObject(SerializerContext ctx)
			{
				return new PgOwnerToOption((PgOwnerTo)ctx.Read()
				, 0);
			}			
		}

		private const long uniqueKey = 639276723731502297L;
	}
}
