using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Try statement with only a finally part. Unlike PyTryExcepts, its finally part is required,
	/// not optional.
	/// </summary>
	public class PyTryFinally : PyTry
	{
    
                		public readonly PyKeyword Try;
		public readonly PyPunctuator Colon;
		public readonly PyBlock Body;
		public readonly PyFinally Finally;
		public new const string NodeName = "TryFinally";


		#region Static Factory Methods

		private static NodeFactory factory;

		/// <summary>
		/// Serialization key for this type. It must differ from the one in PyTryExcepts and stay
		/// fixed once data has been written.
		/// </summary>
		private const long uniqueKey = 637792356154770944;

		/// <summary>Creates a new tree node with the <see cref="PyTryFinally"/> type.</summary>
				[ExcludeFromCodeCoverage]
		internal PyTryFinally (PyKeyword @try,PyPunctuator colon,PyBlock body,PyFinally @finally)
			: this(MemberValidation(@try, colon, body, @finally) ? @try : null, colon, body, @finally, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @try, PyPunctuator colon, PyBlock body, PyFinally @finally)
		{
			// All four members are required. The first null one, in declaration order, names the
			// exception.
			string member =
				@try == null ? PyTry.NodeName :
				colon == null ? "Colon" :
				body == null ? "Body" :
				@finally == null ? "Finally" :
														null;
			if (member != null)
				throw new ArgumentNullException(member, "PyTryFinally must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int exists only to select this overload. It performs no validation and is used by
		/// the serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyTryFinally(PyKeyword @try, PyPunctuator colon, PyBlock body, PyFinally @finally, int __filler)
			:base(0)
		{
			Try = @try;
			Colon = colon;
			Body = body;
			Finally = @finally;
		}

		/// <summary>Creates a new tree node with the <see cref="PyTryFinally"/> type.</summary>
				[ExcludeFromCodeCoverage]
		internal PyTryFinally (PyKeyword @try,PyPunctuator colon,PyBlock body,PyFinally @finally,ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@try, colon, body, @finally) ? @try : null, colon, body, @finally)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyTryFinally(ref LocationInfo locationInfo, PyKeyword @try, PyPunctuator colon, PyBlock body, PyFinally @finally)
			:base(ref locationInfo, false)
		{
			Try = @try;
			Colon = colon;
			Body = body;
			Finally = @finally;
		}

		[ExcludeFromCodeCoverage]
		protected PyTryFinally(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyTryFinally(Sequence<PlainAtom> text)
			: base(text)
		{
		}

				/// <summary>
				/// This overload always marks the node as an error node.
				/// </summary>
				[ExcludeFromCodeCoverage]
		protected internal		PyTryFinally(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

				[ExcludeFromCodeCoverage]
		protected PyTryFinally(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.TryFinally; }
		}

		/// <summary>
		/// Slot order is Try, Colon, Body, Finally. It must match serialization order, and
		/// SlotCount must equal the number of cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Try);
				case 1: return slot.Fill(Colon);
				case 2: return slot.Fill(Body);
				case 3: return slot.Fill(Finally);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		#region Node Factory

        		[ExcludeFromCodeCoverage]
		public static Factory<PyTryFinally, Builder> Factory
		{
			// Lazy and not synchronised. A duplicate NodeFactory from a race holds no state as
			// shown.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyTryFinally, Builder>
		{
			protected override PyTryFinally CreateErrorNode(ref LocationInfo location)
			{
				return new PyTryFinally(ref location);
			}

			protected override PyTryFinally CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyTryFinally(text);
			}

			public override PyTryFinally.Builder CreateBuilder(PyTryFinally node)
			{
				return new PyTryFinally.Builder(node);
			}
		}

		#endregion

        		#region Copy and Replace

				/// <summary>
				/// Only Body and Finally can be replaced, and the keyword and colon are always
				/// reused. A null argument keeps the current member.
				/// </summary>
				[ExcludeFromCodeCoverage]
		public PyTryFinally Copy(PyBlock body = null, PyFinally @finally = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = PyEmit.Instance.CreateTryFinally(Try, Colon, body ?? Body, @finally ?? Finally);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{return PyEmit.Instance.CreateTryFinally(ctx.Apply(Try), ctx.Apply(Colon), ctx.Apply(Body), ctx.Apply(Finally));
		}

		#endregion

        		#region Serializer Delegate

		/// <summary>The serializer class to assist in serialization of a PyTryFinally object.</summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyTryFinally>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must stay identical to the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(PyTryFinally node, SerializerContext ctx)
			{
				ctx.Write(node.Try);
				ctx.Write(node.Colon);
				ctx.Write(node.Body);
				ctx.Write(node.Finally);
							}

			protected override PyTryFinally CreateObject(SerializerContext ctx)
			{
				var node =
					new PyTryFinally((PyKeyword) ctx.Read(), (PyPunctuator) ctx.Read(), (PyBlock) ctx.Read(), (PyFinally) ctx.Read(), 0);
								return node;
			}

		}

		#endregion

        		/// <summary>A builder to produce <see cref="PyTryFinally"/> nodes.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyTryFinally>
		{
			/// <summary>
			/// Each member keeps either a value or a nested builder. A nested builder takes
			/// precedence when building.
			/// </summary>
			private Member<PyBlock> body;
			private Member<PyFinally> @finally;
			/// <summary>Creates a new builder using the specified node as it's origin.</summary>
			public Builder(PyTryFinally origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Both members are required on the origin, so they are copied unconditionally.
					body.Value = origin.Body;
					@finally.Value = origin.Finally;
				}
			}

			/// <summary>Returns the type of the created node without constructing it.</summary>
			public override int TypeId { get { return PyConstants.TryFinally; } }

						/// <summary>Body used in the built node.</summary>
			public PyBlock Body
			{
				get { return body.Value; }
				set { body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); }
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryFinally.Body"/>.</summary>
			/// <param name="factory">The factory that will create the builder.</param>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryFinally.Body"/>.</returns>
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyBlock
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref body);
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryFinally.Body"/>.</summary>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryFinally.Body"/>.</returns>
			public PyBlock.Builder GetBodyBuilder()
			{
				return GetBodyBuilder(PyBlock.Factory);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyBlock
			{
				body.SetBuilder(builder, this);
			}

			/// <summary>Creates a member proxy for <see cref="PyTryFinally.Body"/> that can be used to change it and build after the builder has been deleted.</summary>
			/// <returns>A member proxy for <see cref="PyTryFinally.Body"/>.</returns>
			public MemberProxy<PyBlock> GetBodySlot()
			{
				return CreateMemberProxy<Builder, PyBlock>(
					this,
					(builder) => ref builder.body
				);
			}


					/// <summary>Finally used in the built node.</summary>
			public PyFinally Finally
			{
				get { return @finally.Value; }
				// Finally is mandatory for this node, so null is rejected here, unlike the
				// optional Else and Finally of PyTryExcepts.
				set { @finally.SetValue(value ?? throw new ArgumentNullException("value", "Finally value can't be null."), this); }
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryFinally.Finally"/>.</summary>
			/// <param name="factory">The factory that will create the builder.</param>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryFinally.Finally"/>.</returns>
			public TBuilder GetFinallyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyFinally
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyFinally, TNode, TBuilder>(factory, ref @finally);
			}

			/// <summary>Creates a builder that can be used to change the node used as <see cref="PyTryFinally.Finally"/>.</summary>
			/// <returns>A builder for the node currently assigned as <see cref="PyTryFinally.Finally"/>.</returns>
			public PyFinally.Builder GetFinallyBuilder()
			{
				return GetFinallyBuilder(PyFinally.Factory);
			}

			public void SetFinallyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyFinally
			{
				@finally.SetBuilder(builder, this);
			}

			/// <summary>Creates a member proxy for <see cref="PyTryFinally.Finally"/> that can be used to change it and build after the builder has been deleted.</summary>
			/// <returns>A member proxy for <see cref="PyTryFinally.Finally"/>.</returns>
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
			protected override PyTryFinally BuildImpl()
			{
				// With an origin, the result is a copy that keeps the original keyword and colon
				// along with copy tracking.
				if (Origin != null)
					return Origin.Copy(
						body.Builder?.Build() ?? body.Value,
						@finally.Builder?.Build() ?? @finally.Value,
						CopyTrackerToken
					);

				// Without an origin, any member never set reaches PyEmit as null. The resulting
				// ArgumentNullException is turned into MissingMemberException.
				try
				{
					return PyEmit.Instance.TryFinally(
						body.Builder?.Build() ?? body.Value,
						@finally.Builder?.Build() ?? @finally.Value,
						Comments
					);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

	}
}
