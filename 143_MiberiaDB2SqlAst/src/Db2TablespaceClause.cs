/*
 * Represents a DB2 tablespace clause as an immutable syntax-tree node with five children: an
 * optional leading keyword, the IN keyword, a comma-separated list of tablespace definitions, and
 * optional NO and CYCLE keywords. Nodes come from Db2Emit, from the internal constructors that
 * check the two required members, or from the unchecked filler constructor that deserialization
 * uses. GetSlot exposes the children at indices 0 to 4, and Replace, the Serializer and the
 * Builder all handle them in that same order. The Builder either rebuilds an existing node through
 * Copy, where a null argument keeps the old value, or creates a fresh node through Db2Emit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    ///  DB2 specific node
    /// </summary>
    public class Db2TablespaceClause : SqlCompound, ISqlCreateTableOption, IDb2Ast
    {
        /// <summary>
        ///  DB2 specific node
        /// </summary>
        public readonly Option<Db2IndexLongKeyword> Keyword;

        /// <summary>
        ///  DB2 specific node
        /// </summary>
        public readonly SqlKeyword In;

        /// <summary>
        ///  DB2 specific node
        /// </summary>
        public readonly Sequence<Db2TablespaceDefinition, SqlComma> TablespaceDefinition;

        /// <summary>
        ///  DB2 specific node
        /// </summary>
        public readonly Option<SqlKeyword> No;

        /// <summary>
        ///  DB2 specific node
        /// </summary>
        public readonly Option<SqlKeyword> Cycle;

        public const string NodeName = "TablespaceClause";

        /// <summary>
        /// Filled once by the static constructor; every instance constructor reads it.
        /// </summary>
        private static readonly Nil InitToken;

        static Db2TablespaceClause()
        {
            // Reading Db2LanguageServices.InitToken here makes the runtime initialize
            // Db2LanguageServices' static state before the first Db2TablespaceClause is built.
            InitToken = Db2LanguageServices.InitToken;
        }

        #region Constructors

        /// <summary>
        /// Returns true or throws, so constructors can call it inside a this(...) argument and run
        /// the check before chaining. In is tested before TablespaceDefinition: if both are null,
        /// the exception names "In". The optional members are never checked, since an empty Option
        /// stands for an absent keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @in, Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition) =>
            (@in is null ? "In" : tablespaceDefinition is null ? "TablespaceDefinition" : null) is string argName
                ? throw new ArgumentNullException(argName, $"Db2TablespaceClause must not contain null members.")
                : true;

        #region Emit methods
        // These internal constructors are generated for special use in the generated emit methods.
        // Use it carefully, since no validation is done here.

        /// <summary>
        /// Internal constructor used from Emit<br/>
        /// 
        ///  DB2 specific node
        /// </summary>
        #pragma warning disable IDE0060 // remove unused parameter
        [ExcludeFromCodeCoverage]
        internal Db2TablespaceClause(Option<Db2IndexLongKeyword> keyword, SqlKeyword @in, Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition, Option<SqlKeyword> no, Option<SqlKeyword> cycle) : this(MemberValidation(@in, tablespaceDefinition) ? keyword : default, @in, tablespaceDefinition, no, cycle, 0) { }

        /// <summary>
        /// Same check as the constructor above, but keeps the caller's source location by chaining
        /// to the located constructor instead of the filler one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2TablespaceClause(Option<Db2IndexLongKeyword> keyword, SqlKeyword @in, Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition, Option<SqlKeyword> no, Option<SqlKeyword> cycle, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@in, tablespaceDefinition) ? keyword : default, @in, tablespaceDefinition, no, cycle) { }

        /// <summary>
        /// The unused int parameter only sets this overload apart from the checking constructor
        /// with the same member list, so callers that reach it, such as Serializer.CreateObject,
        /// skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceClause(Option<Db2IndexLongKeyword> keyword, SqlKeyword @in, Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition, Option<SqlKeyword> no, Option<SqlKeyword> cycle, int __filler)
        #pragma warning restore IDE0060 // remove unused parameter
            : base(0)
        {
            // Discarding the value only touches the static field, so Db2LanguageServices is set up
            // before the node is used.
            _ = InitToken;
            Keyword = keyword;
            In = @in;
            TablespaceDefinition = tablespaceDefinition;
            No = no;
            Cycle = cycle;
        }
        #endregion

        /// <summary>
        /// Creates a new double-dispatch node for DB2 specific node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceClause(ref LocationInfo locationInfo, Option<Db2IndexLongKeyword> keyword, SqlKeyword @in, Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition, Option<SqlKeyword> no, Option<SqlKeyword> cycle)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Keyword = keyword;
            In = @in;
            TablespaceDefinition = tablespaceDefinition;
            No = no;
            Cycle = cycle;
        }

        /// <summary>
        /// Lets a subclass pick the error flag itself; no members are assigned, so the keyword
        /// fields keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node form that keeps the raw text that could not be parsed into a clause;
        /// NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2TablespaceClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; only the location is kept, and the members stay at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2TablespaceClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// Wraps a single plain atom through the base constructor; the clause members are left
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceClause(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #region Properties

        /// <summary>
        /// Type id shared with Builder.TypeId, so a node and its builder report the same
        /// Db2Constants value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.TablespaceClause;

        /// <summary>
        /// Slot indices follow declaration order; Option and Sequence members fill the slot
        /// themselves, while the required In keyword goes through slot.Fill directly. Any index
        /// outside 0 to 4 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => Keyword.Fill(ref slot),
                1 => slot.Fill(In),
                2 => TablespaceDefinition.Fill(ref slot),
                3 => No.Fill(ref slot),
                4 => Cycle.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds")
            };

        /// <summary>
        /// Must stay equal to the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Ties the node to the DB2 language services singleton rather than to a general SQL
        /// dialect.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;
        #endregion

        #region Factory methods

        /// <summary>
        /// DB2TablespaceClause Factory method
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2TablespaceClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Supplies the two error-node shapes, by location or by raw text, and a Builder that
        /// starts from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2TablespaceClause, Builder>
        {
            protected override Db2TablespaceClause CreateErrorNode(ref LocationInfo location) => new Db2TablespaceClause(ref location);
            protected override Db2TablespaceClause CreateErrorNode(Sequence<PlainAtom> text) => new Db2TablespaceClause(text);

            public override Builder CreateBuilder(Db2TablespaceClause node) => new Builder(node);
        }
        #endregion

        /// <summary>
        /// A null argument keeps this node's value, and In is always reused. For the bool? members,
        /// true puts in a fresh NO or CYCLE keyword and false removes it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2TablespaceClause Copy(Option<Db2IndexLongKeyword>? keyword = null, Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition = null, bool? no = null, bool? cycle = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(no: false, cycle: true) keeps Keyword, In and TablespaceDefinition,
            // sets No to Option.Empty and Cycle to the CYCLE keyword. The result then goes to
            // TrackCopy with the caller's token source.
            var newNode = Db2Emit.Instance.CreateTablespaceClause(keyword == null ? Keyword : keyword.Value, In, tablespaceDefinition ?? TablespaceDefinition, no == null ? No : (no.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.No : (Option<SqlKeyword>)Option.Empty), cycle == null ? Cycle : (cycle.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Cycle : (Option<SqlKeyword>)Option.Empty));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Runs the replacer over every child in slot order and rebuilds through Db2Emit, so any
        /// node it hands back is created the same way as any other.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            Db2Emit.Instance.CreateTablespaceClause(
                ctx.Apply(Keyword),
                ctx.Apply(In),
                ctx.Apply(TablespaceDefinition),
                ctx.Apply(No),
                ctx.Apply(Cycle));

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it can be found by its interface type
        /// rather than referenced directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2TablespaceClause>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Fixed key returned by Key for this serializer type.
            /// </summary>
            const long uniqueKey = 639276723740202061L;

            /// <summary>
            /// Write order must match the read order in CreateObject: Keyword, In,
            /// TablespaceDefinition, No, Cycle.
            /// </summary>
            protected override void WriteChildren(Db2TablespaceClause node, SerializerContext ctx)
            {
                node.Keyword.Serialize(ctx);
                ctx.Write(node.In);
                node.TablespaceDefinition.Serialize(ctx);
                node.No.Serialize(ctx);
                node.Cycle.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in write order and uses the filler constructor, so the
            /// deserialized members do not pass through MemberValidation.
            /// </summary>
            protected override Db2TablespaceClause CreateObject(SerializerContext ctx) =>
                new Db2TablespaceClause(Option<Db2IndexLongKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Sequence<Db2TablespaceDefinition, SqlComma>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
        }
        #endregion

        #region Builder
        /// <summary>
        /// Builder for Db2TablespaceClause
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2TablespaceClause>
        {
            /// <summary>
            /// Loads the origin's values so that later edits change only what the caller sets.
            /// Absent optional keywords leave the matching fields at their defaults, and null no or
            /// cycle fields make Copy keep the origin's value.
            /// </summary>
            public Builder(Db2TablespaceClause origin = null)
                : base(origin)
            {
                if (!(origin is null))
                {
                    if(origin.Keyword.HasValue)
                        keyword = origin.Keyword.Value;
                    tablespaceDefinition = origin.TablespaceDefinition;
                    // Stores true, not the keyword itself, because the builder tracks only whether
                    // NO is present.
                    if(origin.No.HasValue)
                        no = origin.No.HasValue;
                    if(origin.Cycle.HasValue)
                        cycle = origin.Cycle.HasValue;
                }
            }
            /// <summary>
            /// Must equal the node's AstType so that builder and node are matched by the same id.
            /// </summary>
            public override int TypeId => Db2Constants.TablespaceClause;


            #region members

            /// <summary>
            /// Setting Keyword through the property marks the builder modified; there is no flag
            /// that separates "unset" from a default value.
            /// </summary>
            Db2IndexLongKeyword keyword;
            /// <summary>
            ///  DB2 specific node
            /// </summary>
            public Db2IndexLongKeyword Keyword
            {
                get => keyword;
                set
                {
                    keyword = value;
                    SetModified();
                    
                }
            }

            Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition;
            /// <summary>
            /// Created lazily by TablespaceDefinitionBuilder from the current sequence. When it
            /// exists, BuildImpl uses its output instead of the plain field.
            /// </summary>
            SequenceBuilder<Db2TablespaceDefinition, SqlComma> tablespaceDefinitionBuilder;

            /// <summary>
            ///  DB2 specific node
            /// </summary>
            public SequenceBuilder<Db2TablespaceDefinition, SqlComma> TablespaceDefinitionBuilder => 
                tablespaceDefinitionBuilder ?? (tablespaceDefinitionBuilder = 
                    CreateSequenceBuilder(tablespaceDefinition));

            public Sequence<Db2TablespaceDefinition, SqlComma> TablespaceDefinition 
            { 
                get => tablespaceDefinition; 
                set
                {
                    tablespaceDefinition = value;
                    SetModified();
                    // Dropping the builder makes the newly assigned sequence win at build time
                    // over edits made through an older builder.
                    tablespaceDefinitionBuilder = null;
                }
            }

            /// <summary>
            /// Three states: null keeps the origin's NO, true adds it, false removes it, matching
            /// Copy's bool? parameter.
            /// </summary>
            bool? no;
            /// <summary>
            ///  DB2 specific node
            /// </summary>
            public bool? No
            {
                get => no;
                set
                {
                    no = value;
                    SetModified();
                    
                }
            }

            /// <summary>
            /// Same three states as no, applied to the CYCLE keyword.
            /// </summary>
            bool? cycle;
            /// <summary>
            ///  DB2 specific node
            /// </summary>
            public bool? Cycle
            {
                get => cycle;
                set
                {
                    cycle = value;
                    SetModified();
                    
                }
            }
            #endregion

            /// <summary>
            /// An origin node is rebuilt through Copy, which keeps In and any member left null.
            /// With no origin, Db2Emit.TablespaceClause builds a fresh node that includes the
            /// builder's Comments.
            /// </summary>
            protected override Db2TablespaceClause BuildImpl()
            {
                if (!(Origin is null))
                    return Origin.Copy(keyword, tablespaceDefinitionBuilder?.Build() ?? tablespaceDefinition, no, cycle, CopyTrackerToken);
                else
                {
                    try
                    {
                        // Any pending sequence builder is built first; otherwise the directly
                        // assigned sequence, which may be null, is passed on.
                        return Db2Emit.Instance.TablespaceClause(keyword, tablespaceDefinitionBuilder?.Build() ?? tablespaceDefinition, no, cycle, Comments);
                    }
                    catch(ArgumentNullException ex)
                    {
                        // An ArgumentNullException from a required member is turned into the
                        // builder's missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
