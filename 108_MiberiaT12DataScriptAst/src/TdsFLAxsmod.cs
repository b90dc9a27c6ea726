/*
 * Defines an immutable syntax-tree node for a Fast Load AXSMOD statement, holding a keyword, a
 * name identifier and an optional init-string literal. The internal constructors check that the
 * keyword and name are non-null before handing off to protected constructors that only assign
 * fields, while the error and serialization constructors leave the fields unset. The nested
 * serializer writes the three children in slot order and reads them back in the same order, and
 * GetSlot exposes them to tree walkers as slots 0 to 2. Changes go through Copy, Replace or the
 * nested Builder, each of which yields a new node from TdsEmit, since the fields are readonly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;

namespace Miberia.T12Data.Script.Ast {
	/// <summary>
	/// Compound node representing FLAxsmod
	/// </summary>
	[GrammarElement("AXSMOD")]
	[Category("Fast Load")]
	public class TdsFLAxsmod : TdsStat, IFLoadAst {

		//Public fields
		public readonly TdsKeyword Axsmod;
		public readonly TdsIdent Name;
		/// <summary>
		/// Absence is a valid state here, so the serializer and GetSlot hand this to Option's own
		/// methods instead of writing or filling a null child.
		/// </summary>
		public readonly Option<TdsLiteralExpr> InitString;
		public const string NodeName = "FLAxsmod";

		/// <summary>
		/// Returned as Serializer.Key to tag this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723738912854L;

		#region Constructors

		/// <summary>
		/// Validation runs inside the this(...) initializer, so a null keyword or name throws
		/// before any base constructor runs; the ternary always yields axsmod, because
		/// MemberValidation either returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLAxsmod(TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString) : this(MemberValidation(axsmod,name)?axsmod:null, name, initString, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword axsmod, TdsIdent name) {
			// Only the first null member is reported: when both are null, the exception names
			// Axsmod. InitString is not checked, because it is an Option.
			string nullMember = (axsmod==null) ?"Axsmod" : (name==null) ? "Name" : null;

			if (nullMember != null) {
				throw new ArgumentNullException(nullMember, "TdsFLAxsmod must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler parameter only keeps this signature apart from the internal three-argument
		/// one; no null check happens here, which lets CreateObject rebuild nodes straight from the
		/// stream.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsFLAxsmod(TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString, int __filler) : base(0) {
			this.Axsmod = axsmod;
			this.Name = name;
			this.InitString = initString;
		}

		#endregion

		#region Factory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdsFLAxsmod, TdsFLAxsmod.Builder> {

			/// <summary>
			/// Location-based error nodes go through the constructor that passes isError as true to
			/// the base.
			/// </summary>
			protected override TdsFLAxsmod CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new TdsFLAxsmod(ref location);
			}

			protected override TdsFLAxsmod CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdsFLAxsmod(text);
			}

			public override TdsFLAxsmod.Builder CreateBuilder(TdsFLAxsmod node) {
				return new TdsFLAxsmod.Builder(node);
			}
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdsFLAxsmod, TdsFLAxsmod.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion

		/// <summary>
		/// Same null check as the location-free constructor, but the location goes to the base with
		/// isError set to false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsFLAxsmod(TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(axsmod,name)?axsmod:null, name, initString){}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsFLAxsmod(ref LocationInfo locationInfo, TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString) : base(ref locationInfo, false) {
			this.Axsmod = axsmod;
			this.Name = name;
			this.InitString = initString;
		}

		//Error constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsFLAxsmod(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		#region Serialization support

		//Serialization constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsFLAxsmod (Sequence<PlainAtom> text) : base (text) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsFLAxsmod(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsFLAxsmod(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsFLAxsmod> {
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject: Axsmod, then Name, then
			/// InitString.
			/// </summary>
			protected override void WriteChildren(TdsFLAxsmod node, Zenletia.Common.Serialization.SerializerContext ctx){
				ctx.Write(node.Axsmod);
				ctx.Write(node.Name);
				node.InitString.Serialize(ctx);
			}

			protected override TdsFLAxsmod CreateObject(Zenletia.Common.Serialization.SerializerContext ctx){
				return new TdsFLAxsmod (
					(TdsKeyword)ctx.Read(),
					(TdsIdent)ctx.Read(),
					Option<TdsLiteralExpr>.Read(ctx),
					0);
			}
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.FLAxsmod; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Indices follow the field order and SlotCount of 3; any other index throws.
			switch (index) {
				case 0: return slot.Fill(Axsmod);
				case 1: return slot.Fill(Name);
				case 2: return InitString.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Axsmod is always carried over. A null name keeps the current one, and because initString
		/// is a nullable Option, passing an empty Option clears the literal, while passing nothing
		/// keeps it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsFLAxsmod Copy(TdsIdent name=null, Option<TdsLiteralExpr>? initString=null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var newNode = TdsEmit.Instance.CreateFLAxsmod(
				this.Axsmod,
				(name!=null) ? name : this.Name,
				(initString.HasValue) ? initString.Value : this.InitString);

			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}


		/// <summary>
		/// Each child passes through ctx.Apply in slot order before a new node is emitted.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return TdsEmit.Instance.CreateFLAxsmod(
				ctx.Apply(Axsmod),
				ctx.Apply(Name),
				ctx.Apply(InitString));
		}

		#region Builder

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsFLAxsmod> {

			/// <summary>
			/// Axsmod is not copied because the builder cannot edit it; initString is assigned only
			/// when present, so it otherwise stays empty.
			/// </summary>
			public Builder(TdsFLAxsmod origin = null) : base(origin) {
				if (origin != null) {
					name = origin.Name;
					if (origin.InitString.HasValue) {
						initString.Value = origin.InitString.Value;
					}
				}
			}

			public override int TypeId { get { return TdsConstants.FLAxsmod; } }

			//Slot: Name
			TdsIdent name;

			public TdsIdent Name {
				get { return name; }
				set {
					// Null is rejected only when building from scratch; with an origin, a null
					// name makes Copy keep the origin's name.
					if (Origin == null && value == null) {
						throw new ArgumentNullException("value", "Name value can't be null.");
					}
					name = value;
					this.SetModified();
				}
			}

			//Slot: InitString
			Member<TdsLiteralExpr> initString;

			public TdsLiteralExpr InitString { get { return this.initString.Value; }
				set {
					this.initString.SetValue(value,this);
				}
			}

			public TBuilder GetInitStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : TdsLiteralExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.initString);
			}

			public void SetInitStringBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : TdsLiteralExpr {
				this.initString.SetBuilder(builder,this);
			}

			public MemberProxy<TdsLiteralExpr> GetInitStringSlot() {
				return CreateMemberProxy(this, static builder => ref builder.initString);
			}

			protected override TdsFLAxsmod BuildImpl() {
				if (Origin != null) {
					// A pending init-string builder takes precedence over the stored value.
					return Origin.Copy(name, Option.New<TdsLiteralExpr>(initString.Builder?.Build() ?? initString.Value), CopyTrackerToken);
				}
				try {
					// An ArgumentNullException from TdsEmit, such as one for an unset name, is
					// turned into a missing-member exception by GetMissingMemberException.
					return TdsEmit.Instance.FLAxsmod(name, initString.Builder?.Build() ?? initString.Value, Comments);
				} catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
		#endregion
	}
}
