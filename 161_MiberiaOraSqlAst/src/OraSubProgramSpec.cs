/*
 * Represents a subprogram spec as an immutable syntax-tree node with two required children
 * (member-or-static keyword and definition) and two optional ones (is/as keyword and body). The
 * internal constructors check that the required children are non-null and then chain to protected
 * constructors that only assign fields. Copy, Replace and the Builder all create nodes through
 * OraEmit.Instance. Slots, serialization and the builder visit the children in one fixed order:
 * MemberOrStatic, Definition, IsAs, Body. A Builder either starts empty or is seeded from an
 * origin node, and builds by copying that origin or by creating a new node.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;

  public partial class OraSubProgramSpec : OraCreateTypeElementSpecItem
  {
    /// <summary>
    /// Required child. The validating constructors reject null, but error nodes built through the
    /// isError or text constructors never assign it, so it stays null there.
    /// </summary>
    public readonly OraMemberOrStaticKeyword MemberOrStatic;
    public readonly IOraSubProgramSpecDefinition Definition;
    /// <summary>
    /// Optional children use Option rather than null to mark absence; Body follows the same
    /// convention.
    /// </summary>
    public readonly Option<OraIsAsKeyword> IsAs;
    public readonly Option<OraPlProceduralSourceBody> Body;

    [ExcludeFromCodeCoverage]
    public OraSubProgramSpec Copy(OraMemberOrStaticKeyword memberOrStatic = null, IOraSubProgramSpecDefinition definition = null, Option<OraIsAsKeyword>? isAs = null, Option<OraPlProceduralSourceBody>? body = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Each null argument means "keep this node's value". The Option parameters are nullable, so
      // null (keep) differs from an Option holding nothing (clear). For example, Copy(isAs: an
      // Option with no value) drops the keyword and keeps the other three children. A required
      // child cannot be cleared this way.
      return this.CopySubProgramSpec(memberOrStatic, definition, isAs, body, trackerTokenSource);
    }
		
    [ExcludeFromCodeCoverage]
    protected virtual OraSubProgramSpec CopySubProgramSpec(OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword>? isAs, Option<OraPlProceduralSourceBody>? body, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
      // Creates the node through OraEmit rather than a constructor, then records it with the given
      // tracker token source.
      OraSubProgramSpec copy = OraEmit.Instance.CreateSubProgramSpec(
        memberOrStatic != null ? memberOrStatic : this.MemberOrStatic,
        definition != null ? definition : this.Definition,
        isAs != null ? isAs.Value : this.IsAs,
        body != null ? body.Value : this.Body
      );
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// MemberValidation either returns true or throws, so the ": null" branch is never taken. The
    /// trailing 0 selects the overload that only assigns fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraSubProgramSpec(OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body)
      : this((MemberValidation(memberOrStatic, definition) ? memberOrStatic : null), definition, isAs, body, 0)
    {
    }
		
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition)
    {
      // Checks run in order, so if both arguments are null the exception names only
      // "MemberOrStatic".
      var memberWithNullValue =
        memberOrStatic == null ? "MemberOrStatic" :
        definition == null ? "Definition" :
        null;
      if (memberWithNullValue != null)
        throw new ArgumentNullException(memberWithNullValue, "OraSubProgramSpec must not contain null members.");
      return true;
    }
    /// <summary>
    /// The __filler argument exists only to give this overload a distinct signature. Nothing is
    /// validated here, which lets the serializer pass through whatever it reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSubProgramSpec(OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body, int __filler)
    : base(0)
    {
      this.MemberOrStatic = memberOrStatic;
      this.Definition = definition;
      this.IsAs = isAs;
      this.Body = body;
    }
		
		/// <summary>
		/// Runs the same null check as the other internal constructor, then reorders the arguments
		/// so locationInfo comes first for the protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSubProgramSpec(OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(memberOrStatic, definition) ? memberOrStatic : null, definition, isAs, body)
    {
    }

		/// <summary>
		/// Passing false to the base marks this as a normal node, not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSubProgramSpec(ref LocationInfo locationInfo, OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body)
      : base(ref locationInfo, false)
    {
      this.MemberOrStatic = memberOrStatic;
      this.Definition = definition;
      this.IsAs = isAs;
      this.Body = body;
    }

		/// <summary>
		/// Leaves all four children at their defaults: null references and empty-by-default
		/// Options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSubProgramSpec(
      ref LocationInfo locationInfo,
      bool isError
    ) : base(
      ref locationInfo, isError
    ) {}

		/// <summary>
		/// Used by NodeFactory to create an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSubProgramSpec(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Passes true as the error flag; NodeFactory uses this constructor for location-based
		/// error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSubProgramSpec(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {}

		[ExcludeFromCodeCoverage]
		protected OraSubProgramSpec(PlainAtom node) : base(node) {}

		#region Copied from Compound.cs

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.SubProgramSpec; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 to 3 follow field order and must agree with SlotCount, Replace and the
			// serializer. Adding a child means updating all of them together.
			switch (index)
			{
				case 0: return slot.Fill(this.MemberOrStatic);
				case 1: return slot.Fill(this.Definition);
				case 2: return this.IsAs.Fill(ref slot);
				case 3: return this.Body.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		[ExcludeFromCodeCoverage]
		public static new Factory<OraSubProgramSpec, OraSubProgramSpec.Builder> Factory
		{
			// The factory is created on first access and cached in the static factory field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from each child transformed by ctx. Unlike Copy, it does not call
			// TrackCopy.
			return
      OraEmit.Instance.CreateSubProgramSpec(
        ctx.Apply(this.MemberOrStatic),
        ctx.Apply(this.Definition),
        ctx.Apply(this.IsAs),
        ctx.Apply(this.Body)
      );
		}
		#endregion

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSubProgramSpec, OraSubProgramSpec.Builder>
		{
			/// <summary>
			/// Error nodes come from the constructors that mark the base as an error, so their
			/// children stay unassigned.
			/// </summary>
			protected override OraSubProgramSpec CreateErrorNode(ref LocationInfo location)
			{
				return new OraSubProgramSpec(ref location);
			}

			protected override OraSubProgramSpec CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSubProgramSpec(text);
			}

			public override OraSubProgramSpec.Builder CreateBuilder(OraSubProgramSpec node)
			{
				return new OraSubProgramSpec.Builder(node);
			}
		}
		#endregion
		
		#region Serialization support
		public const string NodeName = "SubProgramSpec";
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraSubProgramSpec>
		{
			/// <summary>
			/// Ties this serializer to the type's uniqueKey constant.
			/// </summary>
			public override long Key
			{ get { return OraSubProgramSpec.uniqueKey; } }
			/// <summary>
			/// Writes must stay in the same order that CreateObject reads them back.
			/// </summary>
			protected override void WriteChildren(OraSubProgramSpec node, SerializerContext ctx)
			{
				ctx.Write(node.MemberOrStatic);
				ctx.Write(node.Definition);
				node.IsAs.Serialize(ctx);
				node.Body.Serialize(ctx);
			}
			protected override OraSubProgramSpec CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated filler constructor, so a null read for a required child is
				// not rejected here.
				return new OraSubProgramSpec(
          (OraMemberOrStaticKeyword)ctx.Read(),
          (IOraSubProgramSpecDefinition)ctx.Read(),
          Option<OraIsAsKeyword>.Read(ctx),
          Option<OraPlProceduralSourceBody>.Read(ctx),
          0
        );
			}
		}
		private static NodeFactory factory;
    private const long uniqueKey = 639276723779008791L;
		#endregion

		#region Node Builder
		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraSubProgramSpec>
		{
			/// <summary>
			/// Accessors are cached statically on first use and shared by every Builder instance.
			/// </summary>
			private static BaseBuilder.MemberAccessor<IOraSubProgramSpecDefinition, OraSubProgramSpec.Builder> definitionAccessor;
			private static BaseBuilder.MemberAccessor<OraPlProceduralSourceBody, OraSubProgramSpec.Builder> bodyAccessor;

			/// <summary>
			/// MemberOrStatic and IsAs are plain fields. Definition and body are Member wrappers
			/// that can hold either a finished value or a nested builder.
			/// </summary>
			OraMemberOrStaticKeyword memberOrStatic;
			BaseBuilder.Member<IOraSubProgramSpecDefinition> definition;
			OraIsAsKeyword isAs;
			BaseBuilder.Member<OraPlProceduralSourceBody> body;

			public Builder(OraSubProgramSpec origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.memberOrStatic = origin.MemberOrStatic;
					this.definition.Value = origin.Definition;
					// An empty Option leaves isAs null and body unset, which BuildImpl later reads
					// back as "absent".
					if(origin.IsAs.HasValue)
					{
						this.isAs = origin.IsAs.Value;
					}
					if(origin.Body.HasValue)
					{
						this.body.Value = origin.Body.Value;
					}
				}
			}

			public override int TypeId
			{
				get { return OraConstants.SubProgramSpec; }
			}

			public OraMemberOrStaticKeyword MemberOrStatic
			{
				get
				{
					return this.memberOrStatic;
				}
				set
				{
					// Null is rejected only on a fresh builder. With an origin, null is allowed
					// because BuildImpl passes it to Copy, which then keeps the origin's keyword.
					if (this.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "MemberOrStatic value can't be null.");
					}
					this.memberOrStatic = value;
					this.SetModified();
				}
			}
			public IOraSubProgramSpecDefinition Definition
			{
				get { return this.definition.Value; }
				set
				{
					// Definition rejects null even when an origin exists, unlike MemberOrStatic.
					this.definition.SetValue(value != null ? value : throw new ArgumentNullException("value", "Definition value can't be null."), this);
				}
			}
			public TBuilder GetDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, IOraSubProgramSpecDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<IOraSubProgramSpecDefinition, TNode, TBuilder>(factory, ref this.definition);
			}
			public void SetDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IOraSubProgramSpecDefinition
			{
				this.definition.SetBuilder((IAstBuilder<IOraSubProgramSpecDefinition>)builder, this);
			}
			public MemberProxy<IOraSubProgramSpecDefinition> GetDefinitionSlot()
			{
				// Returns a proxy that reaches the definition member by reference through the
				// cached accessor.
				return CreateMemberProxy<OraSubProgramSpec.Builder, IOraSubProgramSpecDefinition>(this, definitionAccessor ?? (definitionAccessor = new BaseBuilder.MemberAccessor<IOraSubProgramSpecDefinition, OraSubProgramSpec.Builder>(builder => ref builder.definition)));
			}

			public OraIsAsKeyword IsAs
			{
				get
				{
					return this.isAs;
				}
				set
				{
					// Null is accepted and means the node has no is/as keyword.
					this.isAs = value;
					this.SetModified();
				}
			}
			public OraPlProceduralSourceBody Body
			{
				get { return this.body.Value; }
				set
				{
					// Null is accepted; a nested builder set via SetBodyBuilder takes precedence
					// at build time.
					this.body.SetValue(value, this);
				}
			}
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlProceduralSourceBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraPlProceduralSourceBody, TNode, TBuilder>(factory, ref this.body);
			}
			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlProceduralSourceBody
			{
				this.body.SetBuilder((IAstBuilder<OraPlProceduralSourceBody>)builder, this);
			}
			public MemberProxy<OraPlProceduralSourceBody> GetBodySlot()
			{
				return CreateMemberProxy<OraSubProgramSpec.Builder, OraPlProceduralSourceBody>(this, bodyAccessor ?? (bodyAccessor = new BaseBuilder.MemberAccessor<OraPlProceduralSourceBody, OraSubProgramSpec.Builder>(builder => ref builder.body)));
			}

			protected override OraSubProgramSpec BuildImpl()
			{
				// With an origin, builds by copying it. A pending body builder is built first, and
				// its result wins over the stored body value.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.memberOrStatic,
						this.definition.GetValue(),
						(Option<OraIsAsKeyword>)this.isAs,
		        Option.New((this.body.Builder as IBuilder<OraPlProceduralSourceBody>)?.Build() ?? this.body.Value),
						this.CopyTrackerToken
					);

        // Without an origin, creates a new node. An ArgumentNullException raised during creation,
        // for example from an unset Definition, is turned into the builder's missing-member
        // exception.
        try
        {
          return OraEmit.Instance.SubProgramSpec(
            this.memberOrStatic,
            this.definition.GetValue(),
            this.isAs,
            ((this.body.Builder as IBuilder<OraPlProceduralSourceBody>)?.Build() ?? this.body.Value)
          );
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
			}
		}
		#endregion
	}
}
