/*
 * Turns DataStage export text into a tree of Dsx nodes using a recursive-descent parser that
 * backtracks. ParseFromString and ParseSource both scan every token through the comments filter,
 * wrap the tokens in a fragment and hand it to Unit. Unit then repeatedly tries TopLevelElement.
 * Each rule method opens a CursorForFragment on its input fragment and tries its alternatives in a
 * fixed order. It returns either a node built by a Create helper through the shared DsxEmit
 * instance, or null after Reset to its start index. Block rules share one shape: a BEGIN keyword
 * and a kind token, a body, then an END keyword and the same kind token. The Collect helpers
 * repeat a sub-rule until it fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Snowflake.SnowConvert.Dsx.AST;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Snowflake.SnowConvert.Dsx.Parser;

public class DsxParser : BaseParser<DsxSource>
{
    /// <summary>
    /// Token kind that the second Property alternative passes to MatchToken. It is a bare number
    /// rather than a Tokens member, so Property only recognises a terminator block when the scanner
    /// produces tokens of exactly this kind.
    /// </summary>
    private const int TerminatorBlockTokenKind = 20002;

    /// <summary>
    /// Single static DsxEmit instance shared by every parser object; every node returned by this
    /// class is built through it.
    /// </summary>
    private static readonly DsxEmit Emit = DsxEmit.Instance;

    /// <summary>
    /// Declared with new, so this version hides the base method and runs only when called through a
    /// DsxParser reference; a BaseParser-typed reference runs the base version. If no top-level
    /// element matches, Unit returns null and the result has a null Root. Tokens left after the
    /// last matched element are not examined, so trailing text that forms no element is dropped
    /// without an error.
    /// </summary>
    public new DsxSource ParseFromString(string input, CancellationToken cancellationToken = default)
    {
        // Null or empty input skips scanner setup entirely and yields a unit with an empty element
        // sequence, not a null Root.
        if (string.IsNullOrEmpty(input))
        {
            var emptyUnit = Emit.Unit(Sequence<DsxTopLevelElement>.Empty);
            // Results built from strings always carry the source name "inline" and UTF-8 encoding.
            return new DsxSourceInstance("inline", Encoding.UTF8) { Root = emptyUnit }.Create();
        }

        // Init must run before CommentsFilter is used, because it installs the string buffer and
        // cancellation token that the scan reads from.
        Init(null, new StringBuffer(input), cancellationToken);
        // The whole input is scanned before parsing starts; the parse then works only on this
        // in-memory fragment, which is what lets rules rewind and retry alternatives.
        var tokens = CommentsFilter.ScanAll().ToFragment();
        var node = Unit(tokens);
        return new DsxSourceInstance("inline", Encoding.UTF8) { Root = node }.Create();
    }

    /// <summary>
    /// Passes the identifier token kind to the base class, the same kind that IsIdent tests for.
    /// </summary>
    public DsxParser() : base(Tokens._IDENT)
    {
    }

    /// <summary>
    /// Returns this project's CommentsFilter, bound to this parser, in place of the base filter.
    /// </summary>
    protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
    {
        return new CommentsFilter(this);
    }

    /// <summary>
    /// Follows the same scan-then-Unit pipeline as ParseFromString, but builds the result from
    /// source metadata. sourceMetadata starts as default and is passed by ref to
    /// CreateSourceMetadata, whose returned ref goes straight into the DsxSource constructor. As
    /// with ParseFromString, node is null when no top-level element matched.
    /// </summary>
    protected override DsxSource ParseSource()
    {
        var comments = CommentsFilter.ScanAll();
        var tokens = comments.ToFragment();
        var node = Unit(tokens);
        AstSourceMetadata sourceMetadata = default;
        return new DsxSource(ref CreateSourceMetadata(node, ref sourceMetadata), node);
    }

    protected override bool IsIdent(Token tk) => tk.kind == Tokens._IDENT;

    protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer) => new Scanner(buffer);

    public IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;

    private DsxUnit CreateUnit(IList<DsxTopLevelElement> elements)
    {
        return Emit.Unit(Sequence.Create(elements));
    }

    private DsxHeader CreateHeader(Token bt, Token ht, IList<DsxProperty> properties, Token et, Token h2t)
    {
        return Emit.Header(Sequence.Create(properties));
    }

    /// <summary>
    /// Job content arrives as one mixed list, and OfType splits it into two. Order is kept within
    /// each kind, but the interleaving between properties and records is lost. For example, content
    /// [P1, R1, P2] becomes properties [P1, P2] and records [R1].
    /// </summary>
    private DsxJob CreateJob(Token bt, Token jt, IList<IAst> content, Token et, Token j2t)
    {
        var properties = content.OfType<DsxProperty>().ToList();
        var records = content.OfType<DsxRecord>().ToList();
        return Emit.Job(Sequence.Create(properties), Sequence.Create(records));
    }

    /// <summary>
    /// Splits content the same way as CreateJob, since SharedContainerCont fills its content with
    /// the same CollectJobContent routine.
    /// </summary>
    private DsxSharedContainer CreateSharedContainer(Token bt, Token st, IList<IAst> content, Token et, Token s2t)
    {
        var properties = content.OfType<DsxProperty>().ToList();
        var records = content.OfType<DsxRecord>().ToList();
        return Emit.SharedContainer(Sequence.Create(properties), Sequence.Create(records));
    }

    /// <summary>
    /// The three lists arrive already separated, because ExecJob reads all properties, then all
    /// records, then all comments.
    /// </summary>
    private DsxExecJob CreateExecJob(Token bt, Token ejt, IList<DsxProperty> properties, IList<DsxRecord> records, IList<DsxComment> comments, Token et, Token ejt2)
    {
        return Emit.ExecJob(Sequence.Create(properties), Sequence.Create(records), Sequence.Create(comments));
    }

    /// <summary>
    /// Routines, TableDefs, ParameterSets and StageTypes wrap only a record list; their bodies
    /// cannot hold properties.
    /// </summary>
    private DsxRoutines CreateRoutines(Token bt, Token rt, IList<DsxRecord> records, Token et, Token rt2)
    {
        return Emit.Routines(Sequence.Create(records));
    }

    private DsxTableDefs CreateTableDefs(Token bt, Token td, IList<DsxRecord> records, Token et, Token td2)
    {
        return Emit.TableDefs(Sequence.Create(records));
    }

    private DsxParameterSets CreateParameterSets(Token bt, Token ps, IList<DsxRecord> records, Token et, Token ps2)
    {
        return Emit.ParameterSets(Sequence.Create(records));
    }

    private DsxStageTypes CreateStageTypes(Token bt, Token st, IList<DsxRecord> records, Token et, Token st2)
    {
        return Emit.StageTypes(Sequence.Create(records));
    }

    /// <summary>
    /// identifierProp is the first property named exactly "Identifier", using case-sensitive string
    /// equality; it is null when there is none.
    /// </summary>
    private DsxBpSource CreateBpSource(Token bt, Token bs, IList<DsxProperty> properties, Token et, Token bs2)
    {
        // Find the Identifier property and TerminatorBlock property
        var identifierProp = properties.FirstOrDefault(p => p.Name.Text == "Identifier");
        // Only the first property carrying a terminator block counts. Later ones stay in the
        // properties list but are not passed to Emit.
        var terminatorProp = properties.FirstOrDefault(p => p.TerminatorBlock.HasValue);
        // The null-conditional plus == true yields null both when no such property exists and when
        // its TerminatorBlock has no value. For example, properties [Identifier "X", Code <block>]
        // give identifier "X" and that block.
        var terminatorBlock = terminatorProp?.TerminatorBlock.HasValue == true ? terminatorProp.TerminatorBlock.Value : null;

        return Emit.BpSource(identifierProp, terminatorBlock);
    }

    private DsxBpBinary CreateBpBinary(Token bt, Token bb, IList<DsxProperty> properties, Token et, Token bb2)
    {
        // Find the Identifier property and the remaining properties
        var identifierProp = properties.FirstOrDefault(p => p.Name.Text == "Identifier");
        // Every property named "Identifier" is excluded here, but only the first one becomes
        // identifierProp. For example, [Identifier "a", Identifier "b", Size "1"] gives identifier
        // "a" and remaining [Size "1"], so "b" appears in neither argument.
        var remainingProps = properties.Where(p => p.Name.Text != "Identifier").ToList();

        return Emit.BpBinary(identifierProp, Sequence.Create(remainingProps));
    }

    /// <summary>
    /// Chooses its identifier and terminator block by the same rules as CreateBpSource; any other
    /// properties are not passed to Emit.Script.
    /// </summary>
    private DsxScript CreateScript(Token bt, Token sc, IList<DsxProperty> properties, Token et, Token sc2)
    {
        // Find the Identifier property and TerminatorBlock property
        var identifierProp = properties.FirstOrDefault(p => p.Name.Text == "Identifier");
        var terminatorProp = properties.FirstOrDefault(p => p.TerminatorBlock.HasValue);
        var terminatorBlock = terminatorProp?.TerminatorBlock.HasValue == true ? terminatorProp.TerminatorBlock.Value : null;

        return Emit.Script(identifierProp, terminatorBlock);
    }

    private DsxRecord CreateRecord(Token bt, Token rt, IList<IDsxRecordMember> content, Token et, Token r2t)
    {
        return Emit.Record(Sequence.Create(content));
    }

    private DsxSubRecord CreateSubRecord(Token bt, Token st, IList<DsxProperty> properties, Token et, Token s2t)
    {
        return Emit.SubRecord(Sequence.Create(properties));
    }

    private DsxComment CreateComment(Token ct, DsxLiteral text)
    {
        return Emit.Comment(text);
    }

    /// <summary>
    /// Rebuilds comment text from separate identifier tokens joined by single spaces, so the
    /// original spacing is not kept. For example, words Run, nightly, load become "Run nightly
    /// load".
    /// </summary>
    private DsxComment CreateCommentFromWords(Token ct, IList<Token> words)
    {
        var joinedText = string.Join(" ", words.Select(w => w.val));
        return Emit.Comment(Emit.Literal(joinedText));
    }

    private DsxProperty CreateProperty(DsxIdent name, DsxLiteral value)
    {
        return Emit.Property(name, null, value);
    }

    /// <summary>
    /// Used for the identifier-then-string form of Property. The value keeps the token text exactly
    /// as scanned, including any surrounding quotes, because it does not go through
    /// CreateLiteralValue.
    /// </summary>
    private DsxProperty CreatePropertyFromStringToken(DsxIdent name, Token valueTk)
    {
        var literalValue = CreateLiteralValueOrNull(valueTk);
        return Emit.Property(name, null, literalValue);
    }

    private DsxLiteral CreateLiteralValueOrNull(Token tk)
    {
        var text = tk.val;
        // A zero-length token value becomes a null literal, so the property exists but has no
        // value.
        if (text.Length == 0) return null;
        return Emit.Literal(text);
    }

    /// <summary>
    /// The property keeps its text inside a terminator block, and its plain value argument is null;
    /// this is the reverse of CreatePropertyFromStringToken.
    /// </summary>
    private DsxProperty CreatePropertyWithTerminatorBlock(DsxIdent name, Token valueTk)
    {
        var literal = CreateMultilineLiteralOrNull(valueTk);
        var terminatorBlock = Emit.TerminatorBlock(literal);
        return Emit.Property(name, terminatorBlock, null);
    }

    /// <summary>
    /// Strips at most one marker from each end, then trims carriage returns and line feeds. For
    /// example, "=+=+=+=\r\nA\r\nB\r\n=+=+=+=" becomes "\r\nA\r\nB\r\n" after both Substring calls
    /// and "A\r\nB" after Trim.
    /// </summary>
    private DsxLiteral CreateMultilineLiteralOrNull(Token tk)
    {
        var text = tk.val;
        
        // Remove StartTerminator (=+=+=+=) and EndTerminator (=+=+=+=)
        if (text.StartsWith("=+=+=+=")) text = text.Substring(7);
        // When the token is only the seven-character marker, the first strip leaves "", EndsWith
        // fails, and the method returns null.
        if (text.EndsWith("=+=+=+=")) text = text.Substring(0, text.Length - 7);
        
        // Trim leading/trailing newlines
        text = text.Trim('\r', '\n');
        
        // Text that is only spaces or tabs is not removed by the Trim above but still counts as
        // empty here. The caller then wraps a null literal in the terminator block.
        if (string.IsNullOrWhiteSpace(text)) return null;
        return Emit.Literal(text);
    }

    private DsxIdent CreateIdentifier(Token tk)
    {
        return Emit.Ident(tk.val);
    }

    /// <summary>
    /// Used only by StringLiteral, and so only by comments. A value is unquoted only if it is at
    /// least two characters long and starts and ends with a double quote, so a lone quote character
    /// is kept as is.
    /// </summary>
    private DsxLiteral CreateLiteralValue(Token tk)
    {
        var text = tk.val;
        // Remove quotes if present
        if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
        {
            // Removes exactly one quote from each end. For example, "say \"hi\"" in quotes becomes
            // say "hi" once the Replace below runs.
            text = text.Substring(1, text.Length - 2);
            // Unescape quotes
            text = text.Replace("\\\"", "\"");
        }
        return Emit.Literal(text);
    }

    /// <summary>
    /// Reads one token through MoveNext and accepts it only if MλMatch reports the requested kind.
    /// At the end of input it returns false without calling MλFailed. A mismatch still consumes the
    /// token here, so callers rely on their own Rollback or Reset to rewind. On any false result,
    /// token is null.
    /// </summary>
    private bool MatchToken(ref CursorForFragment<Token> c, int kind, out Token token)
    {
        token = null;
        if (!c.c.MoveNext())
        {
            return false;
        }

        var value = c.c.Value;
        var matched = value != null && value.MλMatch<RObjectType>(kind, this, default(RObjectType));
        if (!matched)
        {
            this.MλFailed(value);
            return false;
        }

        this.MλMatched(value);
        token = value;
        return true;
    }

    /// <summary>
    /// Matches zero or more properties and never fails itself. Each attempt is bracketed by Save,
    /// with Rollback on failure or Sync and Commit on success, so the first non-property leaves the
    /// cursor just after the last accepted one. When nothing matches, properties can still be null
    /// on return. CollectRecords, CollectJobContent and CollectRecordContent repeat this loop with
    /// a different sub-rule.
    /// </summary>
    private void CollectProperties(ref CursorForFragment<Token> c, ref IList<DsxProperty> properties)
    {
        var count = properties?.Count ?? 0;
        while (true)
        {
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var property = Property(in fragment);
            // A sub-rule that fails returns null after its own Reset; MλIsFail is the test every
            // caller uses for that outcome.
            if (FailOps.MλIsFail(property))
            {
                c.c.Rollback();
                break;
            }

            c.c.Sync();
            c.c.Commit();
            BindingOps.AddBinding(ref properties, property);
            count = properties?.Count ?? 0;
        }

        BindingOps.SetLength(properties, count);
    }

    private void CollectRecords(ref CursorForFragment<Token> c, ref IList<DsxRecord> records)
    {
        var count = records?.Count ?? 0;
        while (true)
        {
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var record = Record(in fragment);
            if (FailOps.MλIsFail(record))
            {
                c.c.Rollback();
                break;
            }

            c.c.Sync();
            c.c.Commit();
            BindingOps.AddBinding(ref records, record);
            count = records?.Count ?? 0;
        }

        BindingOps.SetLength(records, count);
    }

    /// <summary>
    /// Each item is either a DsxProperty or a DsxRecord, whichever JobContent accepted. CreateJob
    /// and CreateSharedContainer later separate them by type.
    /// </summary>
    private void CollectJobContent(ref CursorForFragment<Token> c, ref IList<IAst> content)
    {
        var count = content?.Count ?? 0;
        while (true)
        {
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var item = JobContent(in fragment);
            if (FailOps.MλIsFail(item))
            {
                c.c.Rollback();
                break;
            }

            c.c.Sync();
            c.c.Commit();
            BindingOps.AddBinding(ref content, item);
            count = content?.Count ?? 0;
        }

        BindingOps.SetLength(content, count);
    }

    private void CollectRecordContent(ref CursorForFragment<Token> c, ref IList<IDsxRecordMember> content)
    {
        var count = content?.Count ?? 0;
        while (true)
        {
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var member = RecordContent(in fragment);
            if (FailOps.MλIsFail(member))
            {
                c.c.Rollback();
                break;
            }

            c.c.Sync();
            c.c.Commit();
            BindingOps.AddBinding(ref content, member);
            count = content?.Count ?? 0;
        }

        BindingOps.SetLength(content, count);
    }

    /// <summary>
    /// A unit needs at least one top-level element; matchedAny decides between building the unit
    /// and returning null. Repetition stops at the first token sequence that no TopLevelElement
    /// alternative accepts. Nothing checks that the input was fully consumed.
    /// </summary>
    private DsxUnit Unit(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var matchedAny = false;
        var startIndex = 0;
        IList<DsxTopLevelElement> elements = null;
        var count = 0;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            count = elements?.Count ?? 0;
            while (true)
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var element = TopLevelElement(in fragment);
                if (FailOps.MλIsFail(element))
                {
                    c.c.Rollback();
                    break;
                }

                c.c.Sync();
                c.c.Commit();
                BindingOps.AddBinding(ref elements, element);
                matchedAny = true;
                count = elements?.Count ?? 0;
            }

            if (matchedAny)
            {
                BindingOps.SetLength(elements, count);
                c.c.SyncParent();
                // SyncParent runs only on success, before the node is built; every failure path
                // instead ends at the Reset below.
                return CreateUnit(elements);
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Tries eleven block rules in a fixed order, and the first one that succeeds wins. Every
    /// alternative calls MλAlloc again and starts from Reset(startIndex), so each one reads from
    /// the element's first token. Since every block opens with a BEGIN keyword followed by a
    /// distinct kind token, a wrong alternative usually fails at its second token.
    /// </summary>
    private DsxTopLevelElement TopLevelElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            // A Header can contain only properties. A BEGIN HEADER block holding a record makes
            // this alternative fail, and so does every later one, because none of them accepts the
            // HEADER kind.
            var header = Header(in fragment);
            if (FailOps.MλIsFail(header))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return header;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var job = Job(in fragment);
            if (FailOps.MλIsFail(job))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return job;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var sharedContainer = SharedContainer(in fragment);
            if (FailOps.MλIsFail(sharedContainer))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return sharedContainer;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var execJob = ExecJob(in fragment);
            if (FailOps.MλIsFail(execJob))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return execJob;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var routines = Routines(in fragment);
            if (FailOps.MλIsFail(routines))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return routines;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var tableDefs = TableDefs(in fragment);
            if (FailOps.MλIsFail(tableDefs))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return tableDefs;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var parameterSets = ParameterSets(in fragment);
            if (FailOps.MλIsFail(parameterSets))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return parameterSets;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var stageTypes = StageTypes(in fragment);
            if (FailOps.MλIsFail(stageTypes))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return stageTypes;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var bpSource = BpSource(in fragment);
            if (FailOps.MλIsFail(bpSource))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return bpSource;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var bpBinary = BpBinary(in fragment);
            if (FailOps.MλIsFail(bpBinary))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return bpBinary;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var script = Script(in fragment);
            if (FailOps.MλIsFail(script))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return script;
            }
        }

        // No alternative matched, so the cursor returns to the element start and Unit stops its
        // loop.
        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Accepts BEGIN HEADER, any number of properties, then END HEADER. The closing kind token must
    /// match the opening one, so END followed by any other kind makes the whole header fail.
    /// </summary>
    private DsxHeader Header(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxProperty> properties = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._HEADER, out var headerToken))
            {
                CollectProperties(ref c, ref properties);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._HEADER, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateHeader(beginToken, headerToken, properties, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// The block is parsed in two steps. Job matches BEGIN DSJOB, then hands the opening tokens to
    /// JobCont, which parses the body and the closing pair inside its own Save and Rollback
    /// bracket. If JobCont fails, the Reset below rewinds past the opening pair too.
    /// </summary>
    private DsxJob Job(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSJOB, out var jobToken))
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var job = JobCont(beginToken, jobToken, in fragment);
                if (FailOps.MλIsFail(job))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return job;
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// The body may be empty; the block fails only if END DSJOB does not follow the last property
    /// or record that was accepted.
    /// </summary>
    private DsxJob JobCont(Token bt, Token jt, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<IAst> content = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            CollectJobContent(ref c, ref content);
            if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                && MatchToken(ref c, Tokens._DSJOB, out var closingToken))
            {
                c.c.SyncParent();
                return CreateJob(bt, jt, content, endToken, closingToken);
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// A property is tried before a record. When neither matches, JobContent returns null and the
    /// surrounding Collect loop ends.
    /// </summary>
    private IAst JobContent(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var property = Property(in fragment);
            if (FailOps.MλIsFail(property))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return property;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var record = Record(in fragment);
            if (FailOps.MλIsFail(record))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return record;
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Uses the same two-step structure as Job, with DSSHAREDCONTAINER as the kind token at both
    /// ends.
    /// </summary>
    private DsxSharedContainer SharedContainer(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSSHAREDCONTAINER, out var containerToken))
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var sharedContainer = SharedContainerCont(beginToken, containerToken, in fragment);
                if (FailOps.MλIsFail(sharedContainer))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return sharedContainer;
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Collects its body with the job-content rule, so a shared container accepts the same mix of
    /// properties and records as a job.
    /// </summary>
    private DsxSharedContainer SharedContainerCont(Token bt, Token st, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<IAst> content = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            CollectJobContent(ref c, ref content);
            if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                && MatchToken(ref c, Tokens._DSSHAREDCONTAINER, out var closingToken))
            {
                c.c.SyncParent();
                return CreateSharedContainer(bt, st, content, endToken, closingToken);
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// The body order is fixed: all properties, then all records, then all comments. A property
    /// that appears after a record stops both collection loops. END then fails to match that
    /// identifier, and the whole ExecJob returns null.
    /// </summary>
    private DsxExecJob ExecJob(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxProperty> properties = null;
        IList<DsxRecord> records = null;
        IList<DsxComment> comments = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSEXECJOB, out var execJobToken))
            {
                CollectProperties(ref c, ref properties);
                CollectRecords(ref c, ref records);

                // This loop is the same Save, Rollback, Commit pattern as the Collect helpers,
                // written inline for Comment. Each comment starts with a COMMENT token.
                var commentCount = comments?.Count ?? 0;
                while (true)
                {
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    var comment = Comment(in fragment);
                    if (FailOps.MλIsFail(comment))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    BindingOps.AddBinding(ref comments, comment);
                    commentCount = comments?.Count ?? 0;
                }

                BindingOps.SetLength(comments, commentCount);

                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSEXECJOB, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateExecJob(beginToken, execJobToken, properties, records, comments, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Accepts BEGIN DSROUTINES, zero or more records, then END DSROUTINES. TableDefs,
    /// ParameterSets and StageTypes below differ only in their kind token.
    /// </summary>
    private DsxRoutines Routines(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxRecord> records = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSROUTINES, out var routinesToken))
            {
                CollectRecords(ref c, ref records);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSROUTINES, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateRoutines(beginToken, routinesToken, records, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    private DsxTableDefs TableDefs(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxRecord> records = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSTABLEDEFS, out var tableDefsToken))
            {
                CollectRecords(ref c, ref records);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSTABLEDEFS, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateTableDefs(beginToken, tableDefsToken, records, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    private DsxParameterSets ParameterSets(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxRecord> records = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSPARAMETERSETS, out var parameterSetsToken))
            {
                CollectRecords(ref c, ref records);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSPARAMETERSETS, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateParameterSets(beginToken, parameterSetsToken, records, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    private DsxStageTypes StageTypes(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxRecord> records = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSSTAGETYPES, out var stageTypesToken))
            {
                CollectRecords(ref c, ref records);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSSTAGETYPES, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateStageTypes(beginToken, stageTypesToken, records, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Accepts BEGIN DSBPSOURCE, properties only, then END DSBPSOURCE; CreateBpSource then keeps
    /// only the identifier and the first terminator block.
    /// </summary>
    private DsxBpSource BpSource(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxProperty> properties = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSBPSOURCE, out var bpSourceToken))
            {
                CollectProperties(ref c, ref properties);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSBPSOURCE, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateBpSource(beginToken, bpSourceToken, properties, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Has the same shape as BpSource with DSBPBINARY; here every property other than Identifier is
    /// kept as a remaining property.
    /// </summary>
    private DsxBpBinary BpBinary(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxProperty> properties = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSBPBINARY, out var bpBinaryToken))
            {
                CollectProperties(ref c, ref properties);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSBPBINARY, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateBpBinary(beginToken, bpBinaryToken, properties, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Has the same shape as BpSource with DSSCRIPT, and CreateScript makes the same identifier and
    /// terminator-block choice.
    /// </summary>
    private DsxScript Script(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxProperty> properties = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSSCRIPT, out var scriptToken))
            {
                CollectProperties(ref c, ref properties);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSSCRIPT, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateScript(beginToken, scriptToken, properties, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Matches BEGIN DSRECORD itself and leaves the body and the closing pair to RecordCont, in the
    /// same way Job relies on JobCont.
    /// </summary>
    private DsxRecord Record(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSRECORD, out var recordToken))
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var record = RecordCont(beginToken, recordToken, in fragment);
                if (FailOps.MλIsFail(record))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return record;
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// The body may be empty or hold any mix of properties and subrecords in their original order,
    /// because CreateRecord keeps the member list as is.
    /// </summary>
    private DsxRecord RecordCont(Token bt, Token rt, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<IDsxRecordMember> content = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            CollectRecordContent(ref c, ref content);
            if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                && MatchToken(ref c, Tokens._DSRECORD, out var closingToken))
            {
                c.c.SyncParent();
                return CreateRecord(bt, rt, content, endToken, closingToken);
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Subrecords cannot nest, because SubRecord collects only properties; a DSSUBRECORD block
    /// inside a subrecord makes the outer subrecord fail.
    /// </summary>
    private IDsxRecordMember RecordContent(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var property = Property(in fragment);
            if (FailOps.MλIsFail(property))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return property;
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var subRecord = SubRecord(in fragment);
            if (FailOps.MλIsFail(subRecord))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return subRecord;
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    private DsxSubRecord SubRecord(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        IList<DsxProperty> properties = null;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._BEGINKW, out var beginToken)
                && MatchToken(ref c, Tokens._DSSUBRECORD, out var subRecordToken))
            {
                CollectProperties(ref c, ref properties);
                if (MatchToken(ref c, Tokens._ENDKW, out var endToken)
                    && MatchToken(ref c, Tokens._DSSUBRECORD, out var closingToken))
                {
                    c.c.SyncParent();
                    return CreateSubRecord(beginToken, subRecordToken, properties, endToken, closingToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Has two alternatives, both starting with a COMMENT token. The first needs one or more
    /// identifier words after COMMENT. The second needs a single string literal. A COMMENT followed
    /// by neither fails.
    /// </summary>
    private DsxComment Comment(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._COMMENT, out var commentToken))
            {
                // Unlike the Collect helpers, this loop matches raw identifier tokens directly
                // with MatchToken. Save happens at the top of every iteration and Commit only
                // after a word is accepted.
                IList<Token> words = null;
                var matchedWord = false;
                var count = 0;
                while (true)
                {
                    c.c.Save();
                    // count is recorded before each attempt, so when the loop breaks it still
                    // holds the number of words accepted before the failed read.
                    count = words?.Count ?? 0;
                    if (!MatchToken(ref c, Tokens._IDENT, out var word))
                    {
                        break;
                    }

                    BindingOps.AddBinding(ref words, word);
                    matchedWord = true;
                    c.c.Commit();
                }

                // This Rollback undoes the non-word token read by the failed attempt. For example,
                // COMMENT Nightly load END keeps [Nightly, load] and leaves END for the caller to
                // read.
                c.c.Rollback();
                BindingOps.SetLength(words, count);
                // With zero words, this branch is skipped and the cursor is Reset so the string
                // alternative can start again from COMMENT.
                if (matchedWord)
                {
                    c.c.SyncParent();
                    return CreateCommentFromWords(commentToken, words);
                }
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._COMMENT, out var commentToken))
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                // StringLiteral strips the quotes, unlike a property value, which keeps its token
                // text verbatim.
                var text = StringLiteral(in fragment);
                if (FailOps.MλIsFail(text))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateComment(commentToken, text);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Tries an identifier followed by a string token first, then an identifier followed by a
    /// terminator-block token. When the first form fails after the name has matched, Reset rewinds
    /// to the start and the identifier is parsed again for the second form.
    /// </summary>
    private DsxProperty Property(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var name = Ident(in fragment);
            if (FailOps.MλIsFail(name))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                // The name was already committed, so if this fails the Reset below rewinds past it
                // before the second alternative starts.
                if (MatchToken(ref c, Tokens._STRINGCON, out var valueToken))
                {
                    c.c.SyncParent();
                    return CreatePropertyFromStringToken(name, valueToken);
                }
            }
        }

        c.c.Reset(startIndex);

        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var name = Ident(in fragment);
            if (FailOps.MλIsFail(name))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                if (MatchToken(ref c, TerminatorBlockTokenKind, out var terminatorToken))
                {
                    c.c.SyncParent();
                    return CreatePropertyWithTerminatorBlock(name, terminatorToken);
                }
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Succeeds on exactly one identifier token and keeps its text verbatim.
    /// </summary>
    public DsxIdent Ident(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._IDENT, out var identToken))
            {
                c.c.SyncParent();
                return CreateIdentifier(identToken);
            }
        }

        c.c.Reset(startIndex);
        return null;
    }

    /// <summary>
    /// Succeeds on exactly one string token, and its text is unquoted through CreateLiteralValue.
    /// </summary>
    public DsxLiteral StringLiteral(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var startIndex = 0;
        if (s.MλAlloc(ref c))
        {
            startIndex = c.c.RootIndex;
            if (MatchToken(ref c, Tokens._STRINGCON, out var stringToken))
            {
                c.c.SyncParent();
                return CreateLiteralValue(stringToken);
            }
        }

        c.c.Reset(startIndex);
        return null;
    }
}
