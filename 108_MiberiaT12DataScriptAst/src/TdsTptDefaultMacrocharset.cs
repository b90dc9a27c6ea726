// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// DEFAULT MACROCHARSET of a TPT DEFINE SCHEMA.
	/// </summary>
	public class TdsTptDefaultMacrocharset : TdsCompound, ITptAst
	{
		/// <summary>
		/// First of the two children, always placed before MacroCharSet in slots, serialization and
		/// replacement.
		/// </summary>
		public readonly TdsKeyword Default;
		public readonly TdsCommonMacrocharset MacroCharSet;
		public new const string NodeName = "TptDefaultMacrocharset";
		/// <summary>
		/// Read by every constructor so that TdsLanguageServices.InitToken is evaluated before the
		/// first node of this type is built.
		/// </summary>
		private static readonly Nil InitToken = TdsLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type; stored data is tied back to this class through it, so
		/// it must not change.
		/// </summary>
		private const long uniqueKey = 639276755192416431L;

		/// <summary>
		/// MemberValidation throws or returns true, so the true branch is always taken and both
		/// children are checked before the chained constructor stores them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDefaultMacrocharset(TdsKeyword @default, TdsCommonMacrocharset macroCharSet) : this(MemberValidation(@default, macroCharSet) ? @default : default, macroCharSet, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdsTptDefaultMacrocharset(TdsKeyword @default, TdsCommonMacrocharset macroCharSet, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@default, macroCharSet) ? @default : default, macroCharSet)
		{
		}

		/// <summary>
		/// Checks Default first, so when both are null only "Default" is named in the
		/// ArgumentNullException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword @default, TdsCommonMacrocharset macroCharSet)
		{
			string missingMember =
				@default == null ? "Default" :
				macroCharSet == null ? "MacroCharSet" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdsTptDefaultMacrocharset must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only separates this unchecked overload from the validating one; the
		/// serializer's CreateObject constructs through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDefaultMacrocharset(TdsKeyword @default, TdsCommonMacrocharset macroCharSet, int __filler) : base(0)
		{
			_ = InitToken;
			Default = @default;
			MacroCharSet = macroCharSet;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDefaultMacrocharset(ref LocationInfo locationInfo, TdsKeyword @default, TdsCommonMacrocharset macroCharSet) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Default = @default;
			MacroCharSet = macroCharSet;
		}

		/// <summary>
		/// Error-node constructor: neither Default nor MacroCharSet is assigned, so both remain
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDefaultMacrocharset(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDefaultMacrocharset(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory for an error node at a location, passing isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDefaultMacrocharset(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDefaultMacrocharset(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptDefaultMacrocharset;

		/// <summary>
		/// Slot 0 is Default and slot 1 is MacroCharSet, matching SlotCount 2; other indexes throw
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Default),
				1 => slot.Fill(MacroCharSet),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdsLanguageServices.Instance;

		/// <summary>
		/// Built on first access with no locking, so racing first callers may each create a
		/// NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDefaultMacrocharset, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each null argument keeps the current child: Copy(macroCharSet: m) keeps Default and
		/// swaps in m, and neither child can be cleared through Copy; the result is recorded
		/// against trackerTokenSource.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTptDefaultMacrocharset Copy(TdsKeyword @default = null, TdsCommonMacrocharset macroCharSet = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptDefaultMacrocharset copy = TdsEmit.Instance.CreateTptDefaultMacrocharset(@default ?? Default, macroCharSet ?? MacroCharSet);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each child goes through the replacer in slot order and the node is emitted again from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptDefaultMacrocharset(ctx.Apply(Default), ctx.Apply(MacroCharSet));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDefaultMacrocharset, Builder>
		{
			protected override TdsTptDefaultMacrocharset CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDefaultMacrocharset(ref location);
			}

			protected override TdsTptDefaultMacrocharset CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDefaultMacrocharset(text);
			}

			public override Builder CreateBuilder(TdsTptDefaultMacrocharset node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTptDefaultMacrocharset>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Written in slot order; CreateObject reads Default and then MacroCharSet back in that
			/// same order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(TdsTptDefaultMacrocharset node, SerializerContext ctx)
			{
				ctx.Write(node.Default);
				ctx.Write(node.MacroCharSet);
			}

			protected override TdsTptDefaultMacrocharset CreateObject(SerializerContext ctx)
			{
				return new TdsTptDefaultMacrocharset((TdsKeyword)ctx.Read(), (TdsCommonMacrocharset)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsTptDefaultMacrocharset>
		{
			/// <summary>
			/// Each member holds either a node or a child builder, and both start from the origin's
			/// children when an origin is given.
			/// </summary>
			private BaseBuilder.Member<TdsKeyword> defaultMember;
			private BaseBuilder.Member<TdsCommonMacrocharset> macroCharSetMember;

			public Builder(TdsTptDefaultMacrocharset origin = null) : base(origin)
			{
				if (origin != null)
				{
					defaultMember.Value = origin.Default;
					macroCharSetMember.Value = origin.MacroCharSet;
				}
			}

			public override int TypeId => TdsConstants.TptDefaultMacrocharset;

			public TdsKeyword Default
			{
				get => defaultMember.Value;
				// Null is rejected, so the keyword can be replaced through the builder but not
				// removed.
				set => defaultMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Default value can't be null."), this);
			}

			public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeyword, TNode, TBuilder>(factory, ref defaultMember);
			}

			public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsKeyword
			{
				defaultMember.SetBuilder(builder, this);
			}

			public TdsCommonMacrocharset MacroCharSet
			{
				get => macroCharSetMember.Value;
				// Null is rejected here as for Default, so a charset node can be swapped but never
				// left unset.
				set => macroCharSetMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MacroCharSet value can't be null."), this);
			}

			public TBuilder GetMacroCharSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsCommonMacrocharset
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsCommonMacrocharset, TNode, TBuilder>(factory, ref macroCharSetMember);
			}

			public void SetMacroCharSetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsCommonMacrocharset
			{
				macroCharSetMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an origin the member values go to Copy, where a null value keeps the origin's
			/// child; without one both values go to the emitter, and an ArgumentNullException
			/// raised on either path is turned into the builder's missing-member exception.
			/// </summary>
			protected override TdsTptDefaultMacrocharset BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(defaultMember.GetValue(), macroCharSetMember.GetValue(), CopyTrackerToken);
					return TdsEmit.Instance.CreateTptDefaultMacrocharset(defaultMember.GetValue(), macroCharSetMember.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
