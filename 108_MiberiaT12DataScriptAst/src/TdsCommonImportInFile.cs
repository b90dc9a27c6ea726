// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// The INFILE part of an IMPORT: the file path, with an optional AXSMOD access module and its init string.
	/// </summary>
	public class TdsCommonImportInFile : TdsCompound, IMLoadAst
	{
		/// <summary>
		/// Infile and InfileValue are required and validated. Axsmod, AxsmodName and InitString are
		/// Option-wrapped and not checked, so the code lets each of them be absent regardless of
		/// the others.
		/// </summary>
		public readonly TdsKeyword Infile;
		public readonly TdsPath InfileValue;
		public readonly Option<TdsKeyword> Axsmod;
		public readonly Option<TdsIdent> AxsmodName;
		public readonly Option<TdsLiteralExpr> InitString;
		/// <summary>
		/// Hides the base class's NodeName with this node's own name.
		/// </summary>
		public new const string NodeName = "CommonImportInFile";
		private static readonly Nil InitToken = TdsLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key, different from the other node classes' constants.
		/// </summary>
		private const long uniqueKey = 639276795581523390L;

		/// <summary>
		/// Only the two required members are checked before chaining. MemberValidation throws
		/// ArgumentNullException naming Infile first, then InfileValue, and otherwise returns true
		/// so infile passes through. The Option arguments go on unchecked, and 0 selects the filler
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsCommonImportInFile(TdsKeyword infile, TdsPath infileValue, Option<TdsKeyword> axsmod, Option<TdsIdent> axsmodName, Option<TdsLiteralExpr> initString) : this(MemberValidation(infile, infileValue) ? infile : default, infileValue, axsmod, axsmodName, initString, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdsCommonImportInFile(TdsKeyword infile, TdsPath infileValue, Option<TdsKeyword> axsmod, Option<TdsIdent> axsmodName, Option<TdsLiteralExpr> initString, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(infile, infileValue) ? infile : default, infileValue, axsmod, axsmodName, initString)
		{
		}

		/// <summary>
		/// Example: a non-null infile with a null infileValue gives an exception naming
		/// InfileValue. If both are null the exception names Infile, since the first null in order
		/// wins.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword infile, TdsPath infileValue)
		{
			string missingMember =
				infile == null ? "Infile" :
				infileValue == null ? "InfileValue" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdsCommonImportInFile must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Plain store of all five fields. It is reached after validation and directly from the
		/// serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInFile(TdsKeyword infile, TdsPath infileValue, Option<TdsKeyword> axsmod, Option<TdsIdent> axsmodName, Option<TdsLiteralExpr> initString, int __filler) : base(0)
		{
			_ = InitToken;
			Infile = infile;
			InfileValue = infileValue;
			Axsmod = axsmod;
			AxsmodName = axsmodName;
			InitString = initString;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInFile(ref LocationInfo locationInfo, TdsKeyword infile, TdsPath infileValue, Option<TdsKeyword> axsmod, Option<TdsIdent> axsmodName, Option<TdsLiteralExpr> initString) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Infile = infile;
			InfileValue = infileValue;
			Axsmod = axsmod;
			AxsmodName = axsmodName;
			InitString = initString;
		}

		/// <summary>
		/// Sets no members, so all five fields keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInFile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportInFile(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsCommonImportInFile(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInFile(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.CommonImportInFile;

		/// <summary>
		/// Slots 0 to 4 follow the field order. Required members go in through slot.Fill, and each
		/// optional one fills its own slot through Fill(ref slot). Adding a member means changing
		/// this switch and SlotCount 5 together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Infile),
				1 => slot.Fill(InfileValue),
				2 => Axsmod.Fill(ref slot),
				3 => AxsmodName.Fill(ref slot),
				4 => InitString.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdsLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsCommonImportInFile, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each argument left null keeps the current member. The optional members take nullable
		/// Options, so passing an Option explicitly replaces the member even when that Option holds
		/// no value, while omitting it keeps the old one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsCommonImportInFile Copy(TdsKeyword infile = null, TdsPath infileValue = null, Option<TdsKeyword>? axsmod = null, Option<TdsIdent>? axsmodName = null, Option<TdsLiteralExpr>? initString = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsCommonImportInFile copy = TdsEmit.Instance.CreateCommonImportInFile(infile ?? Infile, infileValue ?? InfileValue, axsmod ?? Axsmod, axsmodName ?? AxsmodName, initString ?? InitString);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// All five children go through ctx.Apply, the optional ones as whole Options, and a new
		/// node is emitted from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateCommonImportInFile(ctx.Apply(Infile), ctx.Apply(InfileValue), ctx.Apply(Axsmod), ctx.Apply(AxsmodName), ctx.Apply(InitString));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsCommonImportInFile, Builder>
		{
			protected override TdsCommonImportInFile CreateErrorNode(ref LocationInfo location)
			{
				return new TdsCommonImportInFile(ref location);
			}

			protected override TdsCommonImportInFile CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsCommonImportInFile(text);
			}

			public override Builder CreateBuilder(TdsCommonImportInFile node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsCommonImportInFile>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Required members are written through ctx.Write and optional ones by the Option's own
			/// Serialize. CreateObject must read them back in this same order.
			/// </summary>
			protected override void WriteChildren(TdsCommonImportInFile node, SerializerContext ctx)
			{
				ctx.Write(node.Infile);
				ctx.Write(node.InfileValue);
				node.Axsmod.Serialize(ctx);
				node.AxsmodName.Serialize(ctx);
				node.InitString.Serialize(ctx);
			}

			protected override TdsCommonImportInFile CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads happen in the order they were
				// written: Infile, InfileValue, then the three Options.
				return new TdsCommonImportInFile((TdsKeyword)ctx.Read(), (TdsPath)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsIdent>.Read(ctx), Option<TdsLiteralExpr>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsCommonImportInFile>
		{
			/// <summary>
			/// One builder member per node field, in the node's field order.
			/// </summary>
			private BaseBuilder.Member<TdsKeyword> infileMember;
			private BaseBuilder.Member<TdsPath> infileValueMember;
			private BaseBuilder.Member<TdsKeyword> axsmodMember;
			private BaseBuilder.Member<TdsIdent> axsmodNameMember;
			private BaseBuilder.Member<TdsLiteralExpr> initStringMember;

			/// <summary>
			/// Optional members are copied into the builder only when present, so an absent Option
			/// leaves its builder member unset.
			/// </summary>
			public Builder(TdsCommonImportInFile origin = null) : base(origin)
			{
				if (origin != null)
				{
					infileMember.Value = origin.Infile;
					infileValueMember.Value = origin.InfileValue;
					if (origin.Axsmod.HasValue)
						axsmodMember.Value = origin.Axsmod.Value;
					if (origin.AxsmodName.HasValue)
						axsmodNameMember.Value = origin.AxsmodName.Value;
					if (origin.InitString.HasValue)
						initStringMember.Value = origin.InitString.Value;
				}
			}

			public override int TypeId => TdsConstants.CommonImportInFile;

			public TdsKeyword Infile
			{
				get => infileMember.Value;
				set => infileMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Infile value can't be null."), this);
			}

			public TBuilder GetInfileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeyword, TNode, TBuilder>(factory, ref infileMember);
			}

			public void SetInfileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsKeyword
			{
				infileMember.SetBuilder(builder, this);
			}

			public TdsPath InfileValue
			{
				get => infileValueMember.Value;
				set => infileValueMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InfileValue value can't be null."), this);
			}

			public TBuilder GetInfileValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsPath
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsPath, TNode, TBuilder>(factory, ref infileValueMember);
			}

			public void SetInfileValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsPath
			{
				infileValueMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// Unlike the Infile and InfileValue setters, the optional members' setters accept
			/// null.
			/// </summary>
			public TdsKeyword Axsmod
			{
				get => axsmodMember.Value;
				set => axsmodMember.SetValue(value, this);
			}

			public TBuilder GetAxsmodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeyword, TNode, TBuilder>(factory, ref axsmodMember);
			}

			public void SetAxsmodBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsKeyword
			{
				axsmodMember.SetBuilder(builder, this);
			}

			public TdsIdent AxsmodName
			{
				get => axsmodNameMember.Value;
				set => axsmodNameMember.SetValue(value, this);
			}

			public TBuilder GetAxsmodNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsIdent
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsIdent, TNode, TBuilder>(factory, ref axsmodNameMember);
			}

			public void SetAxsmodNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsIdent
			{
				axsmodNameMember.SetBuilder(builder, this);
			}

			public TdsLiteralExpr InitString
			{
				get => initStringMember.Value;
				set => initStringMember.SetValue(value, this);
			}

			public TBuilder GetInitStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref initStringMember);
			}

			public void SetInitStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
			{
				initStringMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// Every optional member is wrapped with Option.New before it is handed on, whether or
			/// not it was set. With an Origin, required members that come back null fall back to
			/// the origin's values through Copy's null checks. Without an Origin they go to TdsEmit
			/// as they are. An ArgumentNullException from either path is rethrown as
			/// GetMissingMemberException's exception.
			/// </summary>
			protected override TdsCommonImportInFile BuildImpl()
			{
				try
				{
					if (Origin != null)
						return Origin.Copy(infileMember.GetValue(), infileValueMember.GetValue(), Option.New(axsmodMember.GetValue()), Option.New(axsmodNameMember.GetValue()), Option.New(initStringMember.GetValue()), CopyTrackerToken);
					return TdsEmit.Instance.CreateCommonImportInFile(infileMember.GetValue(), infileValueMember.GetValue(), Option.New(axsmodMember.GetValue()), Option.New(axsmodNameMember.GetValue()), Option.New(initStringMember.GetValue()));
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
