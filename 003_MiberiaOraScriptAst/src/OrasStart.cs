/*
 * Represents a parsed start-script command: a leading token that is either a keyword or an
 * At/DoubleAt punctuator, followed by zero or more text arguments. The checked constructors run
 * MemberValidation inside the constructor initializer, then delegate to protected overloads that
 * only assign fields; the error-node constructors leave both members unset. GetSlot, Copy, Replace
 * and the Serializer all handle Start first and Arguments second, so that order must stay the same
 * in each of them. The Builder either rebuilds an existing node through Copy or emits a new one,
 * and GetGrammarElement maps the start token to a grammar label.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
	[Category("SQL*Plus", true, false)]
	public class OrasStart : OrasScriptTopLevelCommand, IDynamicGrammarElement
	{
		/// <summary>
		/// Holds either the keyword (Value1) or the punctuator (Value2); GetGrammarElement branches
		/// on which of the two is present.
		/// </summary>
		public readonly Choice<OrasKeyword, OrasPunctuator> Start;

		/// <summary>
		/// Nodes built through the checked constructors never have a null Arguments, but the
		/// sequence may be empty when no arguments follow.
		/// </summary>
		public readonly Sequence<OrasTextArgument> Arguments;

		[ExcludeFromCodeCoverage]
		public static new Factory<OrasStart, Builder> Factory => _factory ??= new NodeFactory();

		public override ElementKind GetElementKind() => ElementKind.Start;

		public const string NodeName = "Start";

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OrasKeyword, OrasPunctuator> start, Sequence<OrasTextArgument> arguments)
		{
			var missingMemberName = start.Value == null ? "Start" :
                                    arguments == null ? "Arguments" :
                                    null;
			if (missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, "OrasStart must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal OrasStart(Choice<OrasKeyword, OrasPunctuator> start, Sequence<OrasTextArgument> arguments) : this(MemberValidation(start, arguments) ? start : default, arguments, 0) { }

		[ExcludeFromCodeCoverage]
		internal OrasStart(Choice<OrasKeyword, OrasPunctuator> start, Sequence<OrasTextArgument> arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(start, arguments) ? start : default, arguments) { }

		[ExcludeFromCodeCoverage]
		protected OrasStart(Choice<OrasKeyword, OrasPunctuator> start, Sequence<OrasTextArgument> arguments, int __filler) : base(0)
		{
			this.Start = start;
			this.Arguments = arguments;
		}

		[ExcludeFromCodeCoverage]
		protected OrasStart(ref LocationInfo locationInfo, Choice<OrasKeyword, OrasPunctuator> start, Sequence<OrasTextArgument> arguments) : base(ref locationInfo, false)
		{
			this.Start = start;
			this.Arguments = arguments;
		}

		[ExcludeFromCodeCoverage]
		protected OrasStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasStart(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OrasStart(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OrasConstants.Start;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return this.Start.Fill(ref slot);
			}
			if (index == 1)
			{
				return this.Arguments.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		private static NodeFactory _factory;

		[ExcludeFromCodeCoverage]
		public OrasStart Copy(Choice<OrasKeyword, OrasPunctuator> start = default(Choice<OrasKeyword, OrasPunctuator>), Sequence<OrasTextArgument> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OrasEmit.Instance.CreateStart(
							(start.Kind == 0) ? this.Start : start, arguments ?? this.Arguments);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OrasEmit.Instance.CreateStart(ctx.Apply(this.Start), ctx.Apply(this.Arguments));
		}



		private const long uniqueKey = 639276724018037979L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasStart, Builder>
		{
			protected override OrasStart CreateErrorNode(ref LocationInfo location) => new OrasStart(ref location);

			protected override OrasStart CreateErrorNode(Sequence<PlainAtom> text) => new OrasStart(text);

			public override Builder CreateBuilder(OrasStart node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OrasStart>
		{
			public override long Key => OrasStart.uniqueKey;

			protected override void WriteChildren(OrasStart node, SerializerContext ctx)
			{
				node.Start.Serialize(ctx);
				node.Arguments.Serialize(ctx);
			}

			protected override OrasStart CreateObject(SerializerContext ctx)
			{
				return new OrasStart(Choice<OrasKeyword, OrasPunctuator>.Read(ctx), Sequence<OrasTextArgument>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasStart>
		{
			/// <summary>
			/// Current Start value. When startBuilder exists, BuildImpl builds from it instead and
			/// writes the result back here.
			/// </summary>
			private Choice<OrasKeyword, OrasPunctuator> start;

			private ChoiceBuilder<OrasKeyword, OrasPunctuator> startBuilder;

			private Sequence<OrasTextArgument> arguments;

			private SequenceBuilder<OrasTextArgument> argumentsBuilder;

			public Builder(OrasStart origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.start = origin.Start;
					this.arguments = origin.Arguments;
				}
			}

			public override int TypeId => OrasConstants.Start;

			/// <summary>
			/// Created on first access from the current start; a later assignment to Start discards
			/// it.
			/// </summary>
			public ChoiceBuilder<OrasKeyword, OrasPunctuator> StartBuilder => this.startBuilder ??= this.CreateChoiceBuilder(this.start);

			public Choice<OrasKeyword, OrasPunctuator> Start
			{
				get => this.start;
				set
				{
					// Null is rejected only for a fresh builder. With an Origin, the value is let
					// through to BuildImpl, which rebuilds through Copy.
					if (this.Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "Start value can't be null.");
					}
					this.start = value;
					this.SetModified();
					// Dropping the cached sub-builder makes the assigned value win over any edits
					// made through StartBuilder.
					this.startBuilder = null;
				}
			}

			public SequenceBuilder<OrasTextArgument> ArgumentsBuilder => this.argumentsBuilder ??= this.CreateSequenceBuilder(this.arguments);

			public Sequence<OrasTextArgument> Arguments
			{
				get => this.arguments;
				set
				{
					// There is no null check here. For a fresh builder, an ArgumentNullException
					// from emit.Start is converted in BuildImpl; with an Origin, a null falls back
					// to the origin's Arguments through Copy.
					this.arguments = value;
					this.SetModified();
					this.argumentsBuilder = null;
				}
			}

			protected override OrasStart BuildImpl()
			{
				// With an Origin, the node is rebuilt through Copy, so unchanged members come from
				// the origin. A built sub-builder result is stored back into start so a later
				// build sees the same value.
				if (this.Origin != null)
				{
					var startValue = this.startBuilder != null ? (this.start = this.startBuilder.Build()) : this.start;
					return this.Origin.Copy(startValue, this.argumentsBuilder?.Build() ?? this.arguments, this.CopyTrackerToken);
				}
				try
				{
					var emit = OrasEmit.Instance;
					var startValue = this.startBuilder != null ? (this.start = this.startBuilder.Build()) : this.start;
					return emit.Start(startValue, this.argumentsBuilder?.Build() ?? this.arguments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>
		/// The keyword form yields "START"; a punctuator of kind At or DoubleAt yields its own
		/// text.
		/// </summary>
		public string GetGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext elementsContext)
		{
			// rule: OrasStart = Start:(OrasKeyword | OrasPunctuator<Kind=Punctuator.At | Punctuator.DoubleAt>) Arguments:OrasTextArgument*
			if (this.Start.HasValue1)
			{
				// rule: OrasKeyword
				return "START";
			}
			else
			{
				switch (this.Start.Value2.Kind)
				{
					// rule: OrasPunctuator<Kind=Punctuator.At | Punctuator.DoubleAt>
					case Punctuator.At:
					case Punctuator.DoubleAt:
						return this.Start.Value2.Text;
				}
			}
			// Reached only when Value2 holds a punctuator whose kind is neither At nor DoubleAt.
			return "IGNORE_GRAMMAR_ELEMENT";
		}
	}
}
