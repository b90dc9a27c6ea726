using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlCursorLifetimePreprocess : BaseSearchAstDelegate<TSqlRoutineBody, TSqlPreProcessContext>
    {
        private const string LifetimeSuffixSeparator = "_";
        private const int FirstLifetimeSuffix = 2;

        private readonly ITSqlProcedureVariableTransformationProvider nameProvider;

        [ImportingConstructor]
        public TSqlCursorLifetimePreprocess(ITSqlProcedureVariableTransformationProvider nameProvider)
        {
            this.nameProvider = nameProvider;
        }

        protected override void EnterNodeLogic(TSqlRoutineBody node, TSqlPreProcessContext ctx)
        {
            // Keys are compared ignoring case, and an empty key is never planned; only names
            // declared at least twice need new names.
            var keys = node.Descendants()
                .OfType<SqlCursorDeclare>()
                .GroupBy(
                    declaration => TSqlToSSCursorBindingUtils.GetCursorKey(declaration.CursorName),
                    StringComparer.OrdinalIgnoreCase)
                .Where(group => group.Key.Length > 0
                    && group.Skip(1).Any())
                .Select(group => group.Key)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            // With no reused key there is nothing to rename, and the body is not indexed.
            if (keys.Count == 0)
            {
                return;
            }

            var body = BodyIndex.Build(node, keys);
            // A jump could move execution across a boundary that the tree cannot show.
            if (body.HasGoto)
            {
                return;
            }

            var listings = new Dictionary<SqlCursorDeclare, Listing>(ReferenceEqualityComparer.Instance);
            // The dictionary compares declarations by reference, so two declarations with equal
            // content remain separate.
            CollectListings(node.Statements.ToList(), [], [], listings);
            var usedNames = CollectUsedNames(node, ctx);
            foreach (var key in keys)
            {
                var lifetimes = PlanLifetimes(key, body, listings);
                if (lifetimes is not null)
                {
                    AssignLifetimeNames(key, lifetimes, body, usedNames, ctx);
                }
            }
        }

        /// <summary>
        /// Plans the lifetimes of every cursor reusing one statically known key, or declines the key when
        /// any lifetime cannot be established with complete certainty.
        /// </summary>
        private static List<Lifetime> PlanLifetimes(
            string key,
            BodyIndex body,
            Dictionary<SqlCursorDeclare, Listing> listings)
        {
            var cursorStatements = body.CursorStatements
                .Where(statement => key.Equals(statement.Key, StringComparison.OrdinalIgnoreCase))
                .ToList();
            // One global or non-plain usage of the key voids the whole key, since a partial rename
            // would leave statements pointing at different cursors.
            if (cursorStatements.Exists(statement => !statement.IsPlainLocalName))
            {
                return null;
            }

            var declarations = cursorStatements
                .Select(statement => statement.Node)
                .OfType<SqlCursorDeclare>()
                .ToList();
            var lifetimes = new List<Lifetime>();
            foreach (var declaration in declarations)
            {
                // Only a local cursor declared over a query, in a known statement list, can be planned.
                if (!listings.TryGetValue(declaration, out var listing)
                    || !declaration.SetQueryOrName.HasValue
                    || TSqlCursorBindAdmissionPreprocess.IsGlobalCursor(declaration))
                {
                    return null;
                }

                lifetimes.Add(new Lifetime(declaration, listing, FindCertainEnd(key, listing)));
            }

            // A departure that cannot be followed with complete certainty voids the whole key.
            for (var i = 0; i + 1 < lifetimes.Count; i++)
            {
                var earlier = lifetimes[i];
                var later = lifetimes[i + 1];
                var departure = earlier.End;
                if (departure is null
                    || body.Order[departure] >= body.Order[later.Declaration]
                    || !earlier.Listing.TryBodies.All(tryBody => ContainsNode(later.Listing.TryBodies, tryBody)))
                {
                    return null;
                }
            }

            // A last lifetime that lasts to the end of the body may not share a loop with an earlier one.
            var last = lifetimes[lifetimes.Count - 1];
            if (last.End is null
                && lifetimes.Take(lifetimes.Count - 1).Any(
                    earlier => earlier.Listing.Loops.Any(loop => ContainsNode(last.Listing.Loops, loop))))
            {
                return null;
            }

            foreach (var lifetime in lifetimes)
            {
                // A declaring statement missing from the document order cannot be given a range,
                // so the key is declined.
                if (!body.Order.TryGetValue(lifetime.Listing.Statement, out var start))
                {
                    return null;
                }

                var finalStatement = lifetime.Listing.Statements.Last();
                var departure = lifetime.End;
                if (departure is not null)
                {
                    // The lifetime's range stops at its own DEALLOCATE; without one it runs to the
                    // end of the declaring list, including the full subtree of its last statement.
                    finalStatement = lifetime.Listing.Statements.First(
                        statement => ReferenceEquals(Unwrap(statement), departure));
                }

                lifetime.Start = start;
                lifetime.Finish = body.SubtreeEnd(finalStatement);
            }

            // Every usage must belong to a lifetime, or the whole key is dismissed.
            foreach (var cursorStatement in cursorStatements)
            {
                // Lifetimes are ordered and their ranges do not overlap, since each earlier one
                // ends before the later declaration, so the first match is the only one.
                var owner = FindLifetime(lifetimes, cursorStatement.Index);
                if (owner is null)
                {
                    return null;
                }

                owner.Statements.Add(cursorStatement.Node);
            }

            // Checked after ranges are built so that any mention at all voids the key, wherever it
            // appears.
            if (body.Mentions.Any(mention => key.Equals(mention.Key, StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            return lifetimes;
        }

        /// <summary>
        /// Finds the DEALLOCATE of the lifetime's own cursor, following the one listing it was
        /// declared in. A null result means no such DEALLOCATE is reached with certainty, either because
        /// there is none or because a statement before it could leave the list.
        /// </summary>
        private static TSqlDeallocate FindCertainEnd(string key, Listing listing)
        {
            // The scan starts just after the declaration and stops at the first statement that
            // could break, continue, return or jump out, because a DEALLOCATE after it might never
            // run.
            for (var i = listing.Position + 1; i < listing.Statements.Count; i++)
            {
                var statement = Unwrap(listing.Statements[i]);
                if (statement is TSqlDeallocate deallocate
                    && key.Equals(TSqlToSSCursorBindingUtils.GetCursorKey(deallocate.CursorName), StringComparison.OrdinalIgnoreCase))
                {
                    return deallocate;
                }

                if (CanLeaveTheList(statement))
                {
                    return null;
                }
            }

            return null;
        }

        private static bool CanLeaveTheList(ISqlStatement statement)
        {
            // A compound counts if any jump lies anywhere beneath it, even one that would stay
            // inside it, which keeps the test on the certain side.
            return IsJump(statement) || (statement is ICompound compound && compound.Descendants().Any(IsJump));
        }

        private static bool IsJump(object node)
        {
            return node is SqlFlowInterruptionStatement or SqlReturnStatement or SqlGoto;
        }

        private static Lifetime FindLifetime(List<Lifetime> lifetimes, int index)
        {
            return lifetimes.Find(lifetime => lifetime.Start <= index && index <= lifetime.Finish);
        }

        private static bool ContainsNode(List<object> nodes, object node)
        {
            return nodes.Exists(candidate => ReferenceEquals(candidate, node));
        }

        /// <summary>
        /// Names every lifetime after the first with the original name and the next free suffix,
        /// recording that name on each statement of the lifetime.
        /// </summary>
        private static void AssignLifetimeNames(
            string key,
            List<Lifetime> lifetimes,
            BodyIndex body,
            HashSet<string> usedNames,
            TSqlPreProcessContext ctx)
        {
            // The first lifetime keeps the original name, and later ones get suffixes starting at
            // 2, e.g. c, c_2, c_3; a taken name is skipped, so c_2 already present yields c_3 for
            // the second lifetime.
            var originalName = lifetimes[0].Declaration.CursorName.GetName();
            var suffix = FirstLifetimeSuffix;
            foreach (var lifetime in lifetimes.Skip(1))
            {
                var name = $"{originalName}{LifetimeSuffixSeparator}{suffix}";
                // Adding each new name to usedNames keeps later keys from taking a name handed out
                // here.
                while (!usedNames.Add(name))
                {
                    suffix++;
                    name = $"{originalName}{LifetimeSuffixSeparator}{suffix}";
                }

                // Advancing after a success keeps suffixes increasing within one key.
                suffix++;
                foreach (var statement in lifetime.Statements)
                {
                    TSqlDecorations.SetCursorLifetimeName(statement, ctx.ItemInstance, name);
                }
            }
        }

        private HashSet<string> CollectUsedNames(TSqlRoutineBody node, TSqlPreProcessContext context)
        {
            var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var sqlName in node.Descendants().OfType<ISqlName>())
            {
                var name = sqlName.GetName();
                if (!string.IsNullOrEmpty(name))
                {
                    // Names are recorded both without '@' and in transformed variable form, so a
                    // generated cursor name cannot match a variable or parameter after conversion.
                    usedNames.Add(name.TrimStart('@'));
                    if (name.StartsWith('@'))
                    {
                        usedNames.Add(nameProvider.TransformName(name));
                    }
                }
            }

            // Parameters sit outside the routine body, so they are read from the enclosing CREATE
            // PROCEDURE when there is one.
            var procedure = context.GetParents().FirstOfType<SqlCreateProcedure>(context);
            if (procedure is not null && procedure.ParameterList.HasValue)
            {
                foreach (var parameter in procedure.ParameterList.Value.ParametersDeclarionList.OfType<TSqlProcedureParameter>())
                {
                    if (parameter.Name.HasValue)
                    {
                        var parameterName = parameter.Name.Value.GetName();
                        usedNames.Add(parameterName.TrimStart('@'));
                        usedNames.Add(nameProvider.TransformName(parameterName));
                    }
                }
            }

            return usedNames;
        }

        /// <summary>
        /// Walks the statements lists in document order, recording for every cursor declaration its own
        /// listing, its position and the constructs it is captured beneath.
        /// </summary>
        private static void CollectListings(
            List<ISqlStatement> statements,
            List<object> tryBodies,
            List<object> loops,
            Dictionary<SqlCursorDeclare, Listing> listings)
        {
            for (var i = 0; i < statements.Count; i++)
            {
                var statement = Unwrap(statements[i]);
                switch (statement)
                {
                    case SqlCursorDeclare declaration:
                        // The listing holds the wrapped statement as it appears in the list, since
                        // Order and SubtreeEnd are keyed by that node, not by the unwrapped one.
                        listings[declaration] = new Listing(statements, i, statements[i], tryBodies, loops);
                        break;
                    case SqlCompoundStat compound:
                        CollectListings(compound.Statements.ToList(), tryBodies, loops, listings);
                        break;
                    case TSqlTryCatchStatement tryCatch:
                        CollectListings(
                            tryCatch.TryStatement.ToList(),
                            [.. tryBodies, tryCatch],
                            loops,
                            listings);
                        CollectListings(tryCatch.CatchStatement.ToList(), tryBodies, loops, listings);
                        break;
                    case SqlBaseIf baseIf:
                        CollectListings(baseIf.Statements.ToList(), tryBodies, loops, listings);
                        foreach (var elseIf in baseIf.ElseIf)
                        {
                            CollectListings(elseIf.Statements.ToList(), tryBodies, loops, listings);
                        }

                        if (baseIf.Else.HasValue)
                        {
                            CollectListings(baseIf.Else.Value.Statements.ToList(), tryBodies, loops, listings);
                        }

                        break;
                    // A WHILE without a body contributes no listings.
                    case SqlWhile { Body: not null } whileCompound:
                        CollectListings(
                            whileCompound.Body.Statements.ToList(),
                            tryBodies,
                            [.. loops, whileCompound],
                            listings);
                        break;
                    default:
                        break;
                }
            }
        }

        private static ISqlStatement Unwrap(ISqlStatement statement)
        {
            // Wrappers may be nested, so they are peeled until a statement that is not a wrapper
            // remains.
            while (statement is TSqlStat wrapper)
            {
                statement = wrapper.Stat;
            }

            return statement;
        }

        /// <summary>
        /// One walk over the body, recording the document order of every node, the statements that name
        /// a reused cursor key, every other mention of such a key, and whether the body contains a GOTO.
        /// </summary>
        private sealed class BodyIndex
        {
            private BodyIndex()
            {
            }

            public Dictionary<object, int> Order { get; } = new(ReferenceEqualityComparer.Instance);

            public List<CursorStatement> CursorStatements { get; } = [];

            public List<Mention> Mentions { get; } = [];

            public bool HasGoto { get; private set; }

            public static BodyIndex Build(TSqlRoutineBody node, HashSet<string> keys)
            {
                var index = new BodyIndex();
                var inSubtree = new HashSet<object>(ReferenceEqualityComparer.Instance);
                var subtreeEnd = -1;
                var i = 0;
                foreach (var descendant in node.Descendants())
                {
                    index.Order[descendant] = i;
                    if (descendant is SqlGoto)
                    {
                        index.HasGoto = true;
                    }

                    if (descendant is ICompound compound
                        && GetCursorName(compound) is { Item1: ISqlName name } cursorName)
                    {
                        inSubtree.Add(name);
                        var key = TSqlToSSCursorBindingUtils.GetCursorKey(name);
                        if (!keys.Contains(key))
                        {
                            i++;
                            continue;
                        }

                        index.CursorStatements.Add(
                            new CursorStatement(i, compound, key, !cursorName.Item2 && IsPlainIdentifier(name)));
                    }
                    // The name of a cursor statement, and everything beneath it, is not a mention.
                    else if (i > subtreeEnd && inSubtree.Contains(descendant))
                    {
                        subtreeEnd = i;
                        if (descendant is ICompound inner)
                        {
                            // Descendants are numbered in the same walk order, so a compound that
                            // starts at index s covers indexes s through s plus its descendant
                            // count.
                            subtreeEnd += inner.Descendants().Count();
                        }
                    }
                    else if (i > subtreeEnd && GetMentionKey(descendant) is { } mentionKey && keys.Contains(mentionKey))
                    {
                        index.Mentions.Add(new Mention(i, mentionKey));
                    }

                    i++;
                }

                return index;
            }

            /// <summary>
            /// The last document index inside the statement's subtree.
            /// </summary>
            public int SubtreeEnd(ISqlStatement statement)
            {
                var start = Order[statement];
                return statement is ICompound compound
                    ? start + compound.Descendants().Count()
                    : start;
            }

            private static (ISqlName, bool)? GetCursorName(ICompound node)
            {
                return node switch
                {
                    SqlCursorDeclare declaration => (declaration.CursorName, TSqlCursorBindAdmissionPreprocess.IsGlobalCursor(declaration)),
                    TSqlOpen open => (open.CursorName, open.Global.HasValue),
                    TSqlClose close => (close.Value is SqlCloseStatementName name ? name.Name : null, close.Global.HasValue),
                    TSqlFetchStatement fetch => (fetch.FetchTarget is SqlFetchName name ? name.Name : null, fetch.Global.HasValue),
                    TSqlDeallocate deallocate => (deallocate.CursorName, deallocate.Global.HasValue),
                    _ => null,
                };
            }

            private static string GetMentionKey(object node)
            {
                var name = node is ISqlName asName
                    ? asName.GetName()
                    : node is SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NationalString } literal
                        ? literal.GetUnquotedLiteral()
                        : null;
                // Names beginning with '@' are variables and can never name a cursor here, so they
                // are not mentions.
                if (string.IsNullOrEmpty(name) || name.StartsWith('@'))
                {
                    return null;
                }

                return CommonUtils.ToSnowflakeIdentifier(name, null, false, true, null);
            }

            private static bool IsPlainIdentifier(ISqlName name)
            {
                var value = name.GetName();
                // Only a letter or underscore followed by letters, digits or underscores counts,
                // so quoted or special-character names are declined.
                return !string.IsNullOrEmpty(value)
                    && (char.IsLetter(value[0]) || value[0] == '_')
                    && value.All(character => char.IsLetterOrDigit(character) || character == '_');
            }
        }

        /// <summary>
        /// The statement list a cursor is declared in, its position there, and the try bodies and loops
        /// enclosing it.
        /// </summary>
        private sealed record Listing(
            List<ISqlStatement> Statements,
            int Position,
            ISqlStatement Statement,
            List<object> TryBodies,
            List<object> Loops);

        /// <summary>
        /// One usage lifetime of a reusable cursor: the declaration, the listing it is declared in,
        /// the DEALLOCATE that ends it, the document range it spans, and the statements that use it.
        /// </summary>
        private sealed class Lifetime
        {
            public Lifetime(SqlCursorDeclare declaration, Listing listing, TSqlDeallocate end)
            {
                Declaration = declaration;
                Listing = listing;
                End = end;
                Statements = [];
            }

            public SqlCursorDeclare Declaration { get; }

            public Listing Listing { get; }

            /// <summary>
            /// The DEALLOCATE of this cursor in its declaring listing, or null when none is reached with
            /// certainty.
            /// </summary>
            public TSqlDeallocate End { get; }

            public int Start { get; set; }

            public int Finish { get; set; }

            public List<ICompound> Statements { get; }
        }

        /// <summary>
        /// A statement that names a cursor, with its document index, the key it names, and whether
        /// the name is a plain identifier of a local cursor.
        /// </summary>
        private sealed record CursorStatement(int Index, ICompound Node, string Key, bool IsPlainLocalName);

        /// <summary>
        /// A node, anywhere in the body, that names a statically known cursor key without driving
        /// a cursor statement.
        /// </summary>
        private sealed record Mention(int Index, string Key);
    }
}
