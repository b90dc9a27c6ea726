/*
 * Models one parsed statement as a tree node with four children: a set-session prefix, an account,
 * a "for" keyword and a session-or-request keyword. The internal constructors check that no child
 * is null and then hand off to protected constructors that store the children; the other
 * constructors pass a location, text or node to the base and leave the children null. Generic tree
 * walks reach the children through GetSlot and SlotCount in a fixed order, and the nested
 * Serializer writes and reads them in that same order. Copy and Replace rebuild the node through
 * TdEmit, and the nested Builder holds the three editable children until BuildImpl produces a
 * node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class  TdSetSessionAccount : SqlStat, IT12DataAst
	{
		public readonly SqlSetSessionAbstract SetSession;
		public readonly  TdAccount Account;
		public readonly  SqlKeyword For;
		public readonly  TdSessionOrRequestKeyword SessionOrRequest;
	
	    public const string NodeName = "SetSessionAccount";
		private static readonly Nil InitToken;
	     /// <summary>
	     /// Reading TdLanguageServices.InitToken here means that value is touched when this type is
	     /// first initialized, and every constructor reads InitToken so this static constructor has
	     /// run before any instance exists.
	     /// </summary>
	     static TdSetSessionAccount() { InitToken = TdLanguageServices.InitToken; }
	
		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes
		/// setSession through; it is placed inside the this(...) call so the check runs before the
		/// storing constructor. The trailing 0 selects the overload with the filler parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionAccount( SqlSetSessionAbstract setSession,  TdAccount account,  SqlKeyword @for,  TdSessionOrRequestKeyword sessionOrRequest)
		:this(
				MemberValidation(setSession, account, @for, sessionOrRequest)
					? setSession : null, account, @for, sessionOrRequest, 0)
		{}
	
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlSetSessionAbstract setSession,  TdAccount account,  SqlKeyword @for,  TdSessionOrRequestKeyword sessionOrRequest)
		{
			// Only the first null child in this order is reported: if Account and For are both
			// null, the exception names "Account".
			var memberName = setSession == null ? "SetSession" 
			   : account == null ? "Account" 
			   : @for == null ? "For"
			   : sessionOrRequest == null ? "SessionOrRequest" 
			   : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "TdSetSessionAccount must not contain null members.");
			return(true);
		}
		/// <summary>
		/// Stores the children without any null check. Serializer.CreateObject reaches it directly,
		/// so children read from a stream skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionAccount( SqlSetSessionAbstract setSession,  TdAccount account,  SqlKeyword @for,  TdSessionOrRequestKeyword sessionOrRequest, int __filler) 
		:base(0)
		{
			_ = InitToken;
			
			SetSession = setSession;
			Account = account;
			For = @for;
			SessionOrRequest = sessionOrRequest;
		}
		/// <summary>
		/// Same validate-then-delegate pattern as the constructor above, but it also passes the
		/// source location on to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionAccount( SqlSetSessionAbstract setSession,  TdAccount account,  SqlKeyword @for,  TdSessionOrRequestKeyword sessionOrRequest,
		    ref LocationInfo locationInfo)
			:this(ref locationInfo,  
				MemberValidation(setSession, account, @for, sessionOrRequest) 
					? setSession : null, account, @for, sessionOrRequest)
		{}
	
		[ExcludeFromCodeCoverage]
		protected TdSetSessionAccount(ref LocationInfo locationInfo,  SqlSetSessionAbstract setSession,  TdAccount account,  SqlKeyword @for,  TdSessionOrRequestKeyword sessionOrRequest)
			:base(ref locationInfo, false)
		{
			_ = InitToken;
			
			SetSession = setSession;
			Account = account;
			For = @for;
			SessionOrRequest = sessionOrRequest;
		}
		/// <summary>
		/// The error, text and node constructors below never assign the four readonly fields, so
		/// those children stay null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionAccount(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected internal TdSetSessionAccount(Sequence<PlainAtom> text) : base(text) {_ = InitToken;}
		[ExcludeFromCodeCoverage]
		protected internal TdSetSessionAccount(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
		[ExcludeFromCodeCoverage]
		protected TdSetSessionAccount(PlainAtom node) : base(node) { _ = InitToken; }
	
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.SetSessionAccount;
	
	    [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    switch (index)
			{
				case 0: return slot.Fill(SetSession);
				case 1: return slot.Fill(Account);
				case 2: return slot.Fill(For);
				case 3: return slot.Fill(SessionOrRequest);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
	
	    [ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdSetSessionAccount,TdSetSessionAccount.Builder>
		{
			protected override TdSetSessionAccount CreateErrorNode(ref LocationInfo location)
			{
				return new TdSetSessionAccount(ref location);
			}
			protected override TdSetSessionAccount CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSetSessionAccount(text);
			}
			public override TdSetSessionAccount.Builder CreateBuilder(TdSetSessionAccount  node)
			{
				return new TdSetSessionAccount.Builder(node);
			}
		}
	
		[ExcludeFromCodeCoverage]
		public static Factory<TdSetSessionAccount, TdSetSessionAccount.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key, so this number is what ties stored data back to this
		/// node type.
		/// </summary>
		private const long uniqueKey = 639276723623878947L;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new  class Serializer : CompoundSerializer<TdSetSessionAccount>
		{
		    public override long Key => TdSetSessionAccount.uniqueKey;
			/// <summary>
			/// CreateObject reads the children back in this exact order, so the two methods must be
			/// changed together.
			/// </summary>
			protected override void WriteChildren(TdSetSessionAccount node , SerializerContext ctx)
			{
			    ctx.Write(node.SetSession);
			    ctx.Write(node.Account);
			    ctx.Write(node.For);
			    ctx.Write(node.SessionOrRequest);
			}
			protected override TdSetSessionAccount CreateObject(SerializerContext ctx)
			{
				// Passing 0 calls the unvalidated protected constructor, so null children read
				// from the stream are not rejected here.
				return new TdSetSessionAccount((SqlSetSessionAbstract)ctx.Read(), 
				 (TdAccount)ctx.Read(), 
				 (SqlKeyword)ctx.Read(), 
				 (TdSessionOrRequestKeyword)ctx.Read(),
				 0);
			}
		}
	
		[ExcludeFromCodeCoverage]
		public new  TdSetSessionAccount Copy( SqlSetSessionAbstract setSession = null,  TdAccount account = null,   TdSessionOrRequestKeyword sessionOrRequest = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var result = TdEmit.Instance.CreateSetSessionAccount(
		        setSession ?? 		            this.SetSession,
		        account ?? 		            this.Account,		        this.For, 		        sessionOrRequest ?? 		            this.SessionOrRequest);


            this.TrackCopy(result, trackerTokenSource);

            return result;
		}
	
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Every child, For included, goes through the replacer context, and a new node is
			// emitted from the results.
			return TdEmit.Instance.CreateSetSessionAccount(
				ctx.Apply(this.SetSession),
				ctx.Apply(this.Account), 				ctx.Apply(this.For), 				ctx.Apply(this.SessionOrRequest));
		}
	
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;
	
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdSetSessionAccount>
		{
	
		    /// <summary>
		    /// Only three children can be edited; For has no field here and no property, so a built
		    /// node gets For from its origin or from TdEmit.
		    /// </summary>
		    private Member<SqlSetSessionAbstract> setSession;
		    		    private Member<TdAccount> account;
		    		    private Member<TdSessionOrRequestKeyword> sessionOrRequest;
	
			/// <summary>
			/// With an origin, the builder starts from that node's children, so BuildImpl can later
			/// copy it and swap in only the children that changed.
			/// </summary>
			public Builder(TdSetSessionAccount origin = null) : base(origin)
			{
				if(origin != null)
				{
				    setSession.Value = origin.SetSession;
				    account.Value = origin.Account;
				    sessionOrRequest.Value = origin.SessionOrRequest;
				}
			}
			public override int TypeId => TdConstants.SetSessionAccount;
			
		    public     SqlSetSessionAbstract SetSession
		    {
		        get => setSession.Value;
		        // Null is rejected at assignment, so a child can be replaced but not removed
		        // through these properties.
		        set => setSession.SetValue(
		            value ?? throw new ArgumentNullException(nameof(value),"SetSession value can't be null."),
		            this);
		    }
		    
		    /// <summary>
		    /// Returns a nested builder for the SetSession child, made by the given factory and
		    /// bound to the setSession member.
		    /// </summary>
		    public   TBuilder GetSetSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		            where TNode : SqlSetSessionAbstract
		            where TBuilder : BaseBuilder, IAstBuilder<TNode>
		        => GetBuilder(factory, ref setSession);
		        
		    /// <summary>
		    /// Puts a nested builder in place of a direct value for this child.
		    /// </summary>
		    public    void SetSetSessionBuilder<TNode>(IAstBuilder<TNode> builder)
		            where TNode : SqlSetSessionAbstract
			    => this.setSession.SetBuilder(builder, this);
			    
			/// <summary>
			/// The proxy reaches the setSession field by reference, so edits made through it change
			/// this builder's member.
			/// </summary>
			public MemberProxy<SqlSetSessionAbstract> GetSetSessionSlot()
	        => CreateMemberProxy<Builder, SqlSetSessionAbstract>(this, (Builder builder) => ref builder.setSession);
		    		    public     TdAccount Account
		    {
		        get => account.Value;
		        set => account.SetValue(
		            value ?? throw new ArgumentNullException(nameof(value),"Account value can't be null."),
		            this);
		    }
		    
		    public   TBuilder GetAccountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		            where TNode : TdAccount
		            where TBuilder : BaseBuilder, IAstBuilder<TNode>
		        => GetBuilder(factory, ref account);
		        
		    public    void SetAccountBuilder<TNode>(IAstBuilder<TNode> builder)
		            where TNode : TdAccount
			    => this.account.SetBuilder(builder, this);
			    
			public MemberProxy<TdAccount> GetAccountSlot()
	        => CreateMemberProxy<Builder, TdAccount>(this, (Builder builder) => ref builder.account);
		    		    public     TdSessionOrRequestKeyword SessionOrRequest
		    {
		        get => sessionOrRequest.Value;
		        set => sessionOrRequest.SetValue(
		            value ?? throw new ArgumentNullException(nameof(value),"SessionOrRequest value can't be null."),
		            this);
		    }
		    
		    public   TBuilder GetSessionOrRequestBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		            where TNode : TdSessionOrRequestKeyword
		            where TBuilder : BaseBuilder, IAstBuilder<TNode>
		        => GetBuilder(factory, ref sessionOrRequest);
		        
		    public    void SetSessionOrRequestBuilder<TNode>(IAstBuilder<TNode> builder)
		            where TNode : TdSessionOrRequestKeyword
			    => this.sessionOrRequest.SetBuilder(builder, this);
			    
			public MemberProxy<TdSessionOrRequestKeyword> GetSessionOrRequestSlot()
	        => CreateMemberProxy<Builder, TdSessionOrRequestKeyword>(this, (Builder builder) => ref builder.sessionOrRequest);
		    	
			protected override TdSetSessionAccount BuildImpl()
			{
				// When there is an origin, the node is built by copying it. Children that are
				// still null fall back to the origin's values, and the copy is tracked with
				// CopyTrackerToken.
				if (Origin != null)
					return Origin.Copy(
						setSession.GetValue(), account.GetValue(), sessionOrRequest.GetValue(),
						trackerTokenSource: CopyTrackerToken
						);
				try
				{
					// Without an origin, every child has to come from this builder. An
					// ArgumentNullException from this call is turned into the exception that
					// GetMissingMemberException returns.
					return  TdEmit.Instance.SetSessionAccount(
					    setSession: setSession.GetValue(),
					    		        account: account.GetValue(),
					    		        sessionOrRequest: sessionOrRequest.GetValue(),
					    		        
					comments: Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
