/*
 * Defines the node made of an optional leading keyword, a required keyword and a required target
 * that is either a literal expression or an identifier. Validating internal constructors guard the
 * required members, while protected ones used by the serializer and error factory do not. Copy
 * takes a nullable bool for the optional keyword instead of a node: null keeps the current one,
 * true supplies Keyword.To, false clears it. The Builder mirrors this, holding the bool and the
 * choice, and can hand out a lazily made choice builder whose result replaces the stored choice
 * when building.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsMLToFile : TdsCompound
		, IMLoadAst
	{
		/// <summary>
		/// An Option, so an absent keyword is allowed and never checked by MemberValidation.
		/// </summary>
		public readonly Option<TdsKeyword> To;

		public readonly TdsKeyword File;

		public readonly Choice<TdsLiteralExpr, TdsIdent> FileId;

		public const string NodeName = "MLToFile";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723739066004L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword file, Choice<TdsLiteralExpr, TdsIdent> fileId)
		{
			// The choice counts as missing when its Value is null; File is checked first and named
			// first.
			string text = ((file == null) ? "File" : ((fileId.Value == null) ? "FileId" : null));
			if (text != null)
			{
				throw new ArgumentNullException(text, "TdsMLToFile must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdsMLToFile(Option<TdsKeyword> to, TdsKeyword file, Choice<TdsLiteralExpr, TdsIdent> fileId) : this(MemberValidation(file, fileId) ? to : default, file, fileId, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsMLToFile(Option<TdsKeyword> to, TdsKeyword file, Choice<TdsLiteralExpr, TdsIdent> fileId, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(file, fileId) ? to : default, file, fileId) { }

		/// <summary>
		/// Non-validating path, reached from the serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLToFile(Option<TdsKeyword> to, TdsKeyword file, Choice<TdsLiteralExpr, TdsIdent> fileId, int __filler)
			: base(0)
		{
			To = to;
			File = file;
			FileId = fileId;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLToFile(ref LocationInfo locationInfo, Option<TdsKeyword> to, TdsKeyword file, Choice<TdsLiteralExpr, TdsIdent> fileId)
			: base(ref locationInfo, false)
		{
			To = to;
			File = file;
			FileId = fileId;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLToFile(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLToFile(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLToFile(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLToFile(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.MLToFile;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Optional and choice members fill the slot themselves; the order matches
			// serialization and SlotCount 3.
			return index switch
			{
				0 => To.Fill(ref slot),
				1 => slot.Fill(File),
				2 => FileId.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLToFile, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdsMLToFile Copy(bool? to = default(bool?), Choice<TdsLiteralExpr, TdsIdent> fileId = default(Choice<TdsLiteralExpr, TdsIdent>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Trace: to null keeps To, true gives Keyword.To, false gives Option.Empty; a fileId
			// whose Kind is None keeps FileId, while File is always kept.
			TdsMLToFile tdsMLToFile = TdsEmit.Instance.CreateMLToFile(to.HasValue ? (to.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.To : (Option<TdsKeyword>)Option.Empty) : To, File, (fileId.Kind == ChoiceKind.None) ? FileId : fileId);
			TrackCopy(tdsMLToFile, trackerTokenSource);
			return tdsMLToFile;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, including the Option and the Choice, is passed through the replacer
			// before a new node is emitted.
			return TdsEmit.Instance.CreateMLToFile(ctx.Apply(To), ctx.Apply(File), ctx.Apply(FileId));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLToFile, Builder>
		{
			protected override TdsMLToFile CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLToFile(ref location);
			}

			protected override TdsMLToFile CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLToFile(text);
			}

			public override Builder CreateBuilder(TdsMLToFile node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLToFile>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsMLToFile node, SerializerContext ctx)
			{
				// The Option and the Choice serialize themselves, so CreateObject must read them
				// with their matching Read methods in this same order.
				node.To.Serialize(ctx);
				ctx.Write(node.File);
				node.FileId.Serialize(ctx);
			}

			protected override TdsMLToFile CreateObject(SerializerContext ctx)
			{
				// Reads To, then File, then FileId, and builds through the non-validating
				// constructor.
				return new TdsMLToFile(Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Choice<TdsLiteralExpr, TdsIdent>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLToFile>
		{
			private bool? to;

			private Choice<TdsLiteralExpr, TdsIdent> fileId;

			private ChoiceBuilder<TdsLiteralExpr, TdsIdent> fileIdBuilder;

			public Builder(TdsMLToFile origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// The bool is set only when the origin has the keyword, becoming true;
					// otherwise it stays null, which Copy treats as keeping the origin's To.
					if (origin.To.HasValue)
					{
						to = origin.To.HasValue;
					}
					fileId = origin.FileId;
				}
			}

			public override int TypeId => TdsConstants.MLToFile;

			public bool? To
			{
				get
				{
					return to;
				}
				set
				{
					to = value;
					SetModified();
				}
			}

			/// <summary>
			/// Created on first use from the current choice and kept until FileId is set again.
			/// </summary>
			public ChoiceBuilder<TdsLiteralExpr, TdsIdent> FileIdBuilder => fileIdBuilder ?? (fileIdBuilder = CreateChoiceBuilder<TdsLiteralExpr, TdsIdent>(fileId));

			public Choice<TdsLiteralExpr, TdsIdent> FileId
			{
				get
				{
					return fileId;
				}
				set
				{
					// Without an origin a choice holding null is refused; with one, the check is
					// skipped.
					if (base.Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "FileId value can't be null.");
					}
					fileId = value;
					SetModified();
					// Drops any choice builder so a later build uses the value just set rather
					// than stale builder state.
					fileIdBuilder = null;
				}
			}

			protected override TdsMLToFile BuildImpl()
			{
				if (base.Origin != null)
				{
					// If a choice builder exists, its result is written back into fileId before
					// being passed to Copy.
					return base.Origin.Copy(to, (fileIdBuilder != null) ? (fileId = fileIdBuilder.Build()) : fileId, CopyTrackerToken);
				}
				try
				{
					// Same write-back as the origin path, then a fresh node is emitted; a missing
					// member becomes a missing-member exception.
					return TdsEmit.Instance.MLToFile((fileIdBuilder != null) ? (fileId = fileIdBuilder.Build()) : fileId, to, base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
