/*
 * Parses the table-contents part of an Ora table definition, plus a PARENT table reference.
 * TableContentsSource tries an AS subquery, a parenthesised relational table, an XML type table
 * and an OF-type object table in that order. If none of these matches, it falls back to the base
 * SqlParser rule. RelationalTable and ObjectTable each read a required head, then a fixed run of
 * optional clauses, and pass every token and sub-node to a Create factory. Every rule uses one
 * pattern: a cursor over the input fragment, a save before each sub-rule, a commit on success, and
 * a rollback plus a reset to the root index on failure, where the rule returns null.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

using Tokens = Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Ast = Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
  public partial class OraParser : SqlParser
  {
    /// <summary>
    /// Matches the PARENT keyword followed by a name and gives both the keyword token and the name
    /// to the factory. If the first token is not PARENT or the name fails, the cursor goes back to
    /// its root index and null is returned.
    /// </summary>
    protected virtual Ast.OraTableParent ParentTable(in Fragment<Token> s)
    {
      {
        var c = s.CreateCursor();
        var root = c.RootIndex;
        if ((c.MoveNext() && MλMatch(c.Value, Tokens._PARENT)))
        {
          Token parentKeyword = c.Value;
          c.Save();
          Fragment<Token> span = c.CreateFragment();
          SqlName parentTable;
          {
            SqlName r = Name(ref span);
            parentTable = r;
          }
          // Only a successful name leads to sync, commit and SyncParent; the failure path rolls
          // back the save taken before the name.
          if (!parentTable.MλIsFail())
          {
            c.Sync();
            c.Commit();
            c.SyncParent();
            return CreateParentTable(parentKeyword, parentTable);
          }
          else c.Rollback();
        }
        c.Reset(root);
      }
      return null;
    }

    /// <summary>
    /// The first alternative that succeeds wins, so input that both AsSubqueryClause and
    /// RelationalTable could accept becomes a subquery clause. Each block makes a new cursor from
    /// s, so a failed attempt leaves no position behind for the next one.
    /// </summary>
    protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
    {
      {
        var c = s.CreateCursor();
        var root = c.RootIndex;
        c.Save();
        Fragment<Token> span = c.CreateFragment();
        SqlAsSubqueryClause asqhash;
        {
          SqlAsSubqueryClause r = AsSubqueryClause(ref span);
          asqhash = r;
        }
        if (!asqhash.MλIsFail())
        {
          c.Sync();
          c.Commit();
          c.SyncParent();
          return asqhash;
        }
        else c.Rollback();
        c.Reset(root);
      }
      
      {
        var c = s.CreateCursor();
        var root = c.RootIndex;
        c.Save();
        Fragment<Token> span = c.CreateFragment();
        Ast.OraRelationalTable tblhash;
        {
          Ast.OraRelationalTable r = RelationalTable(in span);
          tblhash = r;
        }
        if (!tblhash.MλIsFail())
        {
          c.Sync();
          c.Commit();
          c.SyncParent();
          return tblhash;
        }
        c.Rollback();
        c.Reset(root);
      }
      
      {
        var c = s.CreateCursor();
        var root = c.RootIndex;
        c.Save();
        Fragment<Token> span = c.CreateFragment();
        Ast.OraXmlTypeTable xmltable;
        {
          Ast.OraXmlTypeTable r = XMLTable(in span);
          xmltable = r;
        }
        if (!xmltable.MλIsFail())
        {
          c.Sync();
          c.Commit();
          c.SyncParent();
          return xmltable;
        }
        else c.Rollback();
        c.Reset(root);
      }
      
      {
        var c = s.CreateCursor();
        var root = c.RootIndex;
        c.Save();
        Fragment<Token> span = c.CreateFragment();
        Ast.OraObjectTable objtable;
        {
          // RelationalTable needs a leading ( and ObjectTable a leading OF, so by their first
          // token they never both match the same input.
          Ast.OraObjectTable r = ObjectTable(in span);
          objtable = r;
        }
        if (!objtable.MλIsFail())
        {
          c.Sync();
          c.Commit();
          c.SyncParent();
          return objtable;
        }
        c.Rollback();
        c.Reset(root);
      }
      // When all four Ora alternatives fail, the generic SqlParser rule gets the fragment s.
      return base.TableContentsSource(s);
    }

    /// <summary>
    /// Reads a parenthesised, comma-separated list of table elements, then up to six optional
    /// clauses in a fixed order: blockchain, default collation, on-commit definition, on-commit
    /// rows, usage queue and physical properties. Any clause that is absent reaches the factory as
    /// null.
    /// </summary>
    protected virtual Ast.OraRelationalTable RelationalTable(in Fragment<Token> s)
    {
      {
        var c = s.CreateCursor();
        var root = c.RootIndex;
        if ((c.MoveNext() && MλMatch(c.Value, Tokens._LPAR)))
        {
          Token lpar = c.Value;
          c.Save();
          Fragment<Token> span = c.CreateFragment();
          // Seq fills tables with the elements and sep with the comma tokens between them, so two
          // elements give two entries in tables and one in sep.
          IList<ISqlTableElement> tables = null;
          IList<Token> sep = null;
          // The 1 and int.MaxValue arguments bound how many elements the list may hold.
          bool? matched = Seq<ISqlTableElement, OraParser>(this, ref span, (p, s2) => p.FirstTableElement(ref s2), Tokens._COMMA, ref tables, ref sep, false, 1, int.MaxValue);
          if (!matched.MλIsFail())
          {
            c.Sync();
            c.Commit();
            // A closing ) is required after the list; without it the rule falls through to the
            // reset and returns null.
            if ((c.MoveNext() && MλMatch(c.Value, Tokens._RPAR)))
            {
              Token rpar = c.Value;

              // Each optional clause below follows one pattern: its variable starts null, and on
              // failure the cursor is rolled back and restored to the saved position, so the next
              // clause is tried from there.
              Ast.OraBlockchainTableClause blockchainclause = null;
              c.Save();
              {
                c.Save();
                Fragment<Token> span0 = c.CreateFragment();
                Ast.OraBlockchainTableClause r = BlockchainTableClause(in span0);
                if (!r.MλIsFail())
                {
                  c.Sync();
                  c.Commit();
                  blockchainclause = r;
                }
                else
                {
                  c.Rollback();
                  c.Restore();
                }
              }

              Ast.OraRelationalTableDefaultCollation relationalTableDefaultCollation = null;
              c.Save();
              {
                c.Save();
                Fragment<Token> span0 = c.CreateFragment();
                Ast.OraRelationalTableDefaultCollation r = DefaultCollationName(in span0);
                if (!r.MλIsFail())
                {
                  c.Sync();
                  c.Commit();
                  relationalTableDefaultCollation = r;
                }
                else
                {
                  c.Rollback();
                  c.Restore();
                }
              }

              Ast.OraTableOnCommitDefinition onCommitDefinition = null;
              c.Save();
              {
                c.Save();
                Fragment<Token> span0 = c.CreateFragment();
                Ast.OraTableOnCommitDefinition r = OnCommitDefinition(in span0);
                if (!r.MλIsFail())
                {
                  c.Sync();
                  c.Commit();
                  onCommitDefinition = r;
                }
                else
                {
                  c.Rollback();
                  c.Restore();
                }
              }

              Ast.OraTableOnCommitRows onCommitRows = null;
              c.Save();
              {
                c.Save();
                Fragment<Token> span0 = c.CreateFragment();
                Ast.OraTableOnCommitRows r = OnCommitRows(in span0);
                if (!r.MλIsFail())
                {
                  c.Sync();
                  c.Commit();
                  onCommitRows = r;
                }
                else
                {
                  c.Rollback();
                  c.Restore();
                }
              }

              Ast.OraUsageQueue usageQueue = null;
              c.Save();
              {
                c.Save();
                Fragment<Token> span0 = c.CreateFragment();
                Ast.OraUsageQueue r = UsageQueue(in span0);
                if (!r.MλIsFail())
                {
                  c.Sync();
                  c.Commit();
                  usageQueue = r;
                }
                else
                {
                  c.Rollback();
                  c.Restore();
                }
              }

              // Each clause is tried once, in this order, with no loop back. If physical
              // properties come before an ON COMMIT clause in the input, the ON COMMIT rules have
              // already been tried and are not tried again.
              Ast.OraPhysicalAndTableProperties physicalProperties = null;
              c.Save();
              {
                c.Save();
                Fragment<Token> span0 = c.CreateFragment();
                Ast.OraPhysicalAndTableProperties r = PhysicalAndTableProperties(in span0);
                if (!r.MλIsFail())
                {
                  c.Sync();
                  c.Commit();
                  physicalProperties = r;
                }
                else
                {
                  c.Rollback();
                  c.Restore();
                }
              }

              // SyncParent is called only here, after all optional clauses; no failure path above
              // calls it.
              c.SyncParent();
              return CreateRelationalTable(lpar, tables, sep, rpar, blockchainclause, relationalTableDefaultCollation, onCommitDefinition, onCommitRows, usageQueue, physicalProperties);
            }
          }
          else c.Rollback();
        }
        c.Reset(root);
      }
      return null;
    }

    /// <summary>
    /// Reads OF and a required type name, then an optional element list, on-commit rows, OID
    /// clause, OID index clause and physical properties, in that order. Unlike RelationalTable, the
    /// element list comes through TableElementList rather than Seq and is optional.
    /// </summary>
    protected virtual Ast.OraObjectTable ObjectTable(in Fragment<Token> s)
    {
      {
        var c = s.CreateCursor();
        var root = c.RootIndex;
        if ((c.MoveNext() && MλMatch(c.Value, Tokens._OF)))
        {
          Token of_ = c.Value;
          c.Save();
          Fragment<Token> span = c.CreateFragment();
          SqlName typename;
          {
            SqlName r = Name(ref span);
            typename = r;
          }
          // A failed type name makes the whole rule fail even though OF matched: the save is
          // rolled back, the cursor reset to its root and null returned.
          if (!typename.MλIsFail())
          {
            c.Sync();
            c.Commit();

            // Stays null when no element list follows the type name, for example when an OID
            // clause comes straight after it.
            SqlTableElementList objdefnitionlist = null;
            c.Save();
            {
              c.Save();
              Fragment<Token> span0 = c.CreateFragment();
              SqlTableElementList r = TableElementList(ref span0);
              if (!r.MλIsFail())
              {
                c.Sync();
                c.Commit();
                objdefnitionlist = r;
              }
              else
              {
                c.Rollback();
                c.Restore();
              }
            }

            Ast.OraTableOnCommitRows onCommitRows = null;
            c.Save();
            {
              c.Save();
              Fragment<Token> span0 = c.CreateFragment();
              Ast.OraTableOnCommitRows r = OnCommitRows(in span0);
              if (!r.MλIsFail())
              {
                c.Sync();
                c.Commit();
                onCommitRows = r;
              }
              else
              {
                c.Rollback();
                c.Restore();
              }
            }

            Ast.OraOidClause oidClause = null;
            c.Save();
            {
              c.Save();
              Fragment<Token> span0 = c.CreateFragment();
              Ast.OraOidClause r = OidClause(in span0);
              if (!r.MλIsFail())
              {
                c.Sync();
                c.Commit();
                oidClause = r;
              }
              else
              {
                c.Rollback();
                c.Restore();
              }
            }

            Ast.OraOidIndexClause oidIndexClause = null;
            c.Save();
            {
              c.Save();
              Fragment<Token> span0 = c.CreateFragment();
              Ast.OraOidIndexClause r = OidIndexClause(in span0);
              if (!r.MλIsFail())
              {
                c.Sync();
                c.Commit();
                oidIndexClause = r;
              }
              else
              {
                c.Rollback();
                c.Restore();
              }
            }

            Ast.OraPhysicalAndTableProperties physicalProperties = null;
            c.Save();
            {
              c.Save();
              Fragment<Token> span0 = c.CreateFragment();
              Ast.OraPhysicalAndTableProperties r = PhysicalAndTableProperties(in span0);
              if (!r.MλIsFail())
              {
                c.Sync();
                c.Commit();
                physicalProperties = r;
              }
              else
              {
                c.Rollback();
                c.Restore();
              }
            }

            c.SyncParent();
            return CreateObjectTable(of_, typename, objdefnitionlist, onCommitRows, oidClause, oidIndexClause, physicalProperties);
          }
          else c.Rollback();
        }
        c.Reset(root);
      }
      return null;
    }
  }
}
