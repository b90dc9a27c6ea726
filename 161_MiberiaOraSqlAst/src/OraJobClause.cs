/*
 * Defines an immutable syntax-tree node that pairs a JOB keyword with a parenthesized AnsiSql
 * expression, together with its factory, serializer and mutable builder. Regular nodes are made
 * through constructors that reject null members via MemberValidation. Error nodes come from the
 * factory and carry only a source location or raw text. Tree walkers read the two children through
 * GetSlot in the fixed order Job then ParenthesizedExpr, and the serializer writes and reads them
 * in that same order. The builder collects a new expression and, in BuildImpl, either copies its
 * origin node or creates a fresh node through OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// A set of immutable tree nodes representing the grammar element
	/// <c>JobClause</c> in the grammar file. 
	/// The generated elements that represent this grammar element 
	/// are declared in <c>OraJobClause.cs</c>.
	/// <para>
	/// Alias: <c>JOB</c>.
	/// </para>
	/// </summary>
	public class OraJobClause
		: OraCompound, IOraOpaqueFormat
	{
		#region Members
		/// <summary>
		/// <para>
		/// Alias: <c>JOB</c>.
		/// </para>
		/// </summary>
		public readonly OraKeyword Job;

		/// <summary>
		/// <para>
		/// Non-empty AnsiSql expression enclosed in parenthesis. 
		/// Such simple expression must be provided along with the JOB keyword. 
		/// In other words, JOB can't be alone; it must be accompanied by its parenthesized expression.
		/// <para>
		/// No aliases.
		/// </para>
		/// </para>
		/// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlParenthesizedExpr ParenthesizedExpr;
		#endregion

		/// <summary>
		/// The name to use in string representations.
		/// </summary>
		public const string NodeName = "JobClause";

		/// <summary>
		/// Used only as the value of Serializer.Key below.
		/// </summary>
		private const long uniqueKey = 639276723778572782L;

		#region Factory

		/// <summary>
		/// Filled on the first read of Factory and reused on every read after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// The factory object for instances of this class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraJobClause, Builder> Factory
		{
			// The null-coalescing assignment creates the NodeFactory once and then returns the
			// cached instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// The Factory for this class.
		/// </summary>
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Generated code")]
		private class NodeFactory
			: Factory<OraJobClause, Builder>
		{
			#region Factory overrides

			/// <summary>
			/// Error node built from a location only: the chained constructor passes isError true
			/// and leaves Job and ParenthesizedExpr null.
			/// </summary>
			protected override OraJobClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraJobClause(ref location);
			}

			/// <summary>
			/// Error node built from raw text; both members stay null.
			/// </summary>
			protected override OraJobClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJobClause(text);
			}

			/// <summary>
			/// The builder this returns is seeded with the node's expression and remembers the node
			/// as its origin.
			/// </summary>
			public override OraJobClause.Builder CreateBuilder(OraJobClause node)
			{
				return new OraJobClause.Builder(node);
			}
			#endregion
		}
		#endregion

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null argument throws
		/// before any field is set; the conditional always yields job, because validation either
		/// returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJobClause(OraKeyword job, SqlParenthesizedExpr parenthesizedExpr)
			: this(MemberValidation(job, parenthesizedExpr) ? job : null, parenthesizedExpr, 0)
		{
			
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword job, SqlParenthesizedExpr parenthesizedExpr)
		{
			// Job is tested first, so when both arguments are null the exception names "Job".
			string parameterName = job == null ? "Job" : parenthesizedExpr == null ? "ParenthesizedExpr": null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "OraJobClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler argument only tells this unvalidated overload apart from the
		/// validating one with the same two node parameters; the serializer calls it directly, so
		/// no null check runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJobClause(OraKeyword job, SqlParenthesizedExpr parenthesizedExpr, int __filler)
			: base(0)
		{
			this.Job = job;
			this.ParenthesizedExpr = parenthesizedExpr;
		}

		/// <summary>
		/// Same validation as above, with a source location passed to the base constructor and
		/// isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJobClause(OraKeyword job, SqlParenthesizedExpr parenthesizedExpr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(job, parenthesizedExpr) ? job : null, parenthesizedExpr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJobClause(ref LocationInfo locationInfo, OraKeyword job, SqlParenthesizedExpr parenthesizedExpr)
			: base(ref locationInfo, false)
		{
			this.Job = job;
			this.ParenthesizedExpr = parenthesizedExpr;
		}

		[ExcludeFromCodeCoverage]
		protected OraJobClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJobClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJobClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJobClause(PlainAtom node)
			: base (node)
		{
		}
        #endregion

        #region AST method overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.JobClause; } }

        /// <summary>
        /// The indices must agree with SlotCount: 0 is Job, 1 is ParenthesizedExpr, and any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override global::System.Int32 GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Job);
				case 1: return slot.Fill(this.ParenthesizedExpr);
				default:
					throw new ArgumentException("Index out of bounds");
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion

		#region Copy methods
		/// <summary>
		/// Only the expression can be swapped: Job is always taken from this node, and a null
		/// argument keeps the current expression; the new node is then registered with TrackCopy
		/// using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Out parameter", MessageId = "expr")]
		public OraJobClause Copy(
			global::Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var rewrittenNode = OraEmit.Instance.CreateJobClause(
				this.Job,
				parenthesizedExpr ?? this.ParenthesizedExpr);
			TrackCopy(rewrittenNode, trackerTokenSource);
			return rewrittenNode;
		}

		/// <summary>
		/// Each child is passed through the replacer context before the node is rebuilt, so
		/// replacements can reach both the keyword and the expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateJobClause(
				ctx.Apply(this.Job),
				ctx.Apply(this.ParenthesizedExpr));
		}
		#endregion

		#region Serializer

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<OraJobClause>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the two ctx.Read calls in CreateObject, or the keyword
			/// and expression casts will fail on reading.
			/// </summary>
			protected override void WriteChildren(OraJobClause node, SerializerContext ctx)
			{
				ctx.Write(node.Job);
				ctx.Write(node.ParenthesizedExpr);
			}

			/// <summary>
			/// Uses the __filler constructor, so deserialized members are stored without
			/// MemberValidation.
			/// </summary>
			protected override OraJobClause CreateObject(SerializerContext ctx)
			{
				return new OraJobClause(
					(OraKeyword) ctx.Read(),
					(global::Miberia.AnsiSql.AST.SqlParenthesizedExpr) ctx.Read(),
					0);
			}
		}
		#endregion

		#region Builder

		/// <summary>
		/// Builder for the class <see cref="OraJobClause"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Security", "CA2104", Justification = "Type IBuilder is not mutable")]
		[SuppressMessage("Microsoft.Design", "CA1034", Justification = "Generated code")]
		public new class Builder : CompoundBuilder<OraJobClause>
		{
			#region Members

			/// <summary>
			/// The builder keeps no Job member. The origin path keeps the origin's keyword through
			/// Copy, and the other path passes only the expression and comments to
			/// OraEmit.JobClause.
			/// </summary>
			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr> parenthesizedExpr;
			#endregion

			/// <summary>
			/// Create a new builder of <see cref="OraJobClause"/>,
			/// optionally initialized with the data of an existing instance. 
			/// </summary>
			/// <param name="origin">
			/// If not <c>null</c>, the created builder will be initialized with the data 
			/// of this argument.
			/// </param>
			public Builder(OraJobClause origin = null)
				: base(origin)
			{
				// Seeds the stored value from the origin; a nested builder, if one is set later,
				// takes precedence in BuildImpl.
				if (origin != null)
				{
					this.parenthesizedExpr.Value = origin.ParenthesizedExpr;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.JobClause;
				}
			}

			#region AST properties
			/// <summary>
			/// Property <c>ParenthesizedExpr</c> type <see cref="global::Miberia.AnsiSql.AST.SqlParenthesizedExpr"/>
			/// </summary>
			public global::Miberia.AnsiSql.AST.SqlParenthesizedExpr ParenthesizedExpr
			{
				get { return parenthesizedExpr.Value; }
				set 
				{
					// Null is refused when it is set, in line with the node's rule that the
					// expression is required.
					this.parenthesizedExpr.SetValue(value ?? throw new ArgumentNullException("value", "ParenthesizedExpr value can't be null."), this);
				}
			}

			public TBuilder GetParenthesizedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.AnsiSql.AST.SqlParenthesizedExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.parenthesizedExpr);
			}

			public global::Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetParenthesizedExprBuilder()
			{
				// Default overload that uses SqlParenthesizedExpr's own factory and builder type.
				return GetParenthesizedExprBuilder<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder>(global::Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
			}

			public void SetParenthesizedExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlParenthesizedExpr
			{
				this.parenthesizedExpr.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetParenthesizedExprSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's member slot
				// in place.
				return BaseBuilder.CreateMemberProxy(this, (OraJobClause.Builder builder) => ref builder.parenthesizedExpr);
			}
			#endregion
			#region IBuilder Overrides

			/// <summary>
			/// In both paths a nested expression builder, when set, is built and wins over the
			/// stored Value. With an origin, Copy keeps the origin's Job and passes the
			/// copy-tracker token, but no comments are passed. Without an origin, a node is created
			/// from scratch and the builder's Comments are attached.
			/// </summary>
			protected override OraJobClause BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.parenthesizedExpr.Builder?.Build() ?? this.parenthesizedExpr.Value,
						base.CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance.JobClause(
						this.parenthesizedExpr.Builder?.Build() ?? this.parenthesizedExpr.Value,
						this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A missing expression surfaces as ArgumentNullException and is converted by
					// GetMissingMemberException into the builder's missing-member error.
					throw this.GetMissingMemberException(ex);
				}
			}
			#endregion
		}

		#endregion
	}
}
