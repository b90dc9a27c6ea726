/*
 * Models a T-SQL EXECUTE body written as a parenthesised argument list followed by AT and a server
 * name, as an immutable syntax-tree node. Its six children (Lpar, Argument, Rpar, At, ServerName
 * and the inherited ExecuteOptions) are read in one fixed order by GetSlot, the Serializer and
 * Replace. New nodes come from the validating constructors, the nested NodeFactory for error
 * nodes, or the Builder, which either copies an origin node or emits a fresh one through TSqlEmit.
 * The node also reports the first argument's expression as its dynamic SQL text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Transact.Sql.Ast {
	public class TSqlExecuteAtBody: SqlExecuteBody, ITSqlAst, 
			ISqlDynamicSqlPart {
		
		#region Custom partial methods
		/// <summary>
		/// Only the first argument counts as the dynamic SQL expression, and any further arguments
		/// are ignored. An empty Argument sequence yields null rather than throwing.
		/// </summary>
		ISqlDynamicSqlExpr ISqlDynamicSqlPart.GetDynamicSqlExpression() => Argument.Count > 0 
																		   ? Argument[0].GetExpr() 
																		   : null;
		/// <summary>
		/// No parameter bindings are reported for this form, so callers always get an empty
		/// sequence.
		/// </summary>
		IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlPart.GetParameterBindings() => Array.Empty<DynamicSqlParameterBinding>();
		#endregion

		#region Nodes and properties
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<TSqlExecuteArg> Argument;
		public readonly SqlPunctuator Rpar;
		public readonly SqlKeyword At;
		public readonly SqlName ServerName;
		#endregion

		public const string NodeName = "ExecuteAtBody";

		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always passes lpar
		/// through unchanged. It exists only to run the null check inside the constructor
		/// initializer before the field-setting constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlExecuteAtBody(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, SqlKeyword at, SqlName serverName, Sequence<SqlExecuteBodyOption> executeOptions) : this(MemberValidation(lpar, argument, rpar, at, serverName, executeOptions) ? lpar : null, argument, rpar, at, serverName, executeOptions, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, SqlKeyword at, SqlName serverName, Sequence<SqlExecuteBodyOption> executeOptions) {
			// Reports the first null member in declaration order. For example, with both rpar and
			// serverName null, the exception names "Rpar".
			string memberName = lpar == null? "Lpar": argument == null? "Argument": rpar == null? "Rpar": at == null? "At": serverName == null? "ServerName": executeOptions == null? "ExecuteOptions": null;
			if (memberName != null) {
				throw new ArgumentNullException(memberName, "TSqlExecuteAtBody must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload from the validating one with the
		/// same members. Callers of this overload, such as the Serializer, skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlExecuteAtBody(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, SqlKeyword at, SqlName serverName, Sequence<SqlExecuteBodyOption> executeOptions, int __filler) : base(executeOptions, 0) {
			var _ = InitToken;
			this.Lpar = lpar;
			this.Argument = argument;
			this.Rpar = rpar;
			this.At = at;
			this.ServerName = serverName;
		}

		/// <summary>
		/// Location-carrying variant that applies the same null validation before delegating to the
		/// protected constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlExecuteAtBody(SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, SqlKeyword at, SqlName serverName, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, argument, rpar, at, serverName, executeOptions) ? lpar : null, argument, rpar, at, serverName, executeOptions) {}

		[ExcludeFromCodeCoverage]
		protected TSqlExecuteAtBody(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<TSqlExecuteArg> argument, SqlPunctuator rpar, SqlKeyword at, SqlName serverName, Sequence<SqlExecuteBodyOption> executeOptions) : base(ref locationInfo, executeOptions) {
			var _ = InitToken;
			this.Lpar = lpar;
			this.Argument = argument;
			this.Rpar = rpar;
			this.At = at;
			this.ServerName = serverName;
		}

		/// <summary>
		/// Error-node constructors like this one and those below set none of this class's child
		/// fields, so Lpar, Argument, Rpar, At and ServerName stay null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlExecuteAtBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlExecuteAtBody(Sequence<PlainAtom> text) : base(text) {
			var _ = InitToken;
		}

		/// <summary>
		/// Always passes true to the base, so a node built from a bare location is marked as an
		/// error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlExecuteAtBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlExecuteAtBody(PlainAtom node) : base(node) {
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return TSqlConstants.ExecuteAtBody;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case  0: return slot.Fill(this.Lpar);
				case  1: return this.Argument.Fill(ref slot);
				case  2: return slot.Fill(this.Rpar);
				case  3: return slot.Fill(this.At);
				case  4: return slot.Fill(this.ServerName);
				case  5: return this.ExecuteOptions.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 6;
			}
		}

		#region Node Creation
		/// <summary>
		/// Created lazily by the Factory getter on first access and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlExecuteAtBody, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		static TSqlExecuteAtBody() {
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlExecuteAtBody, Builder> {
			/// <summary>
			/// Error nodes created by the factory go through the error constructors and carry no
			/// child members.
			/// </summary>
			protected override TSqlExecuteAtBody CreateErrorNode(ref LocationInfo location) {
				return new TSqlExecuteAtBody(ref location);
			}

			protected override TSqlExecuteAtBody CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlExecuteAtBody(text);
			}

			public override Builder CreateBuilder(TSqlExecuteAtBody node) {
				return new Builder(node);
			}
		}
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<TSqlExecuteAtBody> {
			/// <summary>
			/// Returns the fixed uniqueKey constant that this serializer exposes as its key.
			/// </summary>
			public override long Key { 
				get { return uniqueKey; } 
			}
			protected override void WriteChildren(TSqlExecuteAtBody node, SerializerContext ctx) {
				// The write order here must match the read order in CreateObject exactly, or
				// stored nodes would be read back into the wrong members.
				ctx.Write(node.Lpar);
				node.Argument.Serialize(ctx);
				ctx.Write(node.Rpar);
				ctx.Write(node.At);
				ctx.Write(node.ServerName);
				node.ExecuteOptions.Serialize(ctx);
			}
			protected override TSqlExecuteAtBody CreateObject(SerializerContext ctx) {
				// Reads the children back in the written order and uses the unvalidated
				// constructor overload, so no null check runs on deserialized members.
				return new TSqlExecuteAtBody((SqlPunctuator)ctx.Read(), Sequence<TSqlExecuteArg>.Read(ctx), (SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<SqlExecuteBodyOption>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723842285691;

		static readonly Nil InitToken;
		/// <summary>Builds <see cref="TSqlExecuteAtBody"/> instances.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlExecuteAtBody> {
			#region Builder Construction methods
			/// <summary>
			/// Only argument, serverName and executeOptions are editable. Lpar, Rpar and At are
			/// taken from the origin during Copy.
			/// </summary>
			public Builder(TSqlExecuteAtBody origin = null) : base(origin) {
				if(origin != null) {
					this.argument = origin.Argument;
					this.serverName.Value = origin.ServerName;
					this.executeOptions = origin.ExecuteOptions;
				}
			}
			#endregion
			#region Members Definition
			private Sequence<TSqlExecuteArg> argument;
			private SequenceBuilder<TSqlExecuteArg> argumentBuilder;
			private BaseBuilder.Member<SqlName> serverName;
			private Sequence<SqlExecuteBodyOption> executeOptions;
			private SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;

			#endregion
			#region Members Access

			public override int TypeId { 
				get {
					return TSqlConstants.ExecuteAtBody;
				}
			}

			public SequenceBuilder<TSqlExecuteArg> ArgumentBuilder {
				get {
					// The sequence builder is created on first use, seeded with the current
					// argument, and cached until Argument is reassigned.
					return (this.argumentBuilder ?? (this.argumentBuilder = this.CreateSequenceBuilder<TSqlExecuteArg>(this.argument)));
				}
			}

			public Sequence<TSqlExecuteArg> Argument {
				get {
					return this.argument;
				}
				set {
					this.argument = value;
					this.SetModified();
					// Discarding the cached builder makes BuildImpl use the newly assigned
					// sequence rather than the output of a stale builder.
					this.argumentBuilder = null;
				}
			}

			public SqlName ServerName {
				get {
					return this.serverName.Value;
				}
				set {
					// A null server name is rejected immediately rather than surfacing later in
					// BuildImpl.
					this.serverName.SetValue(value ?? throw new ArgumentNullException("value", "ServerName value can't be null."), this);
				}
			}
			public TBuilder GetServerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.serverName);
			}
			public void SetServerNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				this.serverName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetServerNameSlot() {
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.serverName);
			}

			public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder {
				get {
					return (this.executeOptionsBuilder ?? (this.executeOptionsBuilder = this.CreateSequenceBuilder<SqlExecuteBodyOption>(this.executeOptions)));
				}
			}

			public Sequence<SqlExecuteBodyOption> ExecuteOptions {
				get {
					return this.executeOptions;
				}
				set {
					this.executeOptions = value;
					this.SetModified();
					this.executeOptionsBuilder = null;
				}
			}


			#endregion
			protected override TSqlExecuteAtBody BuildImpl() {
				// A pending sequence builder takes precedence over the plain field in both
				// branches. With an origin, Copy keeps the origin's punctuation and At keyword.
				// Without one, TSqlEmit creates the node, and a missing member's
				// ArgumentNullException is converted by GetMissingMemberException.
				if((object)this.Origin != null) {
					return this.Origin.Copy(this.argumentBuilder?.Build() ?? this.argument, this.serverName.GetValue(), this.executeOptionsBuilder?.Build() ?? this.executeOptions, this.CopyTrackerToken);
				} else {
					try {
						return TSqlEmit.Instance.ExecuteAtBody(this.serverName.GetValue(), this.argumentBuilder?.Build() ?? this.argument, this.executeOptionsBuilder?.Build() ?? this.executeOptions, this.Comments);
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}
				}
			}
		}
		[ExcludeFromCodeCoverage]
		protected override Miberia.AnsiSql.AST.SqlExecuteBody CopyExecuteBody(Sequence<Miberia.AnsiSql.AST.SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource) {
			return Copy(trackerTokenSource: trackerTokenSource, executeOptions: executeOptions);
		}
		#endregion
		#region Copy methods
		[ExcludeFromCodeCoverage]
		public TSqlExecuteAtBody Copy(Sequence<TSqlExecuteArg> argument = null, SqlName serverName = null, Sequence<SqlExecuteBodyOption> executeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = TSqlEmit.Instance.CreateExecuteAtBody(this.Lpar, argument ?? this.Argument, this.Rpar, this.At, serverName ?? this.ServerName, executeOptions ?? this.ExecuteOptions);
			// Records the new node against this one through the given tracker token source before
			// returning it.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion
		#region Zenletia RuleWriter methods
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TSqlEmit.Instance.CreateExecuteAtBody(ctx.Apply(this.Lpar), ctx.Apply(this.Argument), ctx.Apply(this.Rpar), ctx.Apply(this.At), ctx.Apply(this.ServerName), ctx.Apply(this.ExecuteOptions));
		}
		#endregion
		#region Language Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return TSqlLanguageServices.Instance; }
		}
		#endregion
	}
}
