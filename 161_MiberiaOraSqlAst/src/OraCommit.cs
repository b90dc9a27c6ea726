/*
 * Defines an immutable syntax-tree node that extends the base SqlCommit with one extra optional
 * child, Body, and exposes its four children through numbered slots for generic traversal. Nodes
 * come from constructors that validate the commit keyword, from the nested Builder, or from Copy
 * and Replace, which both create the new node through OraEmit.Instance. A nested Serializer writes
 * the children in a fixed order and reads them back in that order, and a private NodeFactory
 * supplies error nodes and builders. Every instance constructor reads InitToken, so the static
 * constructor, which touches OraLanguageServices.InitToken, has run before any node exists.
 */
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast{
#pragma warning disable 661, 660, 1591
public class OraCommit : Miberia.AnsiSql.AST.SqlCommit
{

		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory and reused after that.
		/// </summary>
		private static OraCommit.NodeFactory factory;
		/// <summary>
		/// The one child this node adds to the base commit; it is served as slot 3, serialized
		/// last, and carried over by Copy unless a replacement is passed.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<OraCommitBody> Body;
		public const string NodeName = "Commit";
		/// <summary>
		/// Assigned once by the static constructor; instance constructors only read it, which makes
		/// sure that static initialization has completed first.
		/// </summary>
		private static readonly Nil InitToken;
		/// <summary>
		/// Value reported by Serializer.Key for this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723779980010L;


		/// <summary>
		/// Throws ArgumentNullException naming Commit when the keyword is null and otherwise
		/// returns true, so constructors can call it inside their initializer's conditional; the
		/// default branch of that conditional is never reached.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword commit)
		{
			var argument = commit == null ? "Commit" : null	;
			if(argument != null)
				throw new System.ArgumentNullException(argument, "OraCommit must not contain null members.");
			return true;
		}

		/// <summary>
		/// Validating entry point: the commit keyword is checked before chaining to the protected
		/// constructor, whose trailing 0 only selects that overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommit(Miberia.AnsiSql.AST.SqlKeyword commit, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWorkTransactionKeyword> workTransaction, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAndNoChain> andChain, Zenletia.Common.AST.Option<OraCommitBody> body)
			: this(MemberValidation(commit) ? commit : default(Miberia.AnsiSql.AST.SqlKeyword), workTransaction, andChain, body, 0)
		{
		}

	///<param name="commit" type="Miberia.AnsiSql.AST.SqlKeyword"></param>
	///<param name="workTransaction" type="Zenletia.Common.AST.Option&lt;Miberia.AnsiSql.AST.SqlWorkTransactionKeyword&gt;"></param>
	///<param name="andChain" type="Zenletia.Common.AST.Option&lt;Miberia.AnsiSql.AST.SqlAndNoChain&gt;"></param>
	///<param name="body" type="Zenletia.Common.AST.Option&lt;OraCommitBody&gt;"></param>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommit(Miberia.AnsiSql.AST.SqlKeyword commit, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWorkTransactionKeyword> workTransaction, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAndNoChain> andChain, Zenletia.Common.AST.Option<OraCommitBody> body, int __filler)
			: base(commit, workTransaction, andChain, 0)
		{
		_ = InitToken;
			Body = body;
		}




		/// <summary>
		/// Same validation as the other internal constructor, but the source location is passed by
		/// ref through to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommit(Miberia.AnsiSql.AST.SqlKeyword commit, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWorkTransactionKeyword> workTransaction, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAndNoChain> andChain, Zenletia.Common.AST.Option<OraCommitBody> body, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(commit) ? commit : default(Miberia.AnsiSql.AST.SqlKeyword), workTransaction, andChain, body)
		{
		}

	///<param name="locationInfo" type="Zenletia.Common.AST.LocationInfo"></param>
	///<param name="commit" type="Miberia.AnsiSql.AST.SqlKeyword"></param>
	///<param name="workTransaction" type="Zenletia.Common.AST.Option&lt;Miberia.AnsiSql.AST.SqlWorkTransactionKeyword&gt;"></param>
	///<param name="andChain" type="Zenletia.Common.AST.Option&lt;Miberia.AnsiSql.AST.SqlAndNoChain&gt;"></param>
	///<param name="body" type="Zenletia.Common.AST.Option&lt;OraCommitBody&gt;"></param>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommit(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword commit, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWorkTransactionKeyword> workTransaction, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAndNoChain> andChain, Zenletia.Common.AST.Option<OraCommitBody> body)
			: base(ref locationInfo, commit, workTransaction, andChain)
		{
		_ = InitToken;
			Body = body;
		}
	///<param name="locationInfo" type="Zenletia.Common.AST.LocationInfo"></param>
	///<param name="isError"  type="bool"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommit(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		// Error node that carries only a location and the isError flag; Body is never assigned and
		// keeps its default Option value.
		_ = InitToken;
		}

	///<param name="text"  type="Zenletia.Common.AST.Sequence&lt;Zenletia.Common.AST.PlainAtom&gt;"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommit(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		// Error node built from raw text atoms; no children are assigned here.
		_ = InitToken;
		}
	///<param name="locationInfo" type="Zenletia.Common.AST.LocationInfo"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommit(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		// Used by NodeFactory.CreateErrorNode; it passes true as isError to the base.
		_ = InitToken;
		}
	///<param name="node"  type="Zenletia.Common.AST.PlainAtom"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommit(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		_ = InitToken;
		}

		/// <summary>
		/// Type code from OraConstants.Commit; the Builder's TypeId reports the same constant.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.Commit; } }

	///<param name="index"  type="int"></param>
	///<param name="slot"  type="Zenletia.Common.AST.Slot"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Slots run 0 to 3 in the same order the serializer writes them: 0 is the commit
			// keyword, 1 WorkTransaction, 2 AndChain, 3 Body. Because SlotCount is 4, index 4 or
			// any other value outside 0 to 3 throws ArgumentException.
			switch (index) {
				case 0: return slot.Fill(Commit);
				case 1: { var array = WorkTransaction; return array.Fill(ref slot); }
				case 2: { var array = AndChain; return array.Fill(ref slot); }
				case 3: return Body.Fill(ref slot);

				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraCommit, OraCommit.Builder> Factory
		{
			// Creates the factory on first access; later reads return the same instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A nullable argument left as null keeps this node's current member, while a supplied
		/// Option, even one holding no value, replaces it. For example, passing only a body Option
		/// with no value yields a commit with the same keyword, WorkTransaction and AndChain but no
		/// Body. The commit keyword is always taken from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraCommit Copy(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWorkTransactionKeyword>? workTransaction = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAndNoChain>? andChain = null, Zenletia.Common.AST.Option<OraCommitBody>? body = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateCommit(Commit, workTransaction.HasValue ? workTransaction.Value : WorkTransaction, andChain.HasValue ? andChain.Value : AndChain, body.HasValue ? body.Value : Body);
			// Registers the new node as a copy of this one through the optional token source
			// before returning it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

	///<param name="ctx"  type="Zenletia.Common.Tools.ReplacerContext"></param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rebuilds the node with ctx.Apply run on each of the four members, in slot order.
			return OraEmit.Instance.CreateCommit(ctx.Apply(Commit), ctx.Apply(WorkTransaction), ctx.Apply(AndChain), ctx.Apply(Body));
		}


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services { get { return OraLanguageServices.Instance; } }
		/// <summary>
		/// Runs once before the type is first used, copying the language-services token into
		/// InitToken.
		/// </summary>
		static OraCommit()
		{
			InitToken = OraLanguageServices.InitToken; 
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraCommit, OraCommit.Builder>
		{

	///<param name="location"  type="Zenletia.Common.AST.LocationInfo"></param>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraCommit CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				// Builds an error node that carries only the location.
				return new OraCommit(ref location);
			}

	///<param name="text"  type="Zenletia.Common.AST.Sequence&lt;Zenletia.Common.AST.PlainAtom&gt;"></param>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override OraCommit CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraCommit(text);
			}

			///<param name="node"  type="OraCommit"></param>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override OraCommit.Builder CreateBuilder(OraCommit node) {
				return new OraCommit.Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so composition can discover this serializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraCommit>
		{

			public override long Key { get { return uniqueKey; } }

	///<param name="node"  type="OraCommit"></param>
	///<param name="ctx"  type="Zenletia.Common.Serialization.SerializerContext"></param>
			protected override void WriteChildren(OraCommit node, Zenletia.Common.Serialization.SerializerContext ctx) {
				// The write order is Commit, WorkTransaction, AndChain, Body, and it must match
				// the read order in CreateObject; reordering either side would misread stored
				// data.
				ctx.Write(node.Commit);
	node.WorkTransaction.Serialize(ctx);
	node.AndChain.Serialize(ctx);
	node.Body.Serialize(ctx);
			}

	///<param name="ctx"  type="Zenletia.Common.Serialization.SerializerContext"></param>
			protected override OraCommit CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				// Reads the children back in write order and uses the filler overload, which does
				// not call MemberValidation, so a null keyword read from the stream is not
				// rejected here.
				return new OraCommit((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlWorkTransactionKeyword>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAndNoChain>.Read(ctx), Zenletia.Common.AST.Option<OraCommitBody>.Read(ctx), 0);
			}
		}

	/// <summary>
	/// A builder of OraCommit instances
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCommit>
	{
				/// <summary>
				/// Held as a plain value, unlike andChain and body, so it has no nested builder and
				/// its setter calls SetModified directly.
				/// </summary>
				Miberia.AnsiSql.AST.SqlWorkTransactionKeyword workTransaction;
				/// <summary>
				/// Member wrappers hold either a value or a nested builder; BuildImpl prefers the
				/// builder's result when one is set.
				/// </summary>
				Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAndNoChain> andChain;
				Zenletia.Common.AST.BaseBuilder.Member<OraCommitBody> body;


		/// <summary>
		/// Seeds only the optional members present on origin and leaves absent ones unset. The
		/// commit keyword is not stored here; when building, it comes from Origin.
		/// </summary>
		public Builder(OraCommit origin = null) : base(origin)
		{
			if(origin != null) {
				if(origin.WorkTransaction.HasValue)
					workTransaction = origin.WorkTransaction.Value;
				if(origin.AndChain.HasValue)
					andChain.Value = origin.AndChain.Value;
				if(origin.Body.HasValue)
					body.Value = origin.Body.Value;
			}
		}

		public override int TypeId { get { return Ast.OraConstants.Commit; } }
		public Miberia.AnsiSql.AST.SqlWorkTransactionKeyword WorkTransaction {
			get {
				return workTransaction;
			}
			set {
				this.workTransaction = value;
				SetModified();
			}
		}

		public Miberia.AnsiSql.AST.SqlAndNoChain AndChain {
			get {
				return andChain.Value;
			}
			set {
				andChain.SetValue( value,this);
			}
		}

		/// <summary>
		/// Returns a nested AndChain builder made through factory and stores it in the andChain
		/// member by ref, so BuildImpl will build it.
		/// </summary>
		public TBuilder GetAndChainBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlAndNoChain where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder<Miberia.AnsiSql.AST.SqlAndNoChain, TNode, TBuilder>(factory, ref andChain);
		}
		public void SetAndChainBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlAndNoChain
		{
			andChain.SetBuilder(builder, this);
		}

		/// <summary>
		/// Wraps the andChain member in a proxy; the accessor that reaches the field by ref is
		/// created once and cached in MemberHandles.
		/// </summary>
		public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlAndNoChain> GetAndChainSlot()
		{
			return CreateMemberProxy<OraCommit.Builder, Miberia.AnsiSql.AST.SqlAndNoChain>(this, MemberHandles.GetAndChainField ?? (MemberHandles.GetAndChainField = new MemberAccessor<Miberia.AnsiSql.AST.SqlAndNoChain, OraCommit.Builder>(MemberHandles.Handle.GetAndChain)));
		}

        /// <summary>
        /// Holds accessors that return refs to the builder's own Member fields, so proxies change
        /// the builder's field rather than a copy of the struct.
        /// </summary>
        [System.Serializable]
		internal sealed class MemberHandles
		{
			public static readonly MemberHandles Handle = new MemberHandles();
    		              public static MemberAccessor<Miberia.AnsiSql.AST.SqlAndNoChain, OraCommit.Builder> GetAndChainField;
            		
				internal ref Member<Miberia.AnsiSql.AST.SqlAndNoChain> GetAndChain(OraCommit.Builder builder)
				{
					return ref builder.andChain;
				}
    		              public static MemberAccessor<OraCommitBody, OraCommit.Builder> GetBodyField;
            		
				internal ref Member<OraCommitBody> GetBody(OraCommit.Builder builder)
				{
					return ref builder.body;
				}
    		}
    
			public OraCommitBody Body {
			get {
				return body.Value;
			}
			set {
				body.SetValue( value,this);
			}
		}

		public TBuilder GetBodyBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraCommitBody where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return GetBuilder<OraCommitBody, TNode, TBuilder>(factory, ref body);
		}



		/// <summary>
		/// Shortcut that uses OraCommitBody.Factory to create the nested body builder.
		/// </summary>
		public OraCommitBody.Builder GetBodyBuilder()
		{
			return this.GetBodyBuilder<OraCommitBody, OraCommitBody.Builder>(OraCommitBody.Factory);
		}


		public void SetBodyBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraCommitBody
		{
			body.SetBuilder(builder, this);
		}

		public Zenletia.Common.AST.MemberProxy<OraCommitBody> GetBodySlot()
		{
			return CreateMemberProxy<OraCommit.Builder, OraCommitBody>(this, MemberHandles.GetBodyField ?? (MemberHandles.GetBodyField = new MemberAccessor<OraCommitBody, OraCommit.Builder>(MemberHandles.Handle.GetBody)));
		}

		/// <summary>
		/// With an Origin, builds by copying it, so the commit keyword and copy tracking carry
		/// over; without one, asks the emitter for a new commit that includes the builder's
		/// comments. In both paths a nested member builder, if set, is built and takes precedence
		/// over the stored value. An ArgumentNullException from the emitter is rethrown as the
		/// missing-member exception.
		/// </summary>
		protected override OraCommit BuildImpl()
		{
			if(Origin != null) {
				return Origin.Copy(workTransaction, (andChain.Builder?.Build() ?? andChain.Value), (body.Builder?.Build() ?? body.Value), CopyTrackerToken);
			} else {
				try {
                OraEmit emitter = OraEmit.Instance;
				    return emitter.Commit(workTransaction, (andChain.Builder?.Build() ?? andChain.Value), (body.Builder?.Build() ?? body.Value), Comments );
				} catch(System.ArgumentNullException x) {
					throw GetMissingMemberException(x);
				}
			}
		}
	}

}
#pragma warning restore 661, 660, 1591
}
