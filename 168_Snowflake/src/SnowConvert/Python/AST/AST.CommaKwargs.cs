/*
 * Models a PyComma, an optional backslash and a PyKwargs child as an immutable Python syntax node,
 * with Comma typed as PyComma instead of a bare punctuator. The children keep one fixed order,
 * Comma, BackSlash, Kwargs, used by slot access, replacement and serialization alike. Validating
 * constructors reject null Comma or Kwargs, and error constructors build placeholder nodes from a
 * location or text. New variants come from Copy, Replace or the nested Builder, each emitting a
 * fresh node through PyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
	public class PyCommaKwargs : PyCompound
	{
		public readonly PyComma Comma;
		/// <summary>
		/// Empty when no backslash follows the comma; Copy and the builder only ever produce
		/// Punctuator.BackSlash or Option.Empty here.
		/// </summary>
		public readonly Option<PyPunctuator> BackSlash;
		public readonly PyKwargs Kwargs;

		public const string NodeName = "CommaKwargs";

		#region Constructors
		[ExcludeFromCodeCoverage]
		internal PyCommaKwargs(PyComma comma, Option<PyPunctuator> backSlash, PyKwargs kwargs)
			: this(MemberValidation(comma, kwargs) ? comma : default(PyComma), backSlash, kwargs, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyComma comma, PyKwargs kwargs)
		{
			// Checks Comma before Kwargs, so the exception names the first null member found.
			var nullMemberName =
				comma == null ? "Comma" :
				kwargs == null ? "Kwargs" :
                 null;
			if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "PyCommaKwargs must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PyCommaKwargs(PyComma comma, Option<PyPunctuator> backSlash, PyKwargs kwargs, int __filler)
			: base(__filler)
		{
			this.Comma = comma;
			this.BackSlash = backSlash;
			this.Kwargs = kwargs;
		}

		[ExcludeFromCodeCoverage]
		internal PyCommaKwargs(PyComma comma, Option<PyPunctuator> backSlash, PyKwargs kwargs, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(comma, kwargs) ? comma : default(PyComma), backSlash, kwargs)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyCommaKwargs(ref LocationInfo locationInfo, PyComma comma, Option<PyPunctuator> backSlash, PyKwargs kwargs)
			: base(ref locationInfo, false)
		{
			this.Comma = comma;
			this.BackSlash = backSlash;
			this.Kwargs = kwargs;
		}
		#endregion

		#region Error Constructors
		[ExcludeFromCodeCoverage]
		protected PyCommaKwargs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyCommaKwargs(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyCommaKwargs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyCommaKwargs(PlainAtom node) : base(node)
		{
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PyConstants.CommaKwargs;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Comma);
				case 1:
					return BackSlash.Fill(ref slot);
				case 2:
					return slot.Fill(this.Kwargs);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		public override string GetName()
		{
			// The Kwargs child alone supplies the name.
			return Kwargs.GetName();
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyCommaKwargs, Builder> Factory
		{
			get
			{
				// Built lazily on first access and cached in the static field.
				return factory ?? (factory = new Factory262());
			}
		}

		[ExcludeFromCodeCoverage]
		public PyCommaKwargs Copy(bool? backSlash = null, PyKwargs kwargs = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateCommaKwargs
			(
				this.Comma,
				backSlash == null ? BackSlash : backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : (Option<PyPunctuator>)Option.Empty,
				kwargs ?? this.Kwargs
			);
			// Records the new node as a copy of this one for tracking.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, the optional backslash included, goes through the replacer context
			// before a new node is emitted.
			return PyEmit.Instance.CreateCommaKwargs(ctx.Apply(this.Comma), ctx.Apply(this.BackSlash), ctx.Apply(this.Kwargs));
		}

		const long uniqueKey = 638309936253107330;

		private static Factory262 factory;

		[ExcludeFromCodeCoverage]
		private class Factory262 : Factory<PyCommaKwargs, Builder>
		{
			protected override PyCommaKwargs CreateErrorNode(ref LocationInfo location)
			{
				return new PyCommaKwargs(ref location);
			}
			protected override PyCommaKwargs CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyCommaKwargs(text);
			}
			public override Builder CreateBuilder(PyCommaKwargs node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyCommaKwargs>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PyCommaKwargs node, SerializerContext ctx)
			{
				// Children are written in slot order, which CreateObject must read back in the
				// same order.
				ctx.Write(node.Comma);
				node.BackSlash.Serialize(ctx);
				ctx.Write(node.Kwargs);
			}
			protected override PyCommaKwargs CreateObject(SerializerContext ctx)
			{
				return new PyCommaKwargs((PyComma) ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyKwargs) ctx.Read(), 0);
			}
		}

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyCommaKwargs>
		{
			/// <summary>
			/// Tri-state flag: null keeps the origin's backslash on copy, while true and false set
			/// or clear it.
			/// </summary>
			private bool? backSlash;
			private Member<PyKwargs> kwargs;

			public Builder(PyCommaKwargs origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Copies only a present backslash as true; an absent one stays null, which
					// Copy then treats as keep as is.
					if (origin.BackSlash.HasValue) this.backSlash = origin.BackSlash.HasValue;
					this.kwargs.Value = origin.Kwargs;
				}
			}

			public override int TypeId
			{
				get
				{
					return PyConstants.CommaKwargs;
				}
			}

			public bool? BackSlash
			{
				get
				{
					return this.backSlash;
				}
				set
				{
					this.backSlash = value;
					// Marks the builder modified even when the value is unchanged.
					this.SetModified();
				}
			}

			public PyKwargs Kwargs
			{
				get { return this.kwargs.Value; }
				set
				{
					// The throw expression rejects null before SetValue stores it with this
					// builder as owner.
					this.kwargs.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Kwargs value can't be null."), this);
				}
			}

			public TBuilder GetKwargsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyKwargs
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Fetches or creates a child builder for the kwargs member through the given
				// factory, storing it in the member slot.
				return ((IBaseBuilder)this).GetBuilder<PyKwargs, TNode, TBuilder>(factory, ref this.kwargs);
			}

			public void SetKwargsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyKwargs
			{
				this.kwargs.SetBuilder(builder, this);
			}

			public MemberProxy<PyKwargs> GetKwargsSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's kwargs
				// field directly.
				return CreateMemberProxy(this, builder => ref builder.kwargs);
			}

			protected override PyCommaKwargs BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, Copy reuses its Comma and any member the builder left null.
					return this.Origin.Copy(this.backSlash, this.kwargs.GetValue(), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, PyEmit builds the node from the child, the backslash
						// flag and the builder's comments, with no Comma supplied.
						return PyEmit.Instance.CommaKwargs
						(
							this.kwargs.GetValue(),
							this.backSlash,
							base.Comments
							);
					}
					catch (ArgumentNullException ex)
					{
						// Converts a null-member failure into the builder's missing-member
						// exception.
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
