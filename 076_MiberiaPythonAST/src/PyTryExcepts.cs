using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Try statement with one or more handler clauses, plus an optional else part and an optional
	/// finally part. Once built, its members are read-only, so edits go through Copy, Replace or a
	/// Builder.
	/// </summary>
	public class PyTryExcepts : PyTry
	{
    
            		public readonly PyKeyword Try;
		public readonly PyPunctuator Colon;
		public readonly PyBlock Body;
		public readonly Sequence<PyExcept>	Excepts;
		public readonly Option<PyElse>	Else;
		public readonly Option<PyFinally>	Finally;
		public new const string NodeName = "TryExcepts";


		#region Static Factory Methods

		private static NodeFactory factory;

		/// <summary>
		/// Key that pairs serialized data with this node type. It must stay stable and unique
		/// across node types, or data written earlier can no longer be read back.
		/// </summary>
		private const long uniqueKey = 637792363610431004;

		/// <summary>Creates a new tree node with the <see cref="PyTryExcepts"/> type.</summary>
				[ExcludeFromCodeCoverage]
		internal PyTryExcepts (PyKeyword @try,PyPunctuator colon,PyBlock body,Sequence<PyExcept> excepts,Option<PyElse> @else,Option<PyFinally> @finally)
			: this(MemberValidation(@try, colon, body, excepts) ? @try : null, colon, body, excepts, @else, @finally, 0)
		{
		}

		/// <summary>
		/// Only the required members are checked here. Else and Finally are Option values, and an
		/// empty option is a valid state.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts)
		{
			// The first null member found names the exception, checked in declaration order. A
			// null keyword is reported under PyTry.NodeName.
			string member =
				@try == null ? PyTry.NodeName :
				colon == null ? "Colon" :
				body == null ? "Body" :
				excepts == null ? "Excepts" :
														null;
			if (member != null)
				throw new ArgumentNullException(member, "PyTryExcepts must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only tells this overload apart from the public one. It skips validation,
		/// so callers must already hold complete members; the serializer relies on this.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTryExcepts(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally, int __filler)
			:base(0)
		{
			Try = @try;
			Colon = colon;
			Body = body;
			Excepts = excepts;
			Else = @else;
			Finally = @finally;
		}

		/// <summary>Creates a new tree node with the <see cref="PyTryExcepts"/> type.</summary>
				[ExcludeFromCodeCoverage]
		internal PyTryExcepts (PyKeyword @try,PyPunctuator colon,PyBlock body,Sequence<PyExcept> excepts,Option<PyElse> @else,Option<PyFinally> @finally,ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@try, colon, body, excepts) ? @try : null, colon, body, excepts, @else, @finally)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTryExcepts(ref LocationInfo locationInfo, PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
			:base(ref locationInfo, false)
		{
			Try = @try;
			Colon = colon;
			Body = body;
			Excepts = excepts;
			Else = @else;
			Finally = @finally;
		}

		/// <summary>
		/// Location-only constructors create placeholder nodes. The overload without isError always
		/// marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTryExcepts(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyTryExcepts(Sequence<PlainAtom> text)
			: base(text)
		{
		}

				[ExcludeFromCodeCoverage]
		protected internal		PyTryExcepts(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

				[ExcludeFromCodeCoverage]
		protected PyTryExcepts(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.TryExcepts; }
		}

		/// <summary>
		/// Slot order is Try, Colon, Body, Excepts, Else, Finally. It matches WriteChildren and
		/// CreateObject, and SlotCount must stay equal to the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Try);
				case 1: return slot.Fill(Colon);
				case 2: return slot.Fill(Body);
				// Sequence and Option fill the slot themselves, so empty excepts or a missing else
				// or finally are handled without a null check here.
				case 3: return Excepts.Fill(ref slot);
				case 4: return Else.Fill(ref slot);
				case 5: return Finally.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 6; }
		}

		#region Node Factory

        		/// <summary>
        		/// Built lazily without locking. Concurrent first access may create more than one
        		/// NodeFactory, and each is stateless as shown.
        		/// </summary>
        		[ExcludeFromCodeCoverage]
		public static Factory<PyTryExcepts, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyTryExcepts, Builder>
		{
			protected override PyTryExcepts CreateErrorNode(ref LocationInfo location)
			{
				return new PyTryExcepts(ref location);
			}

			protected override PyTryExcepts CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyTryExcepts(text);
			}

			public override PyTryExcepts.Builder CreateBuilder(PyTryExcepts node)
			{
				return new PyTryExcepts.Builder(node);
			}
		}

		#endregion

        		#region Copy and Replace

				/// <summary>
				/// Try and Colon are always reused from this node. A null argument keeps the
				/// current member. Passing an Option replaces Else or Finally, even when that
				/// Option holds no value.
				/// </summary>
				[ExcludeFromCodeCoverage]
		public PyTryExcepts Copy(PyBlock body = null, Sequence<PyExcept> excepts = null, Option<PyElse>? @else = null, Option<PyFinally>? @finally = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateTryExcepts(Try, Colon, body ?? Body, excepts ?? Excepts, @else ?? Else, @finally ?? Finally);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{return PyEmit.Instance.CreateTryExcepts(ctx.Apply(Try), ctx.Apply(Colon), ctx.Apply(Body), ctx.Apply(Excepts), ctx.Apply(Else), ctx.Apply(Finally));
		}

		#endregion

        		#region Serializer Delegate

		/// <summary>The serializer class to assist in serialization of a PyTryExcepts object.</summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTryExcepts>
		{
			/// <summary>
			/// Registered for discovery through the MEF export above. Serialized data is matched to
			/// this class by Key.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject and the slot order in
			/// GetSlot.
			/// </summary>
			protected override void WriteChildren(PyTryExcepts node, SerializerContext ctx)
			{
				ctx.Write(node.Try);
				ctx.Write(node.Colon);
				ctx.Write(node.Body);
				node.Excepts.Serialize(ctx);
				node.Else.Serialize(ctx);
				node.Finally.Serialize(ctx);
							}

			protected override PyTryExcepts CreateObject(SerializerContext ctx)
			{
				var node =
					new PyTryExcepts((PyKeyword) ctx.Read(), (PyPunctuator) ctx.Read(), (PyBlock) ctx.Read(), Sequence<PyExcept>.Read(ctx), Option<PyElse>.Read(ctx), Option<PyFinally>.Read(ctx), 0);
								return node;
			}

		}

		#endregion

        		/// <summary>A builder to produce <see cref="PyTryExcepts"/> nodes.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTryExcepts>
		{
			/// <summary>
			/// Each member keeps either a plain value or a nested builder. At build time a nested
			/// builder wins over the value.
			/// </summary>
			private Member<PyBlock> body;
			private Sequence<PyExcept> excepts;
			private SequenceBuilder<PyExcept> exceptsBuilder;
			private Member<PyElse> @else;
			private Member<PyFinally> @finally;
			/// <summary>Creates a new builder using the specified node as it's origin.</summary>
			public Builder(PyTryExcepts origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					body.Value = origin.Body;
					excepts = origin.Excepts;
					// Else and Finally are copied only when present, so the builder's members stay
					// unset for absent parts.
					if (origin.Else.HasValue)
						@else.Value = origin.Else.Value;
					if (origin.Finally.HasValue)
						@finally.Value = origin.Finally.Value;
				}
			}

			/// <summary>Returns the type of the created node without constructing it.</summary>
			public override int TypeId { get { return PyConstants.TryExcepts; } }

						/// <summary>Body used in the built node.</summary>
			public PyBlock Body
			{
				get { return body.Value; }
				// Body is required, so null is rejected at once rather than at build time.
				set { body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); }
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryExcepts.Body"/>.</summary>
			/// <param name="factory">The factory that will create the builder.</param>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryExcepts.Body"/>.</returns>
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyBlock
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref body);
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryExcepts.Body"/>.</summary>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryExcepts.Body"/>.</returns>
			public PyBlock.Builder GetBodyBuilder()
			{
				return GetBodyBuilder(PyBlock.Factory);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyBlock
			{
				body.SetBuilder(builder, this);
			}

			/// <summary>Creates a member proxy for <see cref="PyTryExcepts.Body"/> that can be used to change it and build after the builder has been deleted.</summary>
			/// <returns>A member proxy for <see cref="PyTryExcepts.Body"/>.</returns>
			public MemberProxy<PyBlock> GetBodySlot()
			{
				return CreateMemberProxy<Builder, PyBlock>(
					this,
					(builder) => ref builder.body
				);
			}
			/// <summary>Builder of the <see cref="PyTryExcepts.Excepts"/> member.</summary>
			public SequenceBuilder<PyExcept> ExceptsBuilder
			{
				// Created on first use from the current sequence. Once it exists, its result
				// replaces the excepts field when building.
				get { return exceptsBuilder ?? (exceptsBuilder = CreateSequenceBuilder(excepts)); }
			}

			public Sequence<PyExcept> Excepts
			{
				get { return excepts; }
				// Dropping the sequence builder stops a stale builder from overriding the sequence
				// just assigned.
				set { excepts = value; SetModified(); exceptsBuilder = null; }
			}

						/// <summary>Else used in the built node.</summary>
			public PyElse Else
			{
				get { return @else.Value; }
				// Null is accepted and leaves the built node with no else part.
				set { @else.SetValue(value, this); }
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryExcepts.Else"/>.</summary>
			/// <param name="factory">The factory that will create the builder.</param>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryExcepts.Else"/>.</returns>
			public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyElse
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyElse, TNode, TBuilder>(factory, ref @else);
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryExcepts.Else"/>.</summary>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryExcepts.Else"/>.</returns>
			public PyElse.Builder GetElseBuilder()
			{
				return GetElseBuilder(PyElse.Factory);
			}

			public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyElse
			{
				@else.SetBuilder(builder, this);
			}

			/// <summary>Creates a member proxy for <see cref="PyTryExcepts.Else"/> that can be used to change it and build after the builder has been deleted.</summary>
			/// <returns>A member proxy for <see cref="PyTryExcepts.Else"/>.</returns>
			public MemberProxy<PyElse> GetElseSlot()
			{
				return CreateMemberProxy<Builder, PyElse>(
					this,
					(builder) => ref builder.@else
				);
			}

						/// <summary>Finally used in the built node.</summary>
			public PyFinally Finally
			{
				get { return @finally.Value; }
				set { @finally.SetValue(value, this); }
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryExcepts.Finally"/>.</summary>
			/// <param name="factory">The factory that will create the builder.</param>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryExcepts.Finally"/>.</returns>
			public TBuilder GetFinallyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyFinally
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyFinally, TNode, TBuilder>(factory, ref @finally);
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryExcepts.Finally"/>.</summary>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryExcepts.Finally"/>.</returns>
			public PyFinally.Builder GetFinallyBuilder()
			{
				return GetFinallyBuilder(PyFinally.Factory);
			}

			public void SetFinallyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyFinally
			{
				@finally.SetBuilder(builder, this);
			}

			/// <summary>Creates a member proxy for <see cref="PyTryExcepts.Finally"/> that can be used to change it and build after the builder has been deleted.</summary>
			/// <returns>A member proxy for <see cref="PyTryExcepts.Finally"/>.</returns>
			public MemberProxy<PyFinally> GetFinallySlot()
			{
				return CreateMemberProxy<Builder, PyFinally>(
					this,
					(builder) => ref builder.@finally
				);
			}


			/// <summary>
			/// Creates a node using the builder data.
			/// </summary>
			/// <returns>A new node with all the assigned data.</returns>
			/// <exception cref="MissingMemberException">Some of the members don't have a defined value.</exception>
			protected override PyTryExcepts BuildImpl()
			{
				// With an origin, Copy keeps the original Try and Colon tokens. Else and Finally
				// are always wrapped in Option, so the builder's current state replaces the
				// origin's, including removal.
				if (Origin != null)
					return Origin.Copy(
						body.Builder?.Build() ?? body.Value,
						exceptsBuilder?.Build() ?? excepts,
						Option.New(@else.Builder?.Build() ?? @else.Value),
						Option.New(@finally.Builder?.Build() ?? @finally.Value),
						CopyTrackerToken
					);

				// Without an origin, the node is emitted from scratch, and the keyword and colon
				// come from PyEmit.
				try
				{
					return PyEmit.Instance.TryExcepts(
						body.Builder?.Build() ?? body.Value,
						exceptsBuilder?.Build() ?? excepts,
						@else.Builder?.Build() ?? @else.Value,
						@finally.Builder?.Build() ?? @finally.Value,
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					// A null required member surfaces as ArgumentNullException. It is rethrown as
					// the documented MissingMemberException so callers see which member was never
					// set.
					throw GetMissingMemberException(ex);
				}
			}
		}

	}
}
