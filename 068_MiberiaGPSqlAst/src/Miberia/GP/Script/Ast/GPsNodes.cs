// Added: the Greenplum script AST (namespace Miberia.GP.Script.Ast) is used by the first commit (115 GPToSnow:
// GPLoaderProvider's GPsParser, GPsUnitReplacer, the GPsStatWithTermination replacers and GPsEmit,
// GPsFunctionalEquivalentNodes) but not held by it; written from those callers on the pattern of the Greenplum
// script AST (040), with only the members they use. This file: the
// unit, the statements and the script's source.
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.GP.Script.Ast
{
    /// <summary>Base of the script's statement nodes.</summary>
    public abstract class GPsStat : Compound, IGPsScriptStatement
    {
        /// <summary>
        /// The unused int parameter only selects this overload over the one taking tokens.
        /// </summary>
        protected GPsStat(int __filler) : base(0)
        {
        }

        /// <summary>
        /// Used by GPsStatWithTermination's error nodes, which keep the tokens of a statement that
        /// did not parse.
        /// </summary>
        protected GPsStat(Sequence<PlainAtom> text) : base(text)
        {
        }

        public override LanguageServices Services => GPsLanguageServices.Instance;
    }

    /// <summary>
    /// Root of a parsed script; its single slot holds the whole statement sequence.
    /// </summary>
    public class GPsUnit : Compound, IScriptUnit
    {
        public readonly Sequence<IScriptStat> Stats;
        private const long uniqueKey = 639331130000000001L;

        public GPsUnit(Sequence<IScriptStat> stats) : base(0)
        {
            // A null sequence throws, while an empty one gives a unit with no statements.
            Stats = stats ?? throw new ArgumentNullException(nameof(stats), "GPsUnit must not contain null members.");
        }

        /// <summary>
        /// Hands out Stats itself, not a copy of it.
        /// </summary>
        public IEnumerable<IScriptStat> GetStatements() => Stats;

        public override LanguageServices Services => GPsLanguageServices.Instance;

        protected override int AstType => GPsConstants.Unit;

        protected override int SlotCount => 1;

        protected override int GetSlot(int index, ref Slot slot)
            => index == 0 ? Stats.Fill(ref slot) : throw new ArgumentException("Index out of bounds");

        /// <summary>
        /// Rebuilds the unit from the statement sequence after the replacer context has been
        /// applied to it.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => new GPsUnit(ctx.Apply(Stats));

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPsUnit>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(GPsUnit node, SerializerContext ctx) => node.Stats.Serialize(ctx);

            protected override GPsUnit CreateObject(SerializerContext ctx) => new GPsUnit(Sequence<IScriptStat>.Read(ctx));
        }
    }

    /// <summary>
    /// A statement of the Greenplum SQL language plus an optional semicolon; a statement that did not parse
    /// is an error node holding its tokens (the parser's recovery, through <see cref="Factory"/>).
    /// </summary>
    public class GPsStatWithTermination : GPsStat, IScriptStatWithTermination, IScriptTopLevelElement
    {
        /// <summary>
        /// GetSlot casts this to ICompound, so a statement that is not an ICompound throws when
        /// slot 0 is filled.
        /// </summary>
        public readonly IScriptTopLevelElement Stat;
        /// <summary>
        /// Empty for a statement with no ';'; HasTerminationToken reports which case holds.
        /// </summary>
        public readonly Option<GPsPunctuator> Semicolon;
        private const long uniqueKey = 639331130000000002L;
        private static NodeFactory factory;

        public GPsStatWithTermination(IScriptTopLevelElement stat, Option<GPsPunctuator> semicolon) : base(0)
        {
            Stat = stat ?? throw new ArgumentNullException(nameof(stat), "GPsStatWithTermination must not contain null members.");
            Semicolon = semicolon;
        }

        /// <summary>
        /// Leaves Stat null and Semicolon at its default; only NodeFactory calls it.
        /// </summary>
        private GPsStatWithTermination(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Created on first read by ??= and reused afterwards.
        /// </summary>
        public static Factory<GPsStatWithTermination> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Every statement of this kind reports SqlStatement, whatever its inner statement is.
        /// </summary>
        public RelationKind RelationKind => RelationKind.SqlStatement;

        public IScriptTopLevelElement GetStat() => Stat;

        public bool HasTerminationToken() => Semicolon.HasValue;

        /// <summary>A tracked copy with another statement (the replacers' rewrite of a statement).</summary>
        public GPsStatWithTermination Copy(IScriptTopLevelElement stat)
        {
            // Keeps this node's semicolon token and swaps only the statement; a null stat throws
            // from the constructor.
            var copy = new GPsStatWithTermination(stat, Semicolon);
            // With a null token source, the copy is tracked without one.
            TrackCopy(copy, null);
            return copy;
        }

        protected override int AstType => GPsConstants.StatWithTermination;

        protected override int SlotCount => 2;

        /// <summary>
        /// Index 0 is the statement and 1 the optional semicolon; any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill((ICompound)Stat),
            1 => Semicolon.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        /// <summary>
        /// Both children pass through the replacer context before the node is rebuilt.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => new GPsStatWithTermination(ctx.Apply(Stat), ctx.Apply(Semicolon));

        private class NodeFactory : Factory<GPsStatWithTermination>
        {
            /// <summary>
            /// The location is not used: the error node gets an empty token sequence.
            /// </summary>
            public override GPsStatWithTermination NewErrorNode(ref LocationInfo location) => new GPsStatWithTermination(Sequence<PlainAtom>.Empty);

            /// <summary>
            /// Keeps the unparsed tokens in the error node.
            /// </summary>
            public override GPsStatWithTermination NewErrorNode(Sequence<PlainAtom> text) => new GPsStatWithTermination(text);
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPsStatWithTermination>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(GPsStatWithTermination node, SerializerContext ctx)
            {
                // Written as IScriptTopLevelElement and cast back to that type in CreateObject,
                // with the semicolon Option after it.
                ctx.Write<IScriptTopLevelElement>(node.Stat);
                node.Semicolon.Serialize(ctx);
            }

            protected override GPsStatWithTermination CreateObject(SerializerContext ctx)
                => new GPsStatWithTermination((IScriptTopLevelElement)ctx.Read(), Option<GPsPunctuator>.Read(ctx));
        }
    }

    /// <summary>Builds script nodes for the replacers (the statements they put beside a converted one).</summary>
    public class GPsEmit : Emit
    {
        /// <summary>
        /// A single instance; the private constructor keeps others from being made.
        /// </summary>
        public static readonly GPsEmit Instance = new GPsEmit();

        private GPsEmit()
        {
        }

        /// <summary>
        /// With semicolon true, the default, the statement gets a new ';' punctuator whose emit
        /// metadata is created for the script language; with false it gets none. Example:
        /// StatWithTermination(s, false) gives a node wrapping s whose HasTerminationToken() is
        /// false.
        /// </summary>
        public GPsStatWithTermination StatWithTermination(IScriptTopLevelElement stat, bool semicolon = true)
            => new GPsStatWithTermination(stat, semicolon
                ? new GPsPunctuator(Punctuator.SEMICOLON, ref CreateEmitMetadata(GPsLanguageServices.Instance, null, out EmitMetadata md))
                : Option<GPsPunctuator>.Empty);
    }

    /// <summary>A lone semicolon.</summary>
    public class GPsEmptyStat : GPsStat
    {
        public readonly Option<GPsPunctuator> Semicolon;
        private const long uniqueKey = 639331130000000003L;

        /// <summary>
        /// No null check is needed because an Option has its own empty value.
        /// </summary>
        public GPsEmptyStat(Option<GPsPunctuator> semicolon) : base(0)
        {
            Semicolon = semicolon;
        }

        protected override int AstType => GPsConstants.EmptyStat;

        protected override int SlotCount => 1;

        /// <summary>
        /// One slot, filled through the Option even when it is empty.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
            => index == 0 ? Semicolon.Fill(ref slot) : throw new ArgumentException("Index out of bounds");

        /// <summary>
        /// Rebuilt from the semicolon after the replacer context is applied to it.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => new GPsEmptyStat(ctx.Apply(Semicolon));

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPsEmptyStat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(GPsEmptyStat node, SerializerContext ctx) => node.Semicolon.Serialize(ctx);

            protected override GPsEmptyStat CreateObject(SerializerContext ctx) => new GPsEmptyStat(Option<GPsPunctuator>.Read(ctx));
        }
    }

    /// <summary>The parsed script: its root is a <see cref="GPsUnit"/> (or a commented root when nothing parsed).</summary>
    public class GPsSource : AstSource
    {
        private const long uniqueKey = 639331130000000004L;

        /// <summary>
        /// Sets Root after the base constructor has taken the metadata.
        /// </summary>
        public GPsSource(in AstSourceMetadata md, Compound root) : base(in md)
        {
            Root = root;
        }

        /// <summary>
        /// Used by GPsSourceInstance.CreateSource to make a new source from a builder.
        /// </summary>
        internal GPsSource(GPsSourceInstance builder) : base(builder)
        {
        }

        /// <summary>
        /// Only the serializer's CreateObject calls it.
        /// </summary>
        private GPsSource()
        {
        }

        /// <summary>The builder copies this source; the sources the conversion edits are rebuilt from it.</summary>
        protected override RepositoryItemBuilder CreateBuilder() => new GPsSourceInstance(this);

        public override string Language => "Greenplum";

        public override LanguageServices Services => GPsLanguageServices.Instance;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<GPsSource>
        {
            public override long Key => uniqueKey;

            protected override GPsSource CreateObject(SerializerContext ctx) => new GPsSource();

            /// <summary>
            /// Nothing is written beyond what the base serializer handles, and
            /// DeserializeSourceImpl reads nothing back to match it.
            /// </summary>
            protected override void SerializeSourceImpl(GPsSource node, SerializerContext ctx)
            {
            }

            protected override void DeserializeSourceImpl(GPsSource node, SerializerContext ctx)
            {
            }
        }
    }

    /// <summary>Builder of <see cref="GPsSource"/>, starting from an existing source.</summary>
    public class GPsSourceInstance : AstSourceBuilder
    {
        /// <summary>
        /// Takes the source to start from, as CreateBuilder passes it.
        /// </summary>
        public GPsSourceInstance(GPsSource source) : base(source)
        {
        }

        /// <summary>
        /// Builds the new source from this builder through the internal constructor.
        /// </summary>
        protected override AstSource CreateSource() => new GPsSource(this);
    }
}
