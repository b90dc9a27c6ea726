// Added: the Vertica script AST (namespace Miberia.Vt.Script.Ast) is used by the first commit (049's VtsParser,
// 119 VtToSnow: VtsUnitReplacer, VtsFunctionalEquivalentNodes) but not held by it; written from those callers
// on the pattern of the Hive and Pg script twins (176, 048), with only the members they use. This file: the
// unit, the statements and the script's source.
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Miberia.Vt.Script.Ast
{
    /// <summary>Base of the script's statement nodes.</summary>
    public abstract class VtsStat : Compound, IVtsScriptStatement
    {
        /// <summary>
        /// The int argument is ignored, and base(0) builds an ordinary node; the other constructor
        /// instead builds a node from raw tokens, which the statement factory uses for statements
        /// that did not parse.
        /// </summary>
        protected VtsStat(int __filler) : base(0)
        {
        }

        protected VtsStat(Sequence<PlainAtom> text) : base(text)
        {
        }

        public override LanguageServices Services => VtsLanguageServices.Instance;
    }

    /// <summary>Root node of a script: an ordered sequence of statements.</summary>
    public class VtsUnit : Compound, IScriptUnit
    {
        /// <summary>
        /// Typed as IScriptStat rather than VtsStat, so the unit accepts any script statement, and
        /// Replace keeps that type for whatever the replacer returns.
        /// </summary>
        public readonly Sequence<IScriptStat> Stats;
        private const long uniqueKey = 639311210000000001L;

        /// <summary>
        /// A null sequence throws at once, but an empty sequence is accepted and yields a unit with
        /// no statements.
        /// </summary>
        public VtsUnit(Sequence<IScriptStat> stats) : base(0)
        {
            Stats = stats ?? throw new ArgumentNullException(nameof(stats), "VtsUnit must not contain null members.");
        }

        public IEnumerable<IScriptStat> GetStatements() => Stats;

        public override LanguageServices Services => VtsLanguageServices.Instance;

        protected override int AstType => VtsConstants.Unit;

        protected override int SlotCount => 1;

        /// <summary>
        /// The single slot, index 0, exposes Stats, which matches SlotCount of 1; any other index
        /// throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
            => index == 0 ? Stats.Fill(ref slot) : throw new ArgumentException("Index out of bounds");

        /// <summary>
        /// Fields are readonly, so a replacement always builds a new unit from the replaced
        /// sequence instead of editing this one.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => new VtsUnit(ctx.Apply(Stats));

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtsUnit>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads back exactly what this writes, so the two must stay in step if a
            /// child is ever added.
            /// </summary>
            protected override void WriteChildren(VtsUnit node, SerializerContext ctx) => node.Stats.Serialize(ctx);

            protected override VtsUnit CreateObject(SerializerContext ctx) => new VtsUnit(Sequence<IScriptStat>.Read(ctx));
        }
    }

    /// <summary>
    /// A statement of the Vertica SQL language plus an optional semicolon; a statement that did not parse
    /// is an error node holding its tokens (the parser's recovery, through <see cref="Factory"/>).
    /// </summary>
    public class VtsStatWithTermination : VtsStat, IScriptStatWithTermination, IScriptTopLevelElement
    {
        /// <summary>
        /// Declared as IScriptTopLevelElement, but GetSlot casts it to ICompound, so whatever is
        /// stored here has to be a compound node for slot access to work.
        /// </summary>
        public readonly IScriptTopLevelElement Stat;
        /// <summary>
        /// Empty when the statement had no terminator; HasTerminationToken reports exactly this.
        /// </summary>
        public readonly Option<VtsPunctuator> Semicolon;
        private const long uniqueKey = 639311210000000002L;
        /// <summary>
        /// Created on first access to Factory and then reused for every later call.
        /// </summary>
        private static NodeFactory factory;

        public VtsStatWithTermination(IScriptTopLevelElement stat, Option<VtsPunctuator> semicolon) : base(0)
        {
            Stat = stat ?? throw new ArgumentNullException(nameof(stat), "VtsStatWithTermination must not contain null members.");
            Semicolon = semicolon;
        }

        /// <summary>
        /// Leaves Stat null and Semicolon at its default, bypassing the null check of the public
        /// constructor; only the factory calls it.
        /// </summary>
        private VtsStatWithTermination(Sequence<PlainAtom> text) : base(text)
        {
        }

        public static Factory<VtsStatWithTermination> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Every instance reports SqlStatement, whether it wraps a parsed statement or holds error
        /// tokens.
        /// </summary>
        public RelationKind RelationKind => RelationKind.SqlStatement;

        public IScriptTopLevelElement GetStat() => Stat;

        public bool HasTerminationToken() => Semicolon.HasValue;

        protected override int AstType => VtsConstants.StatWithTermination;

        protected override int SlotCount => 2;

        /// <summary>
        /// Slot 0 is the statement and slot 1 the optional semicolon, in source order; this matches
        /// SlotCount of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill((ICompound)Stat),
            1 => Semicolon.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        /// <summary>
        /// Both children go through the replacer, so a rewrite can change the statement, drop the
        /// semicolon or add one.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => new VtsStatWithTermination(ctx.Apply(Stat), ctx.Apply(Semicolon));

        private class NodeFactory : Factory<VtsStatWithTermination>
        {
            /// <summary>
            /// The location is not used; the error node is built with an empty token sequence.
            /// </summary>
            public override VtsStatWithTermination NewErrorNode(ref LocationInfo location) => new VtsStatWithTermination(Sequence<PlainAtom>.Empty);

            public override VtsStatWithTermination NewErrorNode(Sequence<PlainAtom> text) => new VtsStatWithTermination(text);
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtsStatWithTermination>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtsStatWithTermination node, SerializerContext ctx)
            {
                // The statement is written first and the semicolon second, and CreateObject reads
                // them in that same order.
                ctx.Write<IScriptTopLevelElement>(node.Stat);
                node.Semicolon.Serialize(ctx);
            }

            protected override VtsStatWithTermination CreateObject(SerializerContext ctx)
                => new VtsStatWithTermination((IScriptTopLevelElement)ctx.Read(), Option<VtsPunctuator>.Read(ctx));
        }
    }

    /// <summary>A lone semicolon.</summary>
    public class VtsEmptyStat : VtsStat
    {
        /// <summary>
        /// Optional like the terminator of a full statement, so the node can also exist without its
        /// semicolon.
        /// </summary>
        public readonly Option<VtsPunctuator> Semicolon;
        private const long uniqueKey = 639311210000000003L;

        public VtsEmptyStat(Option<VtsPunctuator> semicolon) : base(0)
        {
            Semicolon = semicolon;
        }

        protected override int AstType => VtsConstants.EmptyStat;

        protected override int SlotCount => 1;

        /// <summary>
        /// One slot at index 0 for the semicolon; any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
            => index == 0 ? Semicolon.Fill(ref slot) : throw new ArgumentException("Index out of bounds");

        /// <summary>
        /// Rebuilt from the replaced semicolon, so the result may be an empty statement with no
        /// token.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) => new VtsEmptyStat(ctx.Apply(Semicolon));

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtsEmptyStat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtsEmptyStat node, SerializerContext ctx) => node.Semicolon.Serialize(ctx);

            /// <summary>
            /// Reads the optional semicolon written by WriteChildren and wraps it in a new node.
            /// </summary>
            protected override VtsEmptyStat CreateObject(SerializerContext ctx) => new VtsEmptyStat(Option<VtsPunctuator>.Read(ctx));
        }
    }

    /// <summary>The parsed script: its root is a <see cref="VtsUnit"/> (or a commented root when nothing parsed).</summary>
    public class VtsSource : AstSource
    {
        private const long uniqueKey = 639311210000000004L;

        /// <summary>
        /// The root is set directly; per the class summary it is normally a VtsUnit.
        /// </summary>
        public VtsSource(in AstSourceMetadata md, Compound root) : base(in md)
        {
            Root = root;
        }

        /// <summary>
        /// Takes its state from a VtsSourceInstance; this is the path CreateBuilder and
        /// CreateSource use to rebuild a source.
        /// </summary>
        internal VtsSource(VtsSourceInstance builder) : base(builder)
        {
        }

        private VtsSource()
        {
        }

        /// <summary>The builder copies this source; the sources the conversion edits are rebuilt from it.</summary>
        protected override RepositoryItemBuilder CreateBuilder() => new VtsSourceInstance(this);

        /// <summary>
        /// A fixed language name that is the same for every instance.
        /// </summary>
        public override string Language => "Vertica";

        public override LanguageServices Services => VtsLanguageServices.Instance;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<VtsSource>
        {
            public override long Key => uniqueKey;

            protected override VtsSource CreateObject(SerializerContext ctx) => new VtsSource();

            /// <summary>
            /// Adds nothing of its own to the stream; all of the source's state is written by the
            /// base serializer.
            /// </summary>
            protected override void SerializeSourceImpl(VtsSource node, SerializerContext ctx)
            {
            }

            /// <summary>
            /// Empty to match SerializeSourceImpl, which writes nothing for this type.
            /// </summary>
            protected override void DeserializeSourceImpl(VtsSource node, SerializerContext ctx)
            {
            }
        }
    }

    /// <summary>Builder of <see cref="VtsSource"/>, starting from an existing source.</summary>
    public class VtsSourceInstance : AstSourceBuilder
    {
        public VtsSourceInstance(VtsSource source) : base(source)
        {
        }

        /// <summary>
        /// Completes the round trip: CreateBuilder copies a source into a builder, and this call
        /// turns the builder back into a VtsSource.
        /// </summary>
        protected override AstSource CreateSource() => new VtsSource(this);
    }
}
