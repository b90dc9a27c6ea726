/*
 * Represents an object reached through an Oracle database link. It takes a dotted remote name and
 * splits it into schema and object parts. The link's scope name serves as the database name. When
 * no schema is given, the link's user name is used as the schema, unless that user is
 * CURRENT_USER.
 */
using System;
using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;

namespace Miberia.Ora.SymbolTable
{
  public class OraRemoteSymbol : DdlSymbol, IRemoteSymbol
  {
    private readonly string fullName;
    /// <summary>
    /// Filled on first access to RemoteNames and reused after that.
    /// </summary>
    private IList<string> remoteNames;

    internal OraRemoteSymbol(string fullName, IOraDbLinkSymbol databaseLink)
    {
      this.DatabaseLink = databaseLink;
      this.fullName = fullName;
      remoteNames = null;
    }

    public override string DatabaseName { get { return DatabaseLink.ScopeName; } }

    public override string SchemaName
    {
      get
      {
        // "HR.EMP" gives the schema "HR". A single part such as "EMP" falls back to the link user.
        return RemoteNames.Count == 2 ? RemoteNames[0] : User;
      }
    }

    public override string ObjectName
    {
      get
      {
        // "HR.EMP" gives "EMP". A single-part name returns that part.
        return RemoteNames.Count == 2 ? RemoteNames[1] : RemoteNames[0];
      }
    }

    public override ElementKind ReferencedElementKind
    {
      get { return ElementKind.UnknownObject; }
    }

    public IOraDbLinkSymbol DatabaseLink { get; }

    private IList<string> RemoteNames
    {
      get
      {
        return remoteNames ?? (remoteNames = fullName.Split('.'));
      }
    }

    private string User
    {
      get
      {
        // A user of "CURRENT_USER", in any letter case, gives null, so no schema is shown.
        return !DatabaseLink.UserName.Equals("CURRENT_USER", StringComparison.OrdinalIgnoreCase)
                ? DatabaseLink.UserName : null;
      }
    }

    /// <summary>
    /// Nothing assigns this property, so it is null.
    /// </summary>
    public override string SymbolTypeName { get; } 

    public override string ToString()
    {
      // With full name "HR.EMP" and link scope "REMOTE", the result is "HR.EMP@REMOTE". With no
      // schema, the result is "EMP@REMOTE".
      var serverName = ObjectName + "@" + DatabaseName;

      if (!String.IsNullOrEmpty(SchemaName))
      {
        serverName = SchemaName + "." + serverName;
      }

      return serverName;

    }

  }
}
