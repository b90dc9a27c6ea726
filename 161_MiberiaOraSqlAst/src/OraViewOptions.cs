/*
 * Models Oracle view options as an immutable syntax-tree node derived from SqlViewOption. It holds
 * an optional subquery restriction clause and an optional container keyword. Since neither member
 * is required, MemberValidation has nothing to reject and always returns true. Every instance
 * constructor reads the static InitToken, which the static constructor copies from
 * OraLanguageServices.InitToken. Copy, Replace and the Builder make nodes through
 * OraEmit.Instance, while the serializer uses the unvalidated protected constructor. The Builder
 * can hold either a finished restriction or a nested builder for one.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	using System.Diagnostics.CodeAnalysis;

	public class OraViewOptions : SqlViewOption
	{
		/// <summary>
		/// Optional restriction clause, exposed as slot 0.
		/// </summary>
		public readonly Option<OraSubQueryRestrictionClause> Restriction;
		/// <summary>
		/// Optional container keyword, exposed as slot 1.
		/// </summary>
		public readonly Option<OraContainerMapDefaultKeyword> ContainerOption;

		/// <summary>
		/// failureMemberName is a constant null, so the throw is never reached and the call always
		/// yields true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private static bool MemberValidation()
		{
			const string failureMemberName = 
				default(string);
			if (failureMemberName != null)
			{
				throw new System.ArgumentNullException(failureMemberName, "OraViewOptions must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The ternary always takes restriction because MemberValidation always returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraViewOptions(Option<OraSubQueryRestrictionClause> restriction, Option<OraContainerMapDefaultKeyword> containerOption) : this(MemberValidation() ? restriction : default, containerOption, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraViewOptions(Option<OraSubQueryRestrictionClause> restriction, Option<OraContainerMapDefaultKeyword> containerOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? restriction : default, containerOption) { }

		/// <summary>
		/// The int is unused and only separates this overload's signature from the internal one.
		/// Serializer.CreateObject calls it without validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewOptions(Option<OraSubQueryRestrictionClause> restriction, Option<OraContainerMapDefaultKeyword> containerOption, int __filler)
			: base(0)
		{
			// This discarded read touches the static token. By the time any instance constructor
			// runs, the static constructor has already copied OraLanguageServices.InitToken, so
			// that type's static field has been accessed.
			_ = InitToken;
			this.Restriction = restriction;
			this.ContainerOption = containerOption;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewOptions(ref LocationInfo locationInfo, Option<OraSubQueryRestrictionClause> restriction, Option<OraContainerMapDefaultKeyword> containerOption)
			: base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			this.Restriction = restriction;
			this.ContainerOption = containerOption;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewOptions(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{   
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal OraViewOptions(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal OraViewOptions(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewOptions(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
			=> OraConstants.ViewOptions;
		/// <summary>
		/// Slot 0 is Restriction and slot 1 is ContainerOption, matching SlotCount of 2; any other
		/// index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return this.Restriction.Fill(ref slot);
			} else if (index == 1)
			{
				return this.ContainerOption.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		public const string NodeName = "ViewOptions";
		/// <summary>
		/// Set once by the static constructor from OraLanguageServices.InitToken and only read
		/// afterwards.
		/// </summary>
		private static readonly Nil InitToken;

		private static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<OraViewOptions, OraViewOptions.Builder>
		{
			protected override OraViewOptions CreateErrorNode(ref LocationInfo location)
			{
				return new OraViewOptions(ref location);
			}

			protected override OraViewOptions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraViewOptions(text);
			}

			public override OraViewOptions.Builder CreateBuilder(OraViewOptions node)
			{
				return new OraViewOptions.Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraViewOptions, OraViewOptions.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// The nullable Option parameters tell "not given" apart from "given empty". Null keeps the
		/// current member, while any supplied Option, including an empty one, replaces it. For
		/// example, passing only an empty restriction Option gives a node with no restriction that
		/// keeps ContainerOption.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraViewOptions Copy(Option<OraSubQueryRestrictionClause>? restriction = null, Option<OraContainerMapDefaultKeyword>? containerOption = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraViewOptions result = OraEmit.Instance.CreateViewOptions(restriction.HasValue ? restriction.Value : this.Restriction, containerOption.HasValue ? containerOption.Value : this.ContainerOption);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Passes both optional members through the replacer context and emits a new node from the
		/// results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateViewOptions(ctx.Apply(this.Restriction), ctx.Apply(this.ContainerOption));
		}
		/// <summary>
		/// Reports OraLanguageServices.Instance as this node's language services.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services
		{
			get
			{
				return OraLanguageServices.Instance;
			}
		}

		static OraViewOptions()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		const long uniqueKey = 639276723779102157L;
		/// <summary>
		/// Exported as ISerializerDelegate for MEF discovery. Restriction is written before
		/// ContainerOption and read back in the same order, so WriteChildren and CreateObject must
		/// stay aligned.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraViewOptions>
		{
			public override long Key
			{
				get
				{
					return OraViewOptions.uniqueKey;
				}
			}
			protected override void WriteChildren(OraViewOptions node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.Restriction.Serialize(ctx);
				node.ContainerOption.Serialize(ctx);
			}
			protected override OraViewOptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraViewOptions(Option<OraSubQueryRestrictionClause>.Read(ctx), Option<OraContainerMapDefaultKeyword>.Read(ctx), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<OraViewOptions>
		{
			/// <summary>
			/// Holds either a finished restriction in Value or a nested builder for one; BuildImpl
			/// prefers the nested builder.
			/// </summary>
			private BaseBuilder.Member<OraSubQueryRestrictionClause> restriction;
			/// <summary>
			/// Left null unless the origin has a container option.
			/// </summary>
			private OraContainerMapDefaultKeyword containerOption;
			public Builder(OraViewOptions origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Restriction.HasValue)
					{
						this.restriction.Value = origin.Restriction.Value;
					}
					if (origin.ContainerOption.HasValue)
					{
						this.containerOption = origin.ContainerOption.Value;
					}
				}
			}
			
			public override int TypeId
			{
				get
				{
					return OraConstants.ViewOptions;
				}
			}
			
			public OraSubQueryRestrictionClause Restriction
			{
				get
				{
					return this.restriction.Value;
				}
				set
				{
					this.restriction.SetValue(value, this);
				}
			}
			
			/// <summary>
			/// Passes the restriction member by reference to the base builder's GetBuilder, so the
			/// nested builder can be read from or kept in that member, which is where BuildImpl
			/// looks for it.
			/// </summary>
			public TBuilder GetRestrictionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSubQueryRestrictionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.restriction);
			}
			public OraSubQueryRestrictionClause.Builder GetRestrictionBuilder()
			{
				return GetRestrictionBuilder(OraSubQueryRestrictionClause.Factory);
			}
			/// <summary>
			/// The builder is cast to the base clause type and stored in the restriction member,
			/// replacing any stored value or earlier builder as the member's SetBuilder decides.
			/// </summary>
			public void SetRestrictionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSubQueryRestrictionClause
			{
				this.restriction.SetBuilder((IAstBuilder<OraSubQueryRestrictionClause>)builder, this);
			}
			/// <summary>
			/// The static lambda returns a reference to the restriction field, so the proxy reaches
			/// the member without capturing any state.
			/// </summary>
			public MemberProxy<OraSubQueryRestrictionClause> GetRestrictionSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.restriction);
			}
			
			public OraContainerMapDefaultKeyword ContainerOption
			{
				get
				{
					return this.containerOption;
				}
				set
				{
					this.containerOption = value;
					this.SetModified();
				}
			}
			
			/// <summary>
			/// A nested restriction builder, when present, is built and takes priority over the
			/// stored value. With an origin, both members are always passed to Copy, so the
			/// builder's current state replaces the origin's. Without an origin, OraEmit creates
			/// the node and an ArgumentNullException becomes the builder's missing-member
			/// exception.
			/// </summary>
			protected override OraViewOptions BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(Option.New(this.restriction.Builder?.Build() ?? this.restriction.Value), this.containerOption, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.ViewOptions(this.restriction.Builder?.Build() ?? this.restriction.Value, this.containerOption);
				}
				catch(System.ArgumentNullException e)
				{
					throw base.GetMissingMemberException(e);
				}
			}
		}		
	}
}
