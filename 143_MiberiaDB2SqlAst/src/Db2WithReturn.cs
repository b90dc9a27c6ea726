/*
 * Represents a DB2 WITH RETURN cursor clause as an immutable syntax-tree node: it adds an optional
 * TO keyword and an optional caller/client keyword to the inherited keyword and RETURN members.
 * The internal constructors check the two required keywords and then hand off to protected
 * constructors that store the options. The error and text constructors create nodes without
 * storing the options. Copy, Replace, the Serializer and the nested Builder each rebuild nodes
 * through Db2Emit or the constructors. GetSlot and SlotCount expose the four children by position
 * to generic tree code.
 */
namespace Miberia.DB2.Sql.Ast 
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Factory = Zenletia.Common.AST.Factory<Db2WithReturn, Db2WithReturn.Builder>;
	using Miberia.AnsiSql.AST;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Collections.Immutable;
	
	public class Db2WithReturn : Miberia.AnsiSql.AST.SqlWithReturn , IDb2Ast
	{
      /// <summary>
      /// Empty when the clause has no TO keyword; Copy can only set this to Keyword.To or clear it.
      /// </summary>
      public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> To;
      public readonly Option<Db2CallerClientKeyword> CallerClient;
      public const string NodeName = "WithReturn";
      /// <summary>
      /// Assigned from Db2LanguageServices.InitToken by the static constructor and read at the
      /// start of every constructor.
      /// </summary>
      private static readonly Zenletia.Common.Nil InitToken;

		/// <summary>
		/// Validation runs inside the chaining expression, so a null keyword or return throws
		/// before the base constructor runs; the trailing 0 selects the storing overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2WithReturn(Miberia.AnsiSql.AST.SqlKeyword keyword,Miberia.AnsiSql.AST.SqlKeyword @return,Option<Miberia.AnsiSql.AST.SqlKeyword> to,Option<Db2CallerClientKeyword> callerClient)
		: this((MemberValidation(keyword, @return) ? (keyword):(null)),  @return,  to,  callerClient, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword keyword,Miberia.AnsiSql.AST.SqlKeyword @return)
		{
			// Keyword is checked first, so when both are null the exception names Keyword.
			string argName =  (keyword == null) ? "Keyword" : (@return == null) ? "Return" : null;
			if (argName != null)
				throw new ArgumentNullException(argName, "Db2WithReturn must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only gives this overload a distinct signature; it does no validation,
		/// and the serializer calls it directly with values read back from the stream.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2WithReturn(Miberia.AnsiSql.AST.SqlKeyword keyword,Miberia.AnsiSql.AST.SqlKeyword @return,Option<Miberia.AnsiSql.AST.SqlKeyword> to,Option<Db2CallerClientKeyword> callerClient, int __filler)
		: base(keyword,  @return, 0)
		{
			_ = InitToken;
			To = to;
			CallerClient = callerClient;
		}

		/// <summary>
		/// Same validation as the first constructor, but the location is passed on to the base
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2WithReturn(Miberia.AnsiSql.AST.SqlKeyword keyword,Miberia.AnsiSql.AST.SqlKeyword @return,Option<Miberia.AnsiSql.AST.SqlKeyword> to,Option<Db2CallerClientKeyword> callerClient, ref LocationInfo locationInfo)
		: this(ref locationInfo, (MemberValidation(keyword, @return) ? (keyword):(null)),  @return,  to,  callerClient)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2WithReturn(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword keyword,Miberia.AnsiSql.AST.SqlKeyword @return,Option<Miberia.AnsiSql.AST.SqlKeyword> to,Option<Db2CallerClientKeyword> callerClient)
		: base(ref locationInfo,  keyword,  @return)
		{
			_ = InitToken;
			To = to;
			CallerClient = callerClient;
		}

		/// <summary>
		/// The error and text constructors below do not assign To or CallerClient.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2WithReturn(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2WithReturn(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by the factory for error nodes; it passes isError as true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2WithReturn(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2WithReturn(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		///<inheritdoc />
		protected override int AstType
		{
			get
			{
				return Db2Constants.WithReturn;
			}
		}

		/// <summary>
		/// Slots follow the constructor, Replace and serializer order: 0 Keyword, 1 Return, 2 To, 3
		/// CallerClient; the optional members fill the slot through their Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Keyword);
				case 1:
					return slot.Fill(Return);
				case 2:
					return To.Fill(ref slot);
				case 3:
					return CallerClient.Fill(ref slot);
				default:
					// Any index outside 0 to 3 is rejected, so SlotCount below must stay at 4 to
					// match.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		///<inheritdoc />
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}
		/// <summary>
		/// Supplies error nodes and builders to the generic factory and is reached through the
		/// Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory 
		{
			///<inheritdoc />
			protected override Db2WithReturn CreateErrorNode(ref LocationInfo location) 
			{
				return new Db2WithReturn(ref location);
			}

			///<inheritdoc />
			protected override Db2WithReturn CreateErrorNode(Sequence<PlainAtom> text) 
			{
				return new Db2WithReturn(text);
			}
			
			///<inheritdoc />
			public override Db2WithReturn.Builder CreateBuilder(Db2WithReturn node) {
				return new Db2WithReturn.Builder(node);
			}
		}

		private static Db2WithReturn.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

      [ExcludeFromCodeCoverage]
      ///<inheritdoc />
      protected override SqlCursorReturnability CopyCursorReturnability(ICopyTrackerTokenSource trackerTokenSource)
      {
         // default for both bool? and Option? is null, so this copy keeps To and CallerClient
         // unchanged and only passes the tracker source along.
         var __trackerTokenSource = trackerTokenSource;
         return Copy(
            to: default,
            callerClient: default,
            trackerTokenSource: __trackerTokenSource);
      }

      [ExcludeFromCodeCoverage]
      public Db2WithReturn Copy(
         bool? to = null,
         Option<Db2CallerClientKeyword>? callerClient = null,
         ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // to chooses the TO keyword: false empties it, true sets Keyword.To, and null keeps the
         // current To. For example, Copy(to: false) on a node with TO yields a node without it,
         // while Copy() keeps it; a null callerClient keeps the current CallerClient.
         var __node =
            Db2Emit.Instance.CreateWithReturn(
               Keyword,
               Return,
               to == false ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)Option.Empty : to == true ? (Miberia.AnsiSql.AST.SqlKeyword)(Miberia.AnsiSql.AST.Keyword.To) : To,
               callerClient ?? CallerClient);
         TrackCopy(__node, trackerTokenSource);
         return __node;
      }

      [ExcludeFromCodeCoverage]
      ///<inheritdoc />
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Each child passes through the replacer context and a fresh node is emitted, so this
         // node's readonly members are left as they are.
         return Db2Emit.Instance.CreateWithReturn(
             ctx.Apply(Keyword),
             ctx.Apply(Return),
             ctx.Apply(To),
             ctx.Apply(CallerClient)); 
      }

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2WithReturn>
		{
			///<inheritdoc />
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				get { return uniqueKey; }
			}

			///<inheritdoc />
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Db2WithReturn node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Written in the order CreateObject reads them back.
				ctx.Write(node.Keyword);
				ctx.Write(node.Return);
				node.To.Serialize(ctx);
				node.CallerClient.Serialize(ctx);
			}

			protected override Db2WithReturn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads the values in write order and uses the storing constructor, so the null
				// check on the keywords is skipped here.
				return new Db2WithReturn((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),(Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),Option<Db2CallerClientKeyword>.Read(ctx), 0);
			}
		}
		
		/// <summary>
		/// Value returned as Serializer.Key to identify this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276723740514917L;

			public override Zenletia.Common.AST.LanguageServices Services {
				[ExcludeFromCodeCoverage]
				get { return Db2LanguageServices.Instance; }
			}

		/// <summary>
		/// Runs before any instance is created, so InitToken is already set when the constructors
		/// read it.
		/// </summary>
		static Db2WithReturn()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

      #region "Builder"
      /// <summary>
      /// Mutable builder: when made from an existing node it rebuilds through that node's Copy, and
      /// otherwise through Db2Emit.WithReturn.
      /// </summary>
      [ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2WithReturn>
	   {
		  /// <summary>
		  /// Null means keep the origin's TO when copying; true asks for the TO keyword and false
		  /// for none.
		  /// </summary>
		  private bool? to;
		  private Db2CallerClientKeyword callerClient;
		  public Builder(Db2WithReturn origin = null)
		  : base(origin)
		  {
			 if (origin != null)
			 {
				if (origin.To.HasValue) {
					// Only an existing TO is recorded, as true. An origin without TO leaves the
					// field null, which Copy also treats as keep.
					to = origin.To.HasValue;
				}
				if (origin.CallerClient.HasValue) {
					callerClient = origin.CallerClient.Value;
				}
			 }
		  }

			///<inheritdoc />
			public override int TypeId
			{
				[ExcludeFromCodeCoverage]
				get { return Db2Constants.WithReturn; }
			}

			public bool? To
			{
				[ExcludeFromCodeCoverage]
				get { return to; }
				[ExcludeFromCodeCoverage]
				set 
				{
					to = value;
					SetModified();
				}
			}

			public Db2CallerClientKeyword CallerClient
			{
				[ExcludeFromCodeCoverage]
				get { return callerClient; }
				[ExcludeFromCodeCoverage]
				set 
				{
					callerClient = value;
					SetModified();
				}
			}

			[ExcludeFromCodeCoverage]
			protected override Db2WithReturn BuildImpl()
			{
				if (Origin != null) {
					// With an origin, the keyword and return come unchanged from the origin and
					// only to and callerClient are applied.
					return Origin.Copy(to, callerClient, CopyTrackerToken);
				}
				try {
					return Db2Emit.Instance.WithReturn(to, callerClient, this.Comments);
				}
				catch (ArgumentNullException ex) {
					// An ArgumentNullException from the emit call is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
      }
      #endregion
   }
}
