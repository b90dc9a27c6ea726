/*
 * Defines the syntax-tree node for an Oracle CONNECT TO clause: two keywords followed by a user
 * part that is one of a keyword, an identified-by clause or an expression. The node is immutable
 * and exposes three ordered slots, with the third one filled by the Choice itself. Public
 * constructors reject null members and then chain to field-assigning protected constructors. Copy,
 * Replace, the serializer and the nested Builder produce new instances. The Builder keeps the user
 * choice either as a plain value or as a lazily created ChoiceBuilder, which is built at build
 * time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{
  public class OraConnectToClause : OraCompound
  {
    public readonly SqlKeyword Connect;
    public readonly SqlKeyword To;
    public readonly Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> User;
    public const string NodeName = "ConnectToClause";
    
    


    [ExcludeFromCodeCoverage]
    internal OraConnectToClause(SqlKeyword connect, SqlKeyword to, Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user)
      :this(MemberValidation(connect, to, user) ? connect : null, to, user, 0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword connect, SqlKeyword to, Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user)
    {
      // Order of checks: Connect, then To, then the value inside User. For example, a null To with
      // a null user value is reported as "To".
      var nullMember = connect == null ? "Connect" : to == null ? "To" : user.Value == null ? "User" : null;
      if (nullMember != null)
      {
        throw new ArgumentNullException(nullMember, "OraConnectToClause must not contain null members.");
      }
      
      // The return value only serves the ternary in the calling constructor's this(...) arguments.
      // That ternary always yields connect once no exception has been thrown.
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraConnectToClause(SqlKeyword connect, SqlKeyword to, Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user, int __filler)
      :base(0)
    {
      Connect = connect;
      To = to;
      User = user;
    }

    
    [ExcludeFromCodeCoverage]
    internal OraConnectToClause(SqlKeyword connect, SqlKeyword to, Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user, ref LocationInfo locationInfo)
      :this(ref locationInfo, MemberValidation(connect, to, user) ? connect : null, to, user)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected OraConnectToClause(ref LocationInfo locationInfo, SqlKeyword connect, SqlKeyword to, Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user)
      :base(ref locationInfo, false)
    {
      Connect = connect;
      To = to;
      User = user;
    }

    
    [ExcludeFromCodeCoverage]
    protected OraConnectToClause(ref LocationInfo locationInfo, bool isError)
      :base(ref locationInfo, isError)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraConnectToClause(Sequence<PlainAtom> text)
      :base(text)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraConnectToClause(ref LocationInfo locationInfo)
      :base(ref locationInfo, true)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected OraConnectToClause(PlainAtom node)
      :base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.ConnectToClause;
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index) {
        case 0:
          return slot.Fill(Connect);
        
        case 1:
          return slot.Fill(To);
        
        case 2:
          // The Choice fills the slot with whichever alternative it currently holds.
          return User.Fill(ref slot);
        
      }
      // Indexes 0 to 2 match SlotCount; anything else throws.
      throw new ArgumentException("Index out of bounds");
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraConnectToClause, Builder>
    {
      protected override OraConnectToClause CreateErrorNode(ref LocationInfo location)
      {
        return new OraConnectToClause(ref location);
      }
      
      protected override OraConnectToClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraConnectToClause(text);
      }
      
      public override OraConnectToClause.Builder CreateBuilder(OraConnectToClause node)
      {
        
        return new OraConnectToClause.Builder(node);
      }
    }
    
    /// <summary>
    /// Serialized data carries this key to pick the serializer for this node type, so it has to
    /// stay stable.
    /// </summary>
    const long uniqueKey = 639276723779995761L;
    
    private static OraConnectToClause.NodeFactory factory = null;
    
    [ExcludeFromCodeCoverage]
    public static Factory<OraConnectToClause, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraConnectToClause>
    {
      public override long Key {
        get {
          return uniqueKey;
        }
      }
      
      protected override void WriteChildren(OraConnectToClause node, SerializerContext ctx)
      {
        ctx.Write(node.Connect);
        ctx.Write(node.To);
        // The Choice writes itself after the two keywords. CreateObject reads keyword, keyword,
        // then Choice.Read, so the orders must match.
        node.User.Serialize(ctx);
        
      }
      
      protected override OraConnectToClause CreateObject(SerializerContext ctx)
      {
        // This path goes through the filler constructor and therefore does no null validation.
        return new OraConnectToClause(
          connect: (SqlKeyword)ctx.Read(),
          to: (SqlKeyword)ctx.Read(),
          user: Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr>.Read(ctx),
          __filler: 0);
      }
    }
        
    [ExcludeFromCodeCoverage]
    public OraConnectToClause Copy(
      Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user = default,
      ICopyTrackerTokenSource trackerTokenSource = null
    ) {
      // A default Choice has Kind None and means "keep the current User"; both keywords are always
      // reused.
      var copy = OraEmit.Instance.CreateConnectToClause(
        Connect,
        To,
          user.Kind == ChoiceKind.None ? User
                              : user
      );
      TrackCopy(copy, trackerTokenSource);
	  return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, including the Choice, is passed through the context before the node is
      // rebuilt.
      return OraEmit.Instance.CreateConnectToClause(
        ctx.Apply(Connect),
        ctx.Apply(To),
        ctx.Apply(User));
    }
    [ExcludeFromCodeCoverage]
    public class Builder :
      CompoundBuilder<OraConnectToClause>
    {
      public Builder(OraConnectToClause origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Copies the origin's choice, so an untouched builder reproduces it.
          user = origin.User;
        }
      }
      
      public override int TypeId {
        get {
          return OraConstants.ConnectToClause;
        }
      }
      Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> user;
      
      ChoiceBuilder<SqlKeyword, OraIdentifiedByClause, SqlExpr> userBuilder;
      
      public ChoiceBuilder<SqlKeyword, OraIdentifiedByClause, SqlExpr> UserBuilder {
        get {
          // Created on first access from the current user value. Once it exists, BuildImpl takes
          // the user from it instead of from the plain field.
          return userBuilder ?? (userBuilder = CreateChoiceBuilder(user));
        }
      }
      
      public Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> User {
        get {
          return user;
        }
        set {
          // A null choice value is allowed only while editing an existing node.
          if ((Origin == null) && (value.Value == null)) {
            throw new ArgumentNullException("value", "User value can't be null.");
          }
          user = value;
          SetModified();
          // Dropping the cached ChoiceBuilder makes the assigned value win at build time. A later
          // UserBuilder access then starts from this value.
          userBuilder = null;
        }
      }
      
      protected override OraConnectToClause BuildImpl()
      {
        
        if (Origin != null)
          {
          // With an origin, only User changes. If a ChoiceBuilder exists, its result is also
          // stored back into user.
          return Origin.Copy(
            user: (userBuilder == null ? user
                                      : user=userBuilder.Build()),
            trackerTokenSource: CopyTrackerToken
          );
          }
        try
        {
          // A fresh clause gets the user choice and comments, with the same preference for the
          // ChoiceBuilder result.
          return OraEmit.Instance.ConnectToClause(
            user: (userBuilder == null ? user
                                      : user=userBuilder.Build()),
            comments: Comments
            );
        }
      
        catch (ArgumentNullException ex)
        {
          // A null member reported by the emitter is turned into the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
