/*
 * Models a top-level script command, made of one keyword and a sequence of text arguments, as an
 * immutable node with its validation, slot access, serialization, copy and builder logic. The
 * class attributes place it under the given category and grammar element, and GetElementKind
 * reports ElementKind.Host. Nodes come from the validating constructors, from the serializer, or
 * from OrasEmit through Copy, Replace and the builder. The builder keeps either a plain sequence
 * or a lazily created sequence builder for the arguments, and the sequence builder wins when both
 * exist.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Serialization.SerializerContext;

namespace Miberia.Ora.Script.Ast
{
	using ScriptAst = Miberia.Ora.Script.Ast;

	[Category("SQL*Plus", true, false)]
	[GrammarElement("HOST", true, false)]
	public class OrasHost : OrasScriptTopLevelCommand
	{
		public readonly OrasKeyword Host;
		public readonly Sequence<OrasTextArgument> Arguments;
		public const string NodeName = "Host";
		private static NodeFactory factory;
		private const long uniqueKey = 639276724018022544L;

		public override ElementKind GetElementKind()
		{
			return ElementKind.Host;
		}

		#region CompilerAccessor

		[ExcludeFromCodeCoverage]
		internal OrasHost(OrasKeyword host, Sequence<OrasTextArgument> arguments) : this(MemberValidation(host, arguments) ? host : null, arguments, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OrasKeyword host, Sequence<OrasTextArgument> arguments)
		{
			// A null keyword reports NodeName, the string "Host", as the parameter name, and a
			// null Arguments reports "Arguments". Only null is rejected, so an empty argument
			// sequence passes.
			var member = host == null ? NodeName :
             arguments == null ? nameof(Arguments) : null;
			if(member != default)
				throw new ArgumentNullException(member, "OrasHost must not contain null members.");
			return true;
		}
		#endregion

		#region Filler

		[ExcludeFromCodeCoverage]
		protected OrasHost(OrasKeyword host, Sequence<OrasTextArgument> arguments, int __filler) : base(0) { Host = host; Arguments = arguments; }

		[ExcludeFromCodeCoverage]
		internal OrasHost(OrasKeyword host, Sequence<OrasTextArgument> arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(host, arguments) ? host : null, arguments) { }

		[ExcludeFromCodeCoverage]
		protected OrasHost(ref LocationInfo locationInfo, OrasKeyword host, Sequence<OrasTextArgument> arguments) : base(ref locationInfo, default)
		{
			Host = host;
			Arguments = arguments;
		}

		[ExcludeFromCodeCoverage]
		protected OrasHost(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// The error-node constructors below leave Host and Arguments null. The location-only form
		/// marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasHost(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OrasHost(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OrasHost(PlainAtom node) : base(node) { }
		#endregion
		#region Copy

		[ExcludeFromCodeCoverage]
		protected override int AstType => OrasConstants.Host;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Host);

			if(index == 1)
				return Arguments.Fill(ref slot);

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		#endregion
		#region Factory

		[ExcludeFromCodeCoverage]
		public static Factory<OrasHost, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasHost, Builder>
		{
			protected override OrasHost CreateErrorNode(ref LocationInfo location) => new OrasHost(ref location);

			protected override OrasHost CreateErrorNode(Sequence<PlainAtom> text) => new OrasHost(text);

			public override Builder CreateBuilder(OrasHost node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasHost>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Host is written as a single child, and Arguments through the sequence's own
			/// Serialize. CreateObject reads them back in that order with Sequence.Read, so both
			/// sides must stay aligned.
			/// </summary>
			protected override void WriteChildren(OrasHost node, SerializerContext ctx)
			{
				ctx.Write(node.Host);
				node.Arguments.Serialize(ctx);
			}

			protected override OrasHost CreateObject(SerializerContext ctx) => new OrasHost((OrasKeyword)ctx.Read(), Sequence<OrasTextArgument>.Read(ctx), 0);
		}

		#endregion
		#region AstMutator

		[ExcludeFromCodeCoverage]
		public OrasHost Copy(Sequence<OrasTextArgument> arguments = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copy = OrasEmit.Instance.CreateHost(Host, arguments ?? Arguments);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer context may substitute both the keyword and the whole sequence.
			return OrasEmit.Instance.CreateHost(ctx.Apply(Host), ctx.Apply(Arguments));
		}
		#endregion
		#region Builder

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OrasHost>
		{
			#region Constructor

			/// <summary>
			/// Copies the origin's sequence reference into the builder. No sequence builder exists
			/// until ArgumentsBuilder is first read.
			/// </summary>
			public Builder(OrasHost origin = default) : base(origin)
			{
				if(origin != null)
				{
					arguments = origin.Arguments;
				}
			}
			#endregion
			#region Properties

			public override int TypeId => OrasConstants.Host;
			#endregion
			#region Members

			/// <summary>
			/// Created on the first read from whatever arguments holds at that moment: the origin's
			/// sequence, the last assigned one, or null if nothing was set.
			/// </summary>
			public SequenceBuilder<OrasTextArgument> ArgumentsBuilder => argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments));

			public Sequence<OrasTextArgument> Arguments
			{
				get => arguments;
				set
				{
					// Assigning marks the builder modified and drops any existing sequence
					// builder. Edits made through an earlier ArgumentsBuilder are therefore
					// discarded, and the next read starts from the new value.
					arguments = value;
					SetModified();
					argumentsBuilder = default;
				}
			}

			private Sequence<OrasTextArgument> arguments;
			private SequenceBuilder<OrasTextArgument> argumentsBuilder;
			#endregion
			#region BuildImpl

			protected override OrasHost BuildImpl()
			{
				if(Origin != null)
				{
					// A sequence builder, if one exists, is built and takes precedence over the
					// plain sequence. If both are null, Copy keeps the origin's Arguments.
					return Origin.Copy(arguments: argumentsBuilder?.Build() ?? arguments, trackerTokenSource: CopyTrackerToken);
				}

				try {
					// A fresh build supplies only the arguments and comments. Any
					// ArgumentNullException from OrasEmit is rethrown as the missing-member
					// exception.
					return OrasEmit.Instance.Host(arguments: argumentsBuilder?.Build() ?? arguments, comments: Comments);
				}
				catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
		#endregion
	}
}
