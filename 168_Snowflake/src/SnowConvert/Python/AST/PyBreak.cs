/*
 * Defines the syntax-tree node for a Python break statement, whose only child is the break
 * keyword. A checked constructor rejects a null keyword, and error constructors create
 * placeholders from a location or raw text. Copy, Replace and the Builder produce new nodes
 * through PyEmit.Instance. The exported serializer writes and reads the single keyword child.
 */
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Serializer = Zenletia.Common.Serialization.Serializer;
using SerializerContext = Zenletia.Common.Serialization.SerializerContext;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
	/// <summary>
	/// Represents break_stat Python node
	/// </summary>
	public class PyBreak : PySmallStat
	{
		/// <summary>
		/// The sole child and the only slot. Error nodes leave it null.
		/// </summary>
		public readonly PyKeyword @Break;
		/// <summary>
		/// The node name of PyBreak
		/// </summary>
		public const string NodeName = "Break";

		[SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1008:OpeningParenthesisMustBeSpacedCorrectly", Justification = "goes against StyleCop.CSharp.ReadabilityRules reason")]
		private static new Factory502 factory;
		/// <summary>
		/// Returned as the serializer's Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 638309936253373910L;
		public override string GetName()
		{
			return this.Break.GetName();
		}

		#region Constructors

		/// <summary>
		/// Runs the null check as an expression so it completes before chaining to the unchecked
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyBreak(PyKeyword @break)
			: this(
				  MemberValidation(@break) ? @break : null,
				  0
			)
		{
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword break_)
        {
			if (break_ == null) { throw new System.ArgumentNullException(nameof(Break), "PyBreak must not contain null members."); }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the checked one.
        /// Deserialization calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected PyBreak(PyKeyword @break, int __filler)
			: base(0)
		{
			this.Break = @break;
		}

		[ExcludeFromCodeCoverage]
		internal PyBreak(PyKeyword @break, 
			ref LocationInfo locationInfo)
			: this(
				  ref locationInfo,
				  MemberValidation(@break) ? @break : null
			)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyBreak(
			ref LocationInfo locationInfo,
			PyKeyword @break
		)
			: base(ref locationInfo, false)
		{
			this.Break = @break;
		}

		/// <summary>
		/// The placeholder constructors below assign no keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyBreak(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected internal PyBreak(Sequence<PlainAtom> text)
			: base(text)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected internal PyBreak(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected PyBreak(PlainAtom node)
			: base(node)
		{
			return;
		}
		#endregion Constructors


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.Break; }
		}

		/// <summary>
		/// Index 0 is the only valid slot, matching a SlotCount of 1. Every other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Break);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}


		/// <summary>
		/// Created on first access and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<PyBreak, Builder> Factory
		{
			get { return factory ?? (factory = new Factory502()); }
		}

		/// <summary>
		/// Only the tracker source can vary, because the keyword is always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyBreak Copy(
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyBreak copy = PyEmit.Instance.CreateBreak(
				this.Break
			);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes the keyword through the replacer context, so a replacement keyword can be swapped
		/// in.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateBreak(
				ctx.Apply(this.Break)
			);
		}

		[ExcludeFromCodeCoverage]
		private class Factory502 : Zenletia.Common.AST.Factory<PyBreak, Builder>
		{
			protected override PyBreak CreateErrorNode(ref LocationInfo location)
			{
				return new PyBreak(ref location);
			}

			protected override PyBreak CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyBreak(text);
			}

			public override Builder CreateBuilder(PyBreak node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyBreak>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(PyBreak node, SerializerContext ctx)
			{
				ctx.Write(node.Break);
			}

			protected override PyBreak CreateObject(SerializerContext ctx)
			{
				return new PyBreak(
					(PyKeyword)ctx.Read(),
					0
				);
			}
		}

		/// <summary>
		/// The builder has no editable members. Its output depends only on whether an origin
		/// exists.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PyBreak>
		{
			public Builder(PyBreak origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get { return PyConstants.Break; }
			}


			/// <summary>
			/// With an origin the result is a tracked copy. Without one, a new break is emitted
			/// carrying the builder's comments.
			/// </summary>
			protected override PyBreak BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.CopyTrackerToken
					);
				}

				try
				{
					return PyEmit.Instance.Break(
						this.Comments
					);
				}
				catch (System.ArgumentNullException argumentNullException)
				{
					throw GetMissingMemberException(argumentNullException);
				}
			}
		}

	}
}
