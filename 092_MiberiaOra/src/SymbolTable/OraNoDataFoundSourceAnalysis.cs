using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.SymbolTable
{
    // Decides by a syntactic scan of the routine body alone whether a
    // NO_DATA_FOUND exception can only be raised by the routine's own
    // statements.
    public static class OraNoDataFoundSourceAnalysis
    {
        private const string NoDataFoundName = "NO_DATA_FOUND";

        // Names that may appear as direct references in an expression without
        // being declared: pseudo-variables and boolean literals.
        private static readonly HashSet<string> PseudoNames =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "SQLCODE", "SQLERRM", "TRUE", "FALSE"
            };

        /// <summary>
        /// Returns false as soon as a construct is found whose effect cannot be judged from the
        /// syntax alone; otherwise returns true only when every plain name it reads is a parameter,
        /// a local variable, a local constant or a pseudo-name.
        /// </summary>
        public static bool RaisesOnlyFromOwnStatements(
            SqlRoutineBody body,
            string selfName,
            IEnumerable<string> parameterNames)
        {
            // A wrapper body is replaced by its source body, so only the source body is checked.
            if (body is OraPlRoutineBody routineBody)
                body = routineBody.SourceBody;

            // Only bodies with a declare section are analysed; any other body returns false.
            if (!(body is OraPlProcedureDeclareSectionBody))
                return false;

            var keyFactory = OraSymbolKeyFactory.Instance;
            var allowedNames = new HashSet<ISymbolKey>(
                System.Linq.Enumerable.Select(parameterNames, keyFactory.CreateKey));
            var directNameReferences = new List<ISymbolKey>();
            // With a null selfName, selfKey stays null, so any procedure call, even a recursive
            // one, returns false.
            ISymbolKey selfKey = null;
            if (selfName != null)
            {
                selfKey = keyFactory.CreateKey(selfName);
            }

            // Uses an explicit stack instead of recursion, so deeply nested bodies do not grow the
            // call stack; visiting order does not affect the result.
            var pending = new Stack<ICompound>();
            pending.Push(body);

            while (pending.Count > 0)
            {
                var node = pending.Pop();
                switch (node)
                {
                    // Nested routines, exception pragmas, dynamic SQL and
                    // calls cannot be decided syntactically.
                    case OraPlRoutineElement _:
                    case SqlCreateProcedure _:
                    case SqlCreateFunction _:
                    case OraPlPragmaExceptionInit _:
                    case ISqlDynamicSqlExecution _:
                    // Guards order the cases: this must come before the DML case, or a dynamic SQL
                    // statement that is also DML would be skipped.
                    case OraStat stat when stat.Stat is ISqlDynamicSqlExecution || stat is ISqlNodeWithSignatureCall:
                        return false;

                    // DML statements are the routine's own statements.
                    case OraStat dmlStat when dmlStat.Stat is ISqlDml:
                        // Skips the whole DML subtree, so names used inside the DML are not
                        // collected.
                        continue;

                    case OraStat _:
                        break;

                    // Any function call returns false, because the called function might raise the
                    // exception itself.
                    case SqlFunctionExpr _:
                        return false;

                    // Only a procedure call to the routine itself is allowed.
                    // The equality is decided by the parser-owned key, not by
                    // comparing the raw names.
                    case ISqlNodeWithSignatureCall call:
                        if (call is OraPlProcedureCall ownCall && selfKey != null && NamesRoutine(ownCall.Name, selfKey))
                            break;
                        return false;

                    // A local declaration of NO_DATA_FOUND makes the decision
                    // impossible.
                    case OraPlExceptionDeclaration declaration:
                        if (IsNoDataFound(declaration.ExceptionName))
                            return false;
                        break;

                    case SqlRaise _:
                        // A RAISE subtree is not scanned, so a name it uses is not checked.
                        continue;

                    case SqlExceptionHandler handler:
                        // Only the handler statements are scanned; the handler's exception names
                        // are not added as references.
                        PushAll(pending, handler.Statements.OfType<ICompound>());
                        continue;

                    // Block-local variables and constants are allowed names.
                    case SqlLocalVariableDeclare variableDeclaration:
                        // A name is added to allowed names only once its declaration is popped,
                        // but all references are checked at the end, so a name is accepted
                        // wherever it is declared in the body.
                        allowedNames.UnionWith(variableDeclaration.VariablesNames.Names.Select(
                            name => keyFactory.CreateKey(name.GetName(NameFormat.SimpleQualified))));
                        break;

                    case OraPlConstantDeclaration constantDeclaration:
                        allowedNames.Add(keyFactory.CreateKey(
                            constantDeclaration.ConstantName.GetName(NameFormat.SimpleQualified)));
                        break;

                    case SqlSingleNameExpr singleNameExpr:
                        string firstName = System.Linq.Enumerable.FirstOrDefault(
                            singleNameExpr.Names);
                        if (firstName != null)
                        {
                            // Pseudo-variables (sqlcode, sqlerrm) and boolean
                            // literals (true, false) are never declared, so
                            // they are accepted unconditionally; anything else
                            // must be a known, allowed name.
                            if (PseudoNames.Contains(firstName))
                                continue;
                            // Only the first part of a dotted name is checked; the member parts
                            // after it are ignored.
                            directNameReferences.Add(keyFactory.CreateKey(firstName));
                            continue;
                        }
                        break;
                }

                PushAll(pending, node.Children(false).OfType<ICompound>());
            }

            // With no collected references the result is true.
            return directNameReferences.All(allowedNames.Contains);
        }

        /// <summary>
        /// True when the call name denotes THIS routine: a single-part name
        /// whose parser-owned key is the routine's.
        /// </summary>
        private static bool NamesRoutine(SqlName name, ISymbolKey routineKey)
        {
            // A qualified name such as pkg.proc is never taken as the routine itself, even if its
            // last part matches.
            return System.Linq.Enumerable.Count(name.Names) == 1
                && routineKey.Equals(OraSymbolKeyFactory.Instance.CreateKey(name.GetName(NameFormat.SimpleQualified)));
        }

        private static bool IsNoDataFound(SqlName name)
        {
            return OraSymbolKeyFactory.Instance.CreateKey(name.GetName(NameFormat.SimpleQualified))
                .Equals(OraSymbolKeyFactory.Instance.CreateKey(NoDataFoundName));
        }

        private static void PushAll(
            Stack<ICompound> pending,
            IEnumerable<ICompound> children)
        {
            foreach (var child in children)
                pending.Push(child);
        }
    }
}
