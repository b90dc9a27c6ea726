/*
 * Represents a syntax-tree node with a required SqlKeyword and an optional SqlName, used as an
 * ISqlPreArgument. The internal constructors reject a null keyword, then chain to protected ones
 * that store the fields; the error-node constructors never assign them. Tree walkers reach the two
 * children through GetSlot. Copy and Replace build new nodes through TdEmit, and the nested
 * Serializer writes and reads the children in a fixed order. The nested Builder collects only the
 * optional name and produces a node either by copying an origin node or through TdEmit.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
	public partial class TdNamePreArgument : SqlCompound, ISqlPreArgument {

		public const string NodeName = "NamePreArgument";
		 
		/// <summary>
		/// Required keyword child: the validating constructors reject null, but the error-node
		/// constructors leave it unassigned.
		/// </summary>
		public readonly SqlKeyword Name;
		public readonly Option<SqlName> OptionalName;
		
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null name throws
		/// ArgumentNullException with parameter name "Name" before the base constructor runs. It
		/// returns true in every other case, so the ternary always passes name through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdNamePreArgument(SqlKeyword name, Option<SqlName> optionalName)
			: this(MemberValidation(name) ? name : null, optionalName, 0) {

		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword name) {
			var _missingMember = name == null ? "Name" : null;
			if (_missingMember != null) {
				throw new ArgumentNullException(_missingMember, "TdNamePreArgument must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Stores both fields without any check. The unused __filler argument exists only to give
		/// this overload a signature distinct from the internal (SqlKeyword, Option&lt;SqlName&gt;)
		/// constructor. Serializer.CreateObject calls it directly, so a deserialized node skips
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNamePreArgument(SqlKeyword name, Option<SqlName> optionalName, int __filler) : base(0) {
			// The read is discarded; it only touches the static field that the static constructor
			// copies from TdLanguageServices.InitToken.
			_ = InitToken;
			this.Name = name;
			this.OptionalName = optionalName;

		}
		[ExcludeFromCodeCoverage]
		internal TdNamePreArgument(SqlKeyword name, Option<SqlName> optionalName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name) ? name : null, optionalName) {

		}
		[ExcludeFromCodeCoverage]
		protected TdNamePreArgument(ref LocationInfo locationInfo, SqlKeyword name, Option<SqlName> optionalName) : base(ref locationInfo, false) {
			_ = InitToken;
			this.Name = name;
			this.OptionalName = optionalName;

		}
		/// <summary>
		/// The isError flag goes to the base unchanged. The constructors below pass true or build
		/// from text or a single atom, and all of them leave Name and OptionalName at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNamePreArgument(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected internal TdNamePreArgument(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected internal TdNamePreArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected TdNamePreArgument(PlainAtom node) : base(node) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return TdConstants.NamePreArgument;
			}
		}
		/// <summary>
		/// Slot 0 is Name and slot 1 is OptionalName, and any other index throws, so SlotCount must
		/// stay in step when children are added or removed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill(Name);
			}
			if (index == 1) {
				return OptionalName.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdNamePreArgument, TdNamePreArgument.Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// The new node always keeps this Name. A supplied optionalName replaces OptionalName,
		/// while leaving the argument null keeps the current one. TrackCopy then links the clone to
		/// this node through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdNamePreArgument Copy(Option<SqlName>? optionalName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var clone = TdEmit.Instance.CreateNamePreArgument(this.Name, optionalName.HasValue ? optionalName.Value : this.OptionalName);
			this.TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TdEmit.Instance.CreateNamePreArgument(ctx.Apply(Name), ctx.Apply(OptionalName));
		}

		private const long uniqueKey = 639276723623592757L;
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return TdLanguageServices.Instance; }
		}


		private static readonly Nil InitToken;
		static TdNamePreArgument() {
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdNamePreArgument, TdNamePreArgument.Builder> {
			protected override TdNamePreArgument CreateErrorNode(ref LocationInfo location) {
				return new TdNamePreArgument(ref location);
			}
			protected override TdNamePreArgument CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdNamePreArgument(text);
			}
			public override TdNamePreArgument.Builder CreateBuilder(TdNamePreArgument node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate for composition. WriteChildren writes Name then
		/// OptionalName, and CreateObject reads them back in that order, so the two methods must
		/// change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdNamePreArgument> {

			public override long Key {
				get {
					return TdNamePreArgument.uniqueKey;
				}
			}

			protected override void WriteChildren(TdNamePreArgument node, SerializerContext ctx) {
				ctx.Write(node.Name);
				node.OptionalName.Serialize(ctx);
			}
			protected override TdNamePreArgument CreateObject(SerializerContext ctx) {
				return new TdNamePreArgument((SqlKeyword)ctx.Read( ), Option<SqlName>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNamePreArgument> {
			/// <summary>
			/// Only OptionalName is taken from the origin, because the builder has no member for
			/// Name. When an origin is set, BuildImpl keeps that origin's Name through Copy.
			/// </summary>
			public Builder(TdNamePreArgument origin = null) : base(origin) {
				if(origin != null) {
					if(origin.OptionalName.HasValue) {
						this.optionalName.Value = origin.OptionalName.Value;
					}
				}
			} 
			public override int TypeId {
				get {
					return TdConstants.NamePreArgument;
				}
			}
			Member<SqlName> optionalName;
			public SqlName OptionalName {
				get { return optionalName.Value; }
				set { optionalName.SetValue(value, this); }
			}
			public TBuilder GetOptionalNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName where TBuilder : BaseBuilder,	IAstBuilder<TNode> {
				return GetBuilder(factory, ref optionalName);
			}

			public void SetOptionalNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName {
				optionalName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetOptionalNameSlot() {
				return CreateMemberProxy<Builder, SqlName>(this, b => ref b.optionalName);

			}
			/// <summary>
			/// A sub-builder set for the optional name takes precedence over a plain value. With an
			/// origin, the result is a tracked copy. Otherwise TdEmit.NamePreArgument builds a
			/// fresh node with the collected Comments, and any ArgumentNullException it throws is
			/// rethrown as the exception from GetMissingMemberException.
			/// </summary>
			protected override TdNamePreArgument BuildImpl() {
				if(Origin != null) {
					return Origin.Copy(Option.New<SqlName>(optionalName.Builder?.Build( ) ?? optionalName.Value), CopyTrackerToken);
				}
				try {
					return TdEmit.Instance.NamePreArgument(optionalName.Builder?.Build( ) ?? optionalName.Value, Comments);
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
