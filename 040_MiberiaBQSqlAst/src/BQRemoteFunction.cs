using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#pragma warning disable

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// An immutable <see cref="IAst"/> class representing an REMOTE WITH CONNECTION grammar element.
	/// </summary>
	[Miberia.Assessment.AssessmentMode.Attributes.Category("DDL Content", true, false)]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("REMOTE WITH CONNECTION", true, false)]
	public class BQRemoteFunction : SqlCompound, ISqlRoutineCharacteristic
	{
		/// <summary><see cref="IAst"/> node type name."/></summary>
		public const string NodeName = "RemoteFunction";
		/// <summary>
		/// Touching this field in every constructor makes sure the static initializer, which reads
		/// BQLanguageServices.InitToken, has run before any instance is built.
		/// </summary>
		private static readonly Nil InitToken = BQLanguageServices.InitToken;
	
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQRemoteFunction"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		internal BQRemoteFunction(BQKeyword remote, SqlKeyword with, SqlKeyword connection, SqlName path)
			: this((MemberValidation(remote, with, connection, path)) ? remote: null, with, connection, path, 0)
		{
		}	
		/// <summary>
		/// Throws on the first null member in the order Remote, With, Connection, Path. If both
		/// With and Path are null, the reported parameter is "With". It returns true only so it can
		/// run inside a constructor initializer, before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(BQKeyword remote, SqlKeyword with, SqlKeyword connection, SqlName path)
		{
			// The parameter name is taken from the first null member found.
			var error = remote == null? "Remote":
			with == null? "With":
			connection == null? "Connection":
			path == null? "Path":
			null;
			if(error != null)
				throw new ArgumentNullException(error, "BQRemoteFunction must not contain null members.");
			return true;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQRemoteFunction"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		protected BQRemoteFunction(BQKeyword remote, SqlKeyword with, SqlKeyword connection, SqlName path, int __filler)
			: base(0)
		{
			// This discard reads the static field only for its initialization side effect.
			_ = InitToken;
			this.Remote = remote;
			this.With = with;
			this.Connection = connection;
			this.Path = path;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQRemoteFunction"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		internal BQRemoteFunction(BQKeyword remote, SqlKeyword with, SqlKeyword connection, SqlName path, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(remote, with, connection, path)) ? remote: null, with, connection, path)
		{
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQRemoteFunction"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		protected BQRemoteFunction(ref LocationInfo locationInfo, BQKeyword remote, SqlKeyword with, SqlKeyword connection, SqlName path)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Remote = remote;
			this.With = with;
			this.Connection = connection;
			this.Path = path;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable <see cref="BQRemoteFunction"/> grammar element.</summary>
		/// <exception cref="ArgumentNullException">If any argument is <c>null</c>.</exception>
		[ExcludeFromCodeCoverage]
		protected BQRemoteFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable, erroneous <see cref="BQRemoteFunction"/> grammar element.</summary>
		[ExcludeFromCodeCoverage]
		protected internal BQRemoteFunction(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable, missing <see cref="BQRemoteFunction"/> grammar element.</summary>
		[ExcludeFromCodeCoverage]
		protected internal BQRemoteFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		/// <summary>Constructs an <see cref="IAst"/> that represents an immutable, dummy <see cref="BQRemoteFunction"/> grammar element.</summary>
		[ExcludeFromCodeCoverage]
		protected BQRemoteFunction(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
	
		/// <summary>Gets the node type identifier for this <see cref="IAst"/> instance.</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return BQConstants.RemoteFunction; } }
		/// <summary>Fills the given <see cref="IAst"/> <paramref name="slot"/> with the child value at the specified <paramref name="index"/> location.</summary>
		/// <exception cref="ArgumentException">If <paramref name="index"/> is out of bounds (0 to SlotCount - 1).</exception>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The index order here must match SlotCount (4) and the write order in the Serializer.
			// Walkers rely on index 0 being Remote through index 3 being Path.
			switch(index)
			{
				case 0: return slot.Fill(Remote);
				case 1: return slot.Fill(With);
				case 2: return slot.Fill(Connection);
				case 3: return slot.Fill(Path);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>Gets the number of children in this <see cref="IAst"/> instance.</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		/// <summary>Provides access to this node factory</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<BQRemoteFunction, BQRemoteFunction.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// Error nodes come from the missing and erroneous constructors, so they carry no members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQRemoteFunction, BQRemoteFunction.Builder>
		{
			protected override BQRemoteFunction CreateErrorNode(ref LocationInfo location)
			{
				return new BQRemoteFunction(ref location);
			}
			protected override BQRemoteFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQRemoteFunction(text);
			}
			public override BQRemoteFunction.Builder CreateBuilder(BQRemoteFunction node)
			{
				return new BQRemoteFunction.Builder(node);
			}
		}
		/// <summary>
		/// The factory is created lazily on first access to Factory.
		/// </summary>
		private static NodeFactory factory = null;
		
		#region Copy Method
		
		/// <summary>
		/// Creates a new node or returns <c>this</c> node with the replacements specified.
		/// <br /> Nodes will only be recreated if the replaced node differs from the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public BQRemoteFunction Copy(SqlName path = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only Path can be replaced. Remote, With and Connection always come from this node,
			// and a null path keeps the current one. The node is rebuilt through BQEmit each time,
			// so check the result for identity rather than assuming it.
			BQRemoteFunction copy = BQEmit.Instance.CreateRemoteFunction(Remote, With, Connection, path ?? Path);
			// This records the copy against this node so the token source can link the two.
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion Copy Method

		/// <summary>
		/// Replaces the <c>this</c> node with a equivalent new node as specified by <paramref name="ctx"/> <see cref="ReplacerContext"/>.
		/// <br /> Nodes will only be recreated if a replacement exists for one of its members or one of its children is replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All four members go through the context, so a replacement for any keyword or for the
			// path leads to a rebuilt node.
			return BQEmit.Instance.CreateRemoteFunction(ctx.Apply(Remote), ctx.Apply(With), ctx.Apply(Connection), ctx.Apply(Path));
		}

		// Class members
		/// <summary>Represents the <c>REMOTE</c> member of a REMOTE WITH CONNECTION command grammar element.</summary>
		public readonly BQKeyword Remote;
		/// <summary>Represents the <c>WITH</c> member of a REMOTE WITH CONNECTION command grammar element.</summary>
		public readonly SqlKeyword With;
		/// <summary>Represents the <c>CONNECTION</c> member of a REMOTE WITH CONNECTION command grammar element.</summary>
		public readonly SqlKeyword Connection;
		/// <summary>Represents the <c>Path</c> member of a REMOTE WITH CONNECTION command grammar element.</summary>
		public readonly SqlName Path;

		//Property Members
		
		/// <summary>
		/// If the base <see cref="LanguageServices"/> for this node.
		/// <br /> Useful for cross-language <see cref="PrimitiveTypeNode"/> comparisons.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return BQLanguageServices.Instance; } }
		/// <summary>
		/// This class is exported through MEF as an ISerializerDelegate, so it is registered by
		/// discovery rather than by an explicit call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQRemoteFunction>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order is Remote, With, Connection, Path. CreateObject must read in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(BQRemoteFunction node, SerializerContext ctx)
			{
				ctx.Write(node.Remote);
				ctx.Write(node.With);
				ctx.Write(node.Connection);
				ctx.Write(node.Path);
			}

			protected override BQRemoteFunction CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four Read calls consume values in
				// the same order WriteChildren wrote them. The filler 0 selects the constructor
				// that does no null validation.
				return new BQRemoteFunction((BQKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// This value is returned as the serializer Key.
		/// </summary>
		private const long uniqueKey = 639276723730032597L;
			
		#region Builder Class
		/// <summary>A mutable <see cref="BQRemoteFunction"/> node builder.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQRemoteFunction>
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="BQRemoteFunction.Builder"/> optioncaling the given
			/// <see cref="BQRemoteFunction"/> <paramref name="origin"/> as default values. 
			/// </summary>
			public Builder(BQRemoteFunction origin = null)
				: base(origin)
			{
				// Only Path is copied into the builder, because it is the only member a builder
				// can change. The keywords stay with Origin.
				if(origin != null)
				{
					path.Value = origin.Path;
				}
			}

			/// <summary>Gets the kind of node this builder creates.</summary>
			public override int TypeId { get { return BQConstants.RemoteFunction; } }

			
			#region Path Member Property

			/// <summary>Gets or sets the contents of the Path element.</summary>
			/// <exception cref="ArgumentNullException">If the value of a set is <c>null</c>.</exception>
			public SqlName Path
			{
				get { return path.Value; }
				// A null value is rejected here, so a null path can reach BuildImpl only when Path
				// was never set.
				set { path.SetValue(value ?? throw new ArgumentNullException("value", "Path value can't be null."), this); }
			}

			/// <summary>
			/// Gets the <see cref="IAstBuilder{TNode}"/> of the <see cref="Path"/> element.
			/// </summary>
			/// <param name="factory">A <see cref="IBuilderFactory{TNode, TBuilder}"/> instance to create a descendant <see cref="IAstBuilder{TNode}"/>.</param>
			public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref path);
			}

			/// <summary>
			/// Sets the <see cref="IAstBuilder{TNode}"/> of the <see cref="SqlName"/> element.
			/// </summary>
			public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				path.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the <see cref="MemberProxy{T}"/> of the <see cref="Path"/> element.
			/// </summary>
			/// <returns></returns>
			public MemberProxy<SqlName> GetPathSlot()
			{
				// The proxy holds a ref to the path field, so writes through it change this
				// builder directly.
				return CreateMemberProxy(this, static builder => ref builder.path);
			}
			private Member<SqlName> path;
			#endregion


			#region Build Method * Implementation of the IBuilder Interface *
			/// <summary>
			/// With an Origin, the keywords come from Origin and only the current path is applied.
			/// Without one, BQEmit creates the whole node from the path and comments.
			/// </summary>
			protected override BQRemoteFunction BuildImpl()
			{
				// Build should construct a new node if Origin has been modified - Otherwise
				//  we can just return the Origin since this builder represents it. 
				if(Origin != null)
				{
					return Origin.Copy(path.GetValue(), CopyTrackerToken);
				}
				// Build a new node otherwise
				try
				{
					// If Path was never set, path.GetValue() can be null. The resulting
					// ArgumentNullException is turned into a missing-member error.
					return BQEmit.Instance.RemoteFunction(path.GetValue(), Comments);
				}
				catch(ArgumentNullException err)
				{
					throw GetMissingMemberException(err);
				}
			}
			#endregion Build Method * Implementation of the IBuilder Interface *
		}
		#endregion Builder Class
	}
}
