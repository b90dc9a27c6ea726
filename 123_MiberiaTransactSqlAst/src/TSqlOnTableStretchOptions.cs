/*
 * Represents an immutable syntax-tree node for an optional ON keyword, optional parentheses and a
 * comma-separated sequence of table stretch options. The internal constructors check that the
 * sequence is present. The slot methods expose the four members in source order to generic tree
 * code. Copy, Replace and the Builder never change a node; each makes a new one through TSqlEmit.
 * The nested Serializer writes the members in a fixed order and reads them back in that order, and
 * the nested NodeFactory supplies error nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
#pragma warning disable CS1591

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlOnTableStretchOptions : TSqlCompound
    {
        /// <summary>
        /// Copy and the Builder treat each Option member as a present-or-absent flag, since the
        /// token each one can hold is fixed.
        /// </summary>
        public readonly Option<SqlKeyword> On;

        public readonly Option<SqlPunctuator> Lpar;

        /// <summary>
        /// This is the only member that MemberValidation checks; the optional tokens show absence
        /// through an empty Option rather than through null.
        /// </summary>
        public readonly Sequence<TSqlTableStretchOptions, SqlComma> TableStretchOptions;

        public readonly Option<SqlPunctuator> Rpar;

        public const string NodeName = "OnTableStretchOptions";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723842213545L;

        /// <summary>
        /// Returns true or throws, so it can run inside a constructor-chaining expression; only the
        /// sequence is checked, and the exception names it TableStretchOptions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TSqlTableStretchOptions, SqlComma> tableStretchOptions)
        {
            string argName = null;
            if (tableStretchOptions == null)
                {
                    argName = "TableStretchOptions";
                }
            
            if (argName != null)
            {
                throw new ArgumentNullException(argName, $"TSqlOnTableStretchOptions must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Validation runs as an argument of the chained call, so it happens before any base
        /// constructor; because it never returns false, the conditional always passes on through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOnTableStretchOptions(Option<SqlKeyword> on, Option<SqlPunctuator> lpar, Sequence<TSqlTableStretchOptions, SqlComma> tableStretchOptions, Option<SqlPunctuator> rpar) : this(MemberValidation(tableStretchOptions) ? on : default, lpar, tableStretchOptions, rpar, 0) { }

        /// <summary>
        /// Same check as the constructor above, but the location goes to the base constructor and
        /// the node is marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOnTableStretchOptions(Option<SqlKeyword> on, Option<SqlPunctuator> lpar, Sequence<TSqlTableStretchOptions, SqlComma> tableStretchOptions, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableStretchOptions) ? on : default, lpar, tableStretchOptions, rpar) { }

        /// <summary>
        /// The unused int parameter only selects this overload, which stores the members without
        /// validation; the Serializer uses it when rebuilding a node from a stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnTableStretchOptions(
                Option<SqlKeyword> on,
                Option<SqlPunctuator> lpar,
                Sequence<TSqlTableStretchOptions, SqlComma> tableStretchOptions,
                Option<SqlPunctuator> rpar,
                int __filler) : base(0)
        {
            
            this.On = on;
            this.Lpar = lpar;
            this.TableStretchOptions = tableStretchOptions;
            this.Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlOnTableStretchOptions(
                ref LocationInfo locationInfo,
                Option<SqlKeyword> on,
                Option<SqlPunctuator> lpar,
                Sequence<TSqlTableStretchOptions, SqlComma> tableStretchOptions,
                Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            
            this.On = on;
            this.Lpar = lpar;
            this.TableStretchOptions = tableStretchOptions;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Leaves every member unset and passes isError through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOnTableStretchOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error-node constructors used by NodeFactory: one keeps the raw text atoms and the other
        /// keeps only a location, and both leave the members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOnTableStretchOptions(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlOnTableStretchOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlOnTableStretchOptions(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return TSqlConstants.OnTableStretchOptions;}}
        
        /// <summary>
        /// Maps slot indices to members in source order (On, Lpar, TableStretchOptions, Rpar); the
        /// cases must stay in step with SlotCount, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return On.Fill(ref slot);
                case 1:
                    return Lpar.Fill(ref slot);
                case 2:
                    return TableStretchOptions.Fill(ref slot);
                case 3:
                    return Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get {return 4;}}
        
        /// <summary>
        /// Created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlOnTableStretchOptions, Builder> Factory { get {return factory ?? (factory = new NodeFactory());}}
        
        /// <summary>
        /// Every bool? follows one rule: null keeps this node's token, true puts in a fresh token,
        /// false empties the Option. For example, Copy(lpar: false, rpar: false) drops both
        /// parentheses and keeps On and the sequence. A null sequence keeps the current one, so
        /// Copy cannot clear the sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOnTableStretchOptions Copy(
                bool? on = null,
                bool? lpar = null,
                Sequence<TSqlTableStretchOptions, SqlComma> tableStretchOptions = null,
                bool? rpar = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateOnTableStretchOptions(
                on.HasValue ? on.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.On : Option<SqlKeyword>.Empty : this.On,
                lpar.HasValue ? lpar.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option<SqlPunctuator>.Empty : this.Lpar,
                tableStretchOptions ?? this.TableStretchOptions,
                rpar.HasValue ? rpar.Value ? (SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option<SqlPunctuator>.Empty : this.Rpar);
            // Runs after the new node exists, so the copy can be registered against
            // trackerTokenSource.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the replacer context to every member, then builds a new node through the emitter
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TSqlEmit.Instance.CreateOnTableStretchOptions(
                ctx.Apply(this.On),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.TableStretchOptions),
                ctx.Apply(this.Rpar));
        
        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<TSqlOnTableStretchOptions, Builder>
        {
            protected override TSqlOnTableStretchOptions CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlOnTableStretchOptions(ref location);
            }
            
            protected override TSqlOnTableStretchOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlOnTableStretchOptions(text);
            }

            public override Builder CreateBuilder(TSqlOnTableStretchOptions node) => new Builder(node);
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TSqlOnTableStretchOptions>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must not collide with the key of
            /// any other serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlOnTableStretchOptions node, SerializerContext ctx)
            {
                node.On.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                node.TableStretchOptions.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }
            
            /// <summary>
            /// Uses the filler constructor, so nodes read from a stream do not go through
            /// MemberValidation.
            /// </summary>
            protected override TSqlOnTableStretchOptions CreateObject(SerializerContext ctx) =>
                     new TSqlOnTableStretchOptions(
                        Option<SqlKeyword>.Read(ctx),
                        Option<SqlPunctuator>.Read(ctx),
                        Sequence<TSqlTableStretchOptions, SqlComma>.Read(ctx),
                        Option<SqlPunctuator>.Read(ctx),
                        0);
        }
        
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlOnTableStretchOptions>
        {
            /// <summary>
            /// These flags mirror the parameters of Copy: with an origin, null keeps the origin's
            /// token, true adds the token and false removes it.
            /// </summary>
            bool? on;
            bool? lpar;
            Sequence<TSqlTableStretchOptions, SqlComma> tableStretchOptions;
            SequenceBuilder<TSqlTableStretchOptions, SqlComma> tableStretchOptionsBuilder;
            bool? rpar;

            public Builder(TSqlOnTableStretchOptions origin = null) : base(origin)
            {
                
                if (origin != null)
                {
                    // A flag is set only when the token is present, and then always to true; an
                    // absent token leaves the flag null, which Copy reads as keep-as-is, so the
                    // result stays empty.
                    if (origin.On.HasValue) on = origin.On.HasValue;
                    if (origin.Lpar.HasValue) lpar = origin.Lpar.HasValue;
                    tableStretchOptions = origin.TableStretchOptions;
                    if (origin.Rpar.HasValue) rpar = origin.Rpar.HasValue;
                }
                
            }
            
            public override int TypeId { get { return TSqlConstants.OnTableStretchOptions; } }
            
            public bool? On
            {
                set
                {
                    this.on = value;
                    SetModified();
                }
                get { return on; }
            }
            
            public bool? Lpar
            {
                set
                {
                    this.lpar = value;
                    SetModified();
                }
                get { return lpar; }
            }
            
            public SequenceBuilder<TSqlTableStretchOptions, SqlComma> TableStretchOptionsBuilder
            {
                // Created from the current sequence on first access; once it exists, BuildImpl
                // builds from it instead of from the plain sequence.
                get { return tableStretchOptionsBuilder ?? (tableStretchOptionsBuilder = CreateSequenceBuilder(tableStretchOptions)); }
            }
            
            public Sequence<TSqlTableStretchOptions, SqlComma> TableStretchOptions
            {
                set
                {
                    this.tableStretchOptions = value;
                    SetModified();
                    // Drops any builder made from the earlier sequence so that BuildImpl uses the
                    // new one; later edits through an old builder reference are ignored.
                    this.tableStretchOptionsBuilder = null;
                }
                get { return tableStretchOptions; }
            }
            
            public bool? Rpar
            {
                set
                {
                    this.rpar = value;
                    SetModified();
                }
                get { return rpar; }
            }

            /// <summary>
            /// With an origin, the result comes from Copy, so unset values keep the origin's
            /// members and copy tracking applies. Without an origin, the emitter builds a new node
            /// with the collected comments, and a null-argument failure is rethrown as the base
            /// class's missing-member exception.
            /// </summary>
            protected override TSqlOnTableStretchOptions BuildImpl() 
            {
                if (Origin != null)
                {
                    return Origin.Copy(on, lpar, tableStretchOptionsBuilder?.Build() ?? tableStretchOptions, rpar, CopyTrackerToken);
                }
                try
                {
                    return
                        TSqlEmit.Instance.OnTableStretchOptions(on, lpar, tableStretchOptionsBuilder?.Build() ?? tableStretchOptions, rpar, Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
    }
}
#pragma warning restore CS1591
