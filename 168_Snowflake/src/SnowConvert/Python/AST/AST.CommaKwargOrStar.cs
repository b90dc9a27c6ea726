/*
 * Models a comma, an optional backslash and a PyKwargOrStar child as an immutable Python syntax
 * node. Its three children sit in the fixed slot order Comma, BackSlash, KwargOrStar, and GetSlot,
 * Replace and the serializer all follow that order. The internal constructors reject a null Comma
 * or KwargOrStar before any field is set, while the error constructors make placeholder nodes from
 * a location or raw text. Copy and Replace never mutate the node but emit a new one through
 * PyEmit. The nested Builder gathers a backslash flag and a child, then either copies its origin
 * node or has PyEmit emit a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
	public class PyCommaKwargOrStar : PyCompound
	{
		public readonly PyPunctuator Comma;
		/// <summary>
		/// Empty when no backslash follows the comma; Copy maps a bool to either
		/// Punctuator.BackSlash or Option.Empty.
		/// </summary>
		public readonly Option<PyPunctuator> BackSlash;
		public readonly PyKwargOrStar KwargOrStar;

		public const string NodeName = "CommaKwargOrStar";

		#region Constructors
		[ExcludeFromCodeCoverage]
		internal PyCommaKwargOrStar(PyPunctuator comma, Option<PyPunctuator> backSlash, PyKwargOrStar kwargOrStar)
			: this(MemberValidation(comma, kwargOrStar) ? comma : default(PyPunctuator), backSlash, kwargOrStar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyPunctuator comma, PyKwargOrStar kwargOrStar)
		{
			// Comma is checked first, so when both are null the exception names Comma; BackSlash
			// needs no check because it is an Option.
			var nullMemberName =
				comma == null ? "Comma" :
				kwargOrStar == null ? "KwargOrStar" :
                 null;
			if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "PyCommaKwargOrStar must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PyCommaKwargOrStar(PyPunctuator comma, Option<PyPunctuator> backSlash, PyKwargOrStar kwargOrStar, int __filler)
			: base(__filler)
		{
			this.Comma = comma;
			this.BackSlash = backSlash;
			this.KwargOrStar = kwargOrStar;
		}

		[ExcludeFromCodeCoverage]
		internal PyCommaKwargOrStar(PyPunctuator comma, Option<PyPunctuator> backSlash, PyKwargOrStar kwargOrStar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(comma, kwargOrStar) ? comma : default(PyPunctuator), backSlash, kwargOrStar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyCommaKwargOrStar(ref LocationInfo locationInfo, PyPunctuator comma, Option<PyPunctuator> backSlash, PyKwargOrStar kwargOrStar)
			: base(ref locationInfo, false)
		{
			this.Comma = comma;
			this.BackSlash = backSlash;
			this.KwargOrStar = kwargOrStar;
		}
		#endregion

		#region Error Constructors
		[ExcludeFromCodeCoverage]
		protected PyCommaKwargOrStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text; Factory261 uses this overload and the location-only
		/// one below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyCommaKwargOrStar(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Passes true as the base error flag, giving a node that carries a location but no
		/// children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyCommaKwargOrStar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyCommaKwargOrStar(PlainAtom node) : base(node)
		{
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PyConstants.CommaKwargOrStar;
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
					return slot.Fill(this.KwargOrStar);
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
			// The name comes wholly from the KwargOrStar child; Comma and BackSlash add nothing.
			return KwargOrStar.GetName();
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyCommaKwargOrStar, Builder> Factory
		{
			get
			{
				// Created on first access, then reused from the static field.
				return factory ?? (factory = new Factory261());
			}
		}

		[ExcludeFromCodeCoverage]
		public PyCommaKwargOrStar Copy(bool? backSlash = null, PyKwargOrStar kwargOrStar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateCommaKwargOrStar
			(
				this.Comma,
				backSlash == null ? BackSlash : backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : (Option<PyPunctuator>)Option.Empty,
				kwargOrStar ?? this.KwargOrStar
			);
			// Links the new node to this one for copy tracking, through the token source when one
			// is given.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each child in slot order, the optional backslash
			// included, and emits a new node from the results.
			return PyEmit.Instance.CreateCommaKwargOrStar(ctx.Apply(this.Comma), ctx.Apply(this.BackSlash), ctx.Apply(this.KwargOrStar));
		}

		const long uniqueKey = 638309936253106070;

		private static Factory261 factory;

		[ExcludeFromCodeCoverage]
		private class Factory261 : Factory<PyCommaKwargOrStar, Builder>
		{
			protected override PyCommaKwargOrStar CreateErrorNode(ref LocationInfo location)
			{
				return new PyCommaKwargOrStar(ref location);
			}
			protected override PyCommaKwargOrStar CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyCommaKwargOrStar(text);
			}
			public override Builder CreateBuilder(PyCommaKwargOrStar node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyCommaKwargOrStar>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PyCommaKwargOrStar node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: Comma, BackSlash, then
				// KwargOrStar.
				ctx.Write(node.Comma);
				node.BackSlash.Serialize(ctx);
				ctx.Write(node.KwargOrStar);
			}
			protected override PyCommaKwargOrStar CreateObject(SerializerContext ctx)
			{
				return new PyCommaKwargOrStar((PyPunctuator) ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyKwargOrStar) ctx.Read(), 0);
			}
		}

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyCommaKwargOrStar>
		{
			/// <summary>
			/// Null means keep the origin's backslash when copying.
			/// </summary>
			private bool? backSlash;
			private Member<PyKwargOrStar> kwargOrStar;

			public Builder(PyCommaKwargOrStar origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Sets true only when the origin has a backslash and leaves null otherwise, so
					// an untouched builder copies the origin's BackSlash unchanged.
					if (origin.BackSlash.HasValue) this.backSlash = origin.BackSlash.HasValue;
					this.kwargOrStar.Value = origin.KwargOrStar;
				}
			}

			public override int TypeId
			{
				get
				{
					return PyConstants.CommaKwargOrStar;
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
					this.SetModified();
				}
			}

			public PyKwargOrStar KwargOrStar
			{
				get { return this.kwargOrStar.Value; }
				set
				{
					// Null is rejected before it is stored; SetValue receives this builder as
					// owner.
					this.kwargOrStar.SetValue(value ?? throw new ArgumentNullException(nameof(value), "KwargOrStar value can't be null."), this);
				}
			}

			public TBuilder GetKwargOrStarBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyKwargOrStar
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<PyKwargOrStar, TNode, TBuilder>(factory, ref this.kwargOrStar);
			}

			public void SetKwargOrStarBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PyKwargOrStar
			{
				this.kwargOrStar.SetBuilder(builder, this);
			}

			public MemberProxy<PyKwargOrStar> GetKwargOrStarSlot()
			{
				// The proxy reaches the kwargOrStar field through a ref-returning lambda, so
				// writes land in this builder's own member.
				return CreateMemberProxy(this, builder => ref builder.kwargOrStar);
			}

			protected override PyCommaKwargOrStar BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, members left null make Copy keep the origin's values, and
					// the origin's Comma is reused.
					return this.Origin.Copy(this.backSlash, this.kwargOrStar.GetValue(), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin no Comma is passed; PyEmit gets the child, the
						// backslash flag and the builder's comments.
						return PyEmit.Instance.CommaKwargOrStar
						(
							this.kwargOrStar.GetValue(),
							this.backSlash,
							base.Comments
							);
					}
					catch (ArgumentNullException ex)
					{
						// A null member reported by PyEmit becomes the builder's missing-member
						// exception.
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
