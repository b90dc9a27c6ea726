/*
 * Models a BTEQ ERRORLEVEL statement as a syntax node with read-only members: an optional point
 * operator, an optional SET keyword, the ERRORLEVEL keyword, and parameters that are either a
 * single keyword or a severity sequence. The internal constructors validate their members and then
 * chain to protected constructors that store the fields. The error-node constructors build
 * placeholder nodes from a location or raw text. GetSlot, the serializer and Copy handle the same
 * four members in the same order. New nodes come from TdsEmit, through Copy, Replace or the
 * Builder, and are never made by changing an existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
	[Category("BTEQ", true, false)]
	[GrammarElement("ERRORLEVEL", true, false)]
	public class TdsErrorLevel : TdsStatWithSet, IBteqAst, IAst, IVisitable<IAst>, ILocatable, ITdsScriptTopLevelStatement, IScriptTopLevelElement, ICompound, ITdsScriptStatement, IScriptStat, IScriptCompound, IStatement, ITdsCompound
	{
		public readonly TdsKeyword ErrorLevel;
		/// <summary>
		/// The validating constructors reject a choice whose Value is null, so a default Choice
		/// cannot be stored through them.
		/// </summary>
		public readonly Choice<TdsKeyword, TdsSeveritySequence> Parameters;
		public const string NodeName = "ErrorLevel";
		private static TdsErrorLevel.NodeFactory factory;
		/// <summary>
		/// The nested Serializer returns this as its Key. Data already serialized under the current
		/// value would no longer match this type if it changed.
		/// </summary>
		private const long uniqueKey = 639276723738527470L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword errorLevel, Choice<TdsKeyword, TdsSeveritySequence> parameters)
		{
			var nullMember = 
				errorLevel == null? NodeName :
				parameters.Value == null? "Parameters" :
                null;
			if(nullMember != null)
				throw new ArgumentNullException(nullMember, "TdsErrorLevel must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdsErrorLevel(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorLevel, Choice<TdsKeyword, TdsSeveritySequence> parameters) : this(MemberValidation(errorLevel, parameters) ? point : default, set, errorLevel, parameters, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsErrorLevel(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorLevel, Choice<TdsKeyword, TdsSeveritySequence> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(errorLevel, parameters) ? point : default, set, errorLevel, parameters) { }

		[ExcludeFromCodeCoverage]
		protected TdsErrorLevel(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorLevel, Choice<TdsKeyword, TdsSeveritySequence> parameters, int __filler)
			: base(point, set, 0)
		{
			this.ErrorLevel = errorLevel;
			this.Parameters = parameters;
		}

		[ExcludeFromCodeCoverage]
		protected TdsErrorLevel(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorLevel, Choice<TdsKeyword, TdsSeveritySequence> parameters)
			: base(ref locationInfo, point, set)
		{
			this.ErrorLevel = errorLevel;
			this.Parameters = parameters;
		}

		[ExcludeFromCodeCoverage]
		protected TdsErrorLevel(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsErrorLevel(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsErrorLevel(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsErrorLevel(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.ErrorLevel; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0:
				return Point.Fill(ref slot);
			case 1:
				return Set.Fill(ref slot);
			case 2:
				return slot.Fill((Atom)this.ErrorLevel);
			case 3:
				return Parameters.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsErrorLevel, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdsErrorLevel.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(point, set, default(Choice<TdsKeyword, TdsSeveritySequence>), trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(point, null, default(Choice<TdsKeyword, TdsSeveritySequence>), trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TdsErrorLevel Copy(
			bool? point = null, 
			bool? set = null, 
			Choice<TdsKeyword, TdsSeveritySequence> parameters = default(Choice<TdsKeyword, TdsSeveritySequence>), 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdsEmit.Instance.CreateErrorLevel(
				point.HasValue
					? point.Value == true ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty
					: this.Point,
				set.HasValue
					? set.Value == true ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty
					: this.Set,
				this.ErrorLevel,
				parameters.Kind == ChoiceKind.None ? this.Parameters : parameters);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var result = TdsEmit.Instance.CreateErrorLevel(
				ctx.Apply(this.Point),
				ctx.Apply(this.Set),
				ctx.Apply(this.ErrorLevel),
				ctx.Apply(this.Parameters));
			return result;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsErrorLevel, Builder>
		{
			protected override TdsErrorLevel CreateErrorNode(ref LocationInfo location)
			{
				return new TdsErrorLevel(ref location);
			}

			protected override TdsErrorLevel CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsErrorLevel(text);
			}

			public override TdsErrorLevel.Builder CreateBuilder(TdsErrorLevel node)
			{
				return new TdsErrorLevel.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsErrorLevel>
		{
			public override long Key
			{
				get { return TdsErrorLevel.uniqueKey; }
			}

			/// <summary>
			/// Writes the point, SET, keyword and parameters in slot order. CreateObject must read
			/// them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(TdsErrorLevel node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				node.Set.Serialize(ctx);
				ctx.Write(node.ErrorLevel);
				node.Parameters.Serialize(ctx);
			}

			protected override TdsErrorLevel CreateObject(SerializerContext ctx)
			{
				// Uses the constructor that does not validate, so reading a stream skips the null
				// checks done by the internal constructors.
				return new TdsErrorLevel(
					Option<TdsOperator>.Read(ctx),
					Option<TdsKeyword>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					Choice<TdsKeyword, TdsSeveritySequence>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsErrorLevel>
		{
			private bool? point;
			private bool? set;
			private Choice<TdsKeyword, TdsSeveritySequence> parameters;
			private ChoiceBuilder<TdsKeyword, TdsSeveritySequence> parametersBuilder;

			public Builder(TdsErrorLevel origin = null)
				: base(origin)
			{
				// With an origin, point and set become true only when that member is present. When
				// a member is absent the flag stays null, which Copy reads as keeping the current
				// value, so an untouched builder reproduces the origin's members.
				if(origin != null)
				{
					if(origin.Point.HasValue)
						this.point = origin.Point.HasValue;
					if(origin.Set.HasValue)
						this.set = origin.Set.HasValue;
					this.parameters = origin.Parameters;
				}
			}

			public override int TypeId
			{
				get { return TdsConstants.ErrorLevel; }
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
					this.SetModified();
				}
			}

			public bool? Set
			{
				get 
				{
					return this.set;
				}
				set
				{
					this.set = value;
					this.SetModified();
				}
			}

			public ChoiceBuilder<TdsKeyword, TdsSeveritySequence> ParametersBuilder
			{
				get
				{
					// Created from the current parameters on first access. Once it exists,
					// BuildImpl builds the parameters from it instead of from the field.
					return this.parametersBuilder ?? (this.parametersBuilder = base.CreateChoiceBuilder<TdsKeyword, TdsSeveritySequence>(this.parameters));
				}
			}

			public Choice<TdsKeyword, TdsSeveritySequence> Parameters
			{
				get 
				{
					return this.parameters;
				}
				set
				{
					// A null Value is rejected only for a builder that has no origin.
					if(base.Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "Parameters value can't be null.");
					this.parameters = value;
					this.SetModified();
					// Clearing the sub-builder means this assigned value replaces any earlier
					// edits made through ParametersBuilder.
					this.parametersBuilder = null;
				}
			}

			protected override TdsErrorLevel BuildImpl()
			{
				// With an origin, flags left unset keep the origin's members. Any sub-builder
				// result is also stored back into the parameters field.
				if(this.Origin != null)
					return this.Origin.Copy(
						this.point, 
						this.set, 
						this.parametersBuilder != null ? this.parameters = this.parametersBuilder.Build() : this.parameters, 
						this.CopyTrackerToken);
				try
				{
					// Without an origin, TdsEmit builds the node from the parameters, flags and
					// comments. An ArgumentNullException for a missing member is turned into the
					// base class's missing-member exception.
					return TdsEmit.Instance.ErrorLevel(
						this.parametersBuilder != null ? this.parameters = this.parametersBuilder.Build() : this.parameters,
						this.point, 
						this.set, 
						this.Comments);
				}
				catch(ArgumentNullException exception)
				{
					throw base.GetMissingMemberException(exception);
				}
			}
		}
	}
}
