/*
 * Defines a read-only syntax-tree node for a grant with a single keyword child, Macro (TdKeyword).
 * The internal constructors reject a null Macro and then hand off to protected constructors that
 * store it, while the error constructors leave it unset. Tree walkers reach the child through
 * GetSlot at index 0. Copy and Replace rebuild the node through TdEmit, and the nested Serializer
 * writes and reads that one child. The nested Builder either copies an origin node or asks TdEmit
 * for a new one, and NodeFactory hands out builders and error nodes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	#region Node class
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class TdMacroGrant : TdCompound, ISqlGrant
	{
		/// <summary>
		/// The only child, at slot 0; the validating constructors require it, but the error
		/// constructors never assign it, so it stays null there.
		/// </summary>
		public readonly TdKeyword Macro;
		public const string NodeName = "MacroGrant";

		#region Private constructors

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal TdMacroGrant(TdKeyword macro)
			: this(MemberValidation(macro) ? macro : null, 0) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword macro)
		{
			// Returns true when macro is set and throws ArgumentNullException naming "Macro"
			// otherwise. The constructor's ternary therefore always passes macro on, and the call
			// only serves to throw before delegation.
			string errorMsg = null;
			if (macro == null)
				errorMsg = "Macro";
			if (errorMsg != null) 
				throw new ArgumentNullException (errorMsg, "TdMacroGrant must not contain null members.");
			return true;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdMacroGrant(TdKeyword macro, int __filler)
			: base(0)
		{
			// No null check here: the int argument only separates this overload from the
			// validating one, and the Serializer calls it with the value it has read.
			this.Macro = macro;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal TdMacroGrant(TdKeyword macro, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(macro) ? macro : null) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdMacroGrant(ref LocationInfo locationInfo, TdKeyword macro)
			: base(ref locationInfo, false)
		{
			// Passing false marks a normal node; the error constructors pass true or build from a
			// text sequence instead.
			this.Macro = macro;
		}

		#endregion

		#region Error constructors

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdMacroGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal TdMacroGrant(Sequence<PlainAtom> text)
			: base(text) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal TdMacroGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected TdMacroGrant(PlainAtom node) : base(node) { }

		#endregion

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.MacroGrant;

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid and yields Macro; any other index, such as 1, throws, matching
			// SlotCount of 1.
			switch (index)
			{
				case 0: return slot.Fill(this.Macro);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public static Factory<TdMacroGrant, Builder> Factory
		{
			// The factory is created on the first read and cached in the static field, and later
			// reads return that same instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public TdMacroGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passes this node's existing child to TdEmit, then TrackCopy links the result to this
			// node using the optional token source.
			var compound = TdEmit.Instance.CreateMacroGrant(this.Macro);
			this.TrackCopy(compound, trackerTokenSource);
			return compound;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The child goes through ctx.Apply before TdEmit creates a new node; this node keeps
			// its readonly child.
			return TdEmit.Instance.CreateMacroGrant(
				ctx.Apply(this.Macro));
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		#region Factory class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdMacroGrant, Builder>
		{
			/// <summary>
			/// Error nodes are built from either a location or a text sequence; neither overload
			/// sets Macro.
			/// </summary>
			protected override TdMacroGrant CreateErrorNode(ref LocationInfo location)
			{
				return new TdMacroGrant(ref location);
			}
			protected override TdMacroGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdMacroGrant(text);
			}
			public override Builder CreateBuilder(TdMacroGrant node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdMacroGrant>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TdMacroGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Macro);
			}
			protected override TdMacroGrant CreateObject(SerializerContext ctx)
			{
				// Reads back the one value written by WriteChildren and casts it to TdKeyword.
				return new TdMacroGrant((TdKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder class
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdMacroGrant>
		{
			public Builder(TdMacroGrant origin = null) : base(origin) { }
			public override int TypeId => TdConstants.MacroGrant;
			protected override TdMacroGrant BuildImpl()
			{
				// A builder created from an existing node returns a copy of it. Otherwise TdEmit
				// builds the node from the collected comments, and an ArgumentNullException
				// becomes the builder's missing-member exception.
				if (this.Origin != null) { return this.Origin.Copy(this.CopyTrackerToken); }
				try { return TdEmit.Instance.MacroGrant(this.Comments); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
		#endregion
 
		/// <summary>
		/// Returned as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723623696016L;
		private static readonly Nil InitToken;

		[SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline",
			Justification = "Static constructors are used to initialize token fields")]
		static TdMacroGrant()
		{
			// Runs once, before the type is first used, and stores TdLanguageServices.InitToken.
			InitToken = TdLanguageServices.InitToken;
		}
		private static NodeFactory factory;
	}
	#endregion
}
