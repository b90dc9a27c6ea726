/*
 * Represents a role option made of a keyword and a list of names as an immutable syntax tree node.
 * Around it sit validating and error constructors, a two-entry slot view of the children, a lazily
 * created factory, a serializer, copy and replace helpers and a mutable builder. Copies,
 * replacements and builder results all go through PgEmit.Instance, while the serializer calls the
 * unvalidated filler constructor directly. The child order, Admin then NameList, has to agree
 * across slots, serializer writes and serializer reads.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast {
  public class PgAdminRoleOption : PgCompound, IPgRoleOption {
    public readonly SqlKeyword Admin;
    public readonly SqlNameList NameList;
    public const string NodeName = "AdminRoleOption";
    //Members constructor for manual construction
    [ExcludeFromCodeCoverage]
    internal PgAdminRoleOption(SqlKeyword admin, SqlNameList nameList) : this(MemberValidation(admin, nameList) ? admin : null, nameList, default(int)) {}

    /// <summary>
    /// Returns true only so that it can run inside a constructor initializer; otherwise it throws
    /// ArgumentNullException naming the first null member. Admin is checked before NameList, so
    /// with both null the exception names Admin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword admin, SqlNameList nameList) {
      var name = admin == null ? "Admin" : nameList == null ? "NameList" : null;
      if (!(name is null)) throw new System.ArgumentNullException(name, "PgAdminRoleOption must not contain null members.");
      return true;
    }
    
    //Default constructor for containing visitable children and child list or for deserializer use only
    [ExcludeFromCodeCoverage]
    protected PgAdminRoleOption(SqlKeyword admin, SqlNameList nameList, int __filler) : base(default(int)) {
      // No null check here, because the deserializer reaches this constructor directly; the int
      // parameter only keeps this signature apart from the validating one.
      this.Admin = admin;
      this.NameList = nameList;
      
    }
    
    //LocatableNode error constructor
    [ExcludeFromCodeCoverage]
    internal PgAdminRoleOption(SqlKeyword admin, SqlNameList nameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(admin, nameList) ? admin : null, nameList) { }
    /// <summary>
    /// Builds a located node that is not an error, passing false as the error flag, unlike the
    /// one-argument located constructor below, which passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAdminRoleOption(ref LocationInfo locationInfo, SqlKeyword admin, SqlNameList nameList) : base(ref locationInfo, false) {
      this.Admin = admin;
      this.NameList = nameList;
    }
    
    [ExcludeFromCodeCoverage]
    protected PgAdminRoleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}


    //Const amb constructor
    [ExcludeFromCodeCoverage]
    protected internal PgAdminRoleOption(Sequence<PlainAtom> text) : base(text) { }
  
    /// <summary>
    /// Used by the factory to make error nodes; both children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAdminRoleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected PgAdminRoleOption(PlainAtom node) : base(node) { }


    //Min Max Construction
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.AdminRoleOption; } }

    //Fillable/Slots
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slot indexes follow declaration order, 0 for Admin and 1 for NameList, matching SlotCount
      // of 2; any other index throws ArgumentException.
      if (index == 0) return slot.Fill(Admin);
      if (index == 1) return slot.Fill(NameList);
      throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    //Factory
    static NodeFactory factory;
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PgAdminRoleOption, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PgAdminRoleOption, Builder> {
      protected override PgAdminRoleOption CreateErrorNode(ref LocationInfo location) { return new PgAdminRoleOption(ref location); }
      protected override PgAdminRoleOption CreateErrorNode(Sequence<PlainAtom> text) { return new PgAdminRoleOption(text); }
      
      public override Builder CreateBuilder(PgAdminRoleOption node) {
        return new Builder(node);
      }
    }

    //Serialization Key and Methods
    private const long uniqueKey = 639276723732185705;
    /// <summary>
    /// Found through MEF as an ISerializerDelegate and reports uniqueKey as its Key.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<PgAdminRoleOption> {
      public override long Key { get { return uniqueKey; } }
    
      protected override void WriteChildren(PgAdminRoleOption node, SerializerContext ctx) {
        ctx.Write(node.Admin);
        ctx.Write(node.NameList);
      }
    
      /// <summary>
      /// Reads children in the order WriteChildren wrote them, Admin then NameList, and uses the
      /// filler constructor, so restored nodes bypass MemberValidation.
      /// </summary>
      protected override PgAdminRoleOption CreateObject(SerializerContext ctx) {
        return new PgAdminRoleOption((SqlKeyword)ctx.Read(), (SqlNameList)ctx.Read(), 0);
      }
    }

    //Copy Methods
    [ExcludeFromCodeCoverage]
    public PgAdminRoleOption Copy(SqlNameList nameList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // Only the name list can be swapped and the keyword is always carried over; passing null
      // keeps the current list rather than clearing it.
      PgAdminRoleOption result = PgEmit.Instance.CreateAdminRoleOption(Admin, nameList ?? this.NameList);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer context to each child separately and rebuilds through PgEmit, producing
    /// a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return PgEmit.Instance.CreateAdminRoleOption(ctx.Apply(Admin), ctx.Apply(NameList));
    }
    
    //Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgAdminRoleOption> {
      /// <summary>
      /// Only the name list is tracked, so the Admin keyword can never be set through the builder.
      /// </summary>
      Member<SqlNameList> nameList;

      public Builder(PgAdminRoleOption origin = null) : base(origin) {
        if (!ReferenceEquals(origin, null)) {
          nameList.Value = origin.NameList;
        }
      }
    
      public override int TypeId => PgConstants.AdminRoleOption;
      
      public SqlNameList NameList {
        get { return nameList.Value; }
        // Null is rejected at assignment, so a stored value is either unset or non-null.
        set { nameList.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "NameList value can't be null."), this); }
      }
      public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref nameList);
      }
      /// <summary>
      /// Shortcut that passes SqlNameList.Factory to the generic accessor above.
      /// </summary>
      public SqlNameList.Builder GetNameListBuilder() {
        return GetNameListBuilder(SqlNameList.Factory);
      }
      public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList {
        nameList.SetBuilder(builder, this);
      }
      public MemberProxy<SqlNameList> GetNameListSlot() {
        return CreateMemberProxy(this, m => ref m.nameList);
      }
      
      protected override PgAdminRoleOption BuildImpl() {
        if (!ReferenceEquals(Origin, null)) {
          // A pending child builder takes priority over a stored value; with an origin the node is
          // copied, so the origin's keyword is kept and the copy is tracked under
          // CopyTrackerToken.
          return Origin.Copy(nameList.Builder?.Build() ?? nameList.Value, CopyTrackerToken);
        }
        try {
          // Without an origin the keyword comes from PgEmit.Instance.AdminRoleOption, which
          // receives only the name list and Comments; an ArgumentNullException from it is rethrown
          // as a missing-member error.
          return PgEmit.Instance.AdminRoleOption(nameList.Builder?.Build() ?? nameList.Value, Comments);
        } catch (System.ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
