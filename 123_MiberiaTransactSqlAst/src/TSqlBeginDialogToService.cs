/*
 * Models the BeginDialogToService node as an immutable syntax node. It holds a TO keyword, a
 * SERVICE keyword and a required first expression, followed by an optional comma and an optional
 * second expression. The internal constructors check the required members for null and then hand
 * off to protected constructors that only set fields; the serializer and the error paths call
 * those protected constructors directly. Tree walkers read children through GetSlot in a fixed
 * order, and Copy and Replace build new nodes via TSqlEmit instead of changing this one. The
 * nested Builder holds only the expressions and a comma flag, and BuildImpl either copies its
 * origin or emits a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	///
	/// Compound that represents <B>BeginDialogToService</B>.
	///
	/// </summary>
	public class TSqlBeginDialogToService : TSqlCompound
	{
		public readonly SqlKeyword To;

		public readonly TSqlKeyword Service;

		/// <summary>
		/// Required: MemberValidation rejects a null value when a node is built through an internal
		/// constructor.
		/// </summary>
		public readonly SqlExpr FirstLiteral;

		/// <summary>
		/// Empty when there is no comma; Copy and the Builder treat it as a flag and supply the
		/// standard comma punctuator when it is turned on.
		/// </summary>
		public readonly Option<SqlPunctuator> Comma;

		/// <summary>
		/// Optional, unlike FirstLiteral; the Builder's setter accepts null for it.
		/// </summary>
		public readonly Option<SqlExpr> SecondLiteral;

		public const string NodeName = "BeginDialogToService";

		#region constructors

			/// <summary>
			/// MemberValidation runs inside the chained-call argument and returns true, so `to`
			/// passes through unchanged, but a null required member throws before any field is
			/// assigned.
			/// </summary>
			[ExcludeFromCodeCoverage]
		internal TSqlBeginDialogToService(SqlKeyword to, TSqlKeyword service, SqlExpr firstLiteral, Option<SqlPunctuator> comma, Option<SqlExpr> secondLiteral)
			: this(MemberValidation(to, service, firstLiteral) ? to : null, service, firstLiteral, comma, secondLiteral,0)
		{
		}
		/// <summary>
		/// Checks the required members in declaration order and names only the first null one, so a
		/// null Service together with a null FirstLiteral reports Service; the Option members are
		/// not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation( SqlKeyword to,  TSqlKeyword service,  SqlExpr firstLiteral) 
		{
			var paramName = to == null ? nameof(To) :
				service == null ? nameof(Service) :
				firstLiteral == null ? nameof(FirstLiteral) :
				null;
			if (paramName != null)
				throw new System.ArgumentNullException(paramName, "TSqlBeginDialogToService must not contain null members."); 
			return true;
		}
		/// <summary>
		/// The unused __filler argument only gives this overload a different signature from the
		/// internal five-argument one; it skips validation and is what the serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlBeginDialogToService(SqlKeyword to, TSqlKeyword service, SqlExpr firstLiteral, Option<SqlPunctuator> comma, Option<SqlExpr> secondLiteral, int __filler)
			: base(0)
		{
			this.To = to;
			this.Service = service;
			this.FirstLiteral = firstLiteral;
			this.Comma = comma;
			this.SecondLiteral = secondLiteral;
		}

		/// <summary>
		/// Same validation as the constructor above, but also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlBeginDialogToService(SqlKeyword to, TSqlKeyword service, SqlExpr firstLiteral, Option<SqlPunctuator> comma, Option<SqlExpr> secondLiteral, 
            ref LocationInfo locationInfo) 
            : this(ref locationInfo, 
                  MemberValidation(to, service, firstLiteral) ? to : null, service, firstLiteral, comma, secondLiteral)
		{ }

		/// <summary>
		/// Passes isError false, which marks a well-formed located node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlBeginDialogToService(ref LocationInfo locationInfo, SqlKeyword to, TSqlKeyword service, SqlExpr firstLiteral, Option<SqlPunctuator> comma, Option<SqlExpr> secondLiteral) : base(ref locationInfo, false)
		{
			this.To = to;
			this.Service = service;
			this.FirstLiteral = firstLiteral;
			this.Comma = comma;
			this.SecondLiteral = secondLiteral;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlBeginDialogToService(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it, and none of the member fields are
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TSqlBeginDialogToService(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Location-only error node with isError true and no members assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TSqlBeginDialogToService(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
		{ }
        [ExcludeFromCodeCoverage]
		protected TSqlBeginDialogToService(PlainAtom node) : base(node) { }
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.BeginDialogToService; }
		}

		#region slots

		/// <summary>
		/// Exposes children by position: 0 To, 1 Service, 2 FirstLiteral, 3 Comma, 4 SecondLiteral,
		/// and must agree with SlotCount. Option members fill the slot through their own Fill. An
		/// index outside 0..4 throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, 
			ref Slot slot) 
		{ 
			switch(index)
			{
				case 0:
					return slot.Fill(To);
				case 1:
					return slot.Fill(Service);
				case 2:
					return slot.Fill(FirstLiteral);
				case 3:
					return Comma.Fill(ref slot);
				case 4:
					return SecondLiteral.Fill(ref slot);
				default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}

		#endregion

		#region factory

		/// <summary>
		/// Created on first access to Factory.
		/// </summary>
		static Factory<TSqlBeginDialogToService, Builder> factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlBeginDialogToService, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlBeginDialogToService, Builder>
		{
			protected override TSqlBeginDialogToService CreateErrorNode(ref LocationInfo location)
			{ return new TSqlBeginDialogToService(ref location); }

			protected override TSqlBeginDialogToService CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TSqlBeginDialogToService(text); }

			public override Builder CreateBuilder(TSqlBeginDialogToService node)
			{ return new Builder(node); }
		}

		/// <summary>
		///  Convenient factory method for the BeginDialogToService compound.
		///  </summary>
		[ExcludeFromCodeCoverage]
		public TSqlBeginDialogToService Copy(SqlExpr firstLiteral = null, bool? comma = null, Option<SqlExpr>? secondLiteral = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// To and Service are always carried over, and each argument left null keeps the
			// current value. A comma of true inserts the comma punctuator, false removes it, and a
			// supplied secondLiteral Option replaces the current one even when it is empty. For
			// example, Copy(comma: false) gives a node with no comma but the same second
			// expression.
			var node = TSqlEmit.Instance.CreateBeginDialogToService(
				this.To,
				this.Service,
				firstLiteral ?? this.FirstLiteral,
				comma.HasValue ? comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty : this.Comma,
				secondLiteral.HasValue ? secondLiteral.Value : this.SecondLiteral); 
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Passes every child, Option members included, through the replacer context and emits a
		/// new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateBeginDialogToService(
				ctx.Apply<SqlKeyword>(To),
				ctx.Apply<TSqlKeyword>(Service),
				ctx.Apply<SqlExpr>(FirstLiteral),
				ctx.Apply<SqlPunctuator>(Comma),
				ctx.Apply<SqlExpr>(SecondLiteral));
		}

		#endregion
        #region Serialization

        /// <summary>
        /// Exported under the ISerializerDelegate contract; Key returns this type's fixed
        /// uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlBeginDialogToService>
		{

			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Children are written in slot order, and CreateObject must read them back in exactly
			/// this order with the same Option encoding, or every later member is misread.
			/// </summary>
			protected override void WriteChildren(TSqlBeginDialogToService node, SerializerContext ctx)
			{
				ctx.Write(node.To);
				ctx.Write(node.Service);
				ctx.Write(node.FirstLiteral);
				node.Comma.Serialize(ctx);
				node.SecondLiteral.Serialize(ctx);
			}

			/// <summary>
			/// Uses the non-validating constructor, so a stream that holds null required members
			/// still yields a node without throwing.
			/// </summary>
			protected override TSqlBeginDialogToService CreateObject(SerializerContext ctx)
			{
				return new TSqlBeginDialogToService((SqlKeyword) ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlExpr) ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<SqlExpr>.Read(ctx), 0); 
			}
		}

		const long uniqueKey = 639276723842443891;

        #endregion

        #region build

        /// <summary>
        /// 
        /// Builder for <see cref="TSqlBeginDialogToService"/> instances.
        /// 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlBeginDialogToService>
		{
            private BaseBuilder.
				Member<SqlExpr> firstLiteral;
			
			/// <summary>
			/// Three states: null leaves the comma choice to Copy (which keeps the origin's comma),
			/// true adds a comma, false removes it.
			/// </summary>
			private bool? comma;
			
			private BaseBuilder.
				Member<SqlExpr> secondLiteral;
			
            /// <summary>
            /// Seeds the builder from an existing node: FirstLiteral is always copied, the comma
            /// flag is set to true only when a comma is present and stays null otherwise, and
            /// SecondLiteral is copied only when present. To and Service are not held here; the
            /// origin supplies them on rebuild.
            /// </summary>
            public Builder(TSqlBeginDialogToService origin = null) : base(origin)
            {
				if (origin != null) 
				{ 
					firstLiteral.Value = origin.FirstLiteral;
					if (origin.Comma.HasValue)
						comma = true;
					
					if (origin.SecondLiteral.HasValue)
					{
						secondLiteral.Value = origin.SecondLiteral.Value;
					}
				}
            }

			public override int TypeId
			{
				get { return TSqlConstants.BeginDialogToService; }
			}

			
			public SqlExpr FirstLiteral
			{
				get { return firstLiteral.Value; }
				set 
				{
					// Null is rejected because the node requires a first expression.
					this.firstLiteral.SetValue(
						value ?? throw new System.ArgumentNullException(
							nameof(value), "FirstLiteral value can't be null."), 
						this);
				}
			}

			public TBuilder GetFirstLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{ 
				// Passes the field by reference, so the child builder is stored in this builder's
				// own member.
				return this.GetBuilder(factory, ref this.firstLiteral);
			}

			public void SetFirstLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.firstLiteral.SetBuilder(builder, this);
			}

            public MemberProxy<SqlExpr> GetFirstLiteralSlot()
            {
                // The ref-returning lambda gives the proxy the field itself, so the proxy reads
                // and writes this builder's member rather than a copy of it.
                return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.firstLiteral); 
            }

			public bool? Comma
			{
				get { return comma; }
				set 
				{
					// The comma is a plain flag and not a Member, so the modified state has to be
					// raised here by hand.
					this.comma = value;
					SetModified();
				}
			}
			
			public SqlExpr SecondLiteral
			{
				get { return secondLiteral.Value; }
				set 
				{
					this.secondLiteral.SetValue(value, this);
				}
			}

			public TBuilder GetSecondLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{ 
				return this.GetBuilder(factory, ref this.secondLiteral);
			}

			public void SetSecondLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.secondLiteral.SetBuilder(builder, this);
			}

            public MemberProxy<SqlExpr> GetSecondLiteralSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.secondLiteral); 
            }

			/// <summary>
			/// With an origin, rebuilds through Copy so that To and Service are reused. A child
			/// builder's output is preferred over the stored SecondLiteral value, and because the
			/// argument is always a non-null Option, Copy never falls back to the origin's own
			/// SecondLiteral. Without an origin, it emits a fresh node that carries the builder's
			/// comments.
			/// </summary>
			protected override TSqlBeginDialogToService BuildImpl()
			{
				if (Origin != null) 
					return Origin.Copy(
						firstLiteral.GetValue(), 
						comma, 
						Option.New(((IBuilder<SqlExpr>)secondLiteral.Builder)?.Build() ?? secondLiteral.Value), 
						CopyTrackerToken);
				
				try
				{
					return TSqlEmit.Instance.BeginDialogToService(
						firstLiteral.GetValue(), 
						comma, 
						((IBuilder<SqlExpr>)secondLiteral.Builder)?.Build() ?? secondLiteral.Value, 
						Comments);
				}
				catch (ArgumentNullException ane) 
				{ 
					// Rethrows an ArgumentNullException from emitting as the exception built by
					// GetMissingMemberException.
					throw this.GetMissingMemberException(ane); 
				}
			}
        }

        #endregion
    }
}
