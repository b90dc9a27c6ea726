// Added: the DB2 script AST (namespace Miberia.DB2.Script.Ast) is used by the first commit (089 Db2ToSnow) but not
// held by it; written from its callers as the twin of the Vertica script AST (101, Miberia.Vt.Script.Ast), with
// only the members they use. This file: the unit (with the builder Db2SUnitReplacer rebuilds it with), the
// statements, the emitter Db2IdentityColumnConverter makes statements with, and the script's source.
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Script.Ast
{
    /// <summary>Base of the script's statement nodes.</summary>
    public abstract class Db2sStat : Compound, IDb2sScriptStatement
    {
        /// <summary>
        /// The argument is ignored; statements built from their children chain here, while error
        /// nodes use the text constructor below.
        /// </summary>
        protected Db2sStat(int __filler) : base(0)
        {
        }

        protected Db2sStat(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// All statement nodes answer with the script language's services, whatever DB2 SQL
        /// statement they wrap.
        /// </summary>
        public override LanguageServices Services => Db2sLanguageServices.Instance;
    }

    public class Db2sUnit : Compound, IScriptUnit
    {
        /// <summary>
        /// The unit's single child, read through slot 0 and rewritten only by building a new unit.
        /// </summary>
        public readonly Sequence<IScriptStat> Stats;
        private const long uniqueKey = 639311220000000001L;

        public Db2sUnit(Sequence<IScriptStat> stats) : base(0)
        {
            // A null list is rejected, but an empty sequence is accepted and gives a unit with no
            // statements.
            Stats = stats ?? throw new ArgumentNullException(nameof(stats), "Db2sUnit must not contain null members.");
        }

        public IEnumerable<IScriptStat> GetStatements() => Stats;

        public override LanguageServices Services => Db2sLanguageServices.Instance;

        protected override int AstType => Db2sConstants.Unit;

        /// <summary>
        /// Must agree with `GetSlot`, which answers index 0 only.
        /// </summary>
        protected override int SlotCount => 1;

        /// <summary>
        /// Any index other than 0 throws, so callers walking slots must stay below `SlotCount`.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
            => index == 0 ? Stats.Fill(ref slot) : throw new ArgumentException("Index out of bounds");

        /// <summary>
        /// The node is never changed in place: replacement makes a new unit from the statements
        /// `ctx.Apply` returns.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => new Db2sUnit(ctx.Apply(Stats));

        /// <summary>Builds a unit from a list of statements (<see cref="Stats"/>).</summary>
        public class Builder : CompoundBuilder<Db2sUnit>
        {
            /// <summary>
            /// Copies the origin's statements into a mutable list so edits leave the origin
            /// untouched; with no origin `Stats` starts null.
            /// </summary>
            public Builder(Db2sUnit origin = null) : base(origin)
            {
                Stats = origin?.Stats.ToList();
            }

            public override int TypeId => Db2sConstants.Unit;

            public List<IScriptStat> Stats { get; set; }

            /// <summary>
            /// A missing list builds an empty unit: `new Builder().Build` path gives a unit with
            /// zero statements, since `Stats` is null and `?? []` stands in before `ToSeq`.
            /// </summary>
            protected override Db2sUnit BuildImpl() => new Db2sUnit((Stats ?? []).ToSeq());
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2sUnit>
        {
            /// <summary>
            /// Identifies this node type in serialized data and must differ from the other keys in
            /// this file (…01 to …04).
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the one child sequence; `CreateObject` reads exactly that back, so the two
            /// must change together.
            /// </summary>
            protected override void WriteChildren(Db2sUnit node, SerializerContext ctx) => node.Stats.Serialize(ctx);

            protected override Db2sUnit CreateObject(SerializerContext ctx) => new Db2sUnit(Sequence<IScriptStat>.Read(ctx));
        }
    }

    /// <summary>
    /// A statement of the DB2 SQL language plus an optional semicolon; a statement that did not parse
    /// is an error node holding its tokens (the parser's recovery, through <see cref="Factory"/>).
    /// </summary>
    public class Db2sStatWithTermination : Db2sStat, IScriptStatWithTermination, IScriptTopLevelElement
    {
        public readonly IScriptTopLevelElement Stat;
        public readonly Option<Db2sPunctuator> Semicolon;
        private const long uniqueKey = 639311220000000002L;
        private static NodeFactory factory;

        public Db2sStatWithTermination(IScriptTopLevelElement stat, Option<Db2sPunctuator> semicolon) : base(0)
        {
            // The wrapped statement is required, while the semicolon may be empty, as in a last
            // statement without a terminator.
            Stat = stat ?? throw new ArgumentNullException(nameof(stat), "Db2sStatWithTermination must not contain null members.");
            Semicolon = semicolon;
        }

        /// <summary>
        /// Error nodes keep their tokens as text and leave `Stat` null and `Semicolon` empty, so
        /// only they lack a statement.
        /// </summary>
        private Db2sStatWithTermination(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The factory is made on first use and then reused.
        /// </summary>
        public static Factory<Db2sStatWithTermination> Factory => factory ??= new NodeFactory();

        public RelationKind RelationKind => RelationKind.SqlStatement;

        public IScriptTopLevelElement GetStat() => Stat;

        /// <summary>
        /// True only when the optional semicolon holds a punctuator.
        /// </summary>
        public bool HasTerminationToken() => Semicolon.HasValue;

        protected override int AstType => Db2sConstants.StatWithTermination;

        protected override int SlotCount => 2;

        /// <summary>
        /// Slot 0 is the statement as a compound; slot 1 is the semicolon, which may fill nothing
        /// when empty.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill((ICompound)Stat),
            1 => Semicolon.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        /// <summary>
        /// Both children go through the replacer and a new node is built, so a replaced statement
        /// keeps its own semicolon.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => new Db2sStatWithTermination(ctx.Apply(Stat), ctx.Apply(Semicolon));

        private class NodeFactory : Factory<Db2sStatWithTermination>
        {
            /// <summary>
            /// The location is not used: this error node has empty text.
            /// </summary>
            public override Db2sStatWithTermination NewErrorNode(ref LocationInfo location) => new Db2sStatWithTermination(Sequence<PlainAtom>.Empty);

            public override Db2sStatWithTermination NewErrorNode(Sequence<PlainAtom> text) => new Db2sStatWithTermination(text);
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2sStatWithTermination>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2sStatWithTermination node, SerializerContext ctx)
            {
                // Statement first, then semicolon; `CreateObject` reads them in this same order.
                ctx.Write<IScriptTopLevelElement>(node.Stat);
                node.Semicolon.Serialize(ctx);
            }

            protected override Db2sStatWithTermination CreateObject(SerializerContext ctx)
                => new Db2sStatWithTermination((IScriptTopLevelElement)ctx.Read(), Option<Db2sPunctuator>.Read(ctx));
        }
    }

    /// <summary>Makes the script's nodes.</summary>
    public class Db2sEmit
    {
        public static readonly Db2sEmit Instance = new();

        /// <summary>A statement, with a new semicolon when <paramref name="semicolon"/> is set.</summary>
        public Db2sStatWithTermination StatWithTermination(IScriptTopLevelElement stat, bool semicolon)
        {
            // The semicolon is made, not read from source text, so it gets default metadata.
            var md = default(AtomMetadata);
            // With `semicolon` false the option stays empty: `StatWithTermination(stat,
            // false).HasTerminationToken()` returns false.
            return new Db2sStatWithTermination(stat, semicolon ? new Db2sPunctuator(";", Punctuator.SEMICOLON, md) : Option.Empty);
        }
    }

    /// <summary>A lone semicolon.</summary>
    public class Db2sEmtpyStat : Db2sStat
    {
        /// <summary>
        /// Empty means an empty statement with no terminator token.
        /// </summary>
        public readonly Option<Db2sPunctuator> Semicolon;
        private const long uniqueKey = 639311220000000003L;

        public Db2sEmtpyStat(Option<Db2sPunctuator> semicolon) : base(0)
        {
            Semicolon = semicolon;
        }

        protected override int AstType => Db2sConstants.EmtpyStat;

        protected override int SlotCount => 1;

        /// <summary>
        /// Only index 0 is valid, matching `SlotCount` of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
            => index == 0 ? Semicolon.Fill(ref slot) : throw new ArgumentException("Index out of bounds");

        /// <summary>
        /// Rebuilt through the replacer like the other nodes, never edited in place.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => new Db2sEmtpyStat(ctx.Apply(Semicolon));

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2sEmtpyStat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2sEmtpyStat node, SerializerContext ctx) => node.Semicolon.Serialize(ctx);

            protected override Db2sEmtpyStat CreateObject(SerializerContext ctx) => new Db2sEmtpyStat(Option<Db2sPunctuator>.Read(ctx));
        }
    }

    /// <summary>The parsed script: its root is a <see cref="Db2sUnit"/> (or a commented root when nothing parsed).</summary>
    public class Db2sSource : AstSource
    {
        private const long uniqueKey = 639311220000000004L;

        /// <summary>
        /// The root is set directly; the builder constructor below takes it from the builder
        /// instead.
        /// </summary>
        public Db2sSource(in AstSourceMetadata md, Compound root) : base(in md)
        {
            Root = root;
        }

        internal Db2sSource(Db2sSourceInstance builder) : base(builder)
        {
        }

        /// <summary>
        /// Used only by the serializer, which fills the object after creating it.
        /// </summary>
        private Db2sSource()
        {
        }

        /// <summary>The builder copies this source; the sources the conversion edits are rebuilt from it.</summary>
        protected override RepositoryItemBuilder CreateBuilder() => new Db2sSourceInstance(this);

        public override string Language => "DB2";

        public override LanguageServices Services => Db2sLanguageServices.Instance;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<Db2sSource>
        {
            public override long Key => uniqueKey;

            protected override Db2sSource CreateObject(SerializerContext ctx) => new Db2sSource();

            /// <summary>
            /// Nothing beyond what the base serializer handles is written for this source, and
            /// nothing extra is read back.
            /// </summary>
            protected override void SerializeSourceImpl(Db2sSource node, SerializerContext ctx)
            {
            }

            protected override void DeserializeSourceImpl(Db2sSource node, SerializerContext ctx)
            {
            }
        }
    }

    /// <summary>Builder of <see cref="Db2sSource"/>, starting from an existing source.</summary>
    public class Db2sSourceInstance : AstSourceBuilder
    {
        public Db2sSourceInstance(Db2sSource source) : base(source)
        {
        }

        /// <summary>
        /// Closes the builder round trip: the copied state goes back into a new `Db2sSource`
        /// through its internal constructor.
        /// </summary>
        protected override AstSource CreateSource() => new Db2sSource(this);
    }
}
