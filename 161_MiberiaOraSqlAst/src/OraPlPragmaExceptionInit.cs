using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// OraPlPragmaExceptionInit class
	/// </summary>
	[Category("Statement", true, false)]
	[GrammarElement("EXCEPTION INIT PRAGMA", true, false)]
	public class OraPlPragmaExceptionInit : OraPlPragma
	{
		public readonly OraKeyword Exception_Init;

		public readonly SqlPunctuator Lpar;

		public readonly SqlName ExceptionName;

		public readonly SqlPunctuator Comma;

		public readonly SqlLiteralExpr ErrorCode;

		public readonly SqlPunctuator Rpar;

		/// <summary>
		/// Name of the node
		/// </summary>
		public const string NodeName = "PlPragmaExceptionInit";

		/// <summary>
		/// Factory
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the Serializer's Key so serialized data can be matched to this node type.
		/// </summary>
		private const long uniqueKey = 639276723780629981L;

		/// <summary>
		/// constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPragmaExceptionInit(
			OraKeyword pragma,
			OraKeyword exception_Init,
			SqlPunctuator lpar,
			SqlName exceptionName,
			SqlPunctuator comma,
			SqlLiteralExpr errorCode,
			SqlPunctuator rpar
		) : this(MemberValidation(pragma, exception_Init, lpar, exceptionName, comma, errorCode, rpar) ? pragma : null, exception_Init, lpar, exceptionName, comma, errorCode, rpar, 0)
		{
		}


		/// <summary>
		/// Checks the arguments in declaration order and names the first null one. For example, if
		/// both lpar and comma are null, the exception names "Lpar". It returns true so it can sit
		/// inside a constructor initializer, which cannot hold statements. A failed check throws,
		/// so the conditional never yields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword pragma, OraKeyword exception_Init, SqlPunctuator lpar, SqlName exceptionName, SqlPunctuator comma, SqlLiteralExpr errorCode, SqlPunctuator rpar)
		{
			var argumentNull = pragma == null ? "Pragma" 
									: exception_Init == null ? "Exception_Init" 
									: lpar == null ? "Lpar" 
									: exceptionName == null ? "ExceptionName" 
									: comma == null ? "Comma" 
									: errorCode == null ? "ErrorCode" 
									: rpar == null ? "Rpar" 
									: null;
			// Throwing here rejects the whole node, so a half-filled node is never constructed.
			if (argumentNull != null)
			{
				throw new System.ArgumentNullException(argumentNull, "OraPlPragmaExceptionInit must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The trailing int only makes this signature differ from the validating internal overload.
		/// Callers that pass 0, such as the serializer, skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaExceptionInit(
			OraKeyword pragma,
			OraKeyword exception_Init,
			SqlPunctuator lpar,
			SqlName exceptionName,
			SqlPunctuator comma,
			SqlLiteralExpr errorCode,
			SqlPunctuator rpar,
			int __filler
		) : base(pragma, 0)
		{
			this.Exception_Init = exception_Init;
			this.Lpar = lpar;
			this.ExceptionName = exceptionName;
			this.Comma = comma;
			this.ErrorCode = errorCode;
			this.Rpar = rpar;
		}

		/// <summary>
		/// constructor
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPragmaExceptionInit(
			OraKeyword pragma,
			OraKeyword exception_Init,
			SqlPunctuator lpar,
			SqlName exceptionName,
			SqlPunctuator comma,
			SqlLiteralExpr errorCode,
			SqlPunctuator rpar,
			ref LocationInfo locationInfo
		) : this(ref locationInfo, MemberValidation(pragma, exception_Init, lpar, exceptionName, comma, errorCode, rpar) ? pragma : null, exception_Init, lpar, exceptionName, comma, errorCode, rpar)
		{
		}

		/// <summary>
		/// Putting locationInfo first keeps this unchecked overload apart from the internal one
		/// that validates and takes the location last.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaExceptionInit(
			ref LocationInfo locationInfo,
			OraKeyword pragma,
			OraKeyword exception_Init,
			SqlPunctuator lpar,
			SqlName exceptionName,
			SqlPunctuator comma,
			SqlLiteralExpr errorCode,
			SqlPunctuator rpar
		) : base(ref locationInfo, pragma)
		{
			this.Exception_Init = exception_Init;
			this.Lpar = lpar;
			this.ExceptionName = exceptionName;
			this.Comma = comma;
			this.ErrorCode = errorCode;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Forwards only the error flag and location to the base class, so no child fields are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlPragmaExceptionInit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by NodeFactory to build an error node from raw text. All child fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected OraPlPragmaExceptionInit(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Same as the flag-taking constructor, but the node is always marked as an error.
		/// NodeFactory uses it for location-only error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal protected OraPlPragmaExceptionInit(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlPragmaExceptionInit(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PlPragmaExceptionInit;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Pragma);
				case 1:
					return slot.Fill(this.Exception_Init);
				case 2:
					return slot.Fill(this.Lpar);
				case 3:
					return slot.Fill(this.ExceptionName);
				case 4:
					return slot.Fill(this.Comma);
				case 5:
					return slot.Fill(this.ErrorCode);
				case 6:
					return slot.Fill(this.Rpar);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases that GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		/// <summary>
		/// Factory object for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPlPragmaExceptionInit, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Passes no replacements, so the copy keeps every child of this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraPlPragma CopyPlPragma(ICopyTrackerTokenSource trackerTokenSource) => Copy(trackerTokenSource: trackerTokenSource);

		/// <summary>
		/// A null argument falls back to the current child through ??, so Copy can replace the name
		/// or the error code but can never clear them. The five fixed tokens are always reused as
		/// they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPragmaExceptionInit Copy(SqlName exceptionName = default, SqlLiteralExpr errorCode = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlPragmaExceptionInit res;
			res = OraEmit.Instance.CreatePlPragmaExceptionInit(this.Pragma, this.Exception_Init, this.Lpar, exceptionName ?? this.ExceptionName, this.Comma, errorCode ?? this.ErrorCode, this.Rpar);
			// Records the new node as a copy of this one, using the optional token source.
			this.TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Runs every child, the fixed tokens included, through the replacer context before
		/// emitting the new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlPragmaExceptionInit(ctx.Apply<OraKeyword>(this.Pragma), ctx.Apply<OraKeyword>(this.Exception_Init), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlName>(this.ExceptionName), ctx.Apply<SqlPunctuator>(this.Comma), ctx.Apply<SqlLiteralExpr>(this.ErrorCode), ctx.Apply<SqlPunctuator>(this.Rpar));
		}


		/// <summary>
		/// Builder for building
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlPragmaExceptionInit>
		{
			private Member<SqlName> exceptionName;

			private Member<SqlLiteralExpr> errorCode;

			/// <summary>
			/// When an origin is given, its two editable children are preloaded, so a build that
			/// changes nothing reproduces the origin's values.
			/// </summary>
			public Builder(OraPlPragmaExceptionInit origin = default) : base(origin)
			{
				if (origin != null)
				{
					this.exceptionName.Value = origin.ExceptionName;
					this.errorCode.Value = origin.ErrorCode;
				}
			}

			public override int TypeId => OraConstants.PlPragmaExceptionInit;

			public SqlName ExceptionName
			{
				get => this.exceptionName.Value;
				// A null value is rejected at once instead of surfacing later at build time.
				set => this.exceptionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ExceptionName value can't be null."), this);
			}


			public TBuilder GetExceptionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.exceptionName);
			}


			public void SetExceptionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.exceptionName.SetBuilder(builder, this);
			}


			/// <summary>
			/// Returns a proxy bound to the exceptionName member by reference, so writes through
			/// the proxy update this builder.
			/// </summary>
			public MemberProxy<SqlName> GetExceptionNameSlot() =>
				CreateMemberProxy(this, (OraPlPragmaExceptionInit.Builder builder) => ref builder.exceptionName);
			public SqlLiteralExpr ErrorCode
			{
				get => this.errorCode.Value;
				set => this.errorCode.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ErrorCode value can't be null."), this);
			}


			public TBuilder GetErrorCodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.errorCode);
			}


			public void SetErrorCodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				this.errorCode.SetBuilder(builder, this);
			}


			public MemberProxy<SqlLiteralExpr> GetErrorCodeSlot() =>
				CreateMemberProxy(this, (OraPlPragmaExceptionInit.Builder builder) => ref builder.errorCode);
			/// <summary>
			/// With an origin, the build is a tracked Copy carrying the builder's values. Without
			/// one, a fresh node is emitted from the two members and the builder's comments.
			/// </summary>
			protected override OraPlPragmaExceptionInit BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.exceptionName.GetValue(), this.errorCode.GetValue(), this.CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance.PlPragmaExceptionInit(
			this.exceptionName.GetValue(), this.errorCode.GetValue(), this.Comments
		);
				}
				catch (System.ArgumentNullException ex)
				{
					// An ArgumentNullException from the emitter is rethrown as the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlPragmaExceptionInit, Builder>
		{
			/// <summary>
			/// Error nodes built here carry no children.
			/// </summary>
			protected override OraPlPragmaExceptionInit CreateErrorNode(ref LocationInfo location) => new OraPlPragmaExceptionInit(ref location);


			protected override OraPlPragmaExceptionInit CreateErrorNode(Sequence<PlainAtom> text) => new OraPlPragmaExceptionInit(text);


			/// <summary>
			/// The new builder starts from the given node's name and error code.
			/// </summary>
			public override Builder CreateBuilder(OraPlPragmaExceptionInit node) => new Builder(node);

		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPlPragmaExceptionInit>
		{
			/// <summary>
			/// The serializer identifies this node type by the class-level uniqueKey.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraPlPragmaExceptionInit node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject, or the casts there
				// would meet the wrong types.
				ctx.Write(node.Pragma);
				ctx.Write(node.Exception_Init);
				ctx.Write(node.Lpar);
				ctx.Write(node.ExceptionName);
				ctx.Write(node.Comma);
				ctx.Write(node.ErrorCode);
				ctx.Write(node.Rpar);
			}

			protected override OraPlPragmaExceptionInit CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order they were written. The trailing 0 selects the
				// unchecked constructor, so deserialized data is not checked for nulls.
				return new OraPlPragmaExceptionInit((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}
	}
}
