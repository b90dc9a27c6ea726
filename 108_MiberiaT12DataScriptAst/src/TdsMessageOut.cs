/*
 * Models a MESSAGEOUT statement node made of an optional leading point from TdsStatWithPoint, the
 * MessageOut keyword, an optional BOM keyword, a FILE keyword, an equals operator and a path.
 * Internal constructors validate the four required children and chain to protected constructors
 * that only assign them, while the error constructors create placeholders. Copy and the nested
 * Builder express both optional tokens as nullable booleans: null keeps the current token, true
 * inserts a fresh one and false removes it. The Serializer writes the six children in slot order
 * and reads them back in that same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [Category("BTEQ", true, false)]
    [GrammarElement("MESSAGEOUT", true, false)]
    public class TdsMessageOut : TdsStatWithPoint
    {
        public readonly TdsKeyword MessageOut;
        public readonly Option<TdsKeyword> BOM;
        public readonly TdsKeyword FileKeyword;
        public readonly TdsOperator Equals;
        public readonly TdsPath File;
        
		/// <summary>
		/// Name of the node. 
		/// </summary>
		public const string NodeName = "MessageOut";

		/// <summary>
		/// Checks the required children in declaration order and names the first null one; a null
		/// messageOut is reported under the value of NodeName. Point and BOM are optional and are
		/// not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword messageOut, TdsKeyword fileKeyword, TdsOperator equals, TdsPath file)
		{
			var argumentName =
				messageOut == null ? NodeName :
				fileKeyword == null ? "FileKeyword" :
				equals == null ? "Equals" :
				file == null ? "File" :
				default(string);
			if(argumentName != null)
				throw new ArgumentNullException(argumentName, "TdsMessageOut must not contain null members.");
			return true;
		}

		/// <summary>
		/// The validation call sits in the chained argument list because nothing can run before
		/// this(...). It either throws or passes point through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMessageOut(Option<TdsOperator> point, TdsKeyword messageOut, Option<TdsKeyword> bOM, TdsKeyword fileKeyword, TdsOperator equals, TdsPath file) : this(MemberValidation(messageOut, fileKeyword, equals, file) ? point : default, messageOut, bOM, fileKeyword, equals, file, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsMessageOut(Option<TdsOperator> point, TdsKeyword messageOut, Option<TdsKeyword> bOM, TdsKeyword fileKeyword, TdsOperator equals, TdsPath file, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(messageOut, fileKeyword, equals, file) ? point : default, messageOut, bOM, fileKeyword, equals, file) { }

		/// <summary>
		/// The int parameter only tells this unchecked overload apart from the others.
		/// Serializer.CreateObject uses it, so deserialized nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected TdsMessageOut(Option<TdsOperator> point, TdsKeyword messageOut, Option<TdsKeyword> bOM, TdsKeyword fileKeyword, TdsOperator equals, TdsPath file, int __filler)
			: base(point, 0)
		{
			MessageOut = messageOut;
			BOM = bOM;
			FileKeyword = fileKeyword;
			Equals = equals;
			File = file;
		}

		[ExcludeFromCodeCoverage]

		

		protected TdsMessageOut(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword messageOut, Option<TdsKeyword> bOM, TdsKeyword fileKeyword, TdsOperator equals, TdsPath file)		
			: base(ref locationInfo, point)
		{
			MessageOut = messageOut;
			BOM = bOM;
			FileKeyword = fileKeyword;
			Equals = equals;
			File = file;
		}

		[ExcludeFromCodeCoverage]
		
		protected TdsMessageOut(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsMessageOut(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsMessageOut(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		
		protected TdsMessageOut(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.MessageOut;

		/// <summary>
		/// Slot order is point, MessageOut, BOM, FileKeyword, Equals, File. The optional members
		/// fill through Option.Fill, and any index outside 0 to 5 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(MessageOut);
				case 2: return BOM.Fill(ref slot);
				case 3: return slot.Fill(FileKeyword);
				case 4: return slot.Fill(Equals);
				case 5: return slot.Fill(File);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		
		public static Factory<TdsMessageOut, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Lets the base class change the point generically by calling Copy with only point set, so
		/// BOM and File stay as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)		
			=> Copy(point, default(bool?), default, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMessageOut, Builder> 
		{
			protected override TdsMessageOut CreateErrorNode(ref LocationInfo location)
				=> new TdsMessageOut(ref location);
			protected override TdsMessageOut CreateErrorNode(Sequence<PlainAtom> text)
				=> new TdsMessageOut(text);
			public override Builder CreateBuilder(TdsMessageOut node) 
				=> new Builder(node);
		}

		/// <summary>
		/// Each argument left null keeps this node's value. For point and bOM, true creates a new
		/// token and false gives an empty option. For example, Copy(point: false) on a node that
		/// has a point returns a copy without it, with the same BOM and path. The MessageOut, FILE
		/// and equals tokens are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsMessageOut Copy(bool? point = default, bool? bOM = default, TdsPath file = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = TdsEmit.Instance.CreateMessageOut(
				point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty : Point,
				MessageOut,
				bOM.HasValue ? bOM.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.BOM : (Option<TdsKeyword>)Option.Empty : BOM,
				FileKeyword,
				Equals,
				(file ?? File));
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> TdsEmit.Instance.CreateMessageOut(
				ctx.Apply<TdsOperator>(Point),
				ctx.Apply<TdsKeyword>(MessageOut),
				ctx.Apply<TdsKeyword>(BOM),
				ctx.Apply<TdsKeyword>(FileKeyword),
				ctx.Apply<TdsOperator>(Equals),
				ctx.Apply<TdsPath>(File));
		
		/// <summary>
		/// MEF exports this class as an ISerializerDelegate. WriteChildren and CreateObject must
		/// list the six children in the same order, and reading uses the unchecked constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMessageOut>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdsMessageOut node, SerializerContext ctx)
			{
				node.Point.Serialize(ctx);
				ctx.Write(node.MessageOut);
				node.BOM.Serialize(ctx);
				ctx.Write(node.FileKeyword);
				ctx.Write(node.Equals);
				ctx.Write(node.File);
			}
			protected override TdsMessageOut CreateObject(SerializerContext ctx)
				=> new TdsMessageOut(
					Option<TdsOperator>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					Option<TdsKeyword>.Read(ctx),
					(TdsKeyword)ctx.Read(),
					(TdsOperator)ctx.Read(),
					(TdsPath)ctx.Read(),
					0);
		}

		/// <summary>
		/// Tracks point and BOM as nullable flags, and File as a member that holds either a path or
		/// a child builder. The fixed keywords and the operator cannot be edited here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMessageOut>
		{
			private bool? point;
			private bool? bOM;
			private Member<TdsPath> file;
			
			/// <summary>
			/// Each flag is set to true only when the origin has that token. Otherwise it stays
			/// null, which Copy treats as "keep", so an absent token stays absent.
			/// </summary>
			public Builder(TdsMessageOut origin = null) : base(origin)
			{
				if (origin != null)
				{
					if(origin.Point.HasValue)
						point = origin.Point.HasValue;
					if(origin.BOM.HasValue)
						bOM = origin.BOM.HasValue;
					file.Value = origin.File;
				}
			}

			public override int TypeId => TdsConstants.MessageOut;

			/// <summary>
			/// On a builder with Origin, null keeps the origin's point and false removes it.
			/// Without Origin, the value is passed to TdsEmit as it is.
			/// </summary>
			public bool? Point
			{
				get { return point; }
				set { point = value; SetModified(); }
			}

			public bool? BOM
			{
				get { return bOM; }
				set { bOM = value; SetModified(); }
			}

			/// <summary>
			/// Null is rejected whether or not the builder has an Origin, unlike the nullable
			/// flags.
			/// </summary>
			public TdsPath File
			{
				get { return file.Value; }
				set { file.SetValue(value ?? throw new ArgumentNullException(nameof(value), "File value can't be null."), this); }
			}

			public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsPath
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> (this as IBaseBuilder).GetBuilder(factory, ref file);
			public TdsPath.Builder GetFileBuilder()
				=> GetFileBuilder(TdsPath.Factory);
			public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsPath
				=> file.SetBuilder(builder, this);
			public MemberProxy<TdsPath> GetFileSlot()
				=> CreateMemberProxy(this, _ => ref _.file);
			/// <summary>
			/// A child builder for File takes precedence over a plain value. With Origin the result
			/// is a Copy that keeps the origin's fixed tokens. Otherwise TdsEmit builds a new
			/// statement with the collected comments, and any ArgumentNullException it throws is
			/// rethrown via GetMissingMemberException.
			/// </summary>
			protected override TdsMessageOut BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(point, bOM, (file.Builder?.Build() ?? file.Value), CopyTrackerToken);
				try
				{
					return TdsEmit.Instance.MessageOut(
						point,
						bOM,
						(file.Builder?.Build() ?? file.Value),
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		
		private const long uniqueKey = 639276723738660366;
	}
}
