/*
 * Turns target SQL for one revision into a flat list of coverage operations. Text is normalized
 * first (database tokens rewritten and, for engine output, resolve markers removed), parsed with
 * the Snowflake parser, then walked in order. Each coverable statement or WITH-CTE becomes one
 * operation tagged with its kind, signatures and the control-flow constructs around it.
 * EndpointState keeps that stack of constructs in step as nodes are entered and left. Parse throws
 * on SQL with parser errors, while the TryParse variants return null instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.Testing.Coverage;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Alignment;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Walkers.Converted;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

internal static class EndpointParser
{
    /// <summary>
    /// Matches &lt;%NAME%&gt; placeholders; NormalizeTokens turns &lt;%MY_DB%&gt; into
    /// SCAI_TOKEN_MY_DB, an identifier-shaped word.
    /// </summary>
    private static readonly Regex DatabaseToken = new(@"<%([A-Za-z0-9_]+)%>", RegexOptions.CultureInvariant);
    /// <summary>
    /// The lazy .*? keeps each match to one marker block, and the match is replaced with a space so
    /// the text on either side stays separated.
    /// </summary>
    private static readonly Regex EwiMarker = new(@"!!!RESOLVE EWI!!!\s*/\*\*\*.*?\*\*\*/\s*!!!", RegexOptions.CultureInvariant);

    internal static string NormalizeTokens(string sql) =>
        DatabaseToken.Replace(sql, match => "SCAI_TOKEN_" + match.Groups[1].Value);

    internal static string NormalizeEngineOutput(string sql) =>
        NormalizeTokens(EwiMarker.Replace(sql, " "));

    internal static ParsedEndpoint Parse(string target, string revision) =>
        ParseNormalized(NormalizeTokens(target), revision);

    private static ParsedEndpoint ParseNormalized(string normalized, string revision)
    {
        // Any parser error rejects the whole text rather than yielding a partial operation list.
        var parsed = new SnowflakeSourceParser().Parse(normalized, "history.sql");
        if (parsed.Errors.Count > 0)
        {
            throw new InvalidDataException("Target SQL contains parser errors.");
        }
        var walker = new EndpointWalk(revision);
        walker.Run(parsed.Root);
        return new ParsedEndpoint(walker.Operations);
    }

    private sealed class EndpointState : SearchState
    {
        /// <summary>
        /// Open control-flow nodes, innermost on top, each paired with a "TypeId:hash" header key
        /// that is computed once on entry.
        /// </summary>
        private readonly Stack<(ICompound Node, string Header)> controls = new();

        public void Enter(ICompound node)
        {
            if (IsControl(node))
            {
                controls.Push((node, $"{node.TypeId}:" +
                    $"{CoverageArtifactStore.Hash(Header(node))}"));
            }
        }

        public void Leave(ICompound node)
        {
            // Leave fires for every compound node, but only control nodes were pushed, so the
            // reference check pops just when the matching control closes.
            if (controls.TryPeek(out var last) && ReferenceEquals(last.Node, node))
            {
                controls.Pop();
            }
        }

        /// <summary>
        /// A stack enumerates top-first, so Reverse lists the outermost first: an outer control
        /// with TypeId X around an inner Y gives Scope root/X/Y and ControlPath /X:hash/Y:hash.
        /// </summary>
        public string ControlPath => string.Concat(controls.Reverse()
            .Select(control => "/" + control.Header));

        public string Scope => "root" + string.Concat(controls.Reverse()
            .Select(control => "/" + control.Node.TypeId));
    }

    private sealed class EndpointWalk(string revision)
    {
        public List<CoverageOperation> Operations { get; } = [];

        public void Run(ICompound root)
        {
            var searcher = new Searcher<EndpointState>
            {
                Spec = Spec()
            };
            // In-order traversal with the enter and leave hooks keeps the control stack equal to
            // the current node's control ancestors when an operation is recorded.
            searcher.Execute(root, Traversal.InOrder, new EndpointState());
        }

        private SpecDef<EndpointState> Spec()
        {
            return RSpec<ReplaceState>.New<ICompound, EndpointState>(
                (node, state) =>
                {
                    if (node is not ISqlCoverableElement element)
                    {
                        return;
                    }
                    var kind = Kind(element);
                    if (kind == null)
                    {
                        return;
                    }
                    // Id is the revision plus the running count, so revision r1 yields r1:0, r1:1
                    // and so on in traversal order; only DDL_ALTER_TABLE operations carry
                    // AlterAddParts.
                    Operations.Add(new(
                        $"{revision}:{Operations.Count}",
                        kind,
                        CanonicalSignature.ComputeExact(node),
                        StatementFingerprint.ComputeCanonicalKey(kind, node),
                        state.Scope)
                    {
                        AlterAddParts = kind == "DDL_ALTER_TABLE" ?
                            AlterAddExpansion.Parts(node) : null,
                        ControlPath = state.ControlPath
                    });
                    state.Visitor.SkipChildren(false);
                },
                (node, state) => state.Enter(node),
                (node, state) => state.Leave(node)) +
                RSpec<ReplaceState>.New<SqlWithCte, EndpointState>(
                    (withCte, state) =>
                    {
                        // A WITH-CTE is classified by LeafKindMap rather than Kind, and its
                        // canonical key comes from the wrapped statement when present, else from
                        // the CTE node itself.
                        var kind = LeafKindMap.ClassifyWithCte(withCte);
                        Operations.Add(new(
                            $"{revision}:{Operations.Count}",
                            kind,
                            CanonicalSignature.ComputeExact(withCte),
                            StatementFingerprint.ComputeCanonicalKey(kind, withCte.Statement ?? (ICompound)withCte),
                            state.Scope)
                        {
                            ControlPath = state.ControlPath
                        });
                        state.Visitor.SkipChildren(false);
                    });
        }

        private static string Kind(ISqlCoverableElement element)
        {
            // Null means no operation is recorded: the element has no inherent kind or is flagged
            // context-only or opaque.
            if (element.CoverageKind is not CoverageKind inherent ||
                (element.CoverageTraits & (CoverageTraits.ContextOnly | CoverageTraits.Opaque)) != 0)
            {
                return null;
            }
            return inherent == CoverageKind.DQL_SELECT ? "DQL_SELECT" : inherent.ToString();
        }
    }

    private static bool IsControl(ICompound node) =>
        node is ISqlControlOfFlowStatement or SqlElseIf or SqlElse or
        SqlCaseWhenStatement or SqlCaseElseStatement or SqlExceptionHandler;

    private static bool IsBody(ICompound node) => node is SfStat or SqlBaseLoopBody;

    private static string Header(ICompound node)
    {
        // The header has the form C<TypeId>(...), and each atom is length-prefixed, for example
        // A5:hello, so adjacent atoms cannot run together ambiguously.
        var text = new System.Text.StringBuilder().Append('C').Append(node.TypeId).Append('(');
        foreach (var member in CanonicalSignature.DirectMembers(node, []))
        {
            if (member is not ICompound nested)
            {
                var atom = CanonicalSignature.ExactAtom((IAtom)member);
                text.Append('A').Append(atom.Length).Append(':').Append(atom);
            }
            else if (IsControl(nested))
            {
                text.Append(Header(nested));
            }
            else if (!IsBody(nested))
            {
                text.Append(CanonicalSignature.ComputeExact(nested));
            }
        }
        // A REPEAT node also folds in the condition from ScopeConditions, marked with K.
        if (node is SqlRepeat && ScopeConditions.ConditionOf(node) is { } condition)
        {
            text.Append('K').Append(CanonicalSignature.ComputeExact(condition));
        }
        return text.Append(')').ToString();
    }

    internal static ParsedEndpoint TryParse(string target, string revision) =>
        TryParseNormalized(NormalizeTokens(target), revision);

    internal static ParsedEndpoint TryParseBaseline(string target, string revision) =>
        TryParseNormalized(NormalizeEngineOutput(target), revision);

    /// <summary>
    /// Only InvalidDataException (from parser errors) and InvalidOperationException become null;
    /// any other exception still propagates.
    /// </summary>
    private static ParsedEndpoint TryParseNormalized(string normalized, string revision)
    {
        try
        {
            return ParseNormalized(normalized, revision);
        }
        catch (InvalidDataException)
        {
            return null;
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }
}
