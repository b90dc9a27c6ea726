/*
 * Defines the syntax tree node for the EOC statement of a multi-load script: an optional leading
 * point operator followed by the EOC keyword. Nodes are immutable. The internal constructors check
 * for a missing keyword and then chain to protected constructors that store the fields. Changes go
 * through Copy, Replace or the nested Builder, and each of these produces a fresh node through
 * TdsEmit. The nested serializer writes and reads the two children in the same fixed order.
 * GetSlot and SlotCount expose that same order to generic tree walkers.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// A class that represents the analysis of MLEoc.
	/// </summary>
	[Category("Multi Load", true, false)]
	[GrammarElement("EOC", true, false)]
	public class TdsMLEoc : TdsStatWithPoint, IMLoadAst
	{
		/// <summary>
		/// The EOC keyword.
		/// </summary>
		public readonly TdsKeyword Eoc;

		/// <summary>
		/// The name associated with this node kind.
		/// </summary>
		public const string NodeName = "MLEoc";

		#region Predefined Children

		/// <summary>
		/// Created on first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		#endregion //Predefined Children

		/// <summary>
		/// Identifies this node kind to the serialization layer through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723739006911L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword eoc)
		{
			String argName = null;

			if (eoc == null)
				argName = "Eoc";

			if (argName != null)
				throw new ArgumentNullException(argName, "TdsMLEoc must not contain null members.");

			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdsMLEoc(Option<TdsOperator> point, TdsKeyword eoc) : this(MemberValidation(eoc) ? point : default, eoc, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsMLEoc(Option<TdsOperator> point, TdsKeyword eoc, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(eoc) ? point : default, eoc) { }

		[ExcludeFromCodeCoverage]
		protected TdsMLEoc(Option<TdsOperator> point, TdsKeyword eoc, int __filler)
			: base(point, 0)

		{
			this.Eoc = eoc;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLEoc(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword eoc)
			: base(ref locationInfo, point)
		{
			this.Eoc = eoc;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLEoc(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLEoc(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLEoc(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLEoc(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.MLEoc;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return this.Point.Fill(ref slot);
				case 1: return slot.Fill(this.Eoc);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLEoc, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(point: point, trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TdsMLEoc Copy(bool? point = default(bool?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// A null point keeps the current point, true installs the point operator and false
			// removes it; the keyword is always carried over.
			var comp = TdsEmit.Instance.CreateMLEoc(point == null ? this.Point : point.Value ? Operator.Point : Option.Empty, this.Eoc);
			TrackCopy(comp, trackerTokenSource);
			return comp;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			// Each child goes through the replacer context, so replacements anywhere below this
			// node are picked up in the rebuilt node.
			return TdsEmit.Instance.CreateMLEoc(ctx.Apply(this.Point), ctx.Apply(this.Eoc));
		}

		/// <summary>
		/// A Factory for <see cref="TdsMLEoc"/>s and associated builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLEoc, Builder>
		{
			protected override TdsMLEoc CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLEoc(ref location);
			}

			protected override TdsMLEoc CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLEoc(text);
			}

			public override Builder CreateBuilder(TdsMLEoc node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The <see cref="TdsMLEoc"/> serializer delegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLEoc>
		{
			/// <summary>
			/// See <see cref="ISerializerDelegate.Key"/> for more information.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// See <see cref="CompoundSerializer.WriteChildren"/> for more information.
			/// </summary>
			protected override void WriteChildren(TdsMLEoc node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject, or
				// deserialization would misassign children.
				node.Point.Serialize(ctx);
				ctx.Write(node.Eoc);
			}

			/// <summary>
			/// See <see cref="CompoundSerializer.CreateObject"/> for more information.
			/// </summary>
			protected override TdsMLEoc CreateObject(SerializerContext ctx)
			{
				return new TdsMLEoc(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// A <see cref="TdsMLEoc"/> builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLEoc>
		{
			/// <summary>
			/// Null means "keep whatever the origin has"; true or false forces the point on or off
			/// in BuildImpl.
			/// </summary>
			private bool? point;

			/// <summary>
			/// Builder initialization.
			/// </summary>
			/// <param name="origin">The node that will be updated.</param>
			public Builder(TdsMLEoc origin = null)
				: base (origin)
			{
				if (origin != null)
				{
					// Only a present point is recorded as true; an origin without one leaves the
					// field null rather than false.
					if (origin.Point.HasValue)
					{
						 this.point = origin.Point.HasValue;
					}
				}
			}

			/// <summary>
			/// See <see cref="IBuilder.TypeId"/> for more information.
			/// </summary>
			public override int TypeId
			{
				get
				{
					return TdsConstants.MLEoc;
				}
			}

			public bool? Point
			{
				get
				{
					return this.point;
				}
				set
				{
					this.point = value;
					SetModified();
				}
			}

			/// <summary>
			/// See <see cref="AstBuilder{T}.BuildImpl"/> for more information.
			/// </summary>
			protected override TdsMLEoc BuildImpl()
			{
				if (Origin != null)
				{
					// Editing an existing node goes through Copy, so the keyword and any unchanged
					// point come from the origin.
					return Origin.Copy(point: this.point, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.MLEoc(
							point: this.point,
							comments: Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						// Turns a null-argument failure from the emitter into the builder's
						// missing-member error.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
