/*
 * Represents a T-SQL FOR clause inside a SELECT body as an immutable syntax node with two required
 * children: the FOR keyword and its arguments. The public constructors check both children for
 * null before the base constructor runs. The serializer, error and text constructors create nodes
 * without that check. GetSlot and SlotCount expose the children to generic tree code in the fixed
 * order For, then Arguments, which is also the order the serializer writes and reads them. Copy,
 * Replace and the nested Builder never change an existing node; each produces a new one through
 * TSqlEmit.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Collections.Immutable;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast {
    using AnsiSql = Miberia.AnsiSql.AST;
	[Category("Query", true, false)]
	[GrammarElement("FOR", true, false)]
	public class TSqlForClause
		: AnsiSql.SqlSelectBodyClause, ITSqlAst {
		/// <summary>
		/// Required child holding the FOR keyword; it is assigned only in constructors and stays
		/// null on error and text nodes.
		/// </summary>
		public readonly TSqlForClauseKeyword For;
		public readonly TSqlForArguments Arguments;
		public const string NodeName = "ForClause";
		/// <summary>
		/// Reading TSqlLanguageServices.InitToken here, and touching this field in every
		/// constructor, makes the language services' static setup run before any node of this type
		/// is built.
		/// </summary>
		static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;
	//generated code
		static NodeFactory factory;
		/// <summary>
		/// Returned as Key by the nested Serializer to tag the data it writes for this node type.
		/// </summary>
		const long uniqueKey = 639276723842495312L;
		[ExcludeFromCodeCoverage]
		internal TSqlForClause(TSqlForClauseKeyword @for, TSqlForArguments arguments)
			: this(
				MemberValidation(@for, arguments) ? @for : null, arguments, 0
			) {}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TSqlForClauseKeyword @for, TSqlForArguments arguments) {
			// Only the first null member is named, checked in the order For then Arguments; if
			// both are null, the exception names For.
			var _result_ = @for == null ? "For" : arguments == null ? "Arguments" : null;
			if (_result_ != null) {
				throw new System.ArgumentNullException(_result_, "TSqlForClause must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// This constructor does no null check; both the validating constructor and the
		/// serializer's CreateObject reach it. __filler only separates this overload's signature
		/// from the public one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlForClause(TSqlForClauseKeyword @for, TSqlForArguments arguments, int __filler)
			: base(0) {
			_ = InitToken;
			this.For = @for;
			this.Arguments = arguments;
		}
		/// <summary>
		/// Same validation as the constructor above, but also records source location information,
		/// which is passed by reference to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlForClause(TSqlForClauseKeyword @for, TSqlForArguments arguments, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(@for, arguments) ? @for : null, arguments
			) {}
		[ExcludeFromCodeCoverage]
		protected TSqlForClause(ref LocationInfo locationInfo, TSqlForClauseKeyword @for, TSqlForArguments arguments)
			: base(ref locationInfo, false) {
			_ = InitToken;
			this.For = @for;
			this.Arguments = arguments;
		}
		/// <summary>
		/// Error-node constructors like this one leave For and Arguments null, so code that reads
		/// children must allow null on error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlForClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TSqlForClause(Sequence<PlainAtom> text)
			: base(text) {
			_ = InitToken;
		}
		/// <summary>
		/// NodeFactory uses this constructor for error nodes; it passes isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlForClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlForClause(PlainAtom node)
			: base(node) {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.ForClause; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0: return slot.Fill(this.For);
			case 1: return slot.Fill(this.Arguments);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlForClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		public TSqlForClause Copy(TSqlForClauseKeyword @for = default, TSqlForArguments arguments = default, ICopyTrackerTokenSource trackerTokenSource = null) {
			var _result_ = TSqlEmit.Instance.CreateForClause(@for == null ? this.For : @for, arguments == null ? this.Arguments : arguments);
			this.TrackCopy(_result_, trackerTokenSource);
			return _result_;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TSqlEmit.Instance.CreateForClause(ctx.Apply(this.For), ctx.Apply(this.Arguments));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TSqlForClause, TSqlForClause.Builder> {
			protected override TSqlForClause CreateErrorNode(ref LocationInfo location) {
				return new TSqlForClause(ref location);
			}
			protected override TSqlForClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlForClause(text);
			}
			public override Builder CreateBuilder(TSqlForClause node) {
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlForClause> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(TSqlForClause node, SerializerContext ctx) {
				ctx.Write(node.For);
				ctx.Write(node.Arguments);
			}
			protected override TSqlForClause CreateObject(SerializerContext ctx) {
				// Uses the unchecked constructor, so deserialized nodes are not passed through
				// MemberValidation.
				return new TSqlForClause((TSqlForClauseKeyword)ctx.Read(), (TSqlForArguments)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlForClause> {
			TSqlForClauseKeyword @for;
			/// <summary>
			/// Member wraps Arguments so it can be held either as a finished node or as a nested
			/// builder; BuildImpl reads the result with GetValue.
			/// </summary>
			Member<TSqlForArguments> arguments;
			public Builder(TSqlForClause origin = default)
				: base(origin) {
				if (origin != null) {
					@for = origin.For;
					arguments.Value = origin.Arguments;
				}
			}
			public override int TypeId { get { return TSqlConstants.ForClause; } }
			public TSqlForClauseKeyword For {
				get { return @for; }
				set {
					// Null is rejected only when there is no Origin. With an Origin, a null For
					// makes Copy keep the origin's keyword.
					if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "For value can't be null.");
					@for = value;
					SetModified();
				}
			}
			public TSqlForArguments Arguments {
				get { return arguments.Value; }
				// Arguments rejects null in every case, with or without an Origin.
				set { arguments.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Arguments value can't be null."), this); }
			}
			/// <summary>
			/// Gets a builder for the Arguments child from the given factory through GetBuilder,
			/// working on the arguments member by reference.
			/// </summary>
			public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlForArguments
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref arguments);
			}
			public TSqlForArguments.Builder GetArgumentsBuilder() {
				return GetArgumentsBuilder(TSqlForArguments.Factory);
			}
			public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlForArguments {
				arguments.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlForArguments> GetArgumentsSlot() {
				// The static lambda returns the arguments field by reference, so the proxy reads
				// and writes the builder's own member without capturing it.
				return CreateMemberProxy(this, static builder => ref builder.arguments);
			}
			/// <summary>
			/// With an Origin, it copies that node, replacing only the members that are set.
			/// Without one, it builds a fresh clause through TSqlEmit.
			/// </summary>
			protected override TSqlForClause BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(@for, arguments.GetValue(), CopyTrackerToken);
				} else {
					try {
						return TSqlEmit.Instance.ForClause(@for, arguments.GetValue());
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
