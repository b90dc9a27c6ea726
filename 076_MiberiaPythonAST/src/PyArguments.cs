/*
 * Holds a node with a required Args child and an optional trailing comma, both fixed once the node
 * is built. The internal constructors reject a null Args, while the filler overload skips that
 * check so the Serializer can use it. GetSlot, WriteChildren and CreateObject all take Args before
 * Comma. Copy, Replace and the nested Builder never change an existing node; each produces a new
 * one through PyEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Python.AST
{
	public class PyArguments : PyCompound
	{
		public const string NodeName = "Arguments";
		/// <summary>
		/// The Serializer returns this as its Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 637816418435556408;
		
		public readonly PyArgs Args;
		/// <summary>
		/// An empty Option means there is no trailing comma; MemberValidation does not check this
		/// member.
		/// </summary>
		public readonly Option<PyComma> Comma;
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.Arguments;


		/// <summary>
		/// Validation runs inside the chained constructor call, so ArgumentNullException is thrown
		/// before any field is set. MemberValidation either throws or returns true, so args passes
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyArguments(PyArgs args, Option<PyComma> comma) :
				this(MemberValidation(args) ? args : null,
				comma,
				0)
		{
		}

		/// <summary>
		/// Returns true rather than void so it can sit in the conditional expression of a
		/// constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyArgs args)
		{
			var paramName = null as string;
			if (args == null) paramName = "Args";
			if (paramName != null) throw new ArgumentNullException(paramName, "PyArguments must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only sets this overload apart from the internal two-argument one. It
		/// assigns members without validation, which CreateObject relies on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyArguments(PyArgs args, Option<PyComma> comma, int __filler) : base(0)
		{
			Args = args;
			Comma = comma;
		}
		

		/// <summary>
		/// Validates like the plain internal constructor, but also records a source location and
		/// passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyArguments(PyArgs args, Option<PyComma> comma, ref LocationInfo locationInfo) :
				this(ref locationInfo, MemberValidation(args) ? args : null, comma)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyArguments(ref LocationInfo locationInfo, PyArgs args, Option<PyComma> comma) :
				base(ref locationInfo, false)
		{
			Args = args;
			Comma = comma;
		}
		

		[ExcludeFromCodeCoverage]
		protected PyArguments(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		

		/// <summary>
		/// Error node built from raw text atoms, used by NodeFactory; Args is left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyArguments(Sequence<PlainAtom> text) : base(text)
		{
		}
		

		/// <summary>
		/// Error node at a location: the base receives isError true and Args is left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyArguments(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		

		[ExcludeFromCodeCoverage]
		protected PyArguments(PlainAtom node) : base(node)
		{
		}
		
		
		/// <summary>
		/// Slot 0 is Args and slot 1 is Comma, matching SlotCount; the Option fills slot 1 itself,
		/// and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Args);
			else if (index == 1) return Comma.Fill(ref slot);
			else throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyArguments, Builder>
		{
			protected override PyArguments CreateErrorNode(ref LocationInfo location)
			{
				return new PyArguments(ref location);
			}

			protected override PyArguments CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyArguments(text);
			}

			public override Builder CreateBuilder(PyArguments node = null)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<PyArguments, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyArguments>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// Args is written before Comma; CreateObject must read them back in the same order.
			/// </summary>
			protected override void WriteChildren(PyArguments node, SerializerContext ctx)
			{
				ctx.Write(node.Args);
				node.Comma.Serialize(ctx);
			}
			
			protected override PyArguments CreateObject(SerializerContext ctx)
			{
				var result = new PyArguments(
						(PyArgs)ctx.Read(),
						Option<PyComma>.Read(ctx),
						0);
				return result;
			}
		}

		/// <summary>
		/// A null args keeps the current Args. For comma, null keeps the current Comma, true
		/// supplies a new comma from PyEmit, and false drops it. For example, Copy(comma: false) on
		/// a node ending in a comma gives the same Args with no comma. TrackCopy then records the
		/// new node against the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyArguments Copy(PyArgs args = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateArguments(
					args ?? Args,
					comma.HasValue ? (comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma() : Option.Empty) : Comma);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateArguments(
				ctx.Apply(Args),
				ctx.Apply(Comma));

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyArguments>
		{
			private Member<PyArgs> args;
			private bool? comma;

			public Builder(PyArguments origin = null) : base(origin)
			{
				if (origin != null)
				{
					args.Value = origin.Args;
					// comma becomes true only when the origin has a comma; otherwise it stays
					// null, which Copy treats as keeping the origin's empty Comma.
					if (origin.Comma.HasValue) comma = origin.Comma.HasValue;
				}
			}

			public override int TypeId => PyConstants.Arguments;
			public PyArgs Args
			{
				get
				{
					return args.Value;
				}
				set
				{
					// Null is rejected with ArgumentNullException before SetValue runs.
					this.args.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Args value can't be null."), this);
				}
			}
			public TBuilder GetArgsBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArgs where  TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref args);
			}

			public void SetArgsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyArgs
			{
				args.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda gives the proxy the args field itself rather than a copy of
			/// it.
			/// </summary>
			public MemberProxy<PyArgs> GetArgsSlot () => CreateMemberProxy(this, (x) => ref x.args);

			public bool? Comma
			{
				get
				{
					return comma;
				}
				set
				{
					comma = value;
					// Marks the builder as modified on every assignment, even when the value does
					// not change.
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the builder copies it, and a null comma keeps the origin's comma.
			/// Without an origin, PyEmit builds a new node with the collected Comments, and an
			/// ArgumentNullException is turned into the builder's missing-member exception.
			/// </summary>
			protected override PyArguments BuildImpl()
			{
				if (Origin != null) return Origin.Copy(args.GetValue(), comma, CopyTrackerToken);
				try
				{
					return PyEmit.Instance.Arguments(args.GetValue(), comma, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
