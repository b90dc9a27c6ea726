namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Represents a set quantifier distinct.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PgSetQuantifierDistinct
		: global::Miberia.AnsiSql.AST.SqlSetQuantifierDistinct
	{
		/// <summary>
		/// Gets the <see cref="PgOnExpression"/> of this <see cref="PgSetQuantifierDistinct"/>.
		/// </summary>
		public readonly global::Zenletia.Common.AST.Option<PgOnExpression> OnExpression;

		/// <summary>
		/// Holds the canonical node name for the node type.
		/// </summary>
		public const string NodeName = "SetQuantifierDistinct";

		/// <summary>
		/// Static hook whose only job is to force PgLanguageServices' initialization before any
		/// instance exists; every constructor touches it so none can skip that step.
		/// </summary>
		private static readonly global::Zenletia.Common.Nil InitToken;

		#region Factory

		/// <summary>
		/// Created lazily by the Factory getter; the check-then-assign there is not locked, so two
		/// threads may each build a NodeFactory, and either one is usable.
		/// </summary>
		private static PgSetQuantifierDistinct.NodeFactory factory;

		/// <summary>
		/// Gets a hash value that represents the node type.
		/// </summary>
		private const long uniqueKey = 639276723732214894L;

		#endregion Factory

		#region Constructors

		/// <summary>
		/// This constructor is required for compatibility.
		/// </summary>
		/// <param name="distinct">
		/// The parsed <see cref="global::Miberia.AnsiSql.AST.SqlKeyword"/> for this node.
		/// </param>
		/// <param name="onExpression">
		/// The parsed <see cref="global::Zenletia.Common.AST.Option&lt;PgOnExpression&gt;"/> for this node.
		/// </param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSetQuantifierDistinct(global::Miberia.AnsiSql.AST.SqlKeyword distinct, global::Zenletia.Common.AST.Option<PgOnExpression> onExpression)
			: this(MemberValidation(distinct) ? distinct : null,onExpression,0)
		{
		}

		/// <summary>
		/// Runs inside the constructor initializer so a null keyword throws before the base
		/// constructor sees it; it returns true only so it can sit in a conditional expression.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword distinct)
		{
			// The reported parameter name is the member name "Distinct", not the C# argument name,
			// so builder error handling can map it back to the missing member.
			var argNullPName = distinct == null ? "Distinct" : null;
		
			// Only Distinct is checked; an empty OnExpression is valid and means plain DISTINCT
			// with no ON list.
			if (argNullPName != null) { throw new global::System.ArgumentNullException(argNullPName, global::System.String.Format("{0} must not contain null members.","PgSetQuantifierDistinct")); }
			return true;
		}

		/// <remarks>
		/// Note: The additional "__filler" argument is here to disambiguate
		/// (this and the public) constructors that otherwise have the exact same
		/// set of argument types. The parser gen wont generate two constructors with
		/// the same signature, but the public  constructor needs that check.
		/// I could not find a cleaner way to do this.
		/// </remarks>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSetQuantifierDistinct(global::Miberia.AnsiSql.AST.SqlKeyword distinct, global::Zenletia.Common.AST.Option<PgOnExpression> onExpression,int __filler)
			: base(distinct,0)
		{
			// Discarding the read still runs the static constructor first, so language services
			// are ready before the node is used.
			_ = InitToken;
			OnExpression = onExpression;
		}
	
		/// <summary>
		/// Similar to the previous constructor. This one is intended for use when
		/// a source <see cref="global::Zenletia.Common.AST.LocationInfo"/> is available, like
		/// when replacing some other node.
		/// </summary>
		/// <param name="locationInfo">
		/// Source <see cref="global::Zenletia.Common.AST.LocationInfo"/> to be used for the new node instance.
		/// </param>
		/// <param name="distinct">
		/// The parsed <see cref="global::Miberia.AnsiSql.AST.SqlKeyword"/> for this node.
		/// </param>
		/// <param name="onExpression">
		/// The parsed <see cref="global::Zenletia.Common.AST.Option&lt;PgOnExpression&gt;"/> for this node.
		/// </param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSetQuantifierDistinct(global::Miberia.AnsiSql.AST.SqlKeyword distinct, global::Zenletia.Common.AST.Option<PgOnExpression> onExpression,ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo,MemberValidation(distinct) ? distinct : null,onExpression)
		{
		}

		/// <summary>
		/// Similar to the "full" public constructor. This one is intended for use when
		/// a source <see cref="global::Zenletia.Common.AST.LocationInfo"/> is available, like
		/// when replacing some other node.
		/// </summary>
		/// <param name="locationInfo">
		/// Source <see cref="global::Zenletia.Common.AST.LocationInfo"/> to be used for the new node instance.
		/// </param>
		/// <inheritdoc cref="PgSetQuantifierDistinct(SqlKeyword, Option&lt;PgOnExpression&gt;)" />
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSetQuantifierDistinct(ref global::Zenletia.Common.AST.LocationInfo locationInfo,global::Miberia.AnsiSql.AST.SqlKeyword distinct, global::Zenletia.Common.AST.Option<PgOnExpression> onExpression)
			: base(ref locationInfo,distinct)
		{
			// Same static-initialization guarantee as the other constructors; no validation
			// happens here, so callers must pass a checked keyword.
			_ = InitToken;
			OnExpression = onExpression;
		}

		/// <summary>
		/// Reserved for generated code; do not use.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSetQuantifierDistinct(ref global::Zenletia.Common.AST.LocationInfo locationInfo,bool isError)
			: base(ref locationInfo, isError)
		{
			// Error-node path: Distinct and OnExpression stay at their defaults, so code reading
			// them must expect an error node.
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node built from raw source text when parsing fails; child members are not set.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgSetQuantifierDistinct(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}


		/// <summary>
		/// Use when everything else fails; no location info available.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgSetQuantifierDistinct(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
			// Always creates an error node, because base receives isError = true.
			_ = InitToken;
		}

		/// <summary>
		/// Lightweight node initialization; useful for <see cref="global::Zenletia.Common.AST.Option&lt;T&gt;.DefaultValue"/>.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSetQuantifierDistinct(global::Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
			// Bare node for Option default values; members are not filled in.
			_ = InitToken;
		}

		#endregion Constructors

		#region Node Overrides

		/// <summary>
		/// <see cref="global::Zenletia.Common.AST.ICompound.Type"/>
		/// </summary>

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must match Builder.TypeId, or nodes built by a builder and parsed nodes would report
			// different types.
			get { return PgConstants.SetQuantifierDistinct; }
		}

		/// <summary>
		/// Slot order 0 = Distinct, 1 = OnExpression must stay in step with SlotCount,
		/// WriteChildren and CreateObject; any index other than 0 or 1 throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(Distinct);
			// An empty Option fills the slot as absent instead of throwing, so walkers see two
			// slots even when there is no ON list.
			if (index == 1) return OnExpression.Fill(ref slot);
			throw new global::System.ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// <p>Gets the current number of declared fields of this node, regardless of the current state.</p>
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Counts declared slots, not present ones: still 2 when OnExpression is empty.
			get { return 2; }
		}

		/// <summary>
		/// Gets the corresponding <see cref="global::Zenletia.Common.AST.Factory&lt;TNode,TBuilder&gt;"/> for this <see cref="PgSetQuantifierDistinct"/> node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<PgSetQuantifierDistinct, PgSetQuantifierDistinct.Builder> Factory
		{
		    // The factory is built on first use, not in the static constructor.
		    get { return factory ?? (factory = new PgSetQuantifierDistinct.NodeFactory()); }
		}

		/// <summary>
		/// Convenience method to create new <see cref="PgSetQuantifierDistinct"/> instances
		/// from existing instances of it with modified child nodes, etc.
		/// </summary>
		/// <param name="trackerTokenSource">
		/// Optional <see cref="global::Zenletia.Common.Tools.ICopyTrackerTokenSource"/> instance associated with the source fragment's
		/// <see cref="CopyTracker"/>, if available.
		/// </param>
		/// <returns>
		/// The new <see cref="PgSetQuantifierDistinct"/> instance.
		/// </returns>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgSetQuantifierDistinct Copy(
			global::System.Nullable<global::Zenletia.Common.AST.Option<PgOnExpression>> onExpression = default,
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null onExpression argument keeps the current value; passing an empty Option
			// explicitly clears the ON clause. Distinct is always carried over as is.
			var copy = PgEmit.Instance.CreateSetQuantifierDistinct(Distinct, onExpression.HasValue ? onExpression.Value : OnExpression);
			// Records the copy so later passes can relate the new node to its source through the
			// tracker.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds with each child run through the replacer, in the same order as the slots.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateSetQuantifierDistinct(ctx.Apply(Distinct), ctx.Apply(OnExpression));
		}

		/// <summary>
		/// Ties this node to the PostgreSQL dialect services, not the base ANSI ones.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override global::Zenletia.Common.AST.LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		#endregion Node Overrides
		
		/// <summary>
		/// Runs once per type before first use; InitToken reads PgLanguageServices and so triggers
		/// its own initialization.
		/// </summary>
		static PgSetQuantifierDistinct()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		/// <summary>
		/// Factory for <see cref="global::Miberia.Pg.Sql.Ast.PgSetQuantifierDistinct"/> instances and their builders.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory
			: global::Zenletia.Common.AST.Factory<PgSetQuantifierDistinct,
				PgSetQuantifierDistinct.Builder>
		{
			#region Factory Methods

			/// <summary>
			/// <inheritdoc cref="PgSetQuantifierDistinct(ref LocationInfo, bool)"/>
			/// </summary>
			/// <param name="location">
			/// Source of location info to use for the error node.
			/// </param>
			/// <returns>
			/// The created node instance.
			/// </returns>
			protected override PgSetQuantifierDistinct CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
				// Error node without source text, only location.
				return new PgSetQuantifierDistinct(ref location);
			}

			/// <summary>
			/// <inheritdoc cref="PgSetQuantifierDistinct(Sequence&lt;PlainAtom&gt;)"/>
			/// </summary>
			/// <param name="text">
			/// The source text to store in the <see cref="global::Zenletia.Common.AST.ICompound"/>.
			/// </param>
			/// <returns>
			/// The created node instance.
			/// </returns>
			protected override PgSetQuantifierDistinct CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				// Error node that keeps the unparsed text so it can be written back unchanged.
				return new PgSetQuantifierDistinct(text);
			}

			/// <summary>
			/// Creates a builder for <see cref="PgSetQuantifierDistinct"/> nodes.
			/// </summary>
			/// <param name="node">
			/// The node that this builder will copy data values from, or <b>null</b> for a new node.
			/// </param>
			/// <returns>
			/// The created <see cref="PgSetQuantifierDistinct.Builder"/> instance.
			/// </returns>
			public override PgSetQuantifierDistinct.Builder CreateBuilder(PgSetQuantifierDistinct node)
			{
				// Passing null gives a builder for a fresh node; a node gives one that copies from
				// it.
				return new PgSetQuantifierDistinct.Builder(node);
			}

			#endregion Factory Methods
		}

		/// <summary>
		/// Exported through MEF so the serializer registry finds it by Key without explicit
		/// registration.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: global::Zenletia.Common.AST.Compound.CompoundSerializer<PgSetQuantifierDistinct>
		{
			/// <summary>
			/// Identifies this node type in serialized data; changing uniqueKey makes data written
			/// earlier unreadable.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes in slot order; CreateObject must read back in exactly this order.
			/// </summary>
			protected override void WriteChildren(PgSetQuantifierDistinct node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<global::Miberia.AnsiSql.AST.SqlKeyword>(node.Distinct);
				node.OnExpression.Serialize(ctx);
			}

			/// <summary>
			/// Uses the unvalidated __filler constructor, so a stored null keyword is not rejected
			/// here.
			/// </summary>
			protected override PgSetQuantifierDistinct CreateObject(
				global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new PgSetQuantifierDistinct(
					(global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),global::Zenletia.Common.AST.Option<global::Miberia.Pg.Sql.Ast.PgOnExpression>.Read(ctx),0);
			}
		}

		/// <summary>
		/// Provides a layer of mutability for new or existing <see cref="PgSetQuantifierDistinct"/> instances.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder
			: global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Pg.Sql.Ast.PgSetQuantifierDistinct>
		{
			/// <summary>
			/// Supplies a child <see cref="PgOnExpression"/> instance.
			/// </summary>
			private global::Zenletia.Common.AST.BaseBuilder.Member<PgOnExpression> onExpression;
			#region Constructors
			/// <summary>
			/// Copy constructor; initializes a new instance of <see cref="PgSetQuantifierDistinct.Builder"/>
			/// with the data from supplied <see cref="PgSetQuantifierDistinct"/> instance.
			/// </summary>
			/// <param name="origin">Source node for data values.</param>
			public Builder(PgSetQuantifierDistinct origin = null) : base(origin)
			{
				// Only a present ON expression is copied; an empty one leaves the member unset.
				if (origin != null)
				{
				    if (origin.OnExpression.HasValue)
				        onExpression.Value = origin.OnExpression.Value;
				}
			}
			#endregion Constructors

			#region Member Properties 
			/// <summary>
			/// Gets the node type of the new node.
			/// </summary>
			public override int TypeId
			{
				// Must equal the node's AstType.
				get { return PgConstants.SetQuantifierDistinct; }
			}
			
			/// <summary>
			/// Sets the final value of the <see cref="OnExpression"/> member.
			/// </summary>
			public PgOnExpression OnExpression
			{
				get { return onExpression.Value; }
				// SetValue takes the builder so it can mark it modified; null is accepted because
				// the member is optional.
				set { onExpression.SetValue(value, this); }
			}

			/// <summary>
			/// Gets the sub-builder for the <see cref="OnExpression"/> member.
			/// </summary>
			/// <param name="factory">Factory instance for the expected type.</param>
			/// <returns>
			/// A <see cref="BaseBuilder"/> as set in <see cref="PgSetQuantifierDistinct.Builder.OnExpression"/> (if set), or a
			/// new builder instance of type <see cref="TBuilder"/> if the member is not set. The new instance thus returned
			/// will be automatically set as the member value upon <see cref="global::Zenletia.Common.AST.Builder&lt;TNode&gt;.Build"/>.
			/// </returns>
			public TBuilder GetOnExpressionBuilder<TNode,TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory)
				where TNode : PgOnExpression
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Returns the existing sub-builder or creates one and stores it in the member, so
				// it is used on Build.
				return 	((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref onExpression);
			}

			/// <summary>
			/// <see cref="GetOnExpressionBuilder{TNode,TBuilder}"/>
			/// </summary>
			public PgOnExpression.Builder GetOnExpressionBuilder()
			{
				// Default overload uses PgOnExpression's own factory.
				return GetOnExpressionBuilder(PgOnExpression.Factory);
			}
	
			/// <summary>
			/// Sets a sub-builder instance as the value for <see cref="OnExpression"/>.
			/// </summary>
			/// <param name="builder">Any <see cref="BaseBuilder"/> implementation.</param>
			public void SetOnExpressionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : PgOnExpression
			{
				// A builder set here wins over any plain value at build time.
				onExpression.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Gets a <see cref="MemberProxy{TValue}"/> for the final value of the <see cref="OnExpression"/> member.
			/// </summary>
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.Pg.Sql.Ast.PgOnExpression> GetOnExpressionSlot()
			{
				// Proxy reads and writes the member field by reference, not a copy.
				return CreateMemberProxy(this, builder => ref builder.onExpression);
			}

			#endregion Member Properties 

			#region Builder Overrides

			/// <inheritdoc />
			protected override PgSetQuantifierDistinct BuildImpl()
			{
				// Existing node: Copy keeps Distinct and the tracker link. A pending sub-builder
				// takes priority over a stored value.
				if (Origin != null)
				{
					// Option.New wraps the result every time, so the ON value always replaces the
					// origin's, even when it is null.
					return Origin.Copy(
						onExpression: Zenletia.Common.AST.Option.New(onExpression.Builder?.Build() ?? onExpression.Value),
						trackerTokenSource: CopyTrackerToken
					);
				}

				// New node: the emitter supplies the DISTINCT keyword itself and attaches pending
				// comments.
				try
				{
					return 	PgEmit.Instance.SetQuantifierDistinct(
					                     onExpression.Builder?.Build() ?? onExpression.Value,Comments);
				}
		        catch (global::System.ArgumentNullException e)
		        {
		        	// Turns a null-argument failure into an error that names the builder member
		        	// left unset.
		        	throw GetMissingMemberException(e);
		        }
		    }
			#endregion Builder Overrides
		}
	}
}
