/*
 * Represents a parenthesized cursor argument list: a left punctuator, a sequence of VtCursorArg
 * nodes separated by SqlComma, and a right punctuator. All three are required. Copy and the nested
 * Builder can change only the sequence, and Copy carries both punctuators over from the node being
 * copied. The Serializer stores the children as Lpar, ArgList, Rpar, and GetSlot exposes them in
 * the same order. Each instance constructor reads InitToken so that VtLanguageServices is
 * initialized first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	/// <summary>
	/// VtCursorArgList node class.
	/// </summary>
	public class VtCursorArgList : SqlBaseForBody
	{
		// Children
		/// <summary>Lpar.</summary>
		public readonly SqlPunctuator Lpar;
		/// <summary>ArgList.</summary>
		public readonly Sequence<VtCursorArg, SqlComma> ArgList;
		/// <summary>Rpar.</summary>
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// Name of the node type.
		/// </summary>
		public const string NodeName = "CursorArgList";

		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		private static readonly Nil InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		// must never be changed.
		private const long uniqueKey = 639276723730684177;

		static VtCursorArgList()
		{
			InitToken = VtLanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation throws on the first null member or returns true, so lpar is always
		/// passed on. The conditional only runs the check inside the this(...) initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal VtCursorArgList(SqlPunctuator lpar, Sequence<VtCursorArg, SqlComma> argList, SqlPunctuator rpar) : this(MemberValidation(lpar, argList, rpar) ? lpar : null, argList, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlPunctuator lpar,
			Sequence<VtCursorArg, SqlComma> argList,
			SqlPunctuator rpar)
		{
			// Members are checked in order, so when lpar and rpar are both null the exception
			// names Lpar.
			var exceptionArgument =
				 lpar == null ? "Lpar" :
				 argList == null ? "ArgList" :
				 rpar == null ? "Rpar" :
			null;
			if (exceptionArgument != null)
			{
				throw new ArgumentNullException(exceptionArgument, "VtCursorArgList must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips MemberValidation. The int only gives this constructor a different signature, and
		/// the Serializer calls it with 0, so deserialized nodes are not null-checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		// Factory Constructor
		// Do not call this constructor.
		// Use the factory to instantiate this class.
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected VtCursorArgList(
			SqlPunctuator lpar,
			Sequence<VtCursorArg, SqlComma> argList,
			SqlPunctuator rpar, int __filler)
			: base(0)
		{
			// Reading the static field forces the static constructor to run first.
			_ = InitToken; // Hack: Reference InitToken to force initialization
			this.Lpar = lpar;
			this.ArgList = argList;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal VtCursorArgList(SqlPunctuator lpar, Sequence<VtCursorArg, SqlComma> argList, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, argList, rpar) ? lpar : null, argList, rpar) { }

		[ExcludeFromCodeCoverage]
		// Factory constructor.
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected VtCursorArgList(
			ref LocationInfo locationInfo,
			SqlPunctuator lpar,
			Sequence<VtCursorArg, SqlComma> argList,
			SqlPunctuator rpar)
			: base(ref locationInfo)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
			this.Lpar = lpar;
			this.ArgList = argList;
			this.Rpar = rpar;
		}

		/// <summary>
		/// This constructor and the ones below leave Lpar, ArgList and Rpar unset. NodeFactory uses
		/// the location and text forms to build error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		// Factory constructor
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected VtCursorArgList(
			ref LocationInfo locationInfo,
		   bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
		}

		[ExcludeFromCodeCoverage]
		// Serialization Constructor
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected internal VtCursorArgList(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
		}

		[ExcludeFromCodeCoverage]
		// Error Constructor.
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected internal VtCursorArgList(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
		}

		[ExcludeFromCodeCoverage]
		// Factory Keyword Constructor.
		// Do not call this constructor.
		// Use the factory to instantiate this class.
		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		protected VtCursorArgList(PlainAtom node)
			: base(node)
		{
			_ = InitToken; // Hack: Reference InitToken to force initialization
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return VtConstants.CursorArgList;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Lpar);
				// Slot 1 is filled by the sequence itself rather than by slot.Fill. An index of 3
				// or more throws ArgumentException.
				case 1: return ArgList.Fill(ref slot);
				case 2: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Factory<VtCursorArgList, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<VtCursorArgList, Builder>
		{
			protected override VtCursorArgList CreateErrorNode(
				ref LocationInfo location)
			{
				return new VtCursorArgList(ref location);
			}

			protected override VtCursorArgList CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtCursorArgList(text);
			}

			public override Builder CreateBuilder(VtCursorArgList node)
			{
				return new Builder(node);
			}
		}
		// -- copy functionality ---------------------
		[ExcludeFromCodeCoverage]
		public VtCursorArgList Copy(
			Sequence<VtCursorArg, SqlComma> argList = null
			, ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Lpar and Rpar are reused unchanged, and a null argList keeps the current sequence.
			var copy = VtEmit.Instance.CreateCursorArgList(Lpar, argList ?? ArgList, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, including both punctuators, passes through the replacer before the node
			// is rebuilt.
			return VtEmit.Instance.CreateCursorArgList(ctx.Apply(Lpar), ctx.Apply(ArgList), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return VtLanguageServices.Instance; }
		}


		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtCursorArgList>
		{
			// must never be changed.
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(VtCursorArgList node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject exactly.
				ctx.Write(node.Lpar);
				node.ArgList.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override VtCursorArgList CreateObject(SerializerContext ctx)
			{
				return new VtCursorArgList(
					(SqlPunctuator)ctx.Read(),
					Sequence<VtCursorArg, SqlComma>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					0
				);

			}
		}


		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<VtCursorArgList>
		{
			/// <summary>
			/// The builder holds only the sequence. Copy takes the punctuators from the origin, and
			/// the path without an origin passes none to the emitter.
			/// </summary>
			private Sequence<VtCursorArg, SqlComma> argList;
			private SequenceBuilder<VtCursorArg, SqlComma> argListBuilder;

			public Builder(VtCursorArgList origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.argList = origin.ArgList;
				}
			}

			public override int TypeId
			{
				get { return VtConstants.CursorArgList; }
			}

			public SequenceBuilder<VtCursorArg, SqlComma> ArgListBuilder
			{
				// Created lazily from whatever argList holds on first access, so edits made
				// through it start from the current sequence.
				get { return argListBuilder ?? (argListBuilder = CreateSequenceBuilder(argList)); }
			}
			public Sequence<VtCursorArg, SqlComma> ArgList
			{
				get
				{
					return this.argList;
				}
				set
				{
					this.argList = value;
					this.SetModified();
					// Dropping the cached builder matters: BuildImpl prefers a builder's result
					// over argList, so a stale builder would override the newly assigned sequence.
					this.argListBuilder = null;
				}
			}
			protected override VtCursorArgList BuildImpl()
			{
				if (Origin != null)
				{
					// A sequence builder, if one was requested, takes precedence over argList. A
					// null result makes Copy keep the origin's list.
					return Origin.Copy(
							argList: ((BaseBuilder<Sequence<VtCursorArg, SqlComma>>)argListBuilder)?.Build() ?? argList,
							trackerTokenSource: CopyTrackerToken
						);
				}
				try
				{
					// Only the list and the comments go to the emitter. If an
					// ArgumentNullException is thrown, it becomes the base builder's
					// missing-member exception.
					return VtEmit.Instance.CursorArgList(
						argList: ((BaseBuilder<Sequence<VtCursorArg, SqlComma>>)argListBuilder)?.Build() ?? argList,
						comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
