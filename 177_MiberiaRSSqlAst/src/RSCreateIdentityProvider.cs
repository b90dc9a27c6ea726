/*
 * Defines an immutable syntax-tree node with ten children: six keywords, three SqlName parts and
 * one SqlLiteral. It also holds the code that reads, copies, rewrites, serializes and builds that
 * node. The validating constructors reject any null child, and GetSlot exposes the children by
 * index 0 to 9 in declaration order. Copy and Replace rebuild the node through RSEmit. The nested
 * Serializer writes and reads the children in that same order. The nested Builder edits only the
 * three names and the literal, then either copies its origin or asks RSEmit for a fresh node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.RS.Sql.Ast
{
  /// <summary>
  /// Children are readonly and set once by a constructor. The error and text constructors set none
  /// of them, so all ten stay null on such nodes, and code walking a node cannot assume they are
  /// present.
  /// </summary>
  public class RSCreateIdentityProvider : SqlDataDefinitionLanguage, IRSAst
  {
    public readonly SqlKeyword Create;
    public readonly SqlKeyword Identity;
    public readonly RSKeyword Provider;
    public readonly SqlName Name;
    public readonly SqlKeyword Type;
    public readonly SqlName TypeName;
    public readonly RSKeyword Namespace;
    public readonly SqlName NamespaceName;
    public readonly SqlKeyword Parameters;
    public readonly SqlLiteral ParametersString;
    public const string NodeName = "CreateIdentityProvider";
    private static readonly Nil InitToken;
    /// <summary>
    /// Cached NodeFactory instance, created on the first read of the Factory property and reused
    /// afterwards.
    /// </summary>
    private static RSCreateIdentityProvider.NodeFactory factory;
    /// <summary>
    /// Key reported by Serializer.Key to identify this node type's serialized entries; changing it
    /// changes the key every written node of this type carries.
    /// </summary>
    private const long uniqueKey = 639276723832974101L;

    /// <summary>
    /// Runs MemberValidation inside the this(...) argument list, so a null child throws before any
    /// field is assigned. The ternary always yields create, because validation either throws or
    /// returns true. Passing 0 selects the unchecked protected overload, which then stores the
    /// values.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal RSCreateIdentityProvider(SqlKeyword create, SqlKeyword identity, RSKeyword provider, SqlName name, SqlKeyword type, SqlName typeName, RSKeyword @namespace, SqlName namespaceName, SqlKeyword parameters, SqlLiteral parametersString)
      : this(RSCreateIdentityProvider.MemberValidation(create, identity, provider, name, type, typeName, @namespace, namespaceName, parameters, parametersString) ? create : null, identity, provider, name, type, typeName, @namespace, namespaceName, parameters, parametersString, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword create, SqlKeyword identity, RSKeyword provider, SqlName name, SqlKeyword type, SqlName typeName, RSKeyword @namespace, SqlName namespaceName, SqlKeyword parameters, SqlLiteral parametersString)
    {
      // Checks the parameters in declaration order and names only the first null one. For example,
      // with create set and identity null the exception carries "Identity", even if later members
      // are also null.
      string paramName = create == null ? "Create" : (identity == null ? "Identity" : (provider == null ? "Provider" : (name == null ? "Name" : (type == null ? "Type" : (typeName == null ? "TypeName" : (@namespace == null ? "Namespace" : (namespaceName == null ? "NamespaceName" : (parameters == null ? "Parameters" : (parametersString == null ? "ParametersString" : null)))))))));
      if (paramName != null)
        throw new ArgumentNullException(paramName, "RSCreateIdentityProvider must not contain null members.");
      // Returns true only so the call can sit in a constructor-chaining expression; failure is
      // reported by throwing, never by returning false.
      return true;
    }

    /// <summary>
    /// Stores the ten values without any null check. The trailing int is unused and only gives this
    /// overload a signature distinct from the validating one. The Serializer calls it directly, so
    /// deserialized children are stored exactly as read.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSCreateIdentityProvider(SqlKeyword create, SqlKeyword identity, RSKeyword provider, SqlName name, SqlKeyword type, SqlName typeName, RSKeyword @namespace, SqlName namespaceName, SqlKeyword parameters, SqlLiteral parametersString, int __filler)
      : base(0)
    {
      object obj = InitToken;
      this.Create = create;
      this.Identity = identity;
      this.Provider = provider;
      this.Name = name;
      this.Type = type;
      this.TypeName = typeName;
      this.Namespace = @namespace;
      this.NamespaceName = namespaceName;
      this.Parameters = parameters;
      this.ParametersString = parametersString;
    }

    /// <summary>
    /// Same validation-first chaining as the plain internal constructor, but forwards the source
    /// location to the overload that passes isError false to the base class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal RSCreateIdentityProvider(SqlKeyword create, SqlKeyword identity, RSKeyword provider, SqlName name, SqlKeyword type, SqlName typeName, RSKeyword @namespace, SqlName namespaceName, SqlKeyword parameters, SqlLiteral parametersString, ref LocationInfo locationInfo)
      : this(ref locationInfo, RSCreateIdentityProvider.MemberValidation(create, identity, provider, name, type, typeName, @namespace, namespaceName, parameters, parametersString) ? create : null, identity, provider, name, type, typeName, @namespace, namespaceName, parameters, parametersString)
    {
    }

    /// <summary>
    /// Assigns all ten children as given with no null check, and passes the location on as a
    /// non-error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSCreateIdentityProvider(
      ref LocationInfo locationInfo,
      SqlKeyword create,
      SqlKeyword identity,
      RSKeyword provider,
      SqlName name,
      SqlKeyword type,
      SqlName typeName,
      RSKeyword @namespace,
      SqlName namespaceName,
      SqlKeyword parameters,
      SqlLiteral parametersString)
      : base(ref locationInfo, false)
    {
      object obj = InitToken;
      this.Create = create;
      this.Identity = identity;
      this.Provider = provider;
      this.Name = name;
      this.Type = type;
      this.TypeName = typeName;
      this.Namespace = @namespace;
      this.NamespaceName = namespaceName;
      this.Parameters = parameters;
      this.ParametersString = parametersString;
    }

    /// <summary>
    /// Lets subclasses choose the error flag themselves; no children are assigned here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSCreateIdentityProvider(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      object obj = InitToken;
    }

    /// <summary>
    /// Builds an error node from raw text, as NodeFactory.CreateErrorNode(Sequence) does; all
    /// children stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal RSCreateIdentityProvider(Sequence<PlainAtom> text)
      : base(text)
    {
      object obj = InitToken;
    }

    /// <summary>
    /// Passes isError true, which makes this the location-only error node that NodeFactory creates.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal RSCreateIdentityProvider(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      object obj = InitToken;
    }

    /// <summary>
    /// Wraps an existing PlainAtom; no children are assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected RSCreateIdentityProvider(PlainAtom node)
      : base(node)
    {
      object obj = InitToken;
    }

    /// <summary>
    /// Must return the same constant as Builder.TypeId so that nodes and builders report one type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return RSConstants.CreateIdentityProvider;
      }
    }

    /// <summary>
    /// Index order 0 to 9 matches the field order, the Serializer's write order and SlotCount. The
    /// three SqlName children are filled as ICompound and the rest as Atom.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill((Atom) this.Create);
        case 1:
          return slot.Fill((Atom) this.Identity);
        case 2:
          return slot.Fill((Atom) this.Provider);
        case 3:
          return slot.Fill((ICompound) this.Name);
        case 4:
          return slot.Fill((Atom) this.Type);
        case 5:
          return slot.Fill((ICompound) this.TypeName);
        case 6:
          return slot.Fill((Atom) this.Namespace);
        case 7:
          return slot.Fill((ICompound) this.NamespaceName);
        case 8:
          return slot.Fill((Atom) this.Parameters);
        case 9:
          return slot.Fill((Atom) this.ParametersString);
        default:
          // Any index outside 0 to 9, for example 10 or -1, ends up here.
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases GetSlot handles; a larger value would make callers reach the
    /// throwing default branch.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 10;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<RSCreateIdentityProvider, RSCreateIdentityProvider.Builder> Factory
    {
      get
      {
        // The null-coalescing assignment creates the factory only when the cached field is still
        // null.
        return (Factory<RSCreateIdentityProvider, RSCreateIdentityProvider.Builder>) RSCreateIdentityProvider.factory ?? (RSCreateIdentityProvider.factory = new RSCreateIdentityProvider.NodeFactory());
      }
    }

    /// <summary>
    /// Only the three names and the literal can be replaced; every keyword is carried over from
    /// this node. A null argument keeps the current child, so Copy(name: n) yields a node that
    /// differs only in Name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public RSCreateIdentityProvider Copy(SqlName name = null, SqlName typeName = null, SqlName namespaceName = null, SqlLiteral parametersString = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      RSCreateIdentityProvider identityProvider = RSEmit.Instance.CreateCreateIdentityProvider(this.Create, this.Identity, this.Provider, name ?? this.Name, this.Type, typeName ?? this.TypeName, this.Namespace, namespaceName ?? this.NamespaceName, this.Parameters, parametersString == null ? this.ParametersString : parametersString);
      // Links the new node to this one through the optional token source, so the copy can be
      // tracked.
      this.TrackCopy(identityProvider, trackerTokenSource);
      return identityProvider;
    }

    /// <summary>
    /// Passes every child, keywords included, through the replacer context and rebuilds the node
    /// from the results via RSEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return RSEmit.Instance.CreateCreateIdentityProvider(ctx.Apply<SqlKeyword>(this.Create), ctx.Apply<SqlKeyword>(this.Identity), ctx.Apply<RSKeyword>(this.Provider), ctx.Apply<SqlName>(this.Name), ctx.Apply<SqlKeyword>(this.Type), ctx.Apply<SqlName>(this.TypeName), ctx.Apply<RSKeyword>(this.Namespace), ctx.Apply<SqlName>(this.NamespaceName), ctx.Apply<SqlKeyword>(this.Parameters), ctx.Apply<SqlLiteral>(this.ParametersString));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return RSLanguageServices.Instance;
      }
    }

    static RSCreateIdentityProvider()
    {
      // Copies the shared language token into this type's static field before any instance
      // constructor runs.
      RSCreateIdentityProvider.InitToken = RSLanguageServices.InitToken;
    }

    /// <summary>
    /// Supplies the error-node constructors and the Builder to the generic Factory, which reaches
    /// them only through these overrides.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSCreateIdentityProvider, RSCreateIdentityProvider.Builder>
    {
      protected override RSCreateIdentityProvider CreateErrorNode(ref LocationInfo location)
      {
        return new RSCreateIdentityProvider(ref location);
      }

      protected override RSCreateIdentityProvider CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new RSCreateIdentityProvider(text);
      }

      public override RSCreateIdentityProvider.Builder CreateBuilder(RSCreateIdentityProvider node)
      {
        return new RSCreateIdentityProvider.Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<RSCreateIdentityProvider>
    {
      public override long Key
      {
        get
        {
          return RSCreateIdentityProvider.uniqueKey;
        }
      }

      protected override void WriteChildren(
        RSCreateIdentityProvider node,
        Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject exactly, because children are
        // read back by position only.
        ctx.Write<SqlKeyword>(node.Create);
        ctx.Write<SqlKeyword>(node.Identity);
        ctx.Write<RSKeyword>(node.Provider);
        ctx.Write<SqlName>(node.Name);
        ctx.Write<SqlKeyword>(node.Type);
        ctx.Write<SqlName>(node.TypeName);
        ctx.Write<RSKeyword>(node.Namespace);
        ctx.Write<SqlName>(node.NamespaceName);
        ctx.Write<SqlKeyword>(node.Parameters);
        ctx.Write<SqlLiteral>(node.ParametersString);
      }

      protected override RSCreateIdentityProvider CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the ten Read calls consume values in write
        // order. The trailing 0 selects the unchecked constructor.
        return new RSCreateIdentityProvider((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (RSKeyword) ctx.Read(), (SqlName) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), (RSKeyword) ctx.Read(), (SqlName) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlLiteral) ctx.Read(), 0);
      }
    }

    /// <summary>
    /// Edits only the three names and the literal; the keywords always come from the origin node or
    /// from RSEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSCreateIdentityProvider>
    {
      /// <summary>
      /// Member fields hold either a finished value or a nested builder for that child.
      /// </summary>
      private BaseBuilder.Member<SqlName> name;
      private BaseBuilder.Member<SqlName> typeName;
      private BaseBuilder.Member<SqlName> namespaceName;
      /// <summary>
      /// Plain field: the literal has no nested-builder support, so its setter also marks the
      /// builder modified itself.
      /// </summary>
      private SqlLiteral parametersString;

      /// <summary>
      /// With an origin, preloads the four editable members from it; with no origin it returns
      /// early and leaves them unset.
      /// </summary>
      public Builder(RSCreateIdentityProvider origin = null)
        : base(origin)
      {
        if (origin == null)
          return;
        this.name.Value = origin.Name;
        this.typeName.Value = origin.TypeName;
        this.namespaceName.Value = origin.NamespaceName;
        this.parametersString = origin.ParametersString;
      }

      public override int TypeId
      {
        get
        {
          return RSConstants.CreateIdentityProvider;
        }
      }

      public SqlName Name
      {
        get
        {
          return this.name.Value;
        }
        set
        {
          // Null is rejected with the parameter named "value". Setting goes through
          // Member.SetValue, which receives this builder.
          ref BaseBuilder.Member<SqlName> local = ref this.name;
          SqlName sqlName = value;
          if (sqlName == null)
            throw new ArgumentNullException(nameof (value), "Name value can't be null.");
          local.SetValue(sqlName, this);
        }
      }

      /// <summary>
      /// Gets a nested builder for Name through the given factory and keeps it in the name member.
      /// </summary>
      public TBuilder GetNameBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.name.GetBuilder<TNode, TBuilder>(factory, this);
      }

      /// <summary>
      /// Puts a caller-made builder into the name member. The cast lets any builder of a SqlName
      /// subtype be stored.
      /// </summary>
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.name.SetBuilder((IAstBuilder<SqlName>) builder, this);
      }

      public MemberProxy<SqlName> GetNameSlot()
      {
        // The lambda returns a reference to this builder's own name field, so reads and writes
        // through the proxy act on that member in place.
        return BaseBuilder.CreateMemberProxy<RSCreateIdentityProvider.Builder, SqlName>(this, builder => ref builder.name);
      }

      /// <summary>
      /// Same null rule and Member handling as Name, applied to the typeName member.
      /// </summary>
      public SqlName TypeName
      {
        get
        {
          return this.typeName.Value;
        }
        set
        {
          ref BaseBuilder.Member<SqlName> local = ref this.typeName;
          SqlName sqlName = value;
          if (sqlName == null)
            throw new ArgumentNullException(nameof (value), "TypeName value can't be null.");
          local.SetValue(sqlName, this);
        }
      }

      public TBuilder GetTypeNameBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.typeName.GetBuilder<TNode, TBuilder>(factory, this);
      }

      public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.typeName.SetBuilder((IAstBuilder<SqlName>) builder, this);
      }

      public MemberProxy<SqlName> GetTypeNameSlot()
      {
        return BaseBuilder.CreateMemberProxy<RSCreateIdentityProvider.Builder, SqlName>(this, builder => ref builder.typeName);
      }

      /// <summary>
      /// Same null rule and Member handling as Name, applied to the namespaceName member.
      /// </summary>
      public SqlName NamespaceName
      {
        get
        {
          return this.namespaceName.Value;
        }
        set
        {
          ref BaseBuilder.Member<SqlName> local = ref this.namespaceName;
          SqlName sqlName = value;
          if (sqlName == null)
            throw new ArgumentNullException(nameof (value), "NamespaceName value can't be null.");
          local.SetValue(sqlName, this);
        }
      }

      public TBuilder GetNamespaceNameBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.namespaceName.GetBuilder<TNode, TBuilder>(factory, this);
      }

      public void SetNamespaceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.namespaceName.SetBuilder((IAstBuilder<SqlName>) builder, this);
      }

      public MemberProxy<SqlName> GetNamespaceNameSlot()
      {
        return BaseBuilder.CreateMemberProxy<RSCreateIdentityProvider.Builder, SqlName>(this, builder => ref builder.namespaceName);
      }

      public SqlLiteral ParametersString
      {
        get
        {
          return this.parametersString;
        }
        set
        {
          // Null is accepted only when an origin exists, because Copy treats a null literal as
          // "keep the origin's". Without an origin, null is rejected.
          if (this.Origin == null && value == null)
            throw new ArgumentNullException(nameof (value), "ParametersString value can't be null.");
          this.parametersString = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// With an origin, returns a Copy that replaces only the members the builder supplies,
      /// keeping the origin's child where the argument is null. Otherwise it creates a fresh node
      /// from the four members and the builder's comments.
      /// </summary>
      protected override RSCreateIdentityProvider BuildImpl()
      {
        if (this.Origin != null)
          return this.Origin.Copy(this.name.GetValue(), this.typeName.GetValue(), this.namespaceName.GetValue(), this.parametersString, this.CopyTrackerToken);
        try
        {
          return RSEmit.Instance.CreateIdentityProvider(this.name.GetValue(), this.typeName.GetValue(), this.namespaceName.GetValue(), this.parametersString, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Any ArgumentNullException raised while creating the fresh node is rethrown as this
          // builder's missing-member exception.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
