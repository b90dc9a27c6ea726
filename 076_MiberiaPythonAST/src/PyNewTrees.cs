/*
 * Defines three immutable Python syntax-tree nodes, each pairing one compound child with one
 * punctuator token. The internal constructors reject null children before chaining to protected
 * constructors that assign the readonly fields. Protected and protected internal constructors
 * without children build error or raw-text nodes with both fields left null. The tree framework
 * reads children through two indexed slots, and a MEF-exported serializer writes and reads them in
 * slot order. New or altered nodes come from Copy, Replace or the nested Builder, all of which go
 * through PyEmit.Instance rather than calling constructors directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Node whose children are a PyDelStat and a colon punctuator; both fields are readonly, so a
	/// changed node is always a new instance produced by Copy, Replace or Builder.
	/// </summary>
	public class PyTestDelStatNewLine : PyCompound
	{
		public readonly PyDelStat DelStat;
		public readonly PyPunctuator Colon;
		public const string NodeName = "TestDelStatNewLine";

		#region Construction

		
		/// <summary>
		/// Created on the first read of Factory and cached for the process; the getter has no
		/// locking, so concurrent first reads may each create a NodeFactory.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key, which ties serialized records to this node type; the other
		/// two node types use different constants.
		/// </summary>
		private const long uniqueKey = 637835527071029477L;
		
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so it executes before any base
		/// constructor; it either throws or returns true, so the conditional always forwards
		/// delStat, and the trailing 0 picks the non-validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTestDelStatNewLine(global::Miberia.Python.AST.PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator colon)
			: this(MemberValidation(delStat, colon)? delStat : null, colon, 0)
		{
		}
		
		/// <summary>
		/// Checks DelStat before Colon, so when both are null the ArgumentNullException names
		/// DelStat; the bool result exists only so the call can sit inside a constructor
		/// initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.Python.AST.PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator colon)
		{
			var nullMember = delStat == null? "DelStat" : colon == null? "Colon" : null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "PyTestDelStatNewLine must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only separates this signature from the validating internal one; no
		/// null check happens here, which lets the serializer rebuild nodes from whatever it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTestDelStatNewLine(global::Miberia.Python.AST.PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator colon, int __filler)
			: base(0)
		{
			this.DelStat = delStat;
			this.Colon = colon;
		}
		
		/// <summary>
		/// Same validation as the plain internal constructor, but the chained overload puts the
		/// location first so the two three-argument signatures cannot collide.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTestDelStatNewLine(PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator colon, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(delStat, colon)? delStat : null, colon)
		{
		}
		
		/// <summary>
		/// Passes isError false to the base, marking a well-formed node that carries a source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTestDelStatNewLine(ref LocationInfo locationInfo, global::Miberia.Python.AST.PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator colon)
			: base(ref locationInfo, false)
		{
			this.DelStat = delStat;
			this.Colon = colon;
		}
		
		/// <summary>
		/// Lets a derived class choose the error flag itself; both children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTestDelStatNewLine(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		/// <summary>
		/// Used by NodeFactory.CreateErrorNode for text that could not be parsed; DelStat and Colon
		/// remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyTestDelStatNewLine(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		/// <summary>
		/// Error node at a location: isError is fixed to true and both children remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyTestDelStatNewLine(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTestDelStatNewLine(PlainAtom node)
			: base(node)
		{
		}
		#endregion
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.TestDelStatNewLine; } }
		
		/// <summary>
		/// Index 0 yields DelStat as a compound and index 1 yields Colon as an atom; this order
		/// matches SlotCount and the serializer's write order, and any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill((ICompound)DelStat);
			else if (index == 1) return slot.Fill((Atom)Colon);
			else throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		#region Factory and copy methods

		[ExcludeFromCodeCoverage]
		public static Factory<PyTestDelStatNewLine, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null delStat keeps the current DelStat, so Copy() with no arguments duplicates the
		/// node; Colon is always reused from this node, and TrackCopy links the copy to this node
		/// through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTestDelStatNewLine Copy(global::Miberia.Python.AST.PyDelStat delStat = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateTestDelStatNewLine(delStat ?? DelStat, Colon);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <summary>
		/// Unlike Copy, the replacer context is applied to both children, so the colon can also be
		/// swapped.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			PyEmit.Instance.CreateTestDelStatNewLine(ctx.Apply(DelStat), ctx.Apply(Colon));

		/// <summary>
		/// Error nodes made here use the constructors that leave both children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyTestDelStatNewLine, Builder>
		{
			protected override PyTestDelStatNewLine CreateErrorNode(ref LocationInfo location)
			{
				return new PyTestDelStatNewLine(ref location);
			}
			protected override PyTestDelStatNewLine CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyTestDelStatNewLine(text);
			}
			public override Builder CreateBuilder(PyTestDelStatNewLine node)
			{
				return new Builder(node);
			}
		}

		#endregion


		#region Serialization

		/// <summary>
		/// The Export attribute lets MEF composition discover this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTestDelStatNewLine>
		{
			public override long Key { get { return PyTestDelStatNewLine.uniqueKey; } }

			/// <summary>
			/// Writes DelStat then Colon; CreateObject must read in this same order.
			/// </summary>
			protected override void WriteChildren(PyTestDelStatNewLine node, SerializerContext ctx)
			{
				ctx.Write(node.DelStat);
				ctx.Write(node.Colon);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the first Read supplies DelStat and the
			/// second supplies Colon; the filler overload skips null validation.
			/// </summary>
			protected override PyTestDelStatNewLine CreateObject(SerializerContext ctx)
			{
				var node = new PyTestDelStatNewLine((global::Miberia.Python.AST.PyDelStat)ctx.Read(), (global::Miberia.Python.AST.PyPunctuator)ctx.Read(), 0);
				return node;
			}
		}

		#endregion
		/// <summary>
		/// Mutable builder that tracks only DelStat; the colon is not a builder member and comes
		/// from the origin or from the emitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTestDelStatNewLine>
		{
			/// <summary>
			/// With an origin, DelStat is seeded from it so an untouched builder reproduces the
			/// origin's child.
			/// </summary>
			public Builder(PyTestDelStatNewLine origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.delStat.Value = origin.DelStat;
				}
			}

			public override int TypeId { get { return PyConstants.TestDelStatNewLine; } }
			
			/// <summary>
			/// Holds either a direct value or a nested builder for the DelStat child.
			/// </summary>
			private BaseBuilder.Member<PyDelStat> delStat;

			public PyDelStat DelStat
			{
				get { return this.delStat.Value; }
				// Null is rejected at assignment, so a null DelStat can reach BuildImpl only if it
				// was never set.
				set { this.delStat.SetValue(value ?? throw new ArgumentNullException("value", "DelStat value can't be null."), this); }
			}

			/// <summary>
			/// Returns the nested builder for DelStat, creating it through the given factory when
			/// GetBuilder needs one.
			/// </summary>
			public TBuilder GetDelStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.Python.AST.PyDelStat
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.delStat);
			}
			
			/// <summary>
			/// Shortcut that uses PyDelStat's own factory and builder types.
			/// </summary>
			public PyDelStat.Builder GetDelStatBuilder()
			{
				return this.GetDelStatBuilder<PyDelStat, PyDelStat.Builder>(PyDelStat.Factory);
			}
			/// <summary>
			/// Attaches an external builder; BuildImpl builds it and prefers its output over the
			/// stored value.
			/// </summary>
			public void SetDelStatBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.Python.AST.PyDelStat
			{
				this.delStat.SetBuilder(builder, this);
			}
			/// <summary>
			/// The accessor lambda returns the member by ref, so the proxy reads and writes this
			/// builder's field directly rather than a copy.
			/// </summary>
			public MemberProxy<global::Miberia.Python.AST.PyDelStat> GetDelStatSlot()
			{
				return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<global::Miberia.Python.AST.PyDelStat, PyTestDelStatNewLine.Builder>(builder => ref builder.delStat));
			}

			/// <summary>
			/// A nested builder's output wins over the stored value. With an origin, Copy keeps the
			/// origin's colon and passes CopyTrackerToken; without one, the emitter receives
			/// DelStat and the builder's Comments. Any ArgumentNullException from the emitter is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override PyTestDelStatNewLine BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(((IBuilder<PyDelStat>)this.delStat.Builder)?.Build() ?? this.delStat.Value, this.CopyTrackerToken);
				else
				{
					try {
						return PyEmit.Instance.TestDelStatNewLine(((IBuilder<PyDelStat>)this.delStat.Builder)?.Build() ?? this.delStat.Value, this.Comments);
					}
					catch (ArgumentNullException exc) {
						throw GetMissingMemberException(exc);
					}
				}
			}
		}
	}
}
namespace Miberia.Python.AST
{
	/// <summary>
	/// Same structure as the colon variant, except that the second child is a semicolon punctuator
	/// stored in SemiColon.
	/// </summary>
	public class PyTestDelStatSemiColon : PyCompound
	{
		public readonly PyDelStat DelStat;
		public readonly PyPunctuator SemiColon;
		public const string NodeName = "TestDelStatSemiColon";

		#region Construction

		
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this type; it differs from the other two node types' constants in
		/// this file.
		/// </summary>
		private const long uniqueKey = 637834513552148696L;
		
		/// <summary>
		/// The validation in the initializer runs first and throws on a null child; the trailing 0
		/// selects the unchecked overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTestDelStatSemiColon(global::Miberia.Python.AST.PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator semiColon)
			: this(MemberValidation(delStat, semiColon)? delStat : null, semiColon, 0)
		{
		}
		
		/// <summary>
		/// DelStat is checked before SemiColon, so the reported parameter name is DelStat when both
		/// are missing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.Python.AST.PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator semiColon)
		{
			var nullMember = delStat == null? "DelStat" : semiColon == null? "SemiColon" : null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "PyTestDelStatSemiColon must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Unchecked overload used after validation and by the serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTestDelStatSemiColon(global::Miberia.Python.AST.PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator semiColon, int __filler)
			: base(0)
		{
			this.DelStat = delStat;
			this.SemiColon = semiColon;
		}
		
		/// <summary>
		/// The location-taking variant validates first, then forwards with the location moved to
		/// the front.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTestDelStatSemiColon(PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator semiColon, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(delStat, semiColon)? delStat : null, semiColon)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTestDelStatSemiColon(ref LocationInfo locationInfo, global::Miberia.Python.AST.PyDelStat delStat, global::Miberia.Python.AST.PyPunctuator semiColon)
			: base(ref locationInfo, false)
		{
			this.DelStat = delStat;
			this.SemiColon = semiColon;
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTestDelStatSemiColon(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTestDelStatSemiColon(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTestDelStatSemiColon(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTestDelStatSemiColon(PlainAtom node)
			: base(node)
		{
		}
		#endregion
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.TestDelStatSemiColon; } }
		
		/// <summary>
		/// Slot 0 is DelStat and slot 1 is SemiColon; indexes outside 0..1 throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill((ICompound)DelStat);
			else if (index == 1) return slot.Fill((Atom)SemiColon);
			else throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		#region Factory and copy methods

		[ExcludeFromCodeCoverage]
		public static Factory<PyTestDelStatSemiColon, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Omitting delStat keeps the current child; SemiColon is always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTestDelStatSemiColon Copy(global::Miberia.Python.AST.PyDelStat delStat = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateTestDelStatSemiColon(delStat ?? DelStat, SemiColon);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <summary>
		/// Both children pass through the replacer context, so SemiColon can also change here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			PyEmit.Instance.CreateTestDelStatSemiColon(ctx.Apply(DelStat), ctx.Apply(SemiColon));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyTestDelStatSemiColon, Builder>
		{
			protected override PyTestDelStatSemiColon CreateErrorNode(ref LocationInfo location)
			{
				return new PyTestDelStatSemiColon(ref location);
			}
			protected override PyTestDelStatSemiColon CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyTestDelStatSemiColon(text);
			}
			public override Builder CreateBuilder(PyTestDelStatSemiColon node)
			{
				return new Builder(node);
			}
		}

		#endregion


		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTestDelStatSemiColon>
		{
			public override long Key { get { return PyTestDelStatSemiColon.uniqueKey; } }

			/// <summary>
			/// The write order DelStat, SemiColon must match the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(PyTestDelStatSemiColon node, SerializerContext ctx)
			{
				ctx.Write(node.DelStat);
				ctx.Write(node.SemiColon);
			}

			protected override PyTestDelStatSemiColon CreateObject(SerializerContext ctx)
			{
				// The two Read calls run left to right and fill DelStat then SemiColon.
				var node = new PyTestDelStatSemiColon((global::Miberia.Python.AST.PyDelStat)ctx.Read(), (global::Miberia.Python.AST.PyPunctuator)ctx.Read(), 0);
				return node;
			}
		}

		#endregion
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTestDelStatSemiColon>
		{
			/// <summary>
			/// Seeds DelStat from the origin; SemiColon has no builder member.
			/// </summary>
			public Builder(PyTestDelStatSemiColon origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.delStat.Value = origin.DelStat;
				}
			}

			public override int TypeId { get { return PyConstants.TestDelStatSemiColon; } }
			
			private BaseBuilder.Member<PyDelStat> delStat;

			public PyDelStat DelStat
			{
				get { return this.delStat.Value; }
				set { this.delStat.SetValue(value ?? throw new ArgumentNullException("value", "DelStat value can't be null."), this); }
			}

			public TBuilder GetDelStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.Python.AST.PyDelStat
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.delStat);
			}
			
			public PyDelStat.Builder GetDelStatBuilder()
			{
				return this.GetDelStatBuilder<PyDelStat, PyDelStat.Builder>(PyDelStat.Factory);
			}
			public void SetDelStatBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.Python.AST.PyDelStat
			{
				this.delStat.SetBuilder(builder, this);
			}
			public MemberProxy<global::Miberia.Python.AST.PyDelStat> GetDelStatSlot()
			{
				return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<global::Miberia.Python.AST.PyDelStat, PyTestDelStatSemiColon.Builder>(builder => ref builder.delStat));
			}

			/// <summary>
			/// Prefers a nested builder's output over the stored DelStat. With an origin it copies,
			/// keeping the origin's semicolon; otherwise it calls the emitter with Comments and
			/// rethrows null-argument failures as missing-member errors.
			/// </summary>
			protected override PyTestDelStatSemiColon BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(((IBuilder<PyDelStat>)this.delStat.Builder)?.Build() ?? this.delStat.Value, this.CopyTrackerToken);
				else
				{
					try {
						return PyEmit.Instance.TestDelStatSemiColon(((IBuilder<PyDelStat>)this.delStat.Builder)?.Build() ?? this.delStat.Value, this.Comments);
					}
					catch (ArgumentNullException exc) {
						throw GetMissingMemberException(exc);
					}
				}
			}
		}
	}
}
namespace Miberia.Python.AST
{
	/// <summary>
	/// Node pairing a PyTPrimary child with a dot punctuator, with the same validation, slot, copy
	/// and serialization layout as the two del-statement nodes.
	/// </summary>
	public class PyTestTPrimaryDot : PyCompound
	{
		public readonly PyTPrimary TPrimary;
		public readonly PyPunctuator Dot;
		public const string NodeName = "TestTPrimaryDot";

		#region Construction

		
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key identifying this node type's records.
		/// </summary>
		private const long uniqueKey = 637837866424227958L;
		
		/// <summary>
		/// Validation in the initializer throws if tPrimary or dot is null before any base
		/// constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyTestTPrimaryDot(global::Miberia.Python.AST.PyTPrimary tPrimary, global::Miberia.Python.AST.PyPunctuator dot)
			: this(MemberValidation(tPrimary, dot)? tPrimary : null, dot, 0)
		{
		}
		
		/// <summary>
		/// TPrimary is checked before Dot, which decides the parameter name reported when both are
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.Python.AST.PyTPrimary tPrimary, global::Miberia.Python.AST.PyPunctuator dot)
		{
			var nullMember = tPrimary == null? "TPrimary" : dot == null? "Dot" : null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "PyTestTPrimaryDot must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Unchecked overload used after validation and during deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTestTPrimaryDot(global::Miberia.Python.AST.PyTPrimary tPrimary, global::Miberia.Python.AST.PyPunctuator dot, int __filler)
			: base(0)
		{
			this.TPrimary = tPrimary;
			this.Dot = dot;
		}
		
		[ExcludeFromCodeCoverage]
		internal PyTestTPrimaryDot(PyTPrimary tPrimary, global::Miberia.Python.AST.PyPunctuator dot, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tPrimary, dot)? tPrimary : null, dot)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTestTPrimaryDot(ref LocationInfo locationInfo, global::Miberia.Python.AST.PyTPrimary tPrimary, global::Miberia.Python.AST.PyPunctuator dot)
			: base(ref locationInfo, false)
		{
			this.TPrimary = tPrimary;
			this.Dot = dot;
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTestTPrimaryDot(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTestTPrimaryDot(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyTestTPrimaryDot(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyTestTPrimaryDot(PlainAtom node)
			: base(node)
		{
		}
		#endregion
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.TestTPrimaryDot; } }
		
		/// <summary>
		/// Slot 0 is TPrimary as a compound and slot 1 is Dot as an atom; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill((ICompound)TPrimary);
			else if (index == 1) return slot.Fill((Atom)Dot);
			else throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		#region Factory and copy methods

		[ExcludeFromCodeCoverage]
		public static Factory<PyTestTPrimaryDot, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null tPrimary keeps the current child, and Dot is reused as-is.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTestTPrimaryDot Copy(global::Miberia.Python.AST.PyTPrimary tPrimary = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateTestTPrimaryDot(tPrimary ?? TPrimary, Dot);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <summary>
		/// The replacer context is applied to both TPrimary and Dot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			PyEmit.Instance.CreateTestTPrimaryDot(ctx.Apply(TPrimary), ctx.Apply(Dot));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyTestTPrimaryDot, Builder>
		{
			protected override PyTestTPrimaryDot CreateErrorNode(ref LocationInfo location)
			{
				return new PyTestTPrimaryDot(ref location);
			}
			protected override PyTestTPrimaryDot CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyTestTPrimaryDot(text);
			}
			public override Builder CreateBuilder(PyTestTPrimaryDot node)
			{
				return new Builder(node);
			}
		}

		#endregion


		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTestTPrimaryDot>
		{
			public override long Key { get { return PyTestTPrimaryDot.uniqueKey; } }

			/// <summary>
			/// The write order TPrimary, Dot is mirrored by the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(PyTestTPrimaryDot node, SerializerContext ctx)
			{
				ctx.Write(node.TPrimary);
				ctx.Write(node.Dot);
			}

			protected override PyTestTPrimaryDot CreateObject(SerializerContext ctx)
			{
				// The first Read supplies TPrimary and the second supplies Dot, following
				// left-to-right argument evaluation.
				var node = new PyTestTPrimaryDot((global::Miberia.Python.AST.PyTPrimary)ctx.Read(), (global::Miberia.Python.AST.PyPunctuator)ctx.Read(), 0);
				return node;
			}
		}

		#endregion
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTestTPrimaryDot>
		{
			/// <summary>
			/// Seeds TPrimary from the origin; Dot has no builder member.
			/// </summary>
			public Builder(PyTestTPrimaryDot origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.tPrimary.Value = origin.TPrimary;
				}
			}

			public override int TypeId { get { return PyConstants.TestTPrimaryDot; } }
			
			private BaseBuilder.Member<PyTPrimary> tPrimary;

			public PyTPrimary TPrimary
			{
				get { return this.tPrimary.Value; }
				// Null is refused at assignment, so the member holds null only if it was never
				// set.
				set { this.tPrimary.SetValue(value ?? throw new ArgumentNullException("value", "TPrimary value can't be null."), this); }
			}

			public TBuilder GetTPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.Python.AST.PyTPrimary
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.tPrimary);
			}
			
			public PyTPrimary.Builder GetTPrimaryBuilder()
			{
				return this.GetTPrimaryBuilder<PyTPrimary, PyTPrimary.Builder>(PyTPrimary.Factory);
			}
			public void SetTPrimaryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.Python.AST.PyTPrimary
			{
				this.tPrimary.SetBuilder(builder, this);
			}
			public MemberProxy<global::Miberia.Python.AST.PyTPrimary> GetTPrimarySlot()
			{
				// The ref-returning accessor gives the proxy direct access to the tPrimary field.
				return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<global::Miberia.Python.AST.PyTPrimary, PyTestTPrimaryDot.Builder>(builder => ref builder.tPrimary));
			}

			/// <summary>
			/// Unlike the two del-statement builders, the child comes from tPrimary.GetValue()
			/// rather than an explicit nested-build-or-value fallback. With an origin it copies,
			/// keeping Dot; otherwise the emitter receives the child and Comments, and
			/// null-argument failures are rethrown as missing-member errors.
			/// </summary>
			protected override PyTestTPrimaryDot BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.tPrimary.GetValue(), this.CopyTrackerToken);
				else
				{
					try {
						return PyEmit.Instance.TestTPrimaryDot(this.tPrimary.GetValue(), this.Comments);
					}
					catch (ArgumentNullException exc) {
						throw GetMissingMemberException(exc);
					}
				}
			}
		}
	}
}
