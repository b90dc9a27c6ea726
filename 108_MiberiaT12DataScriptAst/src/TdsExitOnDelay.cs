/*
 * Defines the syntax-tree node for a BTEQ EXITONDELAY statement, which holds an optional point
 * operator, an optional SET keyword, the EXITONDELAY keyword and a required parameter choice
 * between a keyword and a TdsExitOnDelayOnParameter node. Public constructors validate the two
 * required members, while the protected constructors that take a filler or error flag skip
 * validation and are used for deserialization and error nodes. Tree walkers reach the children
 * through GetSlot in a fixed order of four slots. The Copy, Replace and Builder paths all create
 * new nodes through TdsEmit.Instance rather than mutating an existing node. The nested Serializer
 * writes and reads the children in that same order under a fixed type key.
 */
#pragma warning disable 1591 // Suppress checking for doc comments

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
	[GrammarElementAttribute("EXITONDELAY", true, false)]
	[Category("BTEQ", true, false)]
	public class TdsExitOnDelay : TdsStatWithSet, IBteqAst, ITdsScriptTopLevelStatement
	{
		/// <summary>
		/// Set only in constructors; the Builder has no setter for it, so Copy and BuildImpl with
		/// an origin always reuse the original keyword.
		/// </summary>
		public readonly TdsKeyword ExitOnDelay;
		public readonly Choice<TdsKeyword, TdsExitOnDelayOnParameter> ExitOnDelayParameter;

		public const string NodeName = "ExitOnDelay";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723738540161L;

		#region Constructors
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "2")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "2")]
		internal TdsExitOnDelay(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword exitOnDelay, Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter)
			: this(point, set, MemberValidation(exitOnDelay, exitOnDelayParameter) ? exitOnDelay : null, MemberValidation(exitOnDelay, exitOnDelayParameter) ? exitOnDelayParameter : default, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword exitOnDelay, Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter)
		{
			// Reports the first missing member only: a null keyword is reported under NodeName,
			// and only when the keyword is present is a choice with a null Value reported under
			// "ExitOnDelayParameter".
			var name = exitOnDelay == null ? NodeName :
					   exitOnDelayParameter.Value == null ? "ExitOnDelayParameter" : null;
			if (name != null)
				throw new ArgumentNullException(name, "TdsExitOnDelay must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdsExitOnDelay(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword exitOnDelay, Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter, int __filler)
			: base(point, set, 0)
		{
			ExitOnDelay = exitOnDelay;
			ExitOnDelayParameter = exitOnDelayParameter;
		}

		[ExcludeFromCodeCoverage]
		internal TdsExitOnDelay(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword exitOnDelay, Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter, ref LocationInfo locationInfo)
			: this(ref locationInfo, point, set, MemberValidation(exitOnDelay, exitOnDelayParameter) ? exitOnDelay : null, MemberValidation(exitOnDelay, exitOnDelayParameter) ? exitOnDelayParameter : default)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsExitOnDelay(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword exitOnDelay, Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter)
			: base(ref locationInfo, point, set)
		{
			ExitOnDelay = exitOnDelay;
			ExitOnDelayParameter = exitOnDelayParameter;
		}

		[ExcludeFromCodeCoverage]
		protected TdsExitOnDelay(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsExitOnDelay(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsExitOnDelay(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsExitOnDelay(PlainAtom node)
			: base(node)
		{
		}
		#endregion
	
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.ExitOnDelay;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order 0–3 must stay in step with SlotCount and with the order used by the
			// Serializer.
			switch (index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return Set.Fill(ref slot);
				case 2: return slot.Fill(ExitOnDelay);
				case 3: return ExitOnDelayParameter.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsExitOnDelay, Builder> Factory
		{
			// The factory is created on first access and then reused for every later call.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsExitOnDelay, Builder>
		{
			protected override TdsExitOnDelay CreateErrorNode(ref LocationInfo location)
			{
				return new TdsExitOnDelay(ref location);
			}

			protected override TdsExitOnDelay CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsExitOnDelay(text);
			}

			public override Builder CreateBuilder(TdsExitOnDelay node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
		{
			var newPoint = point;
			var newSet = set;
			var newTrackerTokenSource = trackerTokenSource;
			// A default choice has Kind None, which Copy treats as "keep the current parameter",
			// so only Point and Set can change here.
			return Copy(point: newPoint, set: newSet, exitOnDelayParameter: default(Choice<TdsKeyword, TdsExitOnDelayOnParameter>), trackerTokenSource: newTrackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			var newPoint = point;
			var newTrackerTokenSource = trackerTokenSource;
			// Passing a null set keeps the current SET keyword, so only the point can change
			// through this path.
			return Copy(point: newPoint, set: default(bool?), exitOnDelayParameter: default(Choice<TdsKeyword, TdsExitOnDelayOnParameter>), trackerTokenSource: newTrackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TdsExitOnDelay Copy(bool? point = default, bool? set = default, Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each bool? works in three ways: null keeps the current member, true creates a new
			// Point operator or Set keyword, and false makes it empty. For example, Copy(point:
			// false) on a node with a point gives a node with an empty Point and all other members
			// unchanged.
			var ret = TdsEmit.Instance.CreateExitOnDelay(point.HasValue ? point.Value ? Option.New<TdsOperator>(Operator.Point) : Option.Empty : this.Point, set.HasValue ? set.Value ? Option.New<TdsKeyword>(Keyword.Set) : Option.Empty : this.Set, this.ExitOnDelay, exitOnDelayParameter.Kind == ChoiceKind.None ? this.ExitOnDelayParameter : exitOnDelayParameter);
			// Records the new node against the copy tracker source, which may be null when no
			// tracking is wanted.
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}
	
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context before a new node is built, so
			// replacements anywhere below this node take effect.
			return TdsEmit.Instance.CreateExitOnDelay(ctx.Apply(this.Point), ctx.Apply(this.Set), ctx.Apply(this.ExitOnDelay), ctx.Apply(this.ExitOnDelayParameter));
		}

	    [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
		internal class Serializer : Compound.CompoundSerializer<TdsExitOnDelay>
		{
			public override Int64 Key
			{
				// Identifies this node type in the serialized stream, so it must stay unique and
				// unchanged for existing data to be read back.
				get { return uniqueKey; }
			}

			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "1")]
			protected override void WriteChildren(TdsExitOnDelay node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.ExitOnDelay);
				node.ExitOnDelayParameter.Serialize(ctx);
			}

			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "10")]
			protected override TdsExitOnDelay CreateObject(SerializerContext ctx)
			{
				return new TdsExitOnDelay(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword) ctx.Read(), Choice<TdsKeyword, TdsExitOnDelayOnParameter>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsExitOnDelay>
		{
			private bool? point;
			private bool? set;
			private Choice<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameter;
			private ChoiceBuilder<TdsKeyword, TdsExitOnDelayOnParameter> exitOnDelayParameterBuilder;

			public Builder(TdsExitOnDelay origin = null)
				: base(origin)
			{
  				// With an origin, the builder starts as a copy of that node; without one, every
  				// member starts unset.
  				if (origin != null)
				{
					// point becomes true only when the origin has a Point. Otherwise it stays
					// null, which Copy reads as "keep the origin's empty Point", so the result is
					// the same.
					if (origin.Point.HasValue)
						this.point = origin.Point.HasValue;
					if (origin.Set.HasValue)
						this.set = origin.Set.HasValue;
					this.exitOnDelayParameter = origin.ExitOnDelayParameter;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.ExitOnDelay; }
			}

			public bool? Point
			{
				get { return this.point; }
				set { this.point = value; SetModified(); }
			}

			public bool? Set
			{
				get { return this.set; }
				set { this.set = value; SetModified(); }
			}

			public ChoiceBuilder<TdsKeyword, TdsExitOnDelayOnParameter> ExitOnDelayParameterBuilder
			{
				get
				{
					// Created on first access from the current choice; once this exists, BuildImpl
					// uses its output instead of the stored field.
					return exitOnDelayParameterBuilder ?? (exitOnDelayParameterBuilder = CreateChoiceBuilder(this.exitOnDelayParameter));
				}
			}

			public Choice<TdsKeyword, TdsExitOnDelayOnParameter> ExitOnDelayParameter
			{
				get { return this.exitOnDelayParameter; }
				set
				{
					// A null value is rejected only for a new node; with an origin, a null-valued
					// choice is allowed.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "ExitOnDelayParameter value can't be null.");
					exitOnDelayParameter = value;
					SetModified();
					// Drops any choice builder so that the value just assigned is what BuildImpl
					// uses.
					exitOnDelayParameterBuilder = null;
				}
			}

			protected override TdsExitOnDelay BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					var newPoint = point;
					var newSet = set;
					// If a choice builder exists, its result is also written back into the field,
					// so later reads of ExitOnDelayParameter see the built choice.
					var newExitOnDelayParameter = exitOnDelayParameterBuilder == null ? exitOnDelayParameter : exitOnDelayParameter = exitOnDelayParameterBuilder.Build();
					return origin.Copy(newPoint, newSet, newExitOnDelayParameter, CopyTrackerToken);
				}
				try
				{
					// Without an origin, the node is built from scratch. The choice is built the
					// same way as above, and the builder's comments are attached.
					return TdsEmit.Instance.ExitOnDelay(exitOnDelayParameterBuilder == null ? exitOnDelayParameter : exitOnDelayParameter = exitOnDelayParameterBuilder.Build(), point, set, comments: Comments);
				}
				catch (ArgumentNullException e)
				{
					// Converts a null-member error from the factory into the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}

	}
}
