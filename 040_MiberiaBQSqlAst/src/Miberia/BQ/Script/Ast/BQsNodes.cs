// Added: the BigQuery script AST (namespace Miberia.BQ.Script.Ast) is used by the first commit (199 BQToSnow:
// BQLoaderProvider's BQsParser, BQsUnitReplacer, the BQsStatWithTermination replacers, BQsFunctionalEquivalentNodes)
// but not held by it; written from those callers on the pattern of the Vertica script AST (101), with only the
// members they use. This file: the
// unit, the statements and the script's source.
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.BQ.Script.Ast
{
    /// <summary>Base of the script's statement nodes.</summary>
    public abstract class BQsStat : Compound, IBQsScriptStatement
    {
        /// <summary>
        /// The filler argument only picks this constructor over the error one; statement subclasses
        /// call it with 0 and set their own members.
        /// </summary>
        protected BQsStat(int __filler) : base(0)
        {
        }

        /// <summary>
        /// Error-node constructor: the statement keeps only the tokens it was parsed from and has
        /// no members.
        /// </summary>
        protected BQsStat(Sequence<PlainAtom> text) : base(text)
        {
        }

        public override LanguageServices Services => BQsLanguageServices.Instance;
    }

    /// <summary>
    /// Root of a parsed script: the statements in source order, each either a
    /// BQsStatWithTermination or a BQsEmptyStat.
    /// </summary>
    public class BQsUnit : Compound, IScriptUnit
    {
        public readonly Sequence<IScriptStat> Stats;
        private const long uniqueKey = 639331120000000001L;

        public BQsUnit(Sequence<IScriptStat> stats) : base(0)
        {
            // An empty script still needs a sequence here; only a null one is rejected.
            Stats = stats ?? throw new ArgumentNullException(nameof(stats), "BQsUnit must not contain null members.");
        }

        /// <summary>
        /// Callers walk the statements through this, without the Sequence type.
        /// </summary>
        public IEnumerable<IScriptStat> GetStatements() => Stats;

        public override LanguageServices Services => BQsLanguageServices.Instance;

        protected override int AstType => BQsConstants.Unit;

        protected override int SlotCount => 1;

        /// <summary>
        /// The unit has one slot, the statement list; any index other than 0 throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
            => index == 0 ? Stats.Fill(ref slot) : throw new ArgumentException("Index out of bounds");

        /// <summary>
        /// The replacer is applied to the whole list and a new unit is built, so the original unit
        /// is never changed.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => new BQsUnit(ctx.Apply(Stats));

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQsUnit>
        {
            /// <summary>
            /// The key ties this serializer to the unit type and differs from the other script
            /// serializers' keys, which end in 2 to 6.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(BQsUnit node, SerializerContext ctx) => node.Stats.Serialize(ctx);

            /// <summary>
            /// Reads back the list that WriteChildren wrote; the constructor's null check runs
            /// again.
            /// </summary>
            protected override BQsUnit CreateObject(SerializerContext ctx) => new BQsUnit(Sequence<IScriptStat>.Read(ctx));
        }
    }

    /// <summary>
    /// A statement of the BigQuery SQL language plus an optional semicolon; a statement that did not parse
    /// is an error node holding its tokens (the parser's recovery, through <see cref="Factory"/>).
    /// </summary>
    public class BQsStatWithTermination : BQsStat, IScriptStatWithTermination, IScriptTopLevelElement
    {
        /// <summary>
        /// The wrapped BigQuery SQL statement; null only in an error node.
        /// </summary>
        public readonly IScriptTopLevelElement Stat;
        public readonly Option<BQsPunctuator> Semicolon;
        private const long uniqueKey = 639331120000000002L;
        private static NodeFactory factory;

        /// <summary>
        /// A statement is required, but the semicolon may be Option.Empty when the source had none.
        /// </summary>
        public BQsStatWithTermination(IScriptTopLevelElement stat, Option<BQsPunctuator> semicolon) : base(0)
        {
            Stat = stat ?? throw new ArgumentNullException(nameof(stat), "BQsStatWithTermination must not contain null members.");
            Semicolon = semicolon;
        }

        /// <summary>
        /// Used only by the factory, so Stat stays null and Semicolon keeps its default.
        /// </summary>
        private BQsStatWithTermination(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Created on first use and then reused.
        /// </summary>
        public static Factory<BQsStatWithTermination> Factory => factory ??= new NodeFactory();

        public RelationKind RelationKind => RelationKind.SqlStatement;

        public IScriptTopLevelElement GetStat() => Stat;

        /// <summary>
        /// For example, "SELECT 1;" gives true and a final "SELECT 1" with no terminator gives
        /// false.
        /// </summary>
        public bool HasTerminationToken() => Semicolon.HasValue;

        /// <summary>A tracked copy with another statement (the replacers' rewrite of a statement).</summary>
        public BQsStatWithTermination Copy(IScriptTopLevelElement stat)
        {
            // The original semicolon is kept, so a rewritten statement prints its terminator as
            // before.
            var copy = new BQsStatWithTermination(stat, Semicolon);
            TrackCopy(copy, null);
            return copy;
        }

        protected override int AstType => BQsConstants.StatWithTermination;

        protected override int SlotCount => 2;

        /// <summary>
        /// Stat is cast to ICompound because the slot takes a compound; a Stat that is not a
        /// compound throws at this cast.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill((ICompound)Stat),
            1 => Semicolon.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        protected override Compound Replace(ReplacerContext ctx)
            => new BQsStatWithTermination(ctx.Apply(Stat), ctx.Apply(Semicolon));

        private class NodeFactory : Factory<BQsStatWithTermination>
        {
            /// <summary>
            /// The location is not kept: the error node is built from an empty token sequence.
            /// </summary>
            public override BQsStatWithTermination NewErrorNode(ref LocationInfo location) => new BQsStatWithTermination(Sequence<PlainAtom>.Empty);

            public override BQsStatWithTermination NewErrorNode(Sequence<PlainAtom> text) => new BQsStatWithTermination(text);
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQsStatWithTermination>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(BQsStatWithTermination node, SerializerContext ctx)
            {
                // Stat is written before Semicolon, and CreateObject must read them in the same
                // order.
                ctx.Write<IScriptTopLevelElement>(node.Stat);
                node.Semicolon.Serialize(ctx);
            }

            protected override BQsStatWithTermination CreateObject(SerializerContext ctx)
                => new BQsStatWithTermination((IScriptTopLevelElement)ctx.Read(), Option<BQsPunctuator>.Read(ctx));
        }
    }

    /// <summary>Builds script nodes for the replacers (the statements they put beside a converted one).</summary>
    public class BQsEmit : Emit
    {
        public static readonly BQsEmit Instance = new BQsEmit();

        private BQsEmit()
        {
        }

        /// <summary>
        /// With semicolon true, a new SEMICOLON token is made with emit metadata; with false, the
        /// statement has no terminator, as in StatWithTermination(stat, false).
        /// </summary>
        public BQsStatWithTermination StatWithTermination(IScriptTopLevelElement stat, bool semicolon)
            => new BQsStatWithTermination(stat, semicolon
                ? new BQsPunctuator(Punctuator.SEMICOLON, ref CreateEmitMetadata(BQsLanguageServices.Instance, null, out EmitMetadata md))
                : Option<BQsPunctuator>.Empty);
    }

    /// <summary>A lone semicolon.</summary>
    public class BQsEmptyStat : BQsStat
    {
        public readonly Option<BQsPunctuator> Semicolon;
        private const long uniqueKey = 639331120000000003L;

        /// <summary>
        /// The option may be empty, so the node can hold no token at all.
        /// </summary>
        public BQsEmptyStat(Option<BQsPunctuator> semicolon) : base(0)
        {
            Semicolon = semicolon;
        }

        protected override int AstType => BQsConstants.EmptyStat;

        protected override int SlotCount => 1;

        /// <summary>
        /// The only slot is the optional semicolon; other indexes throw.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
            => index == 0 ? Semicolon.Fill(ref slot) : throw new ArgumentException("Index out of bounds");

        protected override Compound Replace(ReplacerContext ctx) => new BQsEmptyStat(ctx.Apply(Semicolon));

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQsEmptyStat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(BQsEmptyStat node, SerializerContext ctx) => node.Semicolon.Serialize(ctx);

            protected override BQsEmptyStat CreateObject(SerializerContext ctx) => new BQsEmptyStat(Option<BQsPunctuator>.Read(ctx));
        }
    }

    /// <summary>The parsed script: its root is a <see cref="BQsUnit"/> (or a commented root when nothing parsed).</summary>
    public class BQsSource : AstSource
    {
        private const long uniqueKey = 639331120000000004L;

        /// <summary>
        /// The root is set after the base constructor, so it stays separate from the metadata the
        /// base keeps.
        /// </summary>
        public BQsSource(in AstSourceMetadata md, Compound root) : base(in md)
        {
            Root = root;
        }

        /// <summary>
        /// Called by BQsSourceInstance.CreateSource when a builder turns back into a source.
        /// </summary>
        internal BQsSource(BQsSourceInstance builder) : base(builder)
        {
        }

        /// <summary>
        /// Empty instance for the serializer, which fills it while reading.
        /// </summary>
        private BQsSource()
        {
        }

        /// <summary>The builder copies this source; the sources the conversion edits are rebuilt from it.</summary>
        protected override RepositoryItemBuilder CreateBuilder() => new BQsSourceInstance(this);

        public override string Language => "BigQuery";

        public override LanguageServices Services => BQsLanguageServices.Instance;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<BQsSource>
        {
            public override long Key => uniqueKey;

            protected override BQsSource CreateObject(SerializerContext ctx) => new BQsSource();

            /// <summary>
            /// Beyond what the base serializer handles, the script source has nothing of its own to
            /// write or read.
            /// </summary>
            protected override void SerializeSourceImpl(BQsSource node, SerializerContext ctx)
            {
            }

            protected override void DeserializeSourceImpl(BQsSource node, SerializerContext ctx)
            {
            }
        }
    }

    /// <summary>Builder of <see cref="BQsSource"/>, starting from an existing source.</summary>
    public class BQsSourceInstance : AstSourceBuilder
    {
        public BQsSourceInstance(BQsSource source) : base(source)
        {
        }

        /// <summary>
        /// Each build makes a new BQsSource from this builder's state; the source passed to the
        /// constructor is not changed.
        /// </summary>
        protected override AstSource CreateSource() => new BQsSource(this);
    }
}
