/*
 * Rewrites T-SQL calls to the built-in sp_rename into Snowflake EXECUTE IMMEDIATE statements that
 * run ALTER TABLE ... RENAME. IsApplicable uses TryGetProcedureName and the symbol resolver to
 * decide whether an EXECUTE targets the built-in. NewNode then binds the arguments, rejects
 * database names that are not simple identifiers, and hands off to GenerateExecuteImmediate. That
 * method classifies the call and dispatches to the table, column or constraint generator. Each
 * generator emits one literal command when every name is a literal, or a concatenation with the
 * runtime argument expressions otherwise. Cases it cannot express return the original node
 * decorated with a not-supported issue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    /// <summary>
    /// Exported under both the "TSql-&gt;Snow" and "Sy-&gt;Snow" contracts, so one replacer
    /// instance serves both translation pipelines.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlRenameProcedureReplacer : TSqlSingleReplaceAstDelegate<SqlExecute, SqlExecute,TSqlToSnowContext>
    {
        /// <summary>
        /// Schemas under which a call to <c>sp_rename</c> may refer to the built-in.
        /// </summary>
        private static readonly HashSet<string> RenameProcedureSchemas =
            new HashSet<string>(TSqlSystemTablesUtilities.IdentifierComparer) { "sys", "dbo" };

        // Snowflake statement fragments and the sp_rename object types.
        private const string AlterTable = "ALTER TABLE ";
        /// <summary>
        /// Fragments carry their own surrounding spaces so pieces join without separators, e.g.
        /// AlterTable + "t" + Rename + To gives "ALTER TABLE t RENAME TO ".
        /// </summary>
        private const string Rename = " RENAME ";
        private const string RenameConstraint = " RENAME CONSTRAINT ";
        private const string Column = "COLUMN ";
        private const string To = "TO ";
        /// <summary>
        /// Object-type names matched case-insensitively against the trimmed third sp_rename
        /// argument in ClassifyRename.
        /// </summary>
        private const string ObjectType = "OBJECT";
        private const string TableType = "TABLE";
        private const string ColumnType = "COLUMN";

        public override PriorityLevel SCPriority { get { return PriorityLevel.Normal; } }

        protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context)
        {
            string database;
            string schema;
            // Calls whose module name is not [[database.]schema.]sp_rename with schema sys or dbo
            // are never handled here.
            if (!TryGetProcedureName(node, out database, out schema))
            {
                return false;
            }

            // A `dbo.sp_rename` call is only the built-in when the source defines no
            // procedure of its own under that name.
            bool unqualified = TSqlSystemTablesUtilities.IdentifierComparer.Equals(schema, "dbo");
            if (unqualified)
            {
                // A procedure named dbo.sp_rename that resolves but is not built in is a user
                // procedure, so the call must be left alone.
                IProcedureSymbol currentProc = context.SymbolResolver.GetSymbol<IProcedureSymbol>("dbo.sp_rename");
                if (currentProc != null && !currentProc.IsBuiltInElement)
                {
                    return false;
                }
            }

            // The built-in is looked up as "sp_rename" for an unqualified or dbo call and as
            // "sys.sp_rename" for a sys call, e.g. EXEC sys.sp_rename resolves "sys.sp_rename".
            string builtInName = "sp_rename";
            if (schema.Length > 0 && !unqualified)
            {
                builtInName = "sys." + builtInName;
            }
            IProcedureSymbol builtIn = context.SymbolResolver.GetSymbol<IProcedureSymbol>(builtInName);
            // Applies only when the resolver actually knows the built-in; an unknown name leaves
            // the node untouched.
            return builtIn != null && builtIn.IsBuiltInElement;
        }

        protected override SqlExecute NewNode(SqlExecute node, TSqlToSnowContext ctx)
        {
            string database;
            string schema;
            TSqlExecuteBody body = node.ExecuteBody as TSqlExecuteBody;
            IReadOnlyList<SqlExpr> values;
            // The name is parsed again because IsApplicable keeps no state; a failed argument bind
            // also ends on the unsupported path.
            if (!TryGetProcedureName(node, out database, out schema)
                || body == null
                || !TSqlSpRenameArgumentBinder.TryBind(body, out values))
            {
                return UnsupportedNode(node, ctx);
            }

            // The database name is pasted verbatim into generated SQL text, so only simple
            // identifiers pass, e.g. "my-db" fails and the call is marked unsupported.
            if (database != null && !IsSimpleIdentifier(database))
            {
                return UnsupportedNode(node, ctx);
            }
            return GenerateExecuteImmediate(node, values, database, ctx);
        }

        /// <summary>
        /// Matches `[[database.]schema.]sp_rename`. A three-part name yields the
        /// database; a schema, if given, must be <c>sys</c> or <c>dbo</c>.
        /// </summary>
        private static bool TryGetProcedureName(SqlExecute node, out string database, out string schema)
        {
            database = null;
            schema = string.Empty;
            TSqlExecuteBody body = node.ExecuteBody as TSqlExecuteBody;
            if (body == null)
            {
                return false;
            }

            // Three parts peel off the database, e.g. master.sys.sp_rename yields database
            // "master" and leaves ["sys", "sp_rename"]; four or more parts fail below.
            string[] parts = body.ModuleName.Name.Names.ToArray();
            if (parts.Length == 3)
            {
                database = parts[0];
                parts = parts[1..];
            }

            if (parts.Length != 1 && parts.Length != 2)
            {
                return false;
            }

            if (parts.Length == 2)
            {
                schema = parts[0];
                // Any other schema names a user procedure, not the built-in.
                if (!RenameProcedureSchemas.Contains(schema))
                {
                    return false;
                }
            }

            // The last part is compared with the identifier comparer, so casing follows that
            // comparer rather than an ordinal match.
            return TSqlSystemTablesUtilities.IdentifierComparer.Equals(parts[parts.Length - 1], "sp_rename");
        }

        /// <summary>
        /// True for a non-empty name of letters, digits and underscores that does not
        /// start with a digit.
        /// </summary>
        private static bool IsSimpleIdentifier(string name)
        {
            // E.g. "_a1" and "tbl" pass while "1a", "a.b" and "" fail; char.IsLetter also accepts
            // non-ASCII letters.
            return name.Length > 0
                && (char.IsLetter(name[0]) || name[0] == '_')
                && name.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        private static bool IsStringLiteral(SqlExpr expr, out string literal)
        {
            bool isString = false;
            literal = string.Empty;
            // Any SqlLiteralExpr counts here, whatever its literal kind; the out value is its text
            // after trimming, e.g. 'dbo.t' gives dbo.t.
            SqlLiteralExpr literalExpr = expr as SqlLiteralExpr;
            if (literalExpr != null)
            {
                isString = true;
                // Strips one pair of single quotes, then one pair of double quotes.
                literal = LiteralEmitterUtils.SingleTrim(LiteralEmitterUtils.SingleTrim(literalExpr.Literal.Text, '\''), '"');
            }
            return isString;
        }

        /// <summary>
        /// Two arguments rename a table; a third argument names the object type. A
        /// bracket-quoted name is left to the unsupported path because the generated
        /// identifier would be corrupt.
        /// </summary>
        private static SpRenameKind ClassifyRename(SqlExecute node
            , IReadOnlyList<SqlExpr> values, TSqlToSnowContext ctx)
        {
            // Runs before the count check, so a bracket in any literal argument, including the
            // type argument, makes the whole call unsupported.
            if (HasBracketQuotedName(values))
            {
                return SpRenameKind.Unsupported;
            }

            // Only two- or three-argument calls are classified; every other count is unsupported.
            switch (values.Count)
            {
                case 2:
                    return SpRenameKind.Table;
                case 3:
                    string kind;
                    if (IsStringLiteral(values[2], out kind))
                    {
                        if (kind.Equals(ColumnType, StringComparison.OrdinalIgnoreCase))
                        {
                            return SpRenameKind.Column;
                        }
                        if (kind.Equals(TableType, StringComparison.OrdinalIgnoreCase))
                        {
                            return SpRenameKind.Table;
                        }
                        if (kind.Equals(ObjectType, StringComparison.OrdinalIgnoreCase))
                        {
                            // An object with a recorded constraint owner is a
                            // constraint; any other object is taken as a table.
                            string owner;
                            // The owner lookup reads a decoration stored on this node for the
                            // current item, so the result depends on that decoration having been
                            // recorded earlier.
                            if (TSqlRenameConstraintOwnerDecorations.TryGetSpRenameConstraintOwner(
                                    node, ctx.ItemInstance, out owner))
                            {
                                return SpRenameKind.Constraint;
                            }
                            return SpRenameKind.Table;
                        }
                    }
                    // A non-literal third argument or any other type string, e.g. 'INDEX', falls
                    // through to Unsupported.
                    break;
            }
            return SpRenameKind.Unsupported;
        }

        private static bool HasBracketQuotedName(IReadOnlyList<SqlExpr> values)
        {
            foreach (SqlExpr value in values)
            {
                string name;
                if (IsStringLiteral(value, out name) && (name.Contains('[') || name.Contains(']')))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the schema qualifier that the naming settings drop from migrated names.
        /// </summary>
        private static string StripDefaultSchema(string name, TSqlToSnowContext ctx)
        {
            // The schema to drop comes from the naming settings held in the context, so the same
            // literal can migrate differently under different settings.
            return TSqlDatabasePrincipalIds.StripAppliedSchemaQualifier(
                name, TSqlNameProvider.SchemaDroppedAfterRename(ctx));
        }

        /// <summary>
        /// Without a database qualifier the literal name is used, less the dropped
        /// schema; otherwise the name is qualified with the database.
        /// </summary>
        private static bool TryGetOldTableName(SqlExpr objName, string name, string database
            , TSqlToSnowContext ctx, out string qualified)
        {
            if (database == null)
            {
                qualified = StripDefaultSchema(name, ctx);
                return true;
            }
            // The database path re-splits the raw literal rather than the trimmed name, e.g.
            // database "db" and 'dbo.t' give "db.dbo.t", while 't' alone fails.
            return TryQualifyTableName(NameParts(objName), database, out qualified);
        }

        /// <summary>Dot-separated parts of a literal name without its single quotes; empty otherwise.</summary>
        private static string[] NameParts(SqlExpr objName)
        {
            SqlLiteralExpr literal = objName as SqlLiteralExpr;
            return literal == null
                ? Array.Empty<string>()
                : LiteralEmitterUtils.SingleTrim(literal.Literal.Text, '\'').Split('.');
        }

        /// <summary>
        /// Needs at least schema and table; a database part, if present, must name
        /// the given database.
        /// </summary>
        private static bool TryQualifyTableName(IReadOnlyList<string> parts, string database
            , out string qualified)
        {
            qualified = string.Empty;
            // The last two parts must be simple identifiers, so ["t"] or ["dbo", "my t"] fail.
            if (parts.Count < 2
                || !IsSimpleIdentifier(parts[parts.Count - 2])
                || !IsSimpleIdentifier(parts[parts.Count - 1]))
            {
                return false;
            }
            // E.g. ["dbo", "t"] with "db" gives "db.dbo.t"; ["db", "dbo", "t"] gives the same;
            // ["other", "dbo", "t"] and any four-part name give false.
            if (parts.Count == 2 || (parts.Count == 3 && NamesDatabase(parts[0], database)))
            {
                qualified = database + "." + parts[parts.Count - 2] + "." + parts[parts.Count - 1];
                return true;
            }
            return false;
        }

        private static bool NamesDatabase(string part, string database)
        {
            // One surrounding pair of double quotes is removed before comparing, e.g. "\"db\""
            // matches db; a bare "\"\"" is kept as is and fails.
            string name = part.Length > 2 && part[0] == '"' && part[part.Length - 1] == '"'
                ? part[1..^1]
                : part;
            return IsSimpleIdentifier(name) && TSqlSystemTablesUtilities.IdentifierComparer.Equals(name, database);
        }

        /// <summary>
        /// The qualifier of the old name up to and including its last dot, so that an
        /// unqualified new name stays beside the old one.
        /// </summary>
        private static string NewNameQualifier(string oldName)
        {
            int separator = oldName.LastIndexOf('.');
            // E.g. "db.dbo.old" gives "db.dbo." and "old" gives "", so the new name is placed in
            // the same schema as the old one.
            return separator == -1 ? string.Empty : oldName[..(separator + 1)];
        }

        private SqlExecute GenerateAlterTable(SqlExecute node
            , IReadOnlyList<SqlExpr> values, string database, TSqlToSnowContext ctx)
        {
            string firstName;
            // A literal old name can be qualified and schema-stripped; only that path supports a
            // database qualifier.
            if (IsStringLiteral(values[0], out firstName))
            {
                return GenerateAlterTableFromLiteral(node, values, firstName, database, ctx);
            }
            // A runtime old name cannot be qualified with the database in text, so such calls are
            // unsupported.
            if (database != null)
            {
                return UnsupportedNode(node, ctx);
            }
            SqlExpr command;
            string newName;
            // A literal new name is appended as text unqualified, e.g. @t and 'n' give 'ALTER
            // TABLE ' + @t + ' RENAME TO n'.
            if (IsStringLiteral(values[1], out newName))
            {
                command = Sql.Concatenation(Sql.Concatenation(
                    Sql.LiteralExpr(AlterTable), values[0])
                    , Sql.LiteralExpr(Rename + To + newName));
            }
            else
            {
                // Both names are runtime values, so the command is assembled entirely as a
                // concatenation evaluated at run time.
                command = Sql.Concatenation(Sql.Concatenation(Sql.Concatenation(
                    Sql.LiteralExpr(AlterTable), values[0]), Sql.LiteralExpr(Rename + To))
                    , values[1]);
            }
            return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(command));
        }

        private SqlExecute GenerateAlterTableFromLiteral(SqlExecute node
            , IReadOnlyList<SqlExpr> values, string literalFirst, string database, TSqlToSnowContext ctx)
        {
            string oldTableName;
            if (!TryGetOldTableName(values[0], literalFirst, database, ctx, out oldTableName))
            {
                return UnsupportedNode(node, ctx);
            }
            string keyword = AlterTable + oldTableName + Rename + To;
            string newName;
            // A runtime new name still receives the old name's qualifier as literal text before
            // it, e.g. 'ALTER TABLE db.dbo.a RENAME TO db.dbo.' + @n.
            if (!IsStringLiteral(values[1], out newName))
            {
                SqlConcatenation command = Sql.Concatenation(Sql.LiteralExpr(keyword
                        + NewNameQualifier(oldTableName)), values[1]);
                return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(command));
            }
            // A dotted new name is taken as already qualified and used exactly as written.
            if (newName.Contains('.'))
            {
                return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(Sql.LiteralExpr(keyword + newName)));
            }
            // E.g. old name db.dbo.a and new name b give "ALTER TABLE db.dbo.a RENAME TO
            // db.dbo.b".
            string command2 = keyword + NewNameQualifier(oldTableName) + newName;
            return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(Sql.LiteralExpr(command2)));
        }

        private SqlExecute GenerateAlterTableConstraint(SqlExecute node
            , IReadOnlyList<SqlExpr> values, string database, TSqlToSnowContext ctx)
        {
            // A constraint rename needs the recorded owner table and literal names;
            // a database-qualified call is not supported.
            string owner;
            string oldName;
            string newName;
            if (database != null
                || !TSqlRenameConstraintOwnerDecorations.TryGetSpRenameConstraintOwner(node, ctx.ItemInstance, out owner)
                || !IsStringLiteral(values[0], out oldName)
                || !IsStringLiteral(values[1], out newName))
            {
                return UnsupportedNode(node, ctx);
            }
            // The owner table comes from the recorded decoration with the default schema stripped;
            // both constraint names pass through Unqualify before being placed in the text.
            var command = Sql.LiteralExpr(AlterTable + StripDefaultSchema(owner, ctx) + RenameConstraint
                + TSqlQualifiedName.Unqualify(oldName) + " " + To + TSqlQualifiedName.Unqualify(newName));
            return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(command));
        }

        private SqlExecute GenerateAlterTableColumn(SqlExecute node
            , IReadOnlyList<SqlExpr> values, string database, TSqlToSnowContext context)
        {
            bool unsupported = false;
            SqlExpr command;
            string secondName;
            // thirdIsString tracks values[1], the new column name, and secondName holds its
            // trimmed text.
            bool thirdIsString = IsStringLiteral(values[1], out secondName);
            string tableName;
            var firstIsString = IsStringLiteral(values[0], out tableName);
            string newTableName = string.Empty;
            string oldColumnName = string.Empty;
            SqlExpr tableDatabase = null;
            SqlExpr tableOwner = null;
            if (firstIsString && database != null)
            {
                // The last part is the column and the rest is the table, e.g. 'dbo.t.c' with
                // database "db" gives table "db.dbo.t" and column "c".
                string[] parts = NameParts(values[0]);
                if (IsSimpleIdentifier(parts[parts.Length - 1])
                    && TryQualifyTableName(parts[..^1], database, out newTableName))
                {
                    oldColumnName = parts[parts.Length - 1];
                }
                else
                {
                    unsupported = true;
                }
            }
            else if (firstIsString)
            {
                // Without a database the split is at the last dot, e.g. 'dbo.t.c' gives table
                // dbo.t (then schema-stripped) and column c; a bare 'c' is unsupported.
                int separator = tableName.LastIndexOf('.');
                if (separator != -1)
                {
                    newTableName = StripDefaultSchema(tableName[..separator], context);
                    oldColumnName = tableName[(separator + 1)..];
                }
                else
                {
                    unsupported = true;
                }
            }
            else if (database == null && values[0] is SqlPlus databasePlus
                && databasePlus.Left is SqlPlus ownerPlus
                && IsStringLiteral(ownerPlus.Right, out string ownerDot) && ownerDot.Equals("."))
            {
                tableDatabase = ownerPlus.Left;
                tableOwner = databasePlus.Right;
            }
            else
            {
                unsupported = true;
            }

            if (!unsupported)
            {
                if (firstIsString && thirdIsString)
                {
                    // Table and names all known: plain literal concatenation.
                    command = Sql.LiteralExpr(AlterTable + newTableName + Rename + Column
                        + oldColumnName + " " + To + secondName);
                }
                else if (firstIsString && !thirdIsString)
                {
                    // Table known but the new column name is runtime: literal keyword tail.
                    command = Sql.Concatenation(Sql.LiteralExpr(AlterTable + newTableName + Rename + Column
                        + oldColumnName + " " + To), values[1]);
                }
                else if (!firstIsString && thirdIsString)
                {
                    // Table and column come from `table + '.' + column` at runtime;
                    // the new column name is known.
                    command = Sql.Concatenation(Sql.Concatenation(Sql.Concatenation(Sql.Concatenation(
                        Sql.LiteralExpr(AlterTable), tableDatabase), Sql.LiteralExpr(Rename + Column))
                        , tableOwner), Sql.LiteralExpr(" " + To + secondName));
                }
                else
                {
                    // Table, column and new name are all runtime expressions.
                    command = Sql.Concatenation(Sql.Concatenation(Sql.Concatenation(Sql.Concatenation(
                        Sql.Concatenation(Sql.LiteralExpr(AlterTable), tableDatabase)
                        , Sql.LiteralExpr(Rename + Column)), tableOwner), Sql.LiteralExpr(" " + To))
                        , values[1]);
                }
            }
            else
            {
                // Any argument shape not matched above, including a runtime first argument when a
                // database was given, ends here.
                return UnsupportedNode(node, context);
            }
            return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(command));
        }

        private SqlExecute GenerateExecuteImmediate(SqlExecute node
            , IReadOnlyList<SqlExpr> values, string database, TSqlToSnowContext ctx)
        {
            // Classification happens once here; each generator then revalidates its own arguments
            // and can still fall back to the unsupported node.
            SpRenameKind renameKind = ClassifyRename(node, values, ctx);
            switch (renameKind)
            {
                case SpRenameKind.Column:
                    return GenerateAlterTableColumn(node, values, database, ctx);
                case SpRenameKind.Table:
                    return GenerateAlterTable(node, values, database, ctx);
                case SpRenameKind.Constraint:
                    return GenerateAlterTableConstraint(node, values, database, ctx);
                default:
                    return UnsupportedNode(node, ctx);
            }
        }

        /// <summary>
        /// Returns the original node unchanged apart from the issue decoration, so the output keeps
        /// the T-SQL call with a marker naming SP_RENAME.
        /// </summary>
        private SqlExecute UnsupportedNode(SqlExecute node, TSqlToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, Miberia.Snow.Issues.IssueName.SystemProcedureNotSupported
                , default(CommentPos), new[] { "SP_RENAME" });
            return node;
        }

        /// <summary>
        /// The kind of object an sp_rename call renames.
        /// </summary>
        private enum SpRenameKind
        {
            Table,
            Column,
            Constraint,
            Unsupported,
        }
    }
}
